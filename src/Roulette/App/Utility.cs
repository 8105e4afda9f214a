/*
 * Maps a roulette type to the user's matching ticket count and ticket icon path. Types other than
 * GOLD and CASH give 0 and an empty path.
 */
namespace Roulette.App
{
	public static class Utility
	{
		public static int GetTicketCount(eType type)
		{
			switch (type)
			{
			case eType.GOLD:
				return Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.RouletteGoldItem);
			case eType.CASH:
				return Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.RouletteCashItem);
			default:
				return 0;
			}
		}

		public static string GetTicketIcon(eType type)
		{
			switch (type)
			{
			case eType.GOLD:
				return "Contents/Roulette/Exchange/Roulette_Exchage_Icon_Gold_v2";
			case eType.CASH:
				return "Contents/Roulette/Exchange/Roulette_Exchage_Icon_Cash_v2";
			default:
				return string.Empty;
			}
		}
	}
}
