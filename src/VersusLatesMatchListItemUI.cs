using UnityEngine;

/// <summary>
/// One of the latest matches in the versus history: the opponent, the score, the result and the
/// rank point it gave.
/// </summary>
public class VersusLatesMatchListItemUI : UIBase
{
	[SerializeField] UILabel	label_TeamName;
	[SerializeField] UILabel	label_Score;
	[SerializeField] UILabel	label_Result;
	[SerializeField] UILabel	label_RankPoint;

	public void Apply(Versus.MatchPoint point)
	{
		if (point == null)
			return;

		UIUtil.SetLabel(label_TeamName, point.vsTeamName);
		UIUtil.SetLabel(label_Score, string.Format("{0} : {1}", point.awayScore, point.homeScore));
		UIUtil.SetLabel(label_Result, ((Versus.eMatchResult)point.result).ToString());
		// A gain shows its sign; a loss already has one.
		UIUtil.SetLabel(label_RankPoint, 0 < point.rankPoint ? "+" + point.rankPoint : point.rankPoint.ToString());
	}
}
