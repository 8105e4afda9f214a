using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Auction recruit page's list of one player's goods on sale, one row an enchant and rank at its
/// price, with the recruit ticket of the selected row.
/// </summary>
public class AuctionPlayerPriceListUI : UIBase
{
	[SerializeField]	Unit.ScrollViewUI	uiList;

	public Unit.ScrollViewUI	uiEnchantList	{ get { return uiList; } }

	public dgAuctionRecruitPlayer		onClickPriceListItem		{ get; set; }
	public Action<int, byte, byte>		onClickRecruitDetail		{ get; set; }
	public dgAuctionTicketBoxEvent		onClickRecruitTicketItem	{ get; set; }

	Auction.DefaultInfo selInfo = new Auction.DefaultInfo();

	public override void Clear()
	{
		base.Clear();
		uiList.RemoveAll();
		selInfo.Clear();
	}

	public void Apply(List<Auction.DefaultInfo> lstInfo)
	{
		uiList.RemoveAll();
		foreach (Auction.DefaultInfo info in lstInfo)
		{
			AuctionListItemUI item = uiList.AddItem<AuctionListItemUI>();
			if (item == null)
				continue;
			item.onClickPriceListItem = OnClickPriceListItem;
			item.onClickDetail = OnClickDetail;
			item.ApplyPriceListItem(info);
			uiList.Reposition();
		}
		uiList.ResetPosition();
		if (lstInfo.Count > 0)
			SetRecruitTicketUI(lstInfo[0]);
	}

	public void SetRecruitTicketUI(Auction.DefaultInfo info)
	{
		selInfo.Clear();
		selInfo.Copy(info);
	}

	void OnClickPriceListItem(Auction.DefaultInfo info)
	{
		SetRecruitTicketUI(info);
		if (onClickPriceListItem != null)
			onClickPriceListItem(info);
	}

	void OnClickDetail(int playerID)
	{
		if (onClickRecruitDetail != null)
			onClickRecruitDetail(playerID, selInfo.enchant, selInfo.rank);
	}

	/// <summary>
	/// Recruits the selected goods with tickets instead of points.
	/// </summary>
	public void OnClickRecruitTicket(int ticketCount)
	{
		if (selInfo.playerID == 0)
			return;
		if (onClickRecruitTicketItem != null)
			onClickRecruitTicketItem(selInfo.playerID, ticketCount, selInfo.enchant, selInfo.rank);
	}
}
