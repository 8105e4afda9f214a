/*
 * Applies team ability stat bonuses to the batters and pitchers of the home and away game teams,
 * taking the teams from the game manager and their ability IDs from the data manager's team info.
 * For each player it resets the badge status, refreshes the player status, then adds every ability
 * enabled for that player and refreshes again. Both managers are read through Instance, so it must
 * be initialized first.
 */
namespace Match
{
	/// <summary>
	/// チーム特性発動クラス
	/// </summary>
	public class TeamAbilityCasting
	{
		#region プロパティ

		/// <summary>
		/// These read through Instance on every access, so after Destroy they return null.
		/// </summary>
		private DataManager dMgr => Instance.dataMgr;
		private GameManager gMgr => Instance.gameMgr;

		#endregion

		#region チーム特性関係

		/// <summary>
		/// 二チームの選手にチーム特性ステータスを適用
		/// </summary>
		public void RefreshGamePlayers()
		{
			RefreshGamePlayers( gMgr.homeTeam, dMgr.teamMgr.GetTeam( FieldType.Home ) );
			RefreshGamePlayers( gMgr.awayTeam, dMgr.teamMgr.GetTeam( FieldType.Away ) );
		}

		/// <summary>
		/// 特定チームの選手にチーム特性ステータスを適用
		/// </summary>
		public void RefreshGamePlayers( Team team, TeamInfo teamInfo )
		{
			// A missing team, team info or ID list leaves every player untouched.
			if ( team == null )
				return;

			if ( teamInfo == null || teamInfo.teamAbilityIDs == null )
				return;

			// Only IDs before the last two are looked up, e.g. five IDs give three abilities at
			// indices 0 to 2.
			TeamAbilityData[] ability = new TeamAbilityData[teamInfo.teamAbilityIDs.Length - 2];	//３枠枠目はなくなったから被っているから
			for ( int i = 0; i < teamInfo.teamAbilityIDs.Length - 2; i++ )
			{
				ability[i] = TeamAbilityTBL.GetData( teamInfo.teamAbilityIDs[i] );
			}

			for ( int i = 0; i < team.batters.Length; i++ )
			{
				var batter = team.batters[i];
				if ( batter == null || batter.playerBase == null )
					continue;

				//初期化
				batter.playerBase.badgeStatus.Reset();
				batter.playerStatus.RefreshStatus();

				for ( int ii = 0; ii < ability.Length; ii++ )
				{
					// IDs the table returns no data for are skipped.
					if ( ability[ii] == null )
						continue;

					if ( !TeamAbility.Utility.IsEnabledTeamAbility( ability[ii], batter ) )
						continue;

					AppendTeamAbility( ability[ii], batter, batter.playerBase.badgeStatus );
				}
			}

			for ( int i = 0; i < team.pitchers.Length; i++ )
			{
				var pitcher = team.pitchers[i];
				if ( pitcher == null || pitcher.playerBase == null )
					continue;

				//初期化
				pitcher.playerBase.badgeStatus.Reset();
				pitcher.playerStatus.RefreshStatus();

				for ( int ii = 0; ii < ability.Length; ii++ )
				{
					if ( ability[ii] == null )
						continue;

					if ( !TeamAbility.Utility.IsEnabledTeamAbility( ability[ii], pitcher ) )
						continue;

					AppendTeamAbility( ability[ii], pitcher, pitcher.playerBase.badgeStatus );
				}
			}
		}

		/// <summary>
		/// 選手にチーム特性のステータスを適用する
		/// </summary>
		/// <param name="data"> チーム特性データ </param>
		/// <param name="player"> 選手 </param>
		/// <param name="status"> 選手のステータス </param>
		private void AppendTeamAbility( TeamAbilityData data, Player player, StatUnit status )
		{
			// The status passed in is the player's badge status; refreshing after each ability
			// means n enabled abilities cause n+1 refreshes per player.
			TeamAbility.Utility.AppendTeamAbility( data, status );
			player.playerStatus.RefreshStatus();
		}

		#endregion チーム特性関係
	}
}
