/*
 * One line of the weekly versus reward list for a single rank kind. Apply stores the kind and
 * versus info, then SetTitle picks the heading and SetAchievement works out a rank value. That
 * rank drives SetRewardInfo, which looks up the reward row and either shows up to three item icons
 * or the empty-reward label.
 */
using UnityEngine;

public class VersusWeeklyRewardListItem : UIBase
{
	/// <summary>
	/// The values double as indices into uiRewardItems, so that array needs at least three entries.
	/// </summary>
	public enum eRewardIconType
	{
		Money,
		Item1,
		Item2,
	}

	[SerializeField]
	private UILabel label_Title;
	[SerializeField]
	private UILabel label_Achievement;
	[SerializeField]
	private UILabel label_RewardEmpty;
	[SerializeField]
	private GameObject go_RewardGroup;
	[SerializeField]
	private Unit.ItemUnitUX[] uiRewardItems = new Unit.ItemUnitUX[3];

	private Versus.eRankKind currRewardType;
	private VersusInfo currVsInfo;

	public void Apply(Versus.eRankKind eType, VersusInfo vsInfo)
	{
		// Null info is ignored, keeping whatever the item showed before.
		if (vsInfo == null)
			return;

		currRewardType = eType;
		currVsInfo = vsInfo;

		SetTitle();
		SetAchievement();
	}

	private void SetTitle()
	{
		int titleStringID = 0;

		// A kind not listed here leaves the ID at 0.
		switch (currRewardType)
		{
			case Versus.eRankKind.UserRank:
				titleStringID = 912026;
				break;
			case Versus.eRankKind.UserClass:
				titleStringID = 912027;
				break;
			case Versus.eRankKind.MaxSuccessive:
				titleStringID = 912028;
				break;
			case Versus.eRankKind.HomeRun:
				titleStringID = 912029;
				break;
			case Versus.eRankKind.StrikeOut:
				titleStringID = 912030;
				break;
		}

		UIUtil.SetLabel(label_Title, titleStringID, null);
	}

	private void SetAchievement()
	{
		int rank = 0;
		string achievement = string.Empty;

		switch (currRewardType)
		{
			case Versus.eRankKind.UserRank:
				rank = currVsInfo.resultInfo.rank_Point;
				achievement = Manage.Utility.GetStringFormat(900414, rank);
				break;
			// Class rank counts only once playCount reaches the table's playCountForDefaultReward.
			// Below that, rank stays 0 and the fallback text is shown.
			case Versus.eRankKind.UserClass:
				{
					VersusDefineData defineData = VersusDefineTBL.GetData();
					if (defineData.playCountForDefaultReward <= currVsInfo.resultInfo.playCount)
					{
						// This branch reads rankPoint, while UserRank reads rank_Point; the two
						// are separate fields.
						rank = currVsInfo.resultInfo.rankPoint;
						VersusUserGroupPointData groupData = VersusUserGroupPointTBL.GetData(currVsInfo.modeType, currVsInfo.resultInfo.rankPoint);
						if (groupData != null)
						{
							// Here rank becomes the class ID rather than a position, and the class
							// name replaces the formatted rank.
							rank = groupData.classID;
							achievement = Manage.Utility.GetString(groupData.classNameStringID);
						}
					}
				}
				break;
			case Versus.eRankKind.MaxSuccessive:
				rank = currVsInfo.resultInfo.rank_Successive;
				achievement = Manage.Utility.GetStringFormat(900414, rank);
				break;
			case Versus.eRankKind.HomeRun:
				rank = currVsInfo.resultInfo.rank_HomeRun;
				achievement = Manage.Utility.GetStringFormat(900414, rank);
				break;
			case Versus.eRankKind.StrikeOut:
				rank = currVsInfo.resultInfo.rank_StrikeOut;
				achievement = Manage.Utility.GetStringFormat(900414, rank);
				break;
		}

		// Rank 0 means nothing was achieved for this kind. For example, a StrikeOut rank of 0
		// replaces the formatted text with string 912079, and SetRewardInfo then looks up a reward
		// for rank 0.
		if (rank == 0)
			achievement = Manage.Utility.GetString(912079);

		UIUtil.SetLabel(label_Achievement, achievement, null);
		SetRewardInfo(rank);
	}

	private void SetRewardInfo(int rank)
	{
		// The group lookup uses rankPoint for every rank kind. When it fails, the empty label
		// shows even if a reward row exists for this kind.
		VersusUserGroupPointData groupData = VersusUserGroupPointTBL.GetData(currVsInfo.modeType, currVsInfo.resultInfo.rankPoint);
		if (groupData != null)
		{
			Versus.eModeType modeType = currVsInfo.modeType;
			VersusNewResultRewardData rewardData = VersusNewWeeklyResultRewardTBL.GetData(modeType, currRewardType, rank);
			if (rewardData != null)
			{
				UIUtil.SetActive(go_RewardGroup, true);
				UIUtil.SetActive(label_RewardEmpty, false);
				SetRewardIcon(currVsInfo, rewardData);
				return;
			}
		}

		UIUtil.SetActive(go_RewardGroup, false);
		UIUtil.SetActive(label_RewardEmpty, true);
	}

	private void SetRewardIcon(VersusInfo vsInfo, VersusNewResultRewardData rewardData)
	{
		// All three icons are re-initialised on every call before being filled.
		for (int i = 0; i < uiRewardItems.Length; i++)
		{
			uiRewardItems[i].Init(new UIResc(AppResc.uiItemUnit42R), Singleton<ItemToolTip>.Inst);
		}

		// The money icon is always filled, using the game-money item's ID and rewardMoney cast to
		// int.
		ItemTBLData moneyData = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);
		uiRewardItems[(int)eRewardIconType.Money].Apply(new ItemUnit(moneyData.uID, (int)rewardData.rewardMoney), true, false);

		// An item slot is used only when its ID is positive; otherwise its root is hidden.
		if (0 < rewardData.rewardItemId1)
			uiRewardItems[(int)eRewardIconType.Item1].Apply(new ItemUnit(rewardData.rewardItemId1, rewardData.rewardItemValue1), true, false);
		else
			UIUtil.SetActive(uiRewardItems[(int)eRewardIconType.Item1].goItemRoot, false);

		if (0 < rewardData.rewardItemId2)
			uiRewardItems[(int)eRewardIconType.Item2].Apply(new ItemUnit(rewardData.rewardItemId2, rewardData.rewardItemValue2), true, false);
		else
			UIUtil.SetActive(uiRewardItems[(int)eRewardIconType.Item2].goItemRoot, false);
	}
}
