/// <summary>
/// Shop tab a goods item is listed under; the server sends it as a byte (btGoodsCategory).
/// </summary>
public enum GoodsCategory
{
	None,
	Hot,
	Special,
	BigSale,
	Monthly,
	Chain,
	Club,
	TodayPlayer,
}
