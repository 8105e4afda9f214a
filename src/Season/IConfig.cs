/*
 * Read-only team, league and rank-group limits, plus a division-ranking flag.
 */
using UnityEngine;

namespace Season
{
	public interface IConfig
	{
		int		maxTeamCount	{ get; }
		int		maxLeagueCount	{ get; }
		int		maxRankCount	{ get; }
		int		maxRankGroup	{ get; }
		bool	isDivisionRank	{ get; }
	}
}
