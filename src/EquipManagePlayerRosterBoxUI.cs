/*
 * Shows a popup of roster choices. Init collects every EquipManagePlayerRosterItem under this
 * transform, routes each item's click to OnFilter, then hides the box. Apply opens it and tells
 * every item which roster is current so each can mark itself. A click is forwarded through
 * onClickPlayerRoster, and CloseRosterUI fires onCloseEvent before hiding.
 */
using UnityEngine;
using System.Collections.Generic;


public class EquipManagePlayerRosterBoxUI : UIBase
{
	public delegate void dgOnClickPlayerRoster(TeamManage.Equip.RosterType rosterType);
	public dgOnUIEvent onCloseEvent = null;
	public dgOnClickPlayerRoster onClickPlayerRoster = null;

	List<EquipManagePlayerRosterItem> listRosterItem;

	public override void Init()
	{
		base.Init();
		FindRosterItem();
		CloseRosterUI();
	}

	void FindRosterItem()
	{
		if (listRosterItem == null)
		{
			listRosterItem = new List<EquipManagePlayerRosterItem>();
		}

		// Init must run before Apply, which reads listRosterItem.
		GameObjectUtil.FindChildInComponents<EquipManagePlayerRosterItem>(transform, listRosterItem);

		for (int i = 0; i < listRosterItem.Count; ++i)
		{
			EquipManagePlayerRosterItem item = listRosterItem[i];

			item.Init();
			item.onClickRoster = new EquipManagePlayerRosterItem.dgOnClickRoster(OnFilter);
		}
	}

	public override void Clear()
	{
		listRosterItem.Clear();
		listRosterItem = null;

		base.Clear();
	}

	public void Apply(TeamManage.Equip.RosterType rosterType)
	{
		OpenRosterUI();

		if (0 < listRosterItem.Count)
		{
			for (int i = 0; i < listRosterItem.Count; ++i)
			{
				var item = listRosterItem[i];
				item.Apply(rosterType);
			}
		}
	}

	void OpenRosterUI()
	{
		SetActive(true);
	}

	public void CloseRosterUI()
	{
		if (onCloseEvent != null)
		{
			onCloseEvent();
		}

		SetActive(false);
	}

	/// <summary>
	/// Unlike the sort box, a pick here leaves the box open, so closing is up to the caller.
	/// </summary>
	void OnFilter(TeamManage.Equip.RosterType rosterType)
	{
		if (onClickPlayerRoster != null)
		{
			onClickPlayerRoster(rosterType);
		}
	}

}
