/*
 * Lists one selection slot per roulette type. Apply clears the pooled slots, then for each type
 * with data takes a pooled instance under the grid, initialises and fills it, and hands it the two
 * click callbacks, and finally resets the scroll view and grid. The pool is created once in Init,
 * so Init must precede Apply.
 */
using UnityEngine;

public class RouletteSelectUI : UIBase
{
    [SerializeField]
    private UILabel label_RefreshDesc;

    [SerializeField]
    private UIScrollView uiScrollView;
    [SerializeField]
    private UIGrid uiGrid;
    [SerializeField]
    private GameObject prefabItem;

    // Private Field
    GameObjectPool goPool { get; set; }

    RouletteManager rouletteMgr { get { return Singleton<RouletteManager>.Inst; } }

    // UIBase Override
    public override void Init()
    {
        if (null == goPool)
            goPool = GameObjectPool.MakeComponent(gameObject, prefabItem, 2, 1);

        UIUtil.SetLabel(label_RefreshDesc, 936126);
    }
    public override void Clear() { ClearItem(); }

    // Public Function
    public void Apply(System.Action<Roulette.eType> onClickSlot, System.Action<Roulette.eType> onClickView)
    {
        ClearItem();

        // Runs from GOLD while the numeric value is at most 2; a type with no data, or one where
        // the pool returns no object, is skipped and takes no grid cell.
        for (Roulette.eType type = Roulette.eType.GOLD; ; type++)
        {
            if ((int)type > 2)
                break;

            var rouletteData = rouletteMgr.GetRouletteData(type);
            if (null == rouletteData)
                continue;

            GameObject go = goPool.AddChild(uiGrid.gameObject);
            if (null == go)
                continue;

            RouletteSelectSlotUI slot = go.GetComponent<RouletteSelectSlotUI>();
            if (null != slot)
            {
                slot.Init();
                slot.Apply(rouletteData);
                slot.onClickRouletteItem = onClickSlot;
                slot.onClickRouletteItemView = onClickView;
            }
        }

        uiScrollView.ResetPosition();
        uiGrid.Reposition();
    }

    // Private Function
    void ClearItem()
    {
        // Before Init creates the pool, nothing is removed and the scroll view is not reset.
        if (null != goPool)
        {
            // When Remove returns false, the grid is flagged to reposition itself instead.
            if (!goPool.Remove(uiGrid.gameObject))
                uiGrid.repositionNow = true;

            uiScrollView.ResetPosition();
        }
    }
}
