/*
 * One ranking row that shows either a club entry or a single member's contribution entry. Each
 * Apply overload hides the other panel first, so only one panel is ever left visible. The two
 * nested panels hold their own serialized labels and fill them from the info passed in.
 * RefreshDetailInfo switches the club panel between its summary and detail labels after it has
 * been filled.
 */
using System;
using UnityEngine;

public class ClubWarTopRankItemUI : UIBase
{
	#region [UI] SerializeField
	[SerializeField]
	ClubInfoUI uiClubInfo;
	[SerializeField]
	ContributionInfoUI uiContributionInfo;
	#endregion [UI] SerializeField

	#region [Public] Method
	public void Apply(Club.ClubWarClubInfo info, bool isDetail)
	{
		// The contribution panel is hidden even when info is null, so a null club info leaves both
		// panels hidden.
		if (uiContributionInfo != null)
		{
			uiContributionInfo.SetActive(false);
		}

		if (info == null)
		{
			if (uiClubInfo != null)
				uiClubInfo.SetActive(false);
			return;
		}

		if (uiClubInfo != null)
			uiClubInfo.Apply(info, isDetail);
	}
	public void Apply(Club.ClubWarMemberInfo info)
	{
		// The club panel is hidden first, so a null member info leaves both panels hidden.
		if (uiClubInfo != null)
		{
			uiClubInfo.SetActive(false);
		}

		if (info == null)
		{
			if (uiContributionInfo != null)
				uiContributionInfo.SetActive(false);
			return;
		}

		if (uiContributionInfo != null)
			uiContributionInfo.Apply(info);
	}
	public void RefreshDetailInfo(bool isDetail = false)
	{
		// Only a visible club panel is switched, so calling this on a member row has no effect.
		// isActive reads activeSelf, the panel's own flag, not whether its parents are shown.
		if (uiClubInfo.isActive)
		{
			uiClubInfo.RefreshDetailInfo(isDetail);
		}
	}
	#endregion [Public] Method

	#region [class] ClubInfoUI
	[Serializable]
	public class ClubInfoUI
	{
		#region [UI] SerializeField
		[SerializeField]
		Unit.StringUIs					uiStrings;

		[SerializeField]
		Unit.ClubBaseUI					unit_ClubBase;

		[SerializeField]
		GameObject						go_Main;

		[SerializeField]
		UILabel							label_Rank;
		[SerializeField]
		UISprite						sprite_RankBG;

		[SerializeField]
		UILabel							label_ClubMember;
		[SerializeField]
		UILabel							label_ClubMemberDetail;
		[SerializeField]
		UILabel							label_TotalPoint;
		[SerializeField]
		UILabel							label_DetailPoint;
		#endregion [UI] SerializeField

		/// <summary>
		/// Stored by Apply and read by SetClubWarRankInfo, so Apply must run before the labels can
		/// be filled.
		/// </summary>
		Club.ClubWarClubInfo			rankInfo;


		public bool isActive { get { return go_Main.activeSelf; } }
		
		#region [Public] Method
		public void SetActive(bool isActive)
		{
			UIUtil.SetActive(go_Main, isActive);
		}

		public void Apply(Club.ClubWarClubInfo rankInfo, bool isDetail)
		{
			if (rankInfo == null)
				return;

			SetActive(true);

			this.rankInfo = rankInfo;

			Unit.StringUIs.SetLabel(uiStrings, (int)ClubWarTopRankInfoOnClubWarRankingInfo.RankLabel, 970533);

			if (unit_ClubBase != null)
				unit_ClubBase.Apply(rankInfo.clubBase);

			SetClubWarRankInfo();

			RefreshDetailInfo(isDetail);
		}

		/// <summary>
		/// Summary and detail labels are always shown as opposite sets. All four are filled in
		/// advance by Apply, so switching needs no new data.
		/// </summary>
		public void RefreshDetailInfo(bool isDetail)
		{
			UIUtil.SetActive(label_TotalPoint, !isDetail);
			UIUtil.SetActive(label_ClubMember, !isDetail);
			UIUtil.SetActive(label_DetailPoint, isDetail);
			UIUtil.SetActive(label_ClubMemberDetail, isDetail);
		}

		#endregion [Public] Method

		#region [Private] Method
		void SetClubWarRankInfo()
		{
			// Rank 0 is shown as "-" instead of a number.
			UIUtil.SetLabel(label_Rank, rankInfo.clubWarRank != 0 ? rankInfo.clubWarRank.ToString() : "-");
			UIUtil.SetLabel(label_ClubMember, Manage.Utility.GetStringFormat(970530, rankInfo.clubWarEnterMemberCnt, rankInfo.clubWarTotalMemberCnt));

			// The bonus ratio is looked up by the number of members who entered, and the detail
			// label shows it next to that count.
			float rate = ClubBattlePointBonusRatioTBL.GetData(rankInfo.clubWarEnterMemberCnt);
			UIUtil.SetLabel(label_ClubMemberDetail, Manage.Utility.GetStringFormat(970531, rankInfo.clubWarEnterMemberCnt, rate));

			UIUtil.SetColor(sprite_RankBG, Manage.Utility.GetColorByRankBG(rankInfo.clubWarRank));
			UIUtil.SetLabel(label_TotalPoint, Manage.Utility.GetStringFormat(970537, rankInfo.clubWarTotalPoint));
			UIUtil.SetLabel(label_DetailPoint, Manage.Utility.GetStringFormat(970532, rankInfo.clubWarBasePoint, rankInfo.clubWarBonusPoint));
		}
		#endregion [Private] Method
	}
	#endregion [class] ClubInfoUI

	#region [class] ContributionInfoUI
	[Serializable]
	public class ContributionInfoUI
	{
		#region [UI] SerializeField
		[SerializeField]
		Unit.ClubMemberUI				unit_ClubMember;

		[SerializeField]
		GameObject						go_Main;

		[SerializeField]
		UILabel							label_Rank;
		[SerializeField]
		UISprite						sprite_RankBG;

		[SerializeField]
		UILabel							label_TotalPoint;
		#endregion [UI] SerializeField

		Club.ClubWarMemberInfo			contributionInfo;

		public bool isActive { get { return go_Main.activeSelf; } }
		ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

		#region [Public] Method
		public void SetActive(bool isActive)
		{
			UIUtil.SetActive(go_Main, isActive);
		}

		public void Apply(Club.ClubWarMemberInfo info)
		{
			if (info == null)
				return;

			this.contributionInfo = info;

			SetActive(true);

			SetClubMemberInfo();
			SetRankInfo();
			SetPoint();
		}
		#endregion [Public] Method

		#region [Private] Method
		void SetClubMemberInfo()
		{
			// The member is looked up by userKey among the members of the current user's club.
			var user = clubMgr.userClub.members.Find(contributionInfo.clubMemberInfo.userKey);

			// If the member is not found, the row shows no auth level, nation 0 and the name from
			// string 970270.
			if (user == null)
			{
				if (unit_ClubMember != null)
					unit_ClubMember.SetAuthLevel(ClubMemberLevel.None);

				if (unit_ClubMember != null)
					unit_ClubMember.SetUserNation(0);

				if (unit_ClubMember != null)
					unit_ClubMember.SetUserName(Manage.Utility.GetString(970270));
				return;
			}

			if (unit_ClubMember != null)
				unit_ClubMember.SetAuthLevel(user.authLevel);

			if (unit_ClubMember != null)
				unit_ClubMember.SetUserNation(user.nationNO);

			if (unit_ClubMember != null)
				unit_ClubMember.SetUserName(user.userName);
		}

		void SetRankInfo()
		{
			// Rank 0 is shown as "-", and the same rank value chooses the background colour.
			UIUtil.SetLabel(label_Rank, contributionInfo.clubMemerRank != 0 ? contributionInfo.clubMemerRank.ToString() : "-");
			UIUtil.SetColor(sprite_RankBG, Manage.Utility.GetColorByRankBG(contributionInfo.clubMemerRank));
		}

		void SetPoint()
		{
			UIUtil.SetLabel(label_TotalPoint, Manage.Utility.GetStringFormat(970537, contributionInfo.clubMemerPoint));
		}
		#endregion [Private] Method
	}
	#endregion [class] ContributionInfoUI
}
