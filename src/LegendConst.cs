/// <summary>
/// The refresh key under which the legend manufacture screen redraws its items after the shop.
/// </summary>
public static partial class Const
{
	public const string RefreshKey_DofeySetJersy = "LEGEND_MANUFACTURE_REFRESH";
}
