/*
 * Shows one group of season missions in a scrolling grid. Apply clears the pooled items and walks
 * the mission table. It adds an item for each entry whose group equals the requested MissionGroup
 * and for which the mission manager returns info. Items come from a pool made in Init, so Init
 * must run before Apply. Clicking an item raises onClickSeasonMission and then updates every
 * item's selection mark.
 */
using System.Collections.Generic;
using Manage;
using UnityEngine;

public class SeasonMainMissionListUI : UIBase
{
	public override void Init()
	{
		base.Init();
		if (this.pool_ListItem == null)
		{
			// The pool is created only on the first Init; later calls reuse it.
			this.pool_ListItem = GameObjectPool.MakeComponent(base.gameObject, UIManager.LoadOBJ(new UIResc(this.prefab_ListItem)), 30, 5);
		}
	}

	public override void Clear()
	{
		base.Clear();
	}

	private void ClearListItem()
	{
		// The grid is repositioned only when Remove reports that items were taken off.
		if (this.pool_ListItem.Remove(this.uiGrid.gameObject))
		{
			this.uiGrid.Reposition();
		}
	}

	public void Apply(SeasonMainMissionListUI.MissionGroup groupType, Season.MissionManager missionMgr)
	{
		this.ClearListItem();
		Dictionary<int, SeasonMissionData> dataList = SeasonMissionTBL.GetDataList();
		foreach (SeasonMissionData seasonMissionData in dataList.Values)
		{
			// The group is compared as an int, so BatterMission selects table rows whose group is
			// 2.
			if (seasonMissionData.group == (int)groupType)
			{
				Season.MissionInfo missionInfo = missionMgr.GetMissionInfo(seasonMissionData.uID);
				// Missions the manager has no info for are skipped rather than shown empty.
				if (missionInfo != null)
				{
					this.AddItem(missionInfo);
				}
			}
		}
		this.RefreshScrollUI();
	}

	private void AddItem(Season.MissionInfo missionInfo)
	{
		GameObject itemObject = this.pool_ListItem.AddChild(this.uiGrid.gameObject);
		if (itemObject != null)
		{
			SeasonMissionListItem item = itemObject.GetComponent<SeasonMissionListItem>();
			if (item != null)
			{
				item.Apply(missionInfo);
				item.onClickSeasonMission = new dgOnUIEventArg1(this.OnClickSelectMission);
			}
		}
	}

	private void RefreshScrollUI()
	{
		if (this.uiScrollView != null)
		{
			this.uiScrollView.ResetPosition();
		}
		if (this.uiGrid != null)
		{
			this.uiGrid.repositionNow = true;
		}
		// Scrolling is enabled only with more than five items: five missions keep the view fixed,
		// six enable it.
		this.uiScrollView.enabled = this.uiGrid.transform.childCount > 5;
	}

	private void RefreshMissionItems(int selectedMissionID)
	{
		int childCount = this.uiGrid.transform.childCount;
		for (int i = 0; i < childCount; i++)
		{
			SeasonMissionListItem item = this.uiGrid.GetChild(i).GetComponent<SeasonMissionListItem>();
			bool refresh = false;
			// Only the item whose uid matches gets the mark; all others are cleared, which removes
			// the previous selection.
			if (item.SEASON_MISSON_UID == selectedMissionID)
			{
				refresh = true;
			}
			item.RefreshSelectMark(refresh);
		}
	}

	public void OnClickSelectMission(int missionID)
	{
		if (this.onClickSeasonMission != null)
		{
			this.onClickSeasonMission(missionID);
		}
		// The owner's handler runs before the marks are updated.
		this.RefreshMissionItems(missionID);
	}

	public dgOnUIEventArg1 onClickSeasonMission;

	[SerializeField]
	private UIScrollView uiScrollView;

	[SerializeField]
	private UIGrid uiGrid;

	[SerializeField]
	private UIBase prefab_ListItem;

	private GameObjectPool pool_ListItem;

	/// <summary>
	/// Values match the group numbers stored in SeasonMissionData, starting at 1.
	/// </summary>
	public enum MissionGroup
	{
		PitcherMission = 1,
		BatterMission,
		TeamMission
	}
}
