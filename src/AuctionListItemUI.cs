using UnityEngine;

/// <summary>
/// One row of the auction lists: a searched player (value list), one of that player's goods on
/// sale (price list) or one of the user's registered cards (regist list).
/// </summary>
public class AuctionListItemUI : MonoBehaviour
{
	[SerializeField]	Unit.PlayerBaseUI	unit_PlayerBase;
	[SerializeField]	UILabel				label_Price;
	[SerializeField]	UILabel				label_Count;

	public dgOnUIEventArg1			onClickValueListItem	{ get; set; }
	public dgAuctionRecruitPlayer	onClickPriceListItem	{ get; set; }
	public dgAuctionRegistPlayer	onClickRegistItem		{ get; set; }
	public dgOnUIEventArg1			onClickDetail			{ get; set; }

	Auction.DefaultInfo			info		= new Auction.DefaultInfo();
	Auction.DefaultRegistInfo	registInfo	= new Auction.DefaultRegistInfo();

	public void ApplyValueListItem(Auction.DefaultInfo info)
	{
		Apply(info);
	}

	public void ApplyPriceListItem(Auction.DefaultInfo info)
	{
		Apply(info);
		UIUtil.SetLabel(label_Count, info.count.ToString());
	}

	public void ApplyRegistListItem(PlayerBase player)
	{
		registInfo.Clear();
		registInfo.uID				= player.uniqueID;
		registInfo.defInfo.playerID	= player.playerID;
		registInfo.defInfo.enchant	= player.playerEnchant;
		registInfo.defInfo.rank		= player.rank;
		registInfo.defInfo.count	= 1;

		info.Clear();
		info.Copy(registInfo.defInfo);
		unit_PlayerBase.Apply(player);
	}

	void Apply(Auction.DefaultInfo info)
	{
		this.info.Clear();
		this.info.Copy(info);

		PlayerBase player = PlayerFactory.BuildNewCard(info.playerID, info.enchant, info.rank);
		if (player != null)
			unit_PlayerBase.Apply(player);
		UIUtil.SetLabel(label_Price, Manage.Utility.GetMoneyText(info.price));
	}

	public void OnClickValueListItem()
	{
		if (onClickValueListItem != null)
			onClickValueListItem(info.playerID);
	}

	public void OnClickPriceListItem()
	{
		if (onClickPriceListItem != null)
			onClickPriceListItem(info);
	}

	public void OnClickRegistItem()
	{
		if (onClickRegistItem != null)
			onClickRegistItem(registInfo);
	}

	/// <summary>
	/// The regist list asks by the card's unique id, the price list by the player id.
	/// </summary>
	public void OnClickDetail()
	{
		if (onClickDetail != null)
			onClickDetail(registInfo.uID != 0 ? registInfo.uID : info.playerID);
	}
}
