/*
 * Builds one player-award page: the ranking for the given award type, the best rank reached by a
 * user-team player in the matching position category, and two reward slots, one for an item and
 * one for a game-money amount. Init must prepare both reward slots before ApplyResult. ApplyResult
 * stores the award type first, because all three of its steps read it.
 */
using UnityEngine;

public partial class SeasonResultPlayerAwardPageUI : UIBase
{
	[SerializeField] private SeasonAwardRankViewUI	uiRankInfo;
	[SerializeField] private Unit.StringUIs			stringUIs;
	[SerializeField] private UILabel				label_MyPlayerBestRank;
	[SerializeField] private Unit.ItemUnitUX[]		uxRewardItem;

	private Season.PlayerAwardType awardType;

	private SeasonManager seasonMgr
	{
		get { return Singleton<SeasonManager>.Inst; }
	}

	private int userTeamID
	{
		get { return seasonMgr.userTeamID; }
	}

	public override void Init()
	{
		base.Init();

		SetDefaultUI();

		uiRankInfo.Init();
		// Slots 0 and 1 are both used here and in SetRewardInfo, so uxRewardItem needs at least
		// two elements.
		uxRewardItem[0].Init(new UIResc(AppResc.uiItemUnit64R), (Unit.ItemUnitUI.ToolTip)Singleton<ItemToolTip>.Inst);
		uxRewardItem[1].Init(new UIResc(AppResc.uiItemUnit64R), (Unit.ItemUnitUI.ToolTip)Singleton<ItemToolTip>.Inst);
	}

	public override void Clear()
	{
		base.Clear();
	}

	private void SetDefaultUI()
	{
        Unit.StringUIs.SetLabel(stringUIs, 0,		Manage.Utility.GetString(911224));
        Unit.StringUIs.SetLabel(stringUIs, 1,		Manage.Utility.GetString(911225));
		Unit.StringUIs.SetLabel(stringUIs, 2,		Manage.Utility.GetString(911226));

	}

	public void ApplyResult(Season.PlayerAwardType type)
	{
		awardType = type;

		SetUserPlayerBestRank();

		SetAwardRankList();

		SetRewardInfo();
	}

	private void SetUserPlayerBestRank()
	{
		int positionType = 0; //	0 : TotalRank, 1 : P, 2 : B, 3 : CP

		Season.PlayerAwardType awardType = this.awardType;
		// Season_MVP and Series_MVP both use the total rank, and any award type not listed also
		// keeps 0.
		switch (awardType)
		{
		case Season.PlayerAwardType.Best_CP:		positionType = 3; break;
		case Season.PlayerAwardType.Best_Pitcher:	positionType = 1; break;
		case Season.PlayerAwardType.Best_Batter:	positionType = 2; break;
		case Season.PlayerAwardType.Season_MVP:
		case Season.PlayerAwardType.Series_MVP:		positionType = 0; break;
		}

		int userTeamRank = seasonMgr.playerPosRanking.GetTopPlayerRankOfTeam(userTeamID, positionType);

		// A rank of 0 means no user-team player is ranked, so string 911228 replaces the number.
		UIUtil.SetLabel(label_MyPlayerBestRank, userTeamRank == 0 ? Manage.Utility.GetString(911228) : userTeamRank.ToString());
	}

	private void SetAwardRankList()
	{
		uiRankInfo.Apply(awardType);
	}

	private void SetRewardInfo()
	{
		// Both rewards shown are the ones for rank 1 of this award.
		ItemUnit rewardItem = Season.Utility.GetPlayerRewardItem(awardType, 1);
		uxRewardItem[0].Apply(rewardItem, true, false);

		SeasonSetInfo seasonSet	= seasonMgr.seasonSetInfo;


		float rewardCostRate;

		rewardCostRate	= Season.Utility.GetSeasonDifficultRewardCostRate(seasonSet.seasonLevel);


		// The point reward is scaled by difficulty and rounded down; 333 points at a rate of 1.5
		// gives 499.5, shown as 499.
		int point		= UnityEngine.Mathf.FloorToInt(Season.Utility.GetPlayerRewardPoint(awardType, 1) * rewardCostRate);
		ItemTBLData pointData = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);
		// Wrapping the amount as an ItemUnit of the GameMoney item lets it use the same slot type
		// as the item reward.
		ItemUnit rewardPoint = new ItemUnit(pointData.uID, point);
		uxRewardItem[1].Apply(rewardPoint, true, false);
	}
}
