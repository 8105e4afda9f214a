/// <summary>
/// String table IDs named for the screens that show them: the season standings header columns.
/// </summary>
public enum TextID
{
	SeasonRank_TableHeader_0 = 900151,
	SeasonRank_TableHeader_1 = 900152,
	SeasonRank_TableHeader_2 = 900153,
	SeasonRank_TableHeader_3 = 900154,
	SeasonRank_TableHeader_4 = 900155,
	SeasonRank_TableHeader_5 = 900156,
	SeasonRank_TableHeader_6 = 900157,
}

/// <summary>
/// Labels of the season main tab bar. The string table that numbers them is not here, so they
/// keep their declaration order.
/// </summary>
public enum eText
{
	SeasonTabInfo,
	SeasonTabRecord,
	SeasonTabMission,
}
