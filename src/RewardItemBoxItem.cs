/*
 * Fills one reward row: initialises the item view from the 128 EQ resource, applies the item, then
 * labels it with its name and count.
 */
using UnityEngine;
using Manage;

public class RewardItemBoxItem : UIBase {

	[SerializeField] private GameObject		go;
	[SerializeField] private Unit.ItemUnitUX uiItemUnit;
	[SerializeField] private UILabel		label_ItemName;

	public void Apply(ItemUnit item)
	{
		uiItemUnit.Init(new UIResc(AppResc.uiItemUnit128EQ), true);
		uiItemUnit.Apply(item, true, true);

		ItemTBLData data = ItemTBL.GetData(item.itemID);

		UIUtil.SetLabel(label_ItemName, Utility.GetItemName(item.itemID, item.itemCount));

	}
}
