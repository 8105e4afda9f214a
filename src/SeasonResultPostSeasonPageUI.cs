/*
 * Builds the post-season result page: a top bar with the difficulty title, a tournament view fed
 * from seasonMgr.postSeason, and the user team's post-season finish with its rewards. ApplyResult
 * fills the title, the tournament and the rewards in that order, reading all of them from the
 * SeasonManager singleton. Init must run first so that the reward slots exist. The tournament view
 * is not created in Init; it is created on the first ApplyResult.
 */
using UnityEngine;

public partial class SeasonResultPostSeasonPageUI : UIBase
{
	[SerializeField] private SeasonResultTopbarInfoUI		uiTopbarInfo;
	[SerializeField] private RewardGroupUI					uiRewardInfo;
	[SerializeField] private GameObject						goRoot_PSTournament;
	private SeasonResultPostSeasonTournamentUI				uiTournamentInfo;
	[SerializeField] private UIButton						button_Next;

	public dgOnUIEvent	onNextPage;

	private SeasonManager seasonMgr
	{
		get { return Singleton<SeasonManager>.Inst; }
	}

	public override void Init()
	{
		base.Init();
		
		uiRewardInfo.Init();

		SetDefaultUI();
	}

	public override void Clear()
	{
		base.Clear();
	}

	private void SetDefaultUI()
	{
		UIUtil.SetButton(button_Next, true, Manage.Utility.GetString(911107));
	}

	public void ApplyResult()
	{
		SetTitlebarInfo();
		SetTournamentInfo();
		SetRewardInfo();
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

	private void SetTournamentInfo()
	{
		// Created on first use and reused on later calls; if MakeUI returns null, the tournament
		// part is skipped while the title and rewards are still filled.
		if (uiTournamentInfo == null)
			uiTournamentInfo = MakeUI<SeasonResultPostSeasonTournamentUI>(goRoot_PSTournament, new UIResc(AppResc.prefab_PSTournament));
		
		if (uiTournamentInfo == null)
			return;

		uiTournamentInfo.Apply(seasonMgr.postSeason);
	}



	private void SetRewardInfo()
	{
		uiRewardInfo.Apply(seasonMgr);
	}
	
	/// <summary>
	/// Unlike the pennant-race page, no UI sound plays here before the callback.
	/// </summary>
	public void OnNextPage()
	{
		if (onNextPage != null)
			onNextPage();
	}
}


public partial class SeasonResultPostSeasonPageUI : UIBase
{
	[System.Serializable]
	private class RewardGroupUI
	{
		//	타이틀 + 유저의 우승 팀 텍스트
		[SerializeField] private UILabel label_UserAwardRankTitle;
		[SerializeField] private UILabel label_UserAwardRankDesc;
		[SerializeField] private UILabel label_RankRewardTitle;
		/// <summary>
		/// SetRewardItemInfo indexes slots 0 to 2 directly, so the serialized array must keep at
		/// least three elements.
		/// </summary>
		[SerializeField] private Unit.ItemUnitUX[] uxRewardItems = new Unit.ItemUnitUX[3];
		[SerializeField] private UILabel label_RankResultDesc;
		[SerializeField] private UILabel label_RewardDesc;
		[SerializeField] private GameObject go_RewardEmpty;
		[SerializeField] private UILabel label_RewardEmpty;

		public void Init()
		{
			UIUtil.SetLabel(label_UserAwardRankTitle, Manage.Utility.GetString(911118));

			for (int i = 0; i < uxRewardItems.Length; ++i)
				uxRewardItems[i].Init(new UIResc(AppResc.uiItemUnit64R), (Unit.ItemUnitUI.ToolTip)Singleton<ItemToolTip>.Inst);

			UIUtil.SetLabel(label_RankRewardTitle, Manage.Utility.GetString(911114));
			UIUtil.SetLabel(label_RewardDesc, Manage.Utility.GetString(911106));
			// The empty-reward marker starts hidden, and SetRewardItemInfo decides whether to show
			// it.
			UIUtil.SetActive(go_RewardEmpty, false);
			UIUtil.SetLabel(label_RewardEmpty, Manage.Utility.GetString(911163));
		}

		public void Apply(SeasonManager seasonMgr)
		{
			// seriesRank is stored as an int and is cast to SeasonSeries only to choose the
			// description string.
			int seriesResult = seasonMgr.seasonInfo.seriesRank;

			SetUserRankInfo(seasonMgr);
			SetRewardItemInfo(seasonMgr);
			SetRankResultDesc((SeasonSeries)seriesResult);
		}

		private void SetUserRankInfo(SeasonManager seasonMgr)
		{
			int seriesResult = seasonMgr.seasonInfo.seriesRank;

			string seriseResultName = Season.App.Utility.GetPostSeasonSeriseResultName(seriesResult, seasonMgr.userTeamLeague);
			UIUtil.SetLabel(label_UserAwardRankDesc, seriseResultName);
		}

		private void SetRewardItemInfo(SeasonManager seasonMgr)
		{
			int index = 0;
			// If no table index is found, or there is no row for that index and level, the method
			// returns early and the slots and empty marker keep their state from Init or the
			// previous Apply.
			if (Season.Utility.CheckPostSeasonResultTBLIndex(out index) == false)
				return;

			SeasonPostSeasonRewardData rewardData = SeasonPostSeasonRewardTBL.GetData(index, seasonMgr.seasonLevel);
			if (rewardData == null)
				return;

			bool isRewardEmpty = true;

			// Each of the three reward positions either shows its item or hides its slot, and the
			// empty marker appears only when all three are missing; if only reward 0 exists, slots
			// 1 and 2 are hidden and the marker stays hidden.
			for (int i = 0; i < 3; ++i)
			{
				ItemUnit rewardItem;
				if (rewardData.GetRewardItem(i, out rewardItem) == false)
				{
					UIUtil.SetActive(uxRewardItems[i].goItemRoot, false);
					continue;
				}

				UIUtil.SetActive(uxRewardItems[i].goItemRoot, true);
				uxRewardItems[i].Apply(rewardItem, true, false);
				isRewardEmpty = false;
			}

			UIUtil.SetActive(go_RewardEmpty, isRewardEmpty);
		}

		private void SetRankResultDesc(SeasonSeries seriesRank)
		{
			int labelStringID = 0;
			// Only SeasonSeries.SeriesResult gets 911148; every other series rank falls to 911149.
			switch (seriesRank)
			{
				case SeasonSeries.SeriesResult:		labelStringID = 911148; break;
				default:							labelStringID = 911149; break;
			}

			UIUtil.SetLabel(label_RankResultDesc, labelStringID);
		}
	}
}
