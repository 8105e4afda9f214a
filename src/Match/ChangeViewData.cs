namespace Match
{
	public class ChangeViewData
	{
		public ChangeViewData (Player _in, Player _out, ChangeType _type)
		{
			outPlayer = _out;
			inPlayer = _in;
			changeType = _type;
		}

		public Player inPlayer { get; set; }

		public Player outPlayer { get; set; }

		public ChangeType changeType { get; set; }

		/// <summary>
		/// Incoming pitchers sort first, then player changes ahead of position changes; only left
		/// is inspected.
		/// </summary>
		public static int SortDefense (ChangeViewData left, ChangeViewData right)
		{
			if (left.inPlayer.playerRole == E_PLAYER_POSITION.ePP_P)
				return -1;
			else
				return left.changeType == ChangeType.PlayerChange ? -1 : 1;
		}

		/// <summary>
		/// Changes bringing in a batter sort first.
		/// </summary>
		public static int SortAttack (ChangeViewData left, ChangeViewData right)
		{
			if (left.inPlayer.playerRole == E_PLAYER_POSITION.ePP_BATTER)
				return -1;
			else
				return 1;
		}

		public enum ChangeType
		{
			None,
			PlayerChange,
			PositionChange}
		;
	}
}
