namespace Match
{
	/// <summary>
	/// A player's streak of one kind as a match packet carries it.
	/// </summary>
	public class xStreakRecord
	{
		public int playerID;
		public int recordType;
		public StreakRecord.Value recordValue;

		public xStreakRecord(int playerID, int recordType, StreakRecord.Value recordValue)
		{
			this.playerID = playerID;
			this.recordType = recordType;
			this.recordValue = recordValue;
		}

		/// <summary> A streak still going: its ongoing count is also its best so far. </summary>
		public xStreakRecord(int playerID, StreakRecord.Type type, int ongoing)
			: this(playerID, (int)type, new StreakRecord.Value(ongoing))
		{
		}
	}
}
