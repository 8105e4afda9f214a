using System.Collections.Generic;
using TeamManage;
using UnityEngine;

/// <summary>
/// Sort box of the roster's player inventory: shows the current sort, reports a pick through
/// onSort, then closes.
/// </summary>
public class RosterInvenSortBoxUI : UIBase
{
	private List<RosterPlayerSortItem> lstSortItem = new List<RosterPlayerSortItem>();
	public System.Action<TeamManage.Roster.PlayerSortType> onSort;
	public dgOnUIEvent onCloseEvent;

	public override void Init()
	{
		base.Init();

		lstSortItem.Clear();
		lstSortItem.AddRange(GetComponentsInChildren<RosterPlayerSortItem>(true));
		foreach (var item in lstSortItem)
		{
			item.Init();
			item.onClickSort = OnClickSort;
		}

		CloseSortUI();
	}

	public void Apply(SetInfo setInfo)
	{
		SetActive(true);
		foreach (var item in lstSortItem)
			item.Apply(setInfo.sortType);
	}

	public void CloseSortUI()
	{
		SetActive(false);
		if (onCloseEvent != null)
			onCloseEvent();
	}

	private void OnClickSort(TeamManage.Roster.PlayerSortType type)
	{
		if (onSort != null)
			onSort(type);
		CloseSortUI();
	}
}
