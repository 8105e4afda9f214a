/// <summary>
/// Item filter codes fall in two ranges, 1 to 6 and 101 to 104, and MAX follows implicitly at 105.
/// </summary>
public enum ITEM_FILTER
{
	RandomPack = 1,
	Package = 2,
	Equip = 3,
	Skill = 4,
	Item = 5,
	MoneyPack = 6,
	GameMoney = 101,
	Cash = 102,
	Mileage = 103,
	UserPack = 104,
	MAX,
}
