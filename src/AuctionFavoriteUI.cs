using System;
using UnityEngine;

/// <summary>
/// Auction page of the favourite players: its clicks reach the same listeners as the recruit page.
/// </summary>
public class AuctionFavoriteUI : UIBase
{
	public dgAuctionPageChange			onChange					{ get; set; }
	public dgOnUIEventArg1				onClickValueListItem		{ get; set; }
	public dgAuctionRecruitPlayer		onClickPriceListItem		{ get; set; }
	public dgAuctionRecruitPlayer		onClickRecruit				{ get; set; }
	public dgAuctionFavorite			onClickFavorite				{ get; set; }
	public Action<int, byte, byte>		onClickRecruitDetail		{ get; set; }
	public dgAuctionTicketBoxEvent		onClickRecruitTicketItem	{ get; set; }

	public void OnClickRecruitTap()
	{
		if (onChange != null)
			onChange(PlayerRecruit.AuctionState.Main);
	}

	public void OnClickRegistTap()
	{
		if (onChange != null)
			onChange(PlayerRecruit.AuctionState.Regist);
	}
}
