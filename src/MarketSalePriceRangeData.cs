/// <summary>
/// Plain data with a long min and max and an int unit.
/// </summary>
public class MarketSalePriceRangeData
{
	public long min;

	public long max;

	public int unit;
}
