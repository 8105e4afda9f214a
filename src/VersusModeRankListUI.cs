using System;
using UnityEngine;

/// <summary>
/// The mode screen's rank panel: the user's rank, rank point and record in the mode, and the
/// button to the ranking history.
/// </summary>
public class VersusModeRankListUI : UIBase
{
	[SerializeField] UILabel	label_NowRank;
	[SerializeField] UILabel	label_RankPoint;
	[SerializeField] UILabel	label_Record;
	[SerializeField] RankGradeIconUI	uiRankGradeIcon;

	public Action onRankHistory;

	public void Apply(VersusMode.SetInfo setInfo)
	{
		VersusInfo info = setInfo != null ? setInfo.vsInfo : null;
		if (info == null)
			return;

		// A user not ranked yet shows "-".
		UIUtil.SetLabel(label_NowRank, 0 < info.nowRank ? Manage.Utility.GetMoneyText(info.nowRank) : "-");
		UIUtil.SetLabel(label_RankPoint, Manage.Utility.GetMoneyText(info.nowRankPoint));
		UIUtil.SetLabel(label_Record, string.Format("{0} / {1} / {2}", info.winCount, info.loseCount, info.drawCount));

		if (uiRankGradeIcon != null)
			uiRankGradeIcon.Apply(VersusUserGroupPointTBL.GetData(info.modeType, info.nowRankPoint), info.nowRank);
	}

	public void OnClickRankHistory()
	{
		if (onRankHistory != null)
			onRankHistory();
	}
}
