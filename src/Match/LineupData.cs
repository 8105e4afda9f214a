namespace Match
{
	/// <summary>
	/// A match player's line-up slot, copied from his card so that substitutions in the match do
	/// not change the card: batting slot and position, pitching slot and role.
	/// </summary>
	public class LineupData
	{
		public PlayerPosition batter_pos;
		public int batter_idx;
		public PlayerPosition pitcher_pos;
		public int pitcher_idx;

		public LineupData(PlayerBase playerBase)
		{
			batter_pos = playerBase.batterPosition;
			batter_idx = playerBase.batterIndex;
			pitcher_pos = playerBase.pitcherPosition;
			pitcher_idx = playerBase.pitcherIndex;
		}

		/// <summary> Holds a place on the pitching staff (starter, reliever or closer). </summary>
		public bool IsPitcherPosition()
		{
			return pitcher_pos == PlayerPosition.SP || pitcher_pos == PlayerPosition.RP || pitcher_pos == PlayerPosition.CP;
		}

		/// <summary> On the bench: neither in the batting order nor on the staff. </summary>
		public bool IsSubPosition()
		{
			return IsPitcherPosition() == false && (batter_pos == PlayerPosition.None || batter_pos == PlayerPosition.Max);
		}
	}
}
