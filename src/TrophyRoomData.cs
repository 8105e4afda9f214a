namespace Trophy
{
	/// <summary>
	/// One trophy that the user holds: how many are stacked now, how many he ever got and his global
	/// rank for it.
	/// </summary>
	public class TrophyRoomData
	{
		public int UID;
		public int rank;
		public int stackCount;
		public int totalCount;

		/// <summary>
		/// The trophy's table row; null when the table has no such trophy.
		/// </summary>
		public TrophyTBLData tblData { get { return TrophyTBL.GetData(UID); } }
	}

	/// <summary>
	/// One line of a trophy's ranking, as A_TROPHY_RANKING_LIST sends it.
	/// </summary>
	public class TrophyRoomRankData
	{
		public int UID;
		public int rank;
		public int userKey;
		public byte teamID;
		public byte nation;
		public byte division;
		public string teamName;
		public int totalCount;
	}
}
