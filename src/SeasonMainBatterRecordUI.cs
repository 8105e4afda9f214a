/*
 * Builds a season-wide batter leaderboard. Eight sortable column tags are set: counting stats when
 * isNextRecord is true, rate stats otherwise. A default sort column is chosen if none is set yet,
 * and the season manager's batter ranking is then written row by row into the inherited list.
 * Apply runs the title setup before the list fill, so the default sortType is in place before the
 * ranking is queried. Each row is flagged when the batter's team is the user's team.
 */
using System;
using System.Collections.Generic;
using Manage;
using UnityEngine;

public class SeasonMainBatterRecordUI : SeasonPlayerRecordListGroupUI
{
	protected SeasonManager seasonMgr
	{
		get
		{
			return Singleton<SeasonManager>.Inst;
		}
	}

	protected Season.PlayerRecRanking seasonRecRanking
	{
		get
		{
			return this.seasonMgr.playerRecRanking;
		}
	}

	public void Apply(TeamRecord teamRecord)
	{
		this.RefreshRecordTitle();
		this.RefreshRecordList();
		this.SetTitle(900308);
		this.SetDescLabel(911085);
	}

	protected override void RefreshRecordTitle()
	{
		if (this.isNextRecord)
		{
			this.SetSortTag(0, UnitEnum.PlayerRecord.B_RBI, Utility.GetString(900107));
			this.SetSortTag(1, UnitEnum.PlayerRecord.B_Runs, Utility.GetString(900108));
			this.SetSortTag(2, UnitEnum.PlayerRecord.B_StealSuccess, Utility.GetString(900112));
			this.SetSortTag(3, UnitEnum.PlayerRecord.B_Balls, Utility.GetString(900110));
			this.SetSortTag(4, UnitEnum.PlayerRecord.B_StrikeOut, Utility.GetString(900109));
			this.SetSortTag(5, UnitEnum.PlayerRecord.B_Hit2, Utility.GetString(900140));
			this.SetSortTag(6, UnitEnum.PlayerRecord.B_Hit3, Utility.GetString(900141));
			this.SetSortTag(7, UnitEnum.PlayerRecord.B_Homerun, Utility.GetString(900106));
			// A sortType still at the enum's default value means nothing was chosen yet, so RBI
			// becomes the column with sortLesser false; a column already chosen is kept.
			if (this.sortType == default(UnitEnum.PlayerRecord))
			{
				this.sortType = UnitEnum.PlayerRecord.B_RBI;
				this.sortLesser = false;
			}
		}
		else
		{
			this.SetSortTag(0, UnitEnum.PlayerRecord.B_AVG, Utility.GetString(900115));
			this.SetSortTag(1, UnitEnum.PlayerRecord.B_Game, Utility.GetString(900146));
			this.SetSortTag(2, UnitEnum.PlayerRecord.B_Bat, Utility.GetString(900101));
			this.SetSortTag(3, UnitEnum.PlayerRecord.B_AB, Utility.GetString(900113));
			this.SetSortTag(4, UnitEnum.PlayerRecord.B_HIT, Utility.GetString(900114));
			this.SetSortTag(5, UnitEnum.PlayerRecord.B_SLG, Utility.GetString(900117));
			this.SetSortTag(6, UnitEnum.PlayerRecord.B_OBP, Utility.GetString(900116));
			this.SetSortTag(7, UnitEnum.PlayerRecord.B_OPS, Utility.GetString(900118));
			// Same default rule as the other page, with batting average as the starting column.
			if (this.sortType == default(UnitEnum.PlayerRecord))
			{
				this.sortType = UnitEnum.PlayerRecord.B_AVG;
				this.sortLesser = false;
			}
		}
		// The current column and direction are reapplied after all eight tags are set.
		this.SortList(this.sortType, this.sortLesser);
	}

	protected override void RefreshRecordList()
	{
		this.ClearRecords();
		// The manager's ranking is rebuilt before it is read, so the rows reflect current season
		// records.
		this.seasonMgr.RefreshPlayerRecRanking();
		List<BatterRecord> batterRecordRanking = this.seasonRecRanking.GetBatterRecordRanking(this.sortType, this.IsRequireBats(this.sortType), true);
		// The returned list is reversed in place when sortLesser is set, so row 0 then holds what
		// was the last entry.
		if (this.sortLesser)
		{
			batterRecordRanking.Reverse();
		}
		int row = 0;
		foreach (BatterRecord batterRecord in batterRecordRanking)
		{
			// Team ownership is checked per row, so rows from different teams in one list can be
			// marked differently.
			bool isUserTeam = this.seasonMgr.IsUserTeam(batterRecord.teamID);
			this.ApplyRecord(row, batterRecord, false, isUserTeam);
			row++;
		}
		this.RefreshUI();
	}

	/// <summary>
	/// True only for the four rate columns AVG, OBP, SLG and OPS; counting columns such as hits or
	/// RBI give false. The result goes in as the second argument of GetBatterRecordRanking.
	/// </summary>
	private bool IsRequireBats(UnitEnum.PlayerRecord type)
	{
		return type == UnitEnum.PlayerRecord.B_AVG || type == UnitEnum.PlayerRecord.B_OBP || type == UnitEnum.PlayerRecord.B_SLG || type == UnitEnum.PlayerRecord.B_OPS;
	}

	public void OnClickSoundChoice()
	{
	}
}
