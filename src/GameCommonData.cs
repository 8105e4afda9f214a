/// <summary>
/// Row of GameCommonTable: row n holds its value in column n (see GameCommonTBL).
/// </summary>
public enum GameCommonData
{
	/// <summary>
	/// Values are implicit and start at 0, so inserting or reordering a member shifts the row and
	/// column of every member after it.
	/// </summary>
	DefaultStatMin,
	DefaultStatMax,
	DEFAULT_PLAYER_RANK_MAX,
	TradeOverallUpPoint,
	CARDDRAFT_STAFF_RANK,
	CARDDRAFT_PLAYER_OVERALL,
	TEAMMANAGE_INVENTORY_STAFF_DEFAULT,
	TEAMMANAGE_INVENTORY_STAFF_MAX,
	PieceExchangeGold,
	FriendListMax,
	FriendGiftGiveMax,
	FRIEND_REFRESH_TIME,
	HIVE_FRIEND_ON,
	Auction_RecvMaxCount,
	LEGEND_MAKING_UNIT_CASH,
	LEGEND_MATKING_UNIT_TIME,
	SEASON_CREATE_ITEM_ID,
	SEASON_CREATE_ITEM_COUNT,
	Season_GamePlay_MaxInning,
	BeginnerCareGameNumber,
	ForcedHitGameNumber1st,
	ForcedHitGameNumberEnd,
	ForcedOutGameNumber1st,
	ForcedOutGameNumberEnd,
	PVPSubstitueLimitCount,
	PVPSubstituteLimitTime,
	PVP_Information_Limit_Time,
	POPUP_CLOSE_MAX,
	SHOPDIRECT_ON_OFF,
	STICK_CONTROL_ON_OFF,
	CHANGE_TAIWAN_NATION,
	IP_CHECK_TAIWAN,
	/// <summary>
	/// Max comes after the last row, so its value (32) is the number of rows; new rows must go
	/// before it.
	/// </summary>
	Max
}
