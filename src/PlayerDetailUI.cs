using System;
using UnityEngine;
using Net;
using Auction;

/// <summary>
/// One player's page of the detail box: the state and stat rows, the player's records, the
/// auction price and the sell button, which hands the card to the shop.
/// </summary>
public class PlayerDetailUI : MonoBehaviour
{
	[SerializeField] PlayerDetailStateUI uiState;
	[SerializeField] TeamManagePlayerStatCompareUI uiStat;
	[SerializeField] UILabel label_Record;
	[SerializeField] UILabel label_AuctionPrice;
	[SerializeField] UILabel label_Price;
	[SerializeField] UIButton button_Sell;

	PlayerBase player;
	Action<int> onShopAction;

	public void Apply(PlayerBase player, bool isMy, PlayerDetailBoxUI.Type boxType, DetailBox.DetailButton detailButton, Action<int> onShopAction)
	{
		this.player = player;
		this.onShopAction = onShopAction;

		if (uiState != null)
			uiState.Apply(player, isMy, detailButton);
		Adjust();
		UIUtil.SetActive(button_Sell, isMy && detailButton != null && detailButton.IsActive(PlayerDetailStateUI.btnType.Sell));
		RefreshPrice();
	}

	/// <summary>
	/// Redraws the stat rows with the player's current values.
	/// </summary>
	public void Adjust()
	{
		if (uiStat != null && player != null)
			uiStat.Apply(player, null, player.isPitcher);
	}

	public void RefreshRecord(PlayerRecordInfo info)
	{
		bool hasRecord = info != null && (info.seasonRecord != null || info.actionRecord != null || info.simulRecord != null);
		UIUtil.SetActive(label_Record, hasRecord);
	}

	public void RefreshAuction(WeeklyPrice auctionOldData)
	{
		UIUtil.SetLabel(label_AuctionPrice, auctionOldData == null ? "-" : Manage.Utility.GetMoneyText(auctionOldData.todayPrice));
	}

	public void RefreshPrice()
	{
		UIUtil.SetLabel(label_Price, player == null ? "-" : Manage.Utility.GetMoneyText(player.price));
	}

	public void OnClickSell()
	{
		if (player != null && onShopAction != null)
			onShopAction(player.uniqueID);
	}
}
