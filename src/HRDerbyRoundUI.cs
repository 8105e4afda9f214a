using UnityEngine;

/// <summary>
/// One match of the home-run derby schedule (round noRound, match noMatch): the two players and,
/// once played, their home runs with the winner marked. The result appears over a duration;
/// isAnim holds while it does.
/// </summary>
public class HRDerbyRoundUI : UIBase
{
	[SerializeField] private int round;
	[SerializeField] private int match;

	[SerializeField] private UILabel label_AwayName;
	[SerializeField] private UILabel label_HomeName;
	[SerializeField] private UILabel label_AwayCount;
	[SerializeField] private UILabel label_HomeCount;
	[SerializeField] private GameObject go_AwayWin;
	[SerializeField] private GameObject go_HomeWin;
	[SerializeField] private GameObject go_Result;

	public int noRound { get { return round; } }
	public int noMatch { get { return match; } }

	public Match.HRDerbyRound hrRound { get; set; }

	public bool isAnim { get { return aniEndTime > Time.time; } }

	private float aniEndTime;

	public void ApplyRound(Match.HRDerbyRound hrRound, bool isResult)
	{
		this.hrRound = hrRound;

		RefreshRound();

		if (isResult && hrRound != null && hrRound.isResult)
			RefreshResult(0f);
	}

	/// <summary>
	/// The players of the match; the result stays hidden.
	/// </summary>
	public void RefreshRound()
	{
		UIUtil.SetActive(go_Result, false);
		UIUtil.SetActive(go_AwayWin, false);
		UIUtil.SetActive(go_HomeWin, false);

		if (hrRound == null || !hrRound.isValid)
			return;

		UIUtil.SetLabel(label_AwayName, hrRound.awayPlayer.player != null ? hrRound.awayPlayer.player.name : string.Empty);
		UIUtil.SetLabel(label_HomeName, hrRound.homePlayer.player != null ? hrRound.homePlayer.player.name : string.Empty);
	}

	/// <summary>
	/// The home runs of both and the winner, shown over duration seconds (0 at once).
	/// </summary>
	public void RefreshResult(float duration)
	{
		if (hrRound == null || !hrRound.isValid)
			return;

		aniEndTime = Time.time + duration;

		UIUtil.SetActive(go_Result, true);
		UIUtil.SetLabel(label_AwayCount, hrRound.awayPlayer.totalCount.ToString());
		UIUtil.SetLabel(label_HomeCount, hrRound.homePlayer.totalCount.ToString());

		Match.HRDerbyPlayerEx winner = hrRound.GetWinner();
		UIUtil.SetActive(go_AwayWin, winner != null && winner == hrRound.awayPlayer);
		UIUtil.SetActive(go_HomeWin, winner != null && winner == hrRound.homePlayer);
	}
}
