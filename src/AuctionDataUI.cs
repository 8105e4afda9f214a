using UnityEngine;

/// <summary>
/// The auction figures of one card in the record lists: its price and how many, and for a
/// registration the time left.
/// </summary>
public class AuctionDataUI : UIBase
{
	[SerializeField]	UILabel		label_Price;
	[SerializeField]	UILabel		label_Count;
	[SerializeField]	UILabel		label_Time;

	public void Apply(Auction.DefaultRegistInfo info)
	{
		UIUtil.SetLabel(label_Price, Manage.Utility.GetMoneyText(info.userPrice));
		UIUtil.SetLabel(label_Count, info.defInfo.count.ToString());
		UIUtil.SetLabel(label_Time, info.expireTimer.ToStringMin());
	}

	public void ApplyRecruit(Auction.DefaultInfo info)
	{
		UIUtil.SetLabel(label_Price, Manage.Utility.GetMoneyText(info.price));
		UIUtil.SetLabel(label_Count, info.count.ToString());
		UIUtil.SetLabel(label_Time, string.Empty);
	}
}
