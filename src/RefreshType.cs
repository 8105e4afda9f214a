/// <summary>
/// What changed, for RefreshUI: one bit each, so several can be announced at once.
/// </summary>
[System.Flags]
public enum RefreshType
{
	None = 0,
	Auction_Event = 1 << 0,
	Auction_Favorite = 1 << 1,
	Auction_Price = 1 << 2,
	Club_LiveTalk = 1 << 3,
	Club_NewsFeed = 1 << 4,
	Club_Notice = 1 << 5,
	Club_WarEvent = 1 << 6,
	Dia = 1 << 7,
	Equipment = 1 << 8,
	ItemExchange = 1 << 9,
	Main_HotGoodsNotice = 1 << 10,
	PlayerRecruit_HotGoods = 1 << 11,
	PlayerRecruit_ShopBuy = 1 << 12,
	Season_LineupView_Close = 1 << 13,
	Season_Remove_Limit = 1 << 14,
	Shop_Buy = 1 << 15,
	Shop_Close = 1 << 16,
	Shop_EventTag = 1 << 17,
	Shop_ReqeustList = 1 << 18,
	Shop_TodayPlayer = 1 << 19,
	Shop_TodayPlayerRefresh = 1 << 20,
	SpacialBanner_Close = 1 << 21,
	UserCashInfo = 1 << 22,
}
