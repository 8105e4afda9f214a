/*
 * Builds a popup of filter buttons from pooled prefab instances: one for filter 0, then one for
 * each entry in the synergy table's year list. Each button is routed to OnFilter, which passes the
 * value to onClickFilter and closes the popup. Closing fires onCloseEvent. Init must run first,
 * since it creates the pool that Apply and ClearPool use.
 */
using System.Collections.Generic;

using UnityEngine;

public class SynergyFilterBoxUI : UIBase
{
    public dgOnUIEventArg1 onClickFilter;
    public dgOnUIEvent onCloseEvent;

    [SerializeField]
    UIScrollView uiScrollView;
    [SerializeField]
    UIGrid uiGrid;
    [SerializeField]
    UIBase prefabItem;

    List<SynergyFilterItemUI> listFilterItems;

    public GameObjectPool goPool								{ get; private set; }

    public override void Init()
    {
        base.Init();

        goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(prefabItem)), 10, 10);
        listFilterItems = new List<SynergyFilterItemUI>();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void ClearPool()
    {
        // Returns the pooled children under the grid; the grid is flagged to lay out again only if
        // something was removed.
        if(goPool.Remove(uiGrid.gameObject))
        {
            uiGrid.repositionNow = true;
        }
        
        listFilterItems.Clear();
    }
    
    public void Apply(int curfilter)
    {
        OpenUI();
        ClearPool();

        // 生成時にみえないといけないので。
        GameObject go = goPool.AddChild(uiGrid.gameObject);
        SynergyFilterItemUI item = go.GetComponent<SynergyFilterItemUI>();
        item.onFilter = new dgOnUIEventArg1(OnFilter);
        item.Init();
        item.Apply(0, curfilter);

        // Year entries are added after the fixed 0 item; a null list leaves only that item.
        var list = Singleton<PlayerSynergyTBL>.Inst.yearList;
        if(list != null)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                int filter = list[i];

                go = goPool.AddChild(uiGrid.gameObject);
                
                item = go.GetComponent<SynergyFilterItemUI>();
                item.onFilter = new dgOnUIEventArg1(OnFilter);

                item.Init();
                item.Apply(filter, curfilter);
            }
        }

        // Lays out the new children at once, then scrolls back to the start.
        uiGrid.Reposition();

        uiScrollView.ResetPosition();
    }

    void OpenUI()
    {
        SetActive(true);
    }
    public void CloseUI()
    {
        // The close event fires on every call, even when the box is already hidden.
        if (onCloseEvent != null)
            onCloseEvent();

        if (isActive)
            SetActive(false);
    }

    public void OnFilter(int filterType)
    {
        if (onClickFilter != null)
            onClickFilter(filterType);
        
        CloseUI();
    }
}
