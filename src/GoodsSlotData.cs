/// <summary>
/// One buy button of a goods item: how many, for how much, and what comes with it.
/// </summary>
public class GoodsSlotData
{
	public int saleCount;
	public int salePrice;
	public int realPrice;
	public int bonusItemUID;
	public int bonusCount;
	public int bonusMileage;
}
