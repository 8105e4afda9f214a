using System.Collections.Generic;

namespace Match
{
	/// <summary>
	/// One player of a team as a match packet sends it: the card, its lineup place and its
	/// bonus stats.
	/// </summary>
	public class xPlayerData
	{
		public int uniqueID;
		public int playerID;

		public byte enchant;
		public byte rank;
		public byte playStyle;
		public byte condition;
		public int skillID;
		public int staminaScaling;
		public bool isRental;

		public byte pitcher_pos;
		public byte pitcher_idx;
		public byte batter_pos;
		public byte batter_idx;

		public int[] equipItemIDs;

		public int[] addStat;

		public xPlayerData()
		{
		}

		/// <summary>
		/// A type outside the 14 PlayerAddStat slots is ignored.
		/// </summary>
		public void SetAddStat(int type, int value)
		{
			if (addStat == null)
			{
				addStat = new int[(int)PlayerAddStat.Max];
			}

			if (0 <= type && type < addStat.Length)
				addStat[type] = value;
		}
	}
}
