namespace Match
{
	/// <summary>
	/// One record value of a player in a match.
	/// </summary>
	public class xPlayerRecord
	{
		public int playerID;
		public int recordType;
		public int recordValue;

		public xPlayerRecord(int playerID, int recordValue)
		{
			this.playerID = playerID;
			this.recordValue = recordValue;
		}

		public xPlayerRecord(int playerID, int recordType, int recordValue)
		{
			this.playerID = playerID;
			this.recordType = recordType;
			this.recordValue = recordValue;
		}
	}
}
