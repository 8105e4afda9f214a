/*
 * Fills six serialized labels from one VersusInfo's rate figures. The counts are formatted through
 * Manage.Utility.GetMoneyText, and the win rate is shown as a plain number with one decimal.
 */
using UnityEngine;

/// <summary>
/// The record part of the versus record history: wins, losses, draws, win rate and streaks.
/// </summary>
public class VersusHistoryRecordInfo : UIBase
{
	[SerializeField] UILabel	label_Win;
	[SerializeField] UILabel	label_Lose;
	[SerializeField] UILabel	label_Draw;
	[SerializeField] UILabel	label_WinRate;
	[SerializeField] UILabel	label_NowSuccessive;
	[SerializeField] UILabel	label_MaxSuccessive;

	public void Apply(VersusInfo info)
	{
		// A null info returns at once, so the labels keep whatever they showed before.
		if (info == null)
			return;

		// info.rateInfo is read without a null check, so every non-null info passed in must carry
		// one.
		VersusRateInfo rate = info.rateInfo;
		UIUtil.SetLabel(label_Win, Manage.Utility.GetMoneyText(rate.nWinCount));
		UIUtil.SetLabel(label_Lose, Manage.Utility.GetMoneyText(rate.nLoseCount));
		UIUtil.SetLabel(label_Draw, Manage.Utility.GetMoneyText(rate.nDrawCount));
		// The "0.0" format keeps one decimal place and adds no percent sign, so 66.666 shows as
		// "66.7".
		UIUtil.SetLabel(label_WinRate, rate.winRate.ToString("0.0"));
		UIUtil.SetLabel(label_NowSuccessive, Manage.Utility.GetMoneyText(rate.nNowSuccessiveCount));
		UIUtil.SetLabel(label_MaxSuccessive, Manage.Utility.GetMoneyText(rate.nMaxSuccessiveCount));
	}
}
