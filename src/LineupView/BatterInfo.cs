/*
 * Row data for one batter in a lineup view: an order label made from batting slot and position,
 * batting average text, and a fixed stamina of 1.
 */
using Manage;

namespace LineupView
{
	public class BatterInfo : IPlayerInfo
	{
		public PlayerBase playerBase { get; private set; }
		public string orderName { get; private set; }
		public string record { get; private set; }
		public float stamina => 1f;

		public BatterInfo(PlayerBase player, int index, BatterRecord rec)
		{
			playerBase = player;
			orderName = GetOrderName(player, index);
			// The ".000" format gives three decimals with no leading zero, so 0.2857 becomes
			// ".286".
			record = ((rec == null) ? "-" : rec.AVG.ToString(".000"));
		}

		private string GetOrderName(PlayerBase player, int index)
		{
			// Indexes 0 to 8 get a 1-based slot prefix, so index 0 at catcher gives "1" followed
			// by the string for 900053. Higher indexes get the position alone.
			if (index < 9)
			{
				return $"{index + 1}{GetPositionName(player)}";
			}

			return $"{GetPositionName(player)}";
		}

		private string GetPositionName(PlayerBase player)
		{
			PlayerPosition batterPosition = player.batterPosition;
			switch (batterPosition)
			{
			// P breaks out to the shared fallback string that any unlisted position also gets. DH
			// is matched inside default.
			case PlayerPosition.P:
				break;
			case PlayerPosition.C:
				return Utility.GetString(900053);
			case PlayerPosition.FB:
				return Utility.GetString(900054);
			case PlayerPosition.SB:
				return Utility.GetString(900055);
			case PlayerPosition.TB:
				return Utility.GetString(900056);
			case PlayerPosition.SS:
				return Utility.GetString(900057);
			case PlayerPosition.LF:
				return Utility.GetString(900058);
			case PlayerPosition.CF:
				return Utility.GetString(900059);
			case PlayerPosition.RF:
				return Utility.GetString(900060);
			default:
				if (batterPosition == PlayerPosition.DH)
				{
					return Utility.GetString(900052);
				}

				break;
			}

			return Utility.GetString(900061);
		}
	}
}
