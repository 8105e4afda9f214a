/*
 * Popup listing player sort choices, built like the roster box. Init gathers every
 * EquipManagePlayerSortItem child, routes their clicks to OnSort and hides the box, and Apply
 * reopens it with the current sort marked on each item.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipManagePlayerSortBoxUI : UIBase
{
	public delegate void dgOnClickPlayerSort(TeamManage.Equip.PlayerSortType type);
	public dgOnUIEvent onCloseEvent = null;
	public dgOnClickPlayerSort onClickPlayerSort = null;

	List<EquipManagePlayerSortItem> listSortItem;

	public override void Init()
	{
		base.Init();

		FindSortItem();
		CloseSortUI();
	}

	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// Depends on Init having built listSortItem.
	/// </summary>
	public void Apply(TeamManage.Equip.PlayerSortType sortType)
	{
		OpenSortUI();

		if (0 < listSortItem.Count)
		{
			for (int i = 0; i < listSortItem.Count; ++i)
			{
				var item = listSortItem[i];
				item.Apply(sortType);
			}
		}
	}

	void FindSortItem()
	{
		if (listSortItem == null)
		{
			listSortItem = new List<EquipManagePlayerSortItem>();
		}

		GameObjectUtil.FindChildInComponents<EquipManagePlayerSortItem>(transform, listSortItem);

		for (int i = 0; i < listSortItem.Count; ++i)
		{
			var item = listSortItem[i];

			item.Init();
			item.onClickSort = new EquipManagePlayerSortItem.dgOnClickSort(OnSort);
		}
	}

	void OpenSortUI()
	{
		SetActive(true);
	}

	public void CloseSortUI()
	{
		if (onCloseEvent != null)
		{
			onCloseEvent();
		}

		SetActive(false);
	}

	/// <summary>
	/// Choosing a sort reports it through onClickPlayerSort and then closes the popup, which also
	/// fires onCloseEvent.
	/// </summary>
	void OnSort(TeamManage.Equip.PlayerSortType sortType)
	{
		if (onClickPlayerSort != null)
		{
			onClickPlayerSort(sortType);
		}

		CloseSortUI();
	}

}
