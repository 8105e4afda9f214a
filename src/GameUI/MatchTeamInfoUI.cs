/*
 * Extends the team info panel with two match markers, for the user's team and the attacking team,
 * found by child name and toggled after the base panel is filled.
 */
using UnityEngine;
using GameUI.Sub;

namespace GameUI
{
	public class MatchTeamInfoUI : Unit.TeamInfoUI
	{
		[SerializeField] protected TeamMatch	teamMatch;
		
		/// <summary>
		/// new hides the base method rather than overriding it, so a call through a base-typed
		/// reference skips the marker lookup.
		/// </summary>
		public	new	void	FindUIs()
		{
			base.FindUIs();

			teamMatch.go_IsUserTeam		= gameObject.FindChildByName( "UserTeam"	);
			teamMatch.go_IsAttackTeam	= gameObject.FindChildByName( "AttackTeam"	);
		}
		
		public	new	void	Apply( Match.TeamInfo team )
		{
			base.Apply( team );

			SetIsUserTeam( team.isUserTeam );
			// The one-argument Apply always hides the attack marker.
			SetIsAttackTeam( false );
		}	

		public	void	Apply( Match.TeamInfo team, bool bAttackTeam )
		{
			base.Apply( team );

			SetIsUserTeam( team.isUserTeam );
			SetIsAttackTeam( bAttackTeam );
		}
		
		public	void	SetIsUserTeam( bool bUserTeam  )
		{
			UIUtil.SetActive( teamMatch.go_IsUserTeam, bUserTeam );
		}

		public	void	SetIsAttackTeam( bool bAttackTeam )
		{
			UIUtil.SetActive( teamMatch.go_IsAttackTeam, bAttackTeam );
		}
	}
}
