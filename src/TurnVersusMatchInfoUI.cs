/*
 * Shows the match info tab. Awake sets the heading, and Apply fills the team overview, the in-play
 * scoreboard and the score board. Apply then chooses by IsGameEnd between the end-of-game and
 * in-play middle scoreboards, filling the chosen one, activating it and deactivating the other.
 */
using UnityEngine;

/// <summary>
/// RTAT戦況UI
/// </summary>
public class TurnVersusMatchInfoUI : MonoBehaviour
{

	[SerializeField] MatchTeamOverallUI				OverallUI;
	[SerializeField] MatchPlayMiddleScoreboardUI	PlayScoreboard;
	[SerializeField] MatchEndMiddleScoreboardUI	EndScoreboard;
	[SerializeField] MatchScoreBoardUI				match_ScoreBoardUI;
	[SerializeField] UILabel						label;



	// Use this for initialization
	void Awake()
	{
		UIUtil.SetLabel(label, 900152);
	}

	public void Apply(Match.GameResult gameResult, Match.TeamInfo AwayteamInfo, Match.TeamInfo HometeamInfo, bool IsGameEnd)
	{
		OverallUI.Apply(AwayteamInfo, HometeamInfo);

		PlayScoreboard.Apply(AwayteamInfo, HometeamInfo, gameResult);
		
		match_ScoreBoardUI.Apply(AwayteamInfo, HometeamInfo, gameResult.gameScore);

		if (IsGameEnd == true)
		{
			EndScoreboard.Apply(AwayteamInfo, HometeamInfo, gameResult);
			PlayScoreboard.gameObject.SetActive(false);
			EndScoreboard.gameObject.SetActive(true);
		}
		else
		{
			PlayScoreboard.Apply(AwayteamInfo, HometeamInfo, gameResult);
			EndScoreboard.gameObject.SetActive(false);
			PlayScoreboard.gameObject.SetActive(true);
		}
	}


}
