/*
 * Club card view that Add instantiates under a root object and fills from a ClubBase. Apply sets
 * fixed caption strings, the ranking text, the level progress bar and exp text, and the level
 * label, then hands the club to the embedded ClubBaseUI. Apply returns false when clubBase is null
 * or that ClubBaseUI is unassigned; otherwise it returns true.
 */
using UnityEngine;

using Club;
using Unit;
using Manage;
using Utility = Manage.Utility;

// <summary>
// 클럽 카드를 보여주는 UI
// </summary>
public class ClubCardUI : UIBase
{
	#region SerializeFields
	// 유닛 - 클럽 기본 정보
	[SerializeField] ClubBaseUI unit_ClubBase = null;

	// 현재 클럽 레벨
	[SerializeField] UIProgressBar pb_ClubLevel = null;

	// 현재 클럽 레벨 라벨
	[SerializeField] UILabel label_ClubLevel = null;

	// 현재 클럽 경험치 라벨
	[SerializeField] UILabel label_ClubExp = null;

	// 클럽 순위 라벨
	[SerializeField] UILabel label_Ranking = null;

	// 유닛 - 스트링 UI
	[SerializeField] StringUIs unit_Strings = null;
	#endregion

	#region Functions
	// Root: 붙일 부모
	public static ClubCardUI Add(GameObject root, ClubBase clubBase)
	{
		// Add returns null when root or clubBase is null or when the prefab yields no ClubCardUI.
		if (root != null && clubBase != null)
		{
			var ui = UIUtil.GetPrefab<ClubCardUI>(root, new UIResc(Def.PATH_UI_GAME_CLUB_CARD), true);
			if (ui != null)
			{
				ui.Apply(clubBase);
				return ui;
			}
		}
		return null;
	}

	public bool Apply(ClubBase clubBase)
	{
		if (clubBase == null)
			return false;

		ApplyStrings();
		ApplyClubRanking(clubBase);
		ApplyClubSubInfo(clubBase);

		return ApplyClubBase(clubBase);
	}

	private bool ApplyClubBase(ClubBase clubBase)
	{
		if (unit_ClubBase == null)
			return false;

		unit_ClubBase.Apply(clubBase);
		return true;
	}

	// 클럽 순위
	private void ApplyClubRanking(ClubBase clubBase)
	{
		if (label_Ranking == null)
			return;

		string rankingString;
		// Zero or a negative ranking shows the out-of-chart string; ranking 3, for example,
		// formats string 970146 with 3.
		if (clubBase.ranking <= 0)
			rankingString = Utility.GetString(970501); // 차트 외
		else
			rankingString = Utility.GetStringFormat(970146, clubBase.ranking); // {0}위

		UIUtil.SetLabel(label_Ranking, rankingString);
	}

	// 클럽 레벨/ 경험치 등
	private void ApplyClubSubInfo(ClubBase clubBase)
	{
		// 최고 레벨 체크
		// 최고레벨인 경우 바로 100%로 끝낸다.
		float progressValue = 1.0f;
		string progressValueText = string.Empty;
		// At max level this branch is skipped, which leaves a full bar and empty exp text.
		if (Singleton<ClubLevelUpTBL>.Inst.maxLevel > clubBase.level)
		{
			var curData = ClubLevelUpTBL.GetData(clubBase.level);
			var nextData = ClubLevelUpTBL.GetData(clubBase.level + 1);
			// Exp within the level is total club exp minus the exp accumulated to reach this
			// level. For example, a total of 1500 with 1200 accumulated and 500 needed for the
			// next level shows 300/500 and a bar of 0.6.
			var exp = clubBase.clubExp - (curData == null ? 0 : curData.accLevelupExp);
			var max = (nextData == null ? 0 : nextData.levelUpExp);

			if (max != 0)
			{
				progressValue = (float)exp / (float)max;
				progressValueText = Utility.GetStringFormat(970109, exp, max);
			}
			else
			{
				progressValue = 1.0f;	
			}
		}

		UIUtil.SetLabel(label_ClubExp, progressValueText);
		UIUtil.SetProgressBar(pb_ClubLevel, progressValue);

		UIUtil.SetLabel(label_ClubLevel, (int)clubBase.level);
	}
	
	private void ApplyStrings()
	{
		StringUIs.SetLabel(unit_Strings, 0, 970049);
		StringUIs.SetLabel(unit_Strings, 1, 970050);
		StringUIs.SetLabel(unit_Strings, 2, 970051);
		StringUIs.SetLabel(unit_Strings, 3, 970052);
		StringUIs.SetLabel(unit_Strings, 4, 970500);
	}
	#endregion
}
