/// <summary>
/// Package, RandomPack, Item and MoneyPack hold 1, 2, 4 and 8, one bit each, and Max is 9.
/// </summary>
public enum ITEM_FILTER_TYPE
{
	Package = 1,
	RandomPack = 2,
	Item = 4,
	MoneyPack = 8,
	Max = 9,
}
