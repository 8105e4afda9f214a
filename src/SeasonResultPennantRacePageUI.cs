/*
 * Builds the pennant-race page of the season result: a top bar with the series and difficulty
 * titles, the ranking list for the user team's league and division, and the reward for the user
 * team's rank. Init must run before ApplyResult, because ApplyResult fills the rank list that Init
 * creates and the reward labels that Init sets. ApplyResult reads everything from the
 * SeasonManager singleton, and the Next button only plays a sound and forwards to onNextPage.
 */
using UnityEngine;

public partial class SeasonResultPennantRacePageUI : UIBase
{
	[SerializeField] private SeasonResultTopbarInfoUI	uiTopbarInfo;
	[SerializeField] private RewardGroupUI				uiRewardInfo;
	[SerializeField] private GameObject					goRoot_TeamRankList;
	private SeasonTeamRankScrollViewUI					uiTeamRankList; // ScrollView 인데 하나만 사용

	[SerializeField] private UIButton	button_Next;

	public dgOnUIEvent				onNextPage;

	private SeasonManager seasonMgr
	{
		get { return Singleton<SeasonManager>.Inst; }
	}

	public override void Init()
	{
		base.Init();

		if (uiRewardInfo != null)
			uiRewardInfo.Init();

		// The null check stops a repeated Init from building a second rank list; Clear nulls the
		// field so the next Init builds a fresh one.
		if (uiTeamRankList == null)
			uiTeamRankList = MakeUI<SeasonTeamRankScrollViewUI>(goRoot_TeamRankList, new UIResc(AppResc.prefab_TeamRank));

		SetDefaultUI();
	}

	public override void Clear()
	{
		if (uiTeamRankList != null)
		{
			uiTeamRankList.Clear();
			uiTeamRankList = null;
		}

		base.Clear();
	}

	private void SetDefaultUI()
	{
		UIUtil.SetButton(button_Next, true, Manage.Utility.GetString(911107));
	}

	public void ApplyResult()
	{
		SetTitlebarInfo();

		// teamRank stays null when there is no user team, so the ranking list is not applied and
		// SetRewardInfo returns without touching the reward group.
		Season.TeamRanking teamRank = null;

		Season.Team team = seasonMgr.userTeam;
		if (team != null)
		{
			teamRank = seasonMgr.teamRanking.GetRanking(team.league, team.division);
			SetRankingInfo(teamRank);
		}

		SetRewardInfo(teamRank);
	}

	private void SetTitlebarInfo()
	{
		string seriesName = Manage.Utility.GetString(911117);
		string platonName = string.Empty;
		string seriesTitle;

		SeasonSetInfo seasonSet = seasonMgr.seasonSetInfo;
		SeasonSettingDifficult difficultData = Season.Utility.GetSeasonDifficultData(seasonSet.seasonLevel);
		string difficultName = Manage.Utility.GetString(difficultData.nameStringID);
		
		seriesTitle = Manage.Utility.GetStringFormat(911036, difficultName);
		platonName	= Season.App.Utility.GetSeasonResultTitle(seasonMgr.seasonInfo.seriesType, seasonMgr.userTeamLeague);

		uiTopbarInfo.Apply(seriesName, platonName, seriesTitle);
	}

	private void SetRankingInfo(Season.TeamRanking ranking)
	{
		uiTeamRankList.Apply(ranking);
	}

	private void SetRewardInfo(Season.TeamRanking ranking)
	{
		if (ranking == null)
			return;

		SeasonSetInfo seasonSet = seasonMgr.seasonSetInfo;
		int diffLevel = seasonSet.seasonLevel;
		float rewardCostRate	= Season.Utility.GetSeasonDifficultRewardCostRate(diffLevel);

		// Looks for the entry whose teamID matches the user team and shows only that one; if no
		// entry matches, the reward group keeps its previous contents.
		foreach (var teamInfo in ranking.teamRanks)
		{
			if (seasonMgr.userTeamID != teamInfo.teamID)
				continue;

			// Rewards depend on both the user team's rank and the difficulty level.
			ItemUnit[] rewardItems = Season.Utility.GetTeamRankReward(teamInfo.ranking, diffLevel);

			uiRewardInfo.ApplyInfo(teamInfo.ranking, rewardItems, seasonMgr.seasonInfo);
			break;
		}
	}

	public void OnNextPage()
	{	
		// The sound plays even when no onNextPage handler is set.
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (onNextPage != null)
			onNextPage();
	}
}


public partial class SeasonResultPennantRacePageUI : UIBase
{
	[System.Serializable]
	private class RewardGroupUI
	{
		[SerializeField] private UILabel label_UserRankTitle;
		[SerializeField] private UILabel label_UserRank;
		[SerializeField] private UILabel label_PostSeasonDesc;


		[SerializeField] private UILabel label_RewardDesc;
		[SerializeField] private Unit.ItemUnitUI[]	unit_Item;
		[SerializeField] private UIGrid	uiGrid;
		
		public void Init()
		{
			UIUtil.SetLabel(label_UserRankTitle, Manage.Utility.GetString(911118));
			UIUtil.SetLabel(label_RewardDesc, Manage.Utility.GetString(911106));
		}

		public void ApplyInfo(int rank, ItemUnit[] items, SeasonInfo info)
		{
			ApplyItem(items);

			UIUtil.SetLabel(label_UserRank, rank);

			int postSeasonDescStringID = 0;
			// Level 1 comes first and picks 911135 whatever isHasPostSeason says; otherwise the
			// post-season flag picks 911121 (false) or 911120 (true).
			if (info.seasonLevel == 1)
				postSeasonDescStringID = 911135;
			else if (info.isHasPostSeason == false)
				postSeasonDescStringID = 911121;
			else
				postSeasonDescStringID = 911120;

			UIUtil.SetLabel(label_PostSeasonDesc, postSeasonDescStringID);
		}

		private void ApplyItem(ItemUnit[] items)
		{
			if (items == null)
				return;

			// Slot i shows items[i] only if the array is long enough and the item is valid,
			// otherwise it is hidden; two valid items and four slots leave slots 2 and 3 hidden.
			for (int i = 0; i < unit_Item.Length; ++i)
			{
				if (items.Length > i && items[i].isValid)
				{
					unit_Item[i].Apply(items[i], false);
					unit_Item[i].SetToolTip(Singleton<ItemToolTip>.Inst, true);
				}
				else
				{
					unit_Item[i].SetActive(false);
				}
			}
			
			// Reposition runs after the loop so the grid closes the gaps left by hidden slots.
			uiGrid.Reposition();
		}
	}
}
