using UnityEngine;

/// <summary>
/// The recruit popup's card with its auction price: the card registered or recruited, or the card
/// of an event sale.
/// </summary>
public class PRCardComboGroupUI : UIBase
{
	[SerializeField]	CardUI		uiCard;
	[SerializeField]	UILabel		label_Price;
	[SerializeField]	GameObject	goEvent;
	[SerializeField]	UILabel		label_EventPer;

	/// <summary>
	/// A positive event rate shows the event mark with it; isRegist tells the user's own price
	/// (a registration) from the goods' price (a recruit).
	/// </summary>
	public void SetComboInfo(Auction.DefaultRegistInfo info, int eventPer, bool isRegist = true)
	{
		SetCard(info.defInfo.playerID, info.defInfo.enchant, info.defInfo.rank);
		UIUtil.SetLabel(label_Price, Manage.Utility.GetMoneyText(isRegist ? info.userPrice : info.defInfo.price));
		UIUtil.SetActive(goEvent, eventPer > 0);
		UIUtil.SetLabel(label_EventPer, string.Format("{0}%", eventPer));
	}

	public void SetComboInfo(Auction.EventSellInfo info)
	{
		SetCard(info.playerInfo.playerID, info.playerInfo.enchant, info.playerInfo.rank);
		UIUtil.SetLabel(label_Price, Manage.Utility.GetMoneyText(info.priceSell));
		UIUtil.SetActive(goEvent, false);
	}

	void SetCard(int playerID, byte enchant, byte rank)
	{
		PlayerBase player = PlayerFactory.BuildNewCard(playerID, enchant, rank);
		if (player != null)
			uiCard.Apply(player);
	}
}
