/*
 * Pairs a match team panel with the label showing that team's score.
 */
using UnityEngine;

namespace GameUI.Sub
{
	[System.Serializable]
	public class TeamScore
	{
		public	MatchTeamInfoUI	game_MatchTeam;
		public	UILabel			label_Score;
	}
}
