/*
 * Shows the selected player on the recruit page and turns clicks into callbacks. Apply fills the
 * reused info record from the player, with count 1 and the given price. Reset zeroes the record
 * and disables the recruit button. The click handlers do nothing while info.playerID is 0, so
 * clicks before Apply or after Reset send nothing.
 */
using UnityEngine;

/// <summary>
/// Auction recruit page's panel of the selected player: card, price, favourite mark, the weekly
/// price graph and the recruit button.
/// </summary>
public class AuctionPlayerInfoUI : UIBase
{
	[SerializeField]	Unit.PlayerBaseUI	unit_PlayerBase;
	[SerializeField]	UILabel				label_Price;
	[SerializeField]	UIToggle			toggle_Favorite;
	[SerializeField]	UIButton			button_Recruit;
	[SerializeField]	AuctionGraphUI		uiGraph;

	public dgAuctionFavorite		onSelectFavorite		{ get; set; }
	public dgOnUIEvent				onClickRecruitRecord	{ get; set; }
	public dgAuctionRecruitPlayer	onClickRecruit			{ get; set; }

	Auction.DefaultInfo info = new Auction.DefaultInfo();

	public override void Init()
	{
		base.Init();
		uiGraph.Init();
	}

	/// <summary>
	/// The shown player: the recruit click sends this player at this price.
	/// </summary>
	public void Apply(bool isFavorite, long price, PlayerBase player, Auction.WeeklyPrice weeklyPrice)
	{
		info.Clear();
		info.playerID	= player.playerID;
		info.enchant	= player.playerEnchant;
		info.rank		= player.rank;
		info.price		= price;
		info.count		= 1;

		unit_PlayerBase.Apply(player);
		UIUtil.SetLabel(label_Price, Manage.Utility.GetMoneyText(price));
		SetFavoriteButton(isFavorite);
		// A null weekly price leaves the graph as it was last drawn.
		if (weeklyPrice != null)
			uiGraph.Apply(weeklyPrice);
	}

	public void Reset()
	{
		info.Clear();
		UIUtil.SetLabel(label_Price, string.Empty);
		SetFavoriteButton(false);
		SetEnableRecruitButton(false);
	}

	public void SetFavoriteButton(bool isFavorite)
	{
		if (toggle_Favorite != null)
			toggle_Favorite.value = isFavorite;
	}

	public void SetEnableRecruitButton(bool isEnable)
	{
		if (button_Recruit != null)
			button_Recruit.isEnabled = isEnable;
	}

	public void OnClickFavorite()
	{
		if (info.playerID == 0)
			return;
		// The new state is the opposite of what Auction.App.Utility reports for this player, not
		// of the toggle's own value. The toggle shows it at once, and the handler gets the ID and
		// the new state.
		bool isFavorite = !Auction.App.Utility.IsFavorite(info.playerID);
		SetFavoriteButton(isFavorite);
		if (onSelectFavorite != null)
			onSelectFavorite(info.playerID, isFavorite);
	}

	public void OnClickRecruitRecord()
	{
		if (onClickRecruitRecord != null)
			onClickRecruitRecord();
	}

	public void OnClickRecruit()
	{
		if (info.playerID == 0)
			return;
		if (onClickRecruit != null)
			onClickRecruit(info);
	}
}
