/*
 * Apply accepts a player and a record but changes nothing on the item.
 */
using UnityEngine;
using Match;

//=============================================================================

public class MatchStartLineupTeamItem : UIBase
{
	public void Apply( Match.Player player, IRecord rec )
	{
	}
}
