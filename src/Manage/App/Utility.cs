/*
 * Shared helpers for localized text, spend checks and default currency item IDs. When no text
 * exists for the current language, the numeric ID is shown as text. Currency item IDs come from
 * the item table on first use and are then cached in static fields.
 */
namespace Manage.App
{
	internal static partial class Utility
	{
		/// <summary>
		/// Zero means not yet resolved. Once a nonzero ID is stored, the table is not queried
		/// again.
		/// </summary>
		private static int goldItemID;

		private static int cashItemID;

		private static int mileageItemID;

		private static int CPIShopItemID;

		public static UserBase userBase => Singleton<UserBase>.Inst;

		public static string GetString(int stringID)
		{
			string @string = AppString.GetString(stringID, (int)GameSetting.Language);
			if (string.IsNullOrEmpty(@string))
			{
				return stringID.ToString();
			}
			return @string;
		}

		public static string GetStringFormat(int stringID, params object[] args)
		{
			return string.Format(GetString(stringID), args);
		}

		public static bool IsValidByMoney(E_GAME_MONEY moneyType, long useMoney, string msg = null)
		{
			string text = string.Empty;
			// With no caller message, one is built from a currency name plus a shared suffix. A
			// money type not listed below leaves the name empty.
			if (string.IsNullOrEmpty(msg))
			{
				switch (moneyType)
				{
				case E_GAME_MONEY.eGM_POINT:
					text = GetString(900083);
					break;
				case E_GAME_MONEY.eGM_CASH:
					text = GetString(900085);
					break;
				case E_GAME_MONEY.eGM_MILEAGE:
					text = GetString(900084);
					break;
				}
				msg = string.Format("{0} {1}", text, Manage.Utility.GetString(925246));
			}
			// An equal balance passes: holding 100, a cost of 100 returns true, while 101 shows
			// the message for 1.5 seconds and returns false.
			if (userBase.GetMoney(moneyType) < useMoney)
			{
				MessageUI.Active(msg, 1.5f, true);
				return false;
			}
			return true;
		}

		public static int GetDefaultGoldItemID()
		{
			if (goldItemID == 0)
			{
				ItemTBLData dataByCategory = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);
				goldItemID = ((dataByCategory != null) ? dataByCategory.uID : 49900001);
			}
			return goldItemID;
		}

		public static int GetDefaultCashItemID()
		{
			if (cashItemID == 0)
			{
				ItemTBLData dataByCategory = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.Cash);
				cashItemID = ((dataByCategory != null) ? dataByCategory.uID : 49900002);
			}
			return cashItemID;
		}

		public static int GetDefaultMileageItemID()
		{
			if (mileageItemID == 0)
			{
				ItemTBLData dataByCategory = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.Mileage);
				mileageItemID = ((dataByCategory != null) ? dataByCategory.uID : 49900003);
			}
			return mileageItemID;
		}

		public static int GetDefaultCPIShopItemID()
		{
			if (CPIShopItemID == 0)
			{
				ItemTBLData dataByCategory = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.CPIFreeCash);
				CPIShopItemID = ((dataByCategory != null) ? dataByCategory.uID : 49900027);
			}
			return CPIShopItemID;
		}
	}
}
