/*
 * Fills an all-star team's fixed player slots. Init and Clear pass through to every non-null slot.
 * Apply looks up the team, then for each slot finds the all-star entry for that slot's position
 * and passes the team's matching player to the slot.
 */
using UnityEngine;
using App;
using Manage;
using Match;

public class SeasonAllStarTeamRosterUI : UIBase
{
	[SerializeField]
	SeasonAllStarPlayerItemUI[] uiPlayers;

	public override void Init ()
	{
		base.Init ();

		for(int i=0; i<uiPlayers.Length; i++)
		{
			var player = uiPlayers[i];
			if(player != null)
				player.Init ();
		}
	}

	public override void Clear ()
	{
		for(int i=0; i<uiPlayers.Length; i++)
		{
			var player = uiPlayers[i];
			if(player != null)
				player.Clear ();
		}

		base.Clear ();
	}

	/// <summary>
	/// Returns false without touching any slot when the team ID is not found, and true otherwise,
	/// even if some slots found no entry.
	/// </summary>
	public bool Apply(Season.AllStarTeam asTeam, Match.TeamManager teamMgr)
	{
		var team = teamMgr.GetTeam (asTeam.teamID);
		if (team == null)
			return false;

		for(int i=0; i<uiPlayers.Length; i++)
		{
			var uiPlayer = uiPlayers[i];
			if(uiPlayer == null)
				continue;

			var asPlayer = GetAllStarPlayer(asTeam, uiPlayer.playerPosition);
			if(asPlayer != null)
				uiPlayer.Apply(team.FindPlayer(asPlayer.playerID), asPlayer.uniqueID > 0);
		}

		return true;
	}

	/// <summary>
	/// A pitcher slot takes the first pitcher entry with lineup 0; any other slot needs an exact
	/// position match. With no match it asserts and returns null, and that slot keeps its earlier
	/// contents.
	/// </summary>
	Season.AllStarPlayer GetAllStarPlayer(Season.AllStarTeam asTeam, PlayerPosition pos)
	{
		foreach(var asPlayer in asTeam.players)
		{
			if(asPlayer == null)
				continue;

			if(Manage.Utility.IsPitcherPosition(pos))
			{
				if(Manage.Utility.IsPitcherPosition(asPlayer.position) && asPlayer.lineup == 0)
					return asPlayer;
			}
			else
			{
				if(pos == asPlayer.position)
					return asPlayer;
			}
		}

		App.Utility.Assert (false);
		return null;
	}
}
