namespace Match
{
	/// <summary>
	/// One player's records of this match: his batting and pitching lines (kept in his team's
	/// TeamRecord), the season lines they add to, and the pitcher he faces at the plate.
	/// </summary>
	public class PlayerRecorder
	{
		public BatterRecord batterRecord { get; private set; }
		public PitcherRecord pitcherRecord { get; private set; }
		public IRecord sBatterRecord { get; private set; }
		public IRecord sPitcherRecord { get; private set; }
		public TotalRecord totalRecord { get; private set; }

		/// <summary> The recorder of the pitcher this batter or runner was put on base against. </summary>
		public PlayerRecorder opponentPitcher { get; set; }
		/// <summary> The order in which he took the mound in this match; 1 the starter, 0 not yet. </summary>
		public int pitcherOrder { get; set; }

		/// <summary> A player who has not yet left the game may still be substituted. </summary>
		public bool isChangable { get { return isOut == false; } }
		public bool isOut { get; set; }

		public PlayerRecorder(BatterRecord batterRecord, PitcherRecord pitcherRecord, IRecord sBatterRecord = null, IRecord sPitcherRecord = null)
		{
			this.batterRecord = batterRecord;
			this.pitcherRecord = pitcherRecord;
			this.sBatterRecord = sBatterRecord;
			this.sPitcherRecord = sPitcherRecord;
			totalRecord = new TotalRecord(batterRecord.uID, batterRecord.subID, batterRecord.teamID);
			totalRecord.SetReocrd(batterRecord, sBatterRecord as BatterRecord);
			totalRecord.SetRecord(pitcherRecord, sPitcherRecord as PitcherRecord);
		}

		public int GetRecord(BatterRecord.Type type)
		{
			return batterRecord == null ? 0 : batterRecord.GetRecord(type);
		}

		public int GetRecord(PitcherRecord.Type type)
		{
			return pitcherRecord == null ? 0 : pitcherRecord.GetRecord(type);
		}
	}
}
