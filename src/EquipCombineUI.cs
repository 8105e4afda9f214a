using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The combine tab of the equipment upgrade screen: up to three unequipped pieces are picked from
/// the list's rows, the combine presentation shows them with the expected rank, and combining sends their ids.
/// </summary>
public class EquipCombineUI : UIBase
{
	public const string AssetName = "EquipCombineUI";

	public Action<List<int>> onClickCombine;

	[SerializeField] private EquipCombineMainUI uiCombineMain;

	[SerializeField] private UIGrid uiGrid;

	[SerializeField] private EquipUpgradeItemInfoWrapItemsUI wrapItemPrefab;

	private GameObjectPool goPoolWrap;

	private const int wrapItemMaxCount = 6;

	public EquipUpgrade.SetInfo setInfo { get; private set; }

	/// <summary> The list's rows, up to six unequipped pieces a row, as the enchant tab lays them; a row's tap picks its piece. </summary>
	public List<EquipUpgradeItemInfoWrapItemsUI> wrapItems { get; private set; }

	public List<List<EquipBase>> lstGroupDatas { get; private set; }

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
		ApplyList();
	}

	void ApplyList()
	{
		if (wrapItems == null)
		{
			wrapItems = new List<EquipUpgradeItemInfoWrapItemsUI>();
			lstGroupDatas = new List<List<EquipBase>>();
			goPoolWrap = GameObjectPool.MakeComponent(gameObject, wrapItemPrefab.gameObject, 1, 1);
		}

		List<EquipBase> pieces = Singleton<EquipManager>.Inst.GetNoneEquips();
		lstGroupDatas.Clear();
		for (int i = 0; i < pieces.Count; i += wrapItemMaxCount)
			lstGroupDatas.Add(pieces.GetRange(i, Mathf.Min(wrapItemMaxCount, pieces.Count - i)));

		for (int i = 0; i < lstGroupDatas.Count || i < wrapItems.Count; ++i)
		{
			if (wrapItems.Count <= i)
			{
				wrapItems.Add(goPoolWrap.AddChild(uiGrid.gameObject).GetComponent<EquipUpgradeItemInfoWrapItemsUI>());
				wrapItems[i].onClickItem = OnSelectEquip;
				wrapItems[i].Init();
			}
			wrapItems[i].gameObject.SetActive(i < lstGroupDatas.Count);
			if (i < lstGroupDatas.Count)
				wrapItems[i].Apply(lstGroupDatas[i]);
		}
		uiGrid.Reposition();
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
	/// A tap on a piece of the list, named by its unique id: the row that lists it takes the tap
	/// (the row's slots come with its prefab).
	/// </summary>
	public void OnClickEquip(int uniqueID)
	{
		int row = lstGroupDatas == null ? -1 : lstGroupDatas.FindIndex(group => group.Exists(equip => equip.uniqueID == uniqueID));
		if (row >= 0)
			wrapItems[row].OnClickItem(lstGroupDatas[row].Find(equip => equip.uniqueID == uniqueID));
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
