using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The combine tab of the equipment upgrade screen: up to three unequipped pieces are picked,
/// the combine presentation shows them with the expected rank, and combining sends their ids.
/// </summary>
public class EquipCombineUI : UIBase
{
	public const string AssetName = "EquipCombineUI";

	public Action<List<int>> onClickCombine;

	[SerializeField] private EquipCombineMainUI uiCombineMain;

	public EquipUpgrade.SetInfo setInfo { get; private set; }

	public override void Init()
	{
		base.Init();

		if (setInfo == null)
			setInfo = new EquipUpgrade.SetInfo(true);
	}

	/// <summary>
	/// Starts over with nothing picked.
	/// </summary>
	public void Apply()
	{
		if (setInfo == null)
			setInfo = new EquipUpgrade.SetInfo(true);

		setInfo.ResetSelectEquip();
		ApplyMain();
	}

	public void Refresh()
	{
		Apply();
	}

	/// <summary>
	/// Picks a piece, or unpicks it when it is already picked.
	/// </summary>
	public void OnSelectEquip(EquipBase equip)
	{
		if (equip == null || equip.isEquip)
			return;

		setInfo.SetSelectEquip(equip);
		ApplyMain();
	}

	/// <summary>
	/// A tap on a piece of the combine list (its rows come with the list's prefab).
	/// </summary>
	public void OnClickEquip(int uniqueID)
	{
		OnSelectEquip(Singleton<EquipManager>.Inst.FindEquip(uniqueID));
	}

	/// <summary>
	/// Combines when all the pieces are picked.
	/// </summary>
	public void OnClickCombine()
	{
		if (setInfo == null || setInfo.selItemCount < EquipUpgrade.SetInfo.COMBINE_MAX)
			return;

		AppSound.PlayUISound(UIEffectSound.Ok);

		List<int> uIDs = new List<int>();
		foreach (EquipBase equip in setInfo.selItemDatas)
			uIDs.Add(equip.uniqueID);

		if (onClickCombine != null)
			onClickCombine(uIDs);
	}

	/// <summary>
	/// The combine succeeded: the picks are cleared and the presentation plays for the new piece.
	/// </summary>
	public void OnCombinePlay(EquipBase equipData)
	{
		setInfo.ResetSelectEquip();

		if (uiCombineMain != null)
			uiCombineMain.OnCombinePlay(equipData);
	}

	void ApplyMain()
	{
		if (uiCombineMain != null)
			uiCombineMain.Apply(setInfo);
	}
}
