/*
 * Builds and updates a scrollable list of scout entries. Init creates the list item pool once and
 * sets the description label. ApplyDefault clears the grid, adds one pooled item per scout send
 * table row, wires each item's click to this box's onClickScout callback and resets the scroll
 * view. Refresh, SetScouterTimeInfo and RefrechFreeTimeInfo then find the grid child whose
 * SCOUT_KIND matches a given kind and update only that child, so ApplyDefault must fill the grid
 * before they run.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoutSendBoxUI : UIBase 
{
    [SerializeField]
    private UILabel label_Desc;

    [SerializeField]
    private UIScrollView uiScrollView;
    [SerializeField]
    private UIGrid uiGrid;

    [SerializeField]
    private UIBase prefab_ListItem;
    private GameObjectPool pool_ListItem;
    public dgOnClickScouter onClickScout = null;

    ScoutManager scoutMgr { get { return Singleton<ScoutManager>.Inst; } }

    public override void Init()
    {
        base.Init();
        // The pool is built only on the first Init, so later Init calls reuse the same pool and
        // its items.
        if (pool_ListItem == null)
            pool_ListItem = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(prefab_ListItem)), 4, 1);

        SetDefaultUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    void ClearListItem()
    {
        // The grid is repositioned only when the pool reports that it removed children.
        if (pool_ListItem.Remove(uiGrid.gameObject))
            uiGrid.Reposition();
    }

    void SetDefaultUI()
    {
        UIUtil.SetLabel(label_Desc, 931010);
    }

    // 기본 정보
    // 1. 스카우트 처음 화면 머물렀을 때 나타나는 정보
    public void ApplyDefault()
    {
        ClearListItem();

        List<ManageScoutSendData> lstManageScoutSendData = ManageScoutSendTBL.GetDataList();

        for (int i = 0; i < lstManageScoutSendData.Count; i++ )
        {
            ManageScoutSendData manageScoutSendData = lstManageScoutSendData[i];
            GameObject obj_Child = pool_ListItem.AddChild(uiGrid.gameObject);
            if (obj_Child == null)
                continue;

            ScouterListItem item = obj_Child.GetComponent<ScouterListItem>();

            // Null rows and children without a ScouterListItem stay in the grid without being
            // configured or wired for clicks.
            if (manageScoutSendData != null && item != null){
                item.onClickScout = OnClickScout;
                item.name = string.Format(PACKAGE.KEY.L_4843["SCOUTER_LIST_CONTAINER"], manageScoutSendData.nScoutKind.ToString(PACKAGE.KEY.L_4843["D"]));
                item.ApplyDefault(manageScoutSendData);
            }
        }

        RefreshUI();
    }

    // 2. 비동기 통신이 있는 부분.
    // 갱신 정보.
    public void Refresh()
    {
        // Scouters with no matching item in the grid are skipped without any update.
        foreach (Scouter scouter in scoutMgr.lstScouter)
        {
            if (scouter == null)
                continue;

            RefreshItem(scouter);
        }
    }

    void RefreshItem(Scouter info)
    {
        int nLength = uiGrid.transform.childCount;
        for (int i = 0; i < nLength; i++)
		{
            ScouterListItem item = uiGrid.GetChild(i).GetComponent<ScouterListItem>();
            // Only the first item with the scouter's kind is updated, because the loop breaks
            // after it.
            if (item == null || item.SCOUT_KIND != info.btScoutKind)
                continue;

			item.Apply(info);
            break;
		}
    }

    void RefreshUI()
    {
        if (uiScrollView != null)
        {
            uiScrollView.ResetPosition();
            // Scrolling is on only with more than four children, so five items scroll and four
            // stay fixed.
            uiScrollView.enabled = (uiGrid.transform.childCount > 4);
        }

        if (uiGrid != null)
            uiGrid.repositionNow = true;
    }

    public void SetScouterTimeInfo(byte scoutKind, int nTimer)
    {
        int nLength = uiGrid.transform.childCount;
        for (int i = 0; i < nLength; i++)
        {
            ScouterListItem item = uiGrid.GetChild(i).GetComponent<ScouterListItem>();
            if (item.SCOUT_KIND != scoutKind)
                continue;

            item.SetScouterTimeInfo(nTimer);
            break;
        }
    }

    /// <summary>
    /// 무료 이벤트
    /// </summary>
    public void RefrechFreeTimeInfo(byte scoutKind,int nTimer)
    {
        int nLength = uiGrid.transform.childCount;
        for (int i = 0; i < nLength; i++)
        {
            ScouterListItem item = uiGrid.GetChild(i).GetComponent<ScouterListItem>();

            if(item.SCOUT_KIND != scoutKind)
                continue;

            // An expired timer shows the item as free at cost 0 and records a WAIT free event in
            // the manager. The timer is then set to zero, so no time is left to show.
            if(nTimer <= 0)
            {
                item.SetCostInfo(true, 0);
                scoutMgr.SetScoutFreeEvent(scoutKind, new ScoutFreeEvent((byte)ScoutFreeState.WAIT, 0));
                nTimer = 0;
            }

            item.RefreshFreeEventTime(nTimer);
            break;
        }
    }

    void OnClickScout(byte scoutKind)
    {
        if (onClickScout != null)
            onClickScout(scoutKind);
    }
}
