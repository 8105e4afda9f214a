/*
 * Shows one inventory entry: Apply stores the item data and click callback, then, if the item
 * table has an entry, draws its icon with the stack count; OnClick forwards the stored data to the
 * callback, and CheckSelect shows the highlight only for matching data.
 */
using UnityEngine;

public class InventoryListItem : UIBase
{
    [SerializeField] private Unit.ItemUnitUI itemUI;
    [SerializeField] private GameObject select;

    public System.Action<ItemData> ClickAciton;
    private ItemData data;

    public void Apply(ItemData _data, System.Action<ItemData> action)
    {
        data = _data;

        // Stored before the table lookup, so a click still forwards the data even when the lookup
        // fails and the icon stays unset.
        ClickAciton = action;

        var itemData = ItemTBL.GetData(data.nItemID);
        if (itemData == null)
        {
            Debug.LogError(string.Format(StrTbl.itemTBLEmpty, data.nItemID.ToString()));
            return;
        }

        if (itemUI != null)
        {
            itemUI.SetViewer(new Unit.ItemUnitUI.Viewer(true, true, 0));
            itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIconCMK64));
            itemUI.Apply(new ItemUnit(_data.nItemID, _data.nStackCount), true);
        }
    }

    public void OnClick()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        // Invoked without a null check, so Apply must have supplied a callback before clicks
        // arrive.
        ClickAciton(data);
    }

    public void CheckSelect(ItemData _data)
    {
        select.SetActive(data == _data ? true : false);
    }
}
