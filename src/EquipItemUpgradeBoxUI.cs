using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The upgrade box of one equipment piece: other unequipped pieces are picked as enchant
/// material, or items as transcend material, and the chosen upgrade is handed back with the
/// piece's unique id.
/// </summary>
public class EquipItemUpgradeBoxUI : UIBase
{
	[SerializeField] private Unit.ItemIconUI unit_ItemIcon;
	[SerializeField] private UILabel label_ItemName;
	[SerializeField] private UILabel label_Grade;
	[SerializeField] private GameObject go_Transcend;

	private Action<int, List<int>> onEquipEnchant;
	private Action<int, List<Net.GProtocol.TranscendItemInfo>> onEquipTranscend;

	private List<int> lstMaterialUIDs = new List<int>();
	private List<Net.GProtocol.TranscendItemInfo> lstTranscendItems = new List<Net.GProtocol.TranscendItemInfo>();

	public EquipBase equipData { get; private set; }

	public static EquipItemUpgradeBoxUI Open(EquipBase equipData, Action<int, List<int>> onEquipEnchant,
		Action<int, List<Net.GProtocol.TranscendItemInfo>> onEquipTranscend)
	{
		EquipItemUpgradeBoxUI ui = MainUI.ActiveUI<EquipItemUpgradeBoxUI>(UI.EquipItemUpgradeBox, new UIResc("EquipItemUpgradeBoxUI"));
		if (ui != null)
		{
			ui.onEquipEnchant = onEquipEnchant;
			ui.onEquipTranscend = onEquipTranscend;
			ui.Apply(equipData);
		}
		return ui;
	}

	public void Apply(EquipBase equipData)
	{
		this.equipData = equipData;
		lstMaterialUIDs.Clear();
		lstTranscendItems.Clear();

		if (equipData == null)
			return;

		if (unit_ItemIcon != null)
			unit_ItemIcon.Apply(equipData.itemID, true);
		UIUtil.SetLabel(label_ItemName, Manage.Utility.GetString(equipData.nameID));
		UIUtil.SetLabel(label_Grade, equipData.gradeName);
		UIUtil.SetActive(go_Transcend, !equipData.isTranscendMax);
	}

	/// <summary>
	/// Picks an unequipped piece as enchant material, or unpicks it.
	/// </summary>
	public void OnSelectMaterial(EquipBase material)
	{
		if (material == null || material.isEquip || equipData == null || material.uniqueID == equipData.uniqueID)
			return;

		if (!lstMaterialUIDs.Remove(material.uniqueID))
			lstMaterialUIDs.Add(material.uniqueID);
	}

	/// <summary>
	/// Sets how many of an item go into the transcend (0 takes it out).
	/// </summary>
	public void OnSelectTranscendItem(int uID, int itemID, int count)
	{
		lstTranscendItems.RemoveAll(info => info.uID == uID);
		if (0 < count)
			lstTranscendItems.Add(new Net.GProtocol.TranscendItemInfo { uID = uID, itemID = itemID, count = count });
	}

	public void OnClickEnchant()
	{
		if (equipData == null || lstMaterialUIDs.Count == 0)
			return;

		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onEquipEnchant != null)
			onEquipEnchant(equipData.uniqueID, new List<int>(lstMaterialUIDs));
		OnClose();
	}

	public void OnClickTranscend()
	{
		if (equipData == null || equipData.isTranscendMax || lstTranscendItems.Count == 0)
			return;

		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onEquipTranscend != null)
			onEquipTranscend(equipData.uniqueID, new List<Net.GProtocol.TranscendItemInfo>(lstTranscendItems));
		OnClose();
	}

	public void OnClose()
	{
		SetActive(false);
	}

	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		OnClose();
		return true;
	}
}
