/*
 * Holds one substitution (incoming player, outgoing player, change kind) and offers two comparers
 * for ordering such records on defense and attack.
 */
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
		/// Incoming pitchers sort first, then player changes ahead of position changes.
		/// </summary>
		public static int SortDefense (ChangeViewData left, ChangeViewData right)
		{
			// Rank 0 for an incoming pitcher whatever the change type, 1 for other player changes,
			// 2 otherwise; a pitcher position change (0) sorts before a fielder player change (1).
			int leftRank = left.inPlayer.playerRole == E_PLAYER_POSITION.ePP_P ? 0 : (left.changeType == ChangeType.PlayerChange ? 1 : 2);
			int rightRank = right.inPlayer.playerRole == E_PLAYER_POSITION.ePP_P ? 0 : (right.changeType == ChangeType.PlayerChange ? 1 : 2);
			return leftRank.CompareTo (rightRank);
		}

		public static int SortAttack (ChangeViewData left, ChangeViewData right)
		{
			bool leftBatter = left.inPlayer.playerRole == E_PLAYER_POSITION.ePP_BATTER;
			bool rightBatter = right.inPlayer.playerRole == E_PLAYER_POSITION.ePP_BATTER;
			// Incoming batters sort ahead of everyone else; ties compare equal.
			if (leftBatter == rightBatter)
				return 0;
			else
				return leftBatter ? -1 : 1;
		}

		public enum ChangeType
		{
			None,
			PlayerChange,
			PositionChange}
		;
	}
}
