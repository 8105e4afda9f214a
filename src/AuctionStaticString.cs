/// <summary>
/// Names of the auction screens' children that the code finds by name.
/// </summary>
public static class AuctionStaticString
{
	public const string AuctionLineupListScrollView = "ScrollView_LineupList";
	public const string AuctionLineupListGrid = "Grid_LineupList";
}
