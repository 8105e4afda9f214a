/*
 * Shows the results of a roulette run in fixed slots, one for each play index. ApplyResult fills
 * and shows one slot, and ClearResult hides every slot before a new run.
 */
using UnityEngine;


public class RouletteResultListUI : UIBase
{
    [SerializeField]Unit.ItemUnitUI[] slot_ResultItems = new Unit.ItemUnitUI[10];

    //! 오버라이드 함수.
    public override void Init()
    {
        base.Init();
    }
    //! 오버라이드 함수.
    public override void Clear()
    {
        base.Clear();
    }

    public void ApplyResult(int index, ItemUnitEx item)
    {
        // An index outside the slot array, such as one equal to its length, trips the assert and
        // is skipped.
        var itemEx = (0<= index && index < slot_ResultItems.Length)? slot_ResultItems[index]: null;
        if( null == itemEx ) {
            App.Utility.Assert(false);
            return;
        }
        itemEx.Apply(new ItemUnit(item.itemID, item.itemCount));

        itemEx.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon42));
        itemEx.SetViewer(new Unit.ItemUnitUI.Viewer(true, true));
        UIUtil.SetActive(itemEx, true);

        itemEx.SetToolTip(Singleton<ItemToolTip>.Inst);
    }

    public void ClearResult()
    {
        // Hides the slots without clearing their items; ApplyResult replaces an item when its slot
        // is used again.
        foreach( var itemUnit in slot_ResultItems ) {
            UIUtil.SetActive(itemUnit, false);
        }
    }
}
