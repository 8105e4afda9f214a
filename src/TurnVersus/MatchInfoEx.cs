namespace TurnVersus
{
	/// <summary>
	/// A turn match rebuilt from its full record: the result and both teams, for the match info
	/// and history screens.
	/// </summary>
	public class MatchInfoEx : MatchInfo
	{
		public bool isMatchEnd;
		public Match.GameResult matchResult;
		public Match.TeamInfo awayTeamInfo;
		public Match.TeamInfo homeTeamInfo;
	}
}
