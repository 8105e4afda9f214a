/*
 * Fills the current user's club war ranking panel (rank, point breakdown, member bonus and rank
 * reward items) from the ClubManager singleton's club war info. Init must run before Apply because
 * it creates the reward item slots that SetItemReward fills. Apply always leaves the detail
 * section collapsed, and ShowDetailInfo toggles it afterwards.
 */
using UnityEngine;

public class ClubWarUserRankingInfoUI : UIBase
{
	[SerializeField]
	private UILabel label_Rank;
	[SerializeField]
	private UILabel label_PointTotal;

	[SerializeField]
	private GameObject go_DetailPoint;
	[SerializeField]
	private UILabel label_PointBase;
	[SerializeField]
	private UILabel label_PointBonus;

	[SerializeField]
	private UILabel label_ClubMember;
	[SerializeField]
	private UILabel label_MemberBonus;


	[SerializeField]
	private ToolTip uiToolTip;

	[SerializeField]
	private Unit.ItemUnitUX[] uxItemUnits;

	[SerializeField]
	private GameObject go_RewardEmpty;


	private ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

	public void Init()
	{
		// This is the same default reward point threshold that SetItemReward checks before it
		// shows any reward.
		var defPoint = (int)ClubBattleDefineTBL.GetData(ClubBattleDefine.Default_Reword_Point);
		if(null != uiToolTip)
			uiToolTip.SetString(Manage.Utility.GetStringFormat(970539, defPoint));

		// 보상 아이템
		for(var i = 0; i < uxItemUnits.Length; ++i)
		{
			// Builds a slot only if it has none yet, so calling Init again reuses the existing
			// slots.
			if(null == uxItemUnits[i].gcItemUnit)
				uxItemUnits[i].Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);
			uxItemUnits[i].goItemRoot.SetActive(false);
		}
	}

	public void Apply()
	{
		var userRanking = clubMgr.clubWarInfo.warRankingInfo.GetUserRanking();
		// With no ranking data, every label keeps its previous text.
		if(null == userRanking)
			return;

		// A rank of 0 or below shows as "---".
		UIUtil.SetLabel(label_Rank, 0 >= userRanking.clubWarRank ? "---" : userRanking.clubWarRank.ToString());

		UIUtil.SetLabel(label_PointTotal, Manage.Utility.GetStringFormat(970537, Manage.Utility.GetMoneyText(userRanking.clubWarTotalPoint)));

		UIUtil.SetLabel(label_PointBase, Manage.Utility.GetMoneyText(userRanking.clubWarBasePoint));
		UIUtil.SetLabel(label_PointBonus, Manage.Utility.GetMoneyText(userRanking.clubWarBonusPoint));

		UIUtil.SetLabel(label_ClubMember, Manage.Utility.GetStringFormat(970530, userRanking.clubWarEnterMemberCnt, userRanking.clubWarTotalMemberCnt));

		// The bonus ratio is looked up by the number of members who entered, not by the total
		// member count.
		var bonusRatio = ClubBattlePointBonusRatioTBL.GetData(userRanking.clubWarEnterMemberCnt);
		UIUtil.SetLabel(label_MemberBonus, Manage.Utility.GetStringFormat(970531, userRanking.clubWarEnterMemberCnt, bonusRatio));
		SetItemReward(userRanking.clubWarRank);

		ShowDetailInfo(false);
	}

	public void ShowDetailInfo(bool isDetail)
	{
		UIUtil.SetActive(go_DetailPoint, isDetail);
		UIUtil.SetActive(label_MemberBonus, isDetail);
	}

	private void SetItemReward(int rank)
	{
		var defPoint = (long)ClubBattleDefineTBL.GetData(ClubBattleDefine.Default_Reword_Point);
	
		var userPoint = clubMgr.clubWarInfo.warContributionInfo.GetUserPoint();

		var rewardData = ClubBattleRankingRewardTBL.GetRewardData(rank);

		var isEmptyReward = true;
		// Rewards appear only when the rank has reward data, the user's points reach the default
		// threshold and the club war is open. Slots are filled by index, so RewardItem must not be
		// longer than uxItemUnits or RewardItemValue.
		if(null != rewardData && defPoint <= userPoint && clubMgr.clubWarInfo.isOpenedClubWar && null != rewardData.RewardItem)
		{
			for(var i = 0; i < rewardData.RewardItem.Length; ++i)
			{
				// A negative item id still fills its slot but does not count as a reward.
				if(0 <= rewardData.RewardItem[i])
					isEmptyReward = false;

				var item = new ItemUnit(rewardData.RewardItem[i], rewardData.RewardItemValue[i]);
				uxItemUnits[i].Apply(item, true);
			}
		}

		UIUtil.SetActive(go_RewardEmpty, isEmptyReward);
	}
}
