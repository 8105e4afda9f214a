/*
 * Holds the two marker objects that MatchTeamInfoUI finds and toggles.
 */
using UnityEngine;

namespace GameUI.Sub
{
	[System.Serializable]
	public class TeamMatch
	{
		public	GameObject	go_IsUserTeam;
		public	GameObject	go_IsAttackTeam;
	}
}
