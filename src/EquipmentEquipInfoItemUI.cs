using System;
using UnityEngine;

/// <summary>
/// One gear slot of a player: the equipped item's icon, or the empty slot of its kind, and the
/// selection mark when the shown item is the picked one.
/// </summary>
public class EquipmentEquipInfoItemUI : UIBase
{
	public Action<int> onClick;

	[SerializeField] private Unit.ItemIconUI unit_ItemIcon;
	[SerializeField] private UISprite sprite_EmptySlot;
	[SerializeField] private GameObject go_Selected;

	public ItemUnitEx item { get; private set; }
	public int slotIndex { get; private set; }

	/// <summary>
	/// item null shows the empty slot; the empty slot's sprite names the slot and the player kind.
	/// </summary>
	public void Apply(ItemUnitEx item, int slotIndex, bool isPitcher)
	{
		this.item = item;
		this.slotIndex = slotIndex;

		bool has = item != null && 0 < item.itemID;
		UIUtil.SetActive(unit_ItemIcon, has);
		if (has && unit_ItemIcon != null)
			unit_ItemIcon.Apply(item.itemID, true);

		UIUtil.SetActive(sprite_EmptySlot, !has);
		if (!has)
			UIUtil.SetSprite(sprite_EmptySlot, string.Format("{0}_slot_{1}", isPitcher ? "pitcher" : "batter", slotIndex));
	}

	public void SetSelected(EquipBase equip)
	{
		UIUtil.SetActive(go_Selected, equip != null && item != null && equip.itemID == item.itemID);
	}

	public void OnClick()
	{
		if (onClick != null && item != null)
			onClick(item.itemID);
	}
}
