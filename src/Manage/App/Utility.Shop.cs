namespace Manage.App
{
	internal static partial class Utility
	{
		/// <summary>
		/// True when the user holds the money. Otherwise asks whether to move to the shop's money
		/// tab (Ok opens it) and returns false.
		/// </summary>
		public static bool OpenMoveShopMessageBox(E_GAME_MONEY moneyType, long useMoney)
		{
			if (userBase.GetMoney(moneyType) >= useMoney)
				return true;

			string text = string.Empty;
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
			string msg = string.Format("{0} {1}", text, Manage.Utility.GetString(925246));

			MessageBoxUI.Open(MsgType.OkCancel, msg, delegate(MsgID msgID)
			{
				if (msgID == MsgID.Ok)
					ShopPopUp.Open((int)ShopPopUp.MAIN_ITEMS.GOLD);
			});
			return false;
		}
	}
}
