using UnityEngine;

/// <summary>
/// The versus match start screen's bottom: the user's rank point and record in the mode.
/// </summary>
public class VersusMatchNormalBottom : UIBase
{
	[SerializeField] UILabel	label_RankPoint;
	[SerializeField] UILabel	label_Record;

	public void Apply(VersusInfo info)
	{
		if (info == null)
			return;

		UIUtil.SetLabel(label_RankPoint, Manage.Utility.GetMoneyText(info.nowRankPoint));
		UIUtil.SetLabel(label_Record, string.Format("{0} / {1} / {2}", info.winCount, info.loseCount, info.drawCount));
	}
}
