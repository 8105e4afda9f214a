using UnityEngine;

/// <summary>
/// The prices of the auction register box: average, lowest, highest, the previous price on a
/// re-register, and the price the user enters, counted in the box's price unit.
/// </summary>
public class AuctionRegistUserPriceUI : UIBase
{
	[SerializeField]	UILabel		label_AvgPrice;
	[SerializeField]	UILabel		label_MinPrice;
	[SerializeField]	UILabel		label_MaxPrice;
	[SerializeField]	UILabel		label_PrevPrice;
	[SerializeField]	GameObject	goPrevPrice;
	[SerializeField]	UILabel		label_UserPrice;

	long avgPrice;

	public void Apply(bool isReregist, long avgPrice, long minPrice, long maxPrice, int unitPrice, long prevPrice)
	{
		this.avgPrice = avgPrice;
		UIUtil.SetLabel(label_AvgPrice, Manage.Utility.GetMoneyText(avgPrice));
		UIUtil.SetLabel(label_MinPrice, Manage.Utility.GetMoneyText(minPrice));
		UIUtil.SetLabel(label_MaxPrice, Manage.Utility.GetMoneyText(maxPrice));
		UIUtil.SetActive(goPrevPrice, isReregist);
		UIUtil.SetLabel(label_PrevPrice, Manage.Utility.GetMoneyText(prevPrice));
		SetPriceColor(avgPrice, unitPrice);
	}

	/// <summary>
	/// Shows the entered price: above the average in one colour, at or below it in another.
	/// </summary>
	public void SetPriceColor(long price, int unitPrice)
	{
		UIUtil.SetLabel(label_UserPrice, Manage.Utility.GetMoneyText(price), price > avgPrice ? CustomColor.Color_02 : CustomColor.Color_01);
	}
}
