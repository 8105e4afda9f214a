/*
 * Shows the club's daily and weekly missions as two scroll lists and passes every tap out through
 * the public callbacks, so the screen sends nothing itself. Apply reads the club manager's mission
 * object, sorts both kinds, then rebuilds each list row by row. Each row forwards a single reward
 * claim as a one-element list, the same shape the callbacks take for a batch. The owner has to
 * assign the callbacks before a tap, or the tap does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Club;

/// <summary>
/// 클럽 미션 화면: the daily and the weekly club missions, a row each, with their rewards.
/// </summary>
public class ClubMissionUI : UIBase
{
	[SerializeField] private Unit.ScrollViewUI	unit_DailyList;
	[SerializeField] private Unit.ScrollViewUI	unit_WeeklyList;

	public Action<Mission.ClubMissionType>	onClickRecieveAll		{ get; set; }
	public Action<int, int>					onClickMove				{ get; set; }
	public Action<List<int>>				onClickReward_Daily		{ get; set; }
	public Action<List<int>>				onClickReward_Weekly	{ get; set; }

	/// <summary>
	/// Read from the club manager on every use, so Apply sees whatever mission object the manager
	/// holds at that moment.
	/// </summary>
	private Mission mission { get { return Singleton<ClubManager>.Inst.mission; } }

	public override void Init()
	{
		base.Init();

		if (unit_DailyList != null)		unit_DailyList.Init();
		if (unit_WeeklyList != null)	unit_WeeklyList.Init();
	}

	/// <summary>
	/// Redraws both lists from the club manager's missions.
	/// </summary>
	public void Apply()
	{
		if (mission == null)
			return;

		// Sorting before the lists are rebuilt makes the row order follow the sorted order.
		mission.SortDailyMission();
		mission.SortWeeklyMission();

		ApplyList(unit_DailyList, mission.GetMissionList(Mission.ClubMissionType.Daily), OnClickReward_Daily);
		ApplyList(unit_WeeklyList, mission.GetMissionList(Mission.ClubMissionType.Weekly), OnClickReward_Weekly);
	}

	private void ApplyList(Unit.ScrollViewUI list, List<IMission> lstMission, Action<int> onReward)
	{
		if (list == null)
			return;

		// The list is emptied first, so a null mission list leaves the list empty rather than
		// showing old rows.
		list.RemoveAll();
		if (lstMission == null)
			return;

		for (int i = 0; i < lstMission.Count; ++i)
		{
			ClubMissionItem item = list.AddItem<ClubMissionItem>();
			if (item == null)
				continue;

			// Every row in one list gets the same reward handler, so a daily row's claim always
			// goes to onClickReward_Daily.
			item.onClickRecieve = onReward;
			item.onClickMove = OnClickMove;

			// The row is filled by its runtime type. A mission that is neither type keeps its
			// callbacks but shows no data.
			Club.MissionDailyData daily = lstMission[i] as Club.MissionDailyData;
			if (daily != null)
				item.Apply(daily);

			MissionWeeklyData weekly = lstMission[i] as MissionWeeklyData;
			if (weekly != null)
				item.Apply(weekly);
		}
	}

	/// <summary>
	/// 일일 미션 모두 받기.
	/// </summary>
	public void OnClickRecieveAllDaily()
	{
		if (onClickRecieveAll != null)
			onClickRecieveAll(Mission.ClubMissionType.Daily);
	}

	/// <summary>
	/// 주간 미션 모두 받기.
	/// </summary>
	public void OnClickRecieveAllWeekly()
	{
		if (onClickRecieveAll != null)
			onClickRecieveAll(Mission.ClubMissionType.Weekly);
	}

	private void OnClickReward_Daily(int uID)
	{
		if (onClickReward_Daily != null)
			onClickReward_Daily(new List<int> { uID });
	}

	private void OnClickReward_Weekly(int uID)
	{
		if (onClickReward_Weekly != null)
			onClickReward_Weekly(new List<int> { uID });
	}

	private void OnClickMove(int scene, int subScene)
	{
		if (onClickMove != null)
			onClickMove(scene, subScene);
	}
}
