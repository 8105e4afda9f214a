using System.Collections.Generic;

namespace Match
{
	/// <summary>
	/// A team's side of a match in progress as the server kept it: its counts, scores,
	/// substitutions and records. GameLoader puts it back into the running match.
	/// </summary>
	public class xTeamLoadInfo
	{
		public int userID;
		public int teamID;

		public int batterIndex;
		public int holdCondition;
		public int pitchCount;

		public List<xInningScore> inningScore = new List<xInningScore>();
		public List<xChangeData> changeDatas = new List<xChangeData>();
		public List<xPlayerRecord> pitcherRecords = new List<xPlayerRecord>();
		public List<xPlayerRecord> batterRecords = new List<xPlayerRecord>();
		public List<xStreakRecord> streakRecords = new List<xStreakRecord>();
		public List<IRecord> seasonRecords = new List<IRecord>();
		public List<xPlayerData> players = new List<xPlayerData>();
	}
}
