/*
 * A tooltip row that shows a club member count and the bonus score ratio for it. Init writes fixed
 * captions, and Apply replaces them with formatted strings.
 */
using UnityEngine;

/// <summary>
/// Class : ClubWarToolTipListItemUI
/// 컨텐츠 명 : 클럽명예의전당 툴팁 Item
/// </summary>
public class ClubWarToolTipListItemUI : UIBase {

	#region [Local] Properites
	[SerializeField]
	UILabel			label_MemberCount;
	[SerializeField]
	UILabel			label_BonusRate;
	#endregion [Local] Properites

	#region [Public] Method
	public void Init()
	{
		UIUtil.SetLabel(label_MemberCount, "▶" + "클럽원 수 :");
		UIUtil.SetLabel(label_BonusRate, "▶" + "추가 보너스 점수 :");
	}

	public void Apply(ClubBattlePointBonusRatioData info)
	{
		UIUtil.SetLabel(label_MemberCount, Manage.Utility.GetStringFormat(970562, info.memberCount));
		// F1 keeps one decimal place, e.g. a ratio of 2 is shown as 2.0.
		UIUtil.SetLabel(label_BonusRate, Manage.Utility.GetStringFormat(970563, info.bonusRatio.ToString("F1")));
	}
	#endregion [Public] Method
}
