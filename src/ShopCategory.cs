/// <summary>
/// Shop tabs as the screens name them; each value is the shop pop-up's main tab index
/// (ShopPopUp.MAIN_ITEMS).
/// </summary>
public enum ShopCategory
{
	PRE_EVENT_TICKET = (int)ShopPopUp.MAIN_ITEMS.ETC,
}

public enum ShopKind
{
	Staff = (int)ShopPopUp.MAIN_ITEMS.RECRUIT,
	NormalProduct = (int)ShopPopUp.MAIN_ITEMS.ETC,
}

public static class UIShop
{
	public static class dgOnShopPurchase3
	{
		public enum TYPE
		{
			eTYPE_EQUIP = (int)ShopPopUp.MAIN_ITEMS.ETC,
		}
	}
}

/// <summary>
/// Names the server gives its shop's main tabs.
/// </summary>
public static partial class Protocol
{
	public enum MARKET_MAIN_TYPE
	{
		MYSTIC_GOODS = (int)ShopPopUp.MAIN_ITEMS.GOLD,
	}
}

namespace TeamManage
{
	public enum Category
	{
		RECRUIT = (int)ShopPopUp.MAIN_ITEMS.RECRUIT,
	}

	public static class TabRecruit
	{
		/// <summary>
		/// Sub tabs of the recruit tab: players come first, staff second.
		/// </summary>
		public enum TabType
		{
			STAFF = 1,
		}
	}
}
