using UnityEngine;

/// <summary>
/// The versus result's grade while a promotion or demotion series runs: which series, and the
/// record of wins and losses.
/// </summary>
public class MatchResultVsEffGradeUI : UIBase
{
	[SerializeField] private GameObject go_Challenger;
	[SerializeField] private GameObject go_Demotion;
	[SerializeField] private UILabel label_Record;

	public void Apply(VersusInfo vsInfo)
	{
		if (vsInfo == null)
			return;

		Versus.eBalanceType balance = vsInfo.GetBalance();
		UIUtil.SetActive(go_Challenger, balance == Versus.eBalanceType.Challenger || balance == Versus.eBalanceType.Promote);
		UIUtil.SetActive(go_Demotion, balance == Versus.eBalanceType.Demotion);
		UIUtil.SetLabel(label_Record, string.Format("{0} - {1}", vsInfo.winCount, vsInfo.loseCount));
	}
}
