/*
 * Hosts the auction screen's three sub-panels (recruit, register, favorite), plus a bottom combo
 * panel that shows a description and a cost with its currency icon. Init registers the three
 * panels under their AuctionState indices and hides them all. Apply must run after Init: it
 * connects each panel's callbacks to this class's private forwarders and opens the Main page. Each
 * forwarder checks its public delegate for null before calling it, so a click with no handler set
 * is dropped. Page switches go through OnClickPage, which hides every panel, shows the requested
 * one and raises onClickPageChange.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class PlayerRecruitAuctionSceneUI : UIManager
{
	[SerializeField]	AuctionRecruitUI		uiRecruit;
	[SerializeField]	AuctionRegistUI			uiRegist;
	[SerializeField]	AuctionFavoriteUI		uiFavorite;

	public dgOnUIEventArg1					onClickRecruitValueListItem{ set; get; }
	public dgAuctionRecruitPlayer			onClickRecruitPriceListItem{ set; get; }
	public dgAuctionRegistPlayer			onClickRegistItem{ set; get; }
	public Action<int>						onClickRegist{ set; get; }
	public dgOnUIEvent						onClickRegistRecord{ set; get; }
	public dgOnUIEventArg1					onClickRegistDetail{ set; get; }
	public dgAuctionFavorite				onClickFavorite{ set; get; }
	public dgAuctionPageChange				onClickPageChange{ set; get; }

	public dgOnUIEvent						onClickRecruitRecord{ set; get; }
	public dgAuctionRecruitPlayer			onClickRecruit{ set; get; }
	public Action<int,byte,byte>			onClickRecruitDetail{ set; get; }
	public dgAuctionTicketBoxEvent			onClickRecruitTicketItem{ set; get; }

	public dgOnUIEvent						onClickSearchClear{ set; get; }
	public dgAuctionSearchName				onClickSearchName{ set; get; }
	public dgAuctionSearchInfo				onClickSearchDetail{ set; get; }
	public dgAuctionSearchList				onSelectSearchList{ set; get; }

	public AuctionRecruitUI 				recuitUI { get { return uiRecruit; } }
	public AuctionRegistUI					registUI { get { return uiRegist; } }
	public AuctionFavoriteUI				favoriteUI { get { return uiFavorite; } }

	public override void Init()
	{
		// Sized for the three panels registered below, one per AuctionState index.
		NewBases(3);

		base.Init();
		Active<AuctionRecruitUI>((int)PlayerRecruit.AuctionState.Main, new UIResc(uiRecruit));
		Active<AuctionRegistUI>((int)PlayerRecruit.AuctionState.Regist, new UIResc(uiRegist));
		Active<AuctionFavoriteUI>((int)PlayerRecruit.AuctionState.Favorite, new UIResc(uiFavorite));

		// Everything starts hidden; Apply later opens the Main page.
		SetActiveAll(false);
	}

	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// Skips any panel not assigned in the inspector. Assignment with = replaces a panel's previous
	/// handler, so calling Apply again does not stack handlers.
	/// </summary>
	public void Apply()
	{
		if (uiRecruit != null)
		{
			uiRecruit.onChange					= OnClickPage;
			uiRecruit.onClickRecruit			= OnClickRecruit;
			uiRecruit.onClickValueListItem		= OnClickRecruitValueListItem;
			uiRecruit.onClickPriceListItem		= OnClickRecruitPriceListItem;
			uiRecruit.onClickRecruitRecord		= OnClickRecruitRecord;
			uiRecruit.onClickRecruitDetail		= OnClickRecruitDatailBox;
			uiRecruit.onClickRecruitTicketItem	= OnClickRecruitTicketItem;
			uiRecruit.onClickSearchClear		= OnClickSearchClear;
			uiRecruit.onClickSearchName			= OnClickSearchName;
			uiRecruit.onSelectSearchList		= OnSelectSearchList;
			uiRecruit.onClickSearchDetail		= OnClickSearchDetail;
			uiRecruit.onClickFavorite			= OnClickFavorite;
		}

		if (uiRegist != null)
		{
			uiRegist.onChange					= OnClickPage;
			uiRegist.onClickFavorite			= OnClickFavorite;
			uiRegist.onClickRegistItem			= OnClickRegistItem;
			uiRegist.onClickRegistRecord		= OnClickRegistRecord;
			uiRegist.onClickDetail				= OnClickRegistDetailBox;
			uiRegist.onClickRegist				= OnClickRegist;
		}

		if (uiFavorite != null)
		{
			// The favorite panel reuses the recruit forwarders, so its clicks reach the same
			// public delegates as the recruit page's clicks.
			uiFavorite.onChange					= OnClickPage;
			uiFavorite.onClickValueListItem		= OnClickRecruitValueListItem;
			uiFavorite.onClickPriceListItem		= OnClickRecruitPriceListItem;
			uiFavorite.onClickRecruit			= OnClickRecruit;
			uiFavorite.onClickFavorite			= OnClickFavorite;
			uiFavorite.onClickRecruitDetail		= OnClickRecruitDatailBox;
			uiFavorite.onClickRecruitTicketItem	= OnClickRecruitTicketItem;
		}

		// Opening Main here also plays the menu sound and raises onClickPageChange(Main), just
		// like a user page switch.
		OnClickPage(PlayerRecruit.AuctionState.Main);
	}

	/// <summary>
	/// Passes the current and maximum counts straight to the register panel.
	/// </summary>
	public void AdjustRegistCount(int currCount, int maxCount)
	{
		uiRegist.AdjustRegistCount(currCount, maxCount);
	}

//==============================================================================
// event
//==============================================================================
	public void OnClickPage(PlayerRecruit.AuctionState stat)
	{
		// All three panels are hidden first, so at most one is visible afterwards. An AuctionState
		// outside the three cases leaves every panel hidden and raises no page-change event.
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		uiRecruit.SetActive(false);
		uiRegist.SetActive(false);
		uiFavorite.SetActive(false);

		switch (stat)
		{
		case PlayerRecruit.AuctionState.Main:
			uiRecruit.SetActive(true);
			if (onClickPageChange != null)
				onClickPageChange(PlayerRecruit.AuctionState.Main);
			break;

		case PlayerRecruit.AuctionState.Regist:
			uiRegist.SetActive(true);
			if (onClickPageChange != null)
				onClickPageChange(PlayerRecruit.AuctionState.Regist);
			break;

		case PlayerRecruit.AuctionState.Favorite:
			uiFavorite.SetActive(true);
			if (onClickPageChange != null)
				onClickPageChange(PlayerRecruit.AuctionState.Favorite);
			break;
		}

		// The guide button appears only on the Main page; switching to Favorite, for example,
		// passes false.
		MainTopUI.SetGuideButton(stat == PlayerRecruit.AuctionState.Main);
	}

	// onClick
	void OnClickRecruitValueListItem(int playerID)
	{
		// Each forwarder below passes the panel's arguments unchanged to the matching public
		// delegate, or does nothing when that delegate is null.
		if (onClickRecruitValueListItem != null)
			onClickRecruitValueListItem(playerID);
	}

	void OnClickRecruitPriceListItem(Auction.DefaultInfo info)
	{
		if (onClickRecruitPriceListItem != null)
			onClickRecruitPriceListItem(info);
	}

	void OnClickRegistItem(Auction.DefaultRegistInfo info)
	{
		if (onClickRegistItem != null)
			onClickRegistItem(info);
	}

	void OnClickRecruit(Auction.DefaultInfo info)
	{
		if (onClickRecruit != null)
			onClickRecruit(info);
	}

	void OnClickRecruitRecord()
	{
		if (onClickRecruitRecord != null)
			onClickRecruitRecord();
	}

	void OnClickRegistRecord()
	{
		if (onClickRegistRecord != null)
			onClickRegistRecord();
	}

	void OnClickRegist(int uID)
	{
		if (onClickRegist != null)
			onClickRegist(uID);
	}

	void OnClickRegistDetailBox(int uniqueID)
	{
		if (onClickRegistDetail != null)
			onClickRegistDetail(uniqueID);
	}

	/// <summary>
	/// Player id, enchant and rank arrive from the recruit or favorite panel and are passed as they
	/// are to onClickRecruitDetail.
	/// </summary>
	void OnClickRecruitDatailBox(int playerID, byte enchant, byte rank)
	{
		if (onClickRecruitDetail != null)
			onClickRecruitDetail(playerID, enchant, rank);
	}

	void OnClickRecruitTicketItem(int playerID, int ticketCount, byte enchant, byte rank)
	{
		if (onClickRecruitTicketItem != null)
			onClickRecruitTicketItem(playerID, ticketCount, enchant, rank);
	}

	void OnClickSearchClear()
	{
		if (onClickSearchClear != null)
			onClickSearchClear();
	}

	void OnClickSearchName(string name)
	{
		if (onClickSearchName != null)
			onClickSearchName(name);
	}

	/// <summary>
	/// The list is passed by reference, so the handler receives the same List instance the panel
	/// supplied.
	/// </summary>
	void OnSelectSearchList(List<int> lst)
	{
		if (onSelectSearchList != null)
			onSelectSearchList(lst);
	}

	void OnClickSearchDetail(Auction.SearchInfo info)
	{
		if (onClickSearchDetail != null)
			onClickSearchDetail(info);
	}

	/// <summary>
	/// Wired from all three panels, so one handler serves favorite toggles on every page.
	/// </summary>
	void OnClickFavorite(int playerNo, bool isFavorite)
	{
		if (onClickFavorite != null)
			onClickFavorite(playerNo, isFavorite);
	}
}
public class PRBottomComboGroupUI : UIBase
{
	[SerializeField]	UILabel		label_Desc;
	[SerializeField]	UILabel		label_CostTitle;
	[SerializeField]	UILabel		label_CostValue;
	[SerializeField]	UISprite	sprite_CostIcon;

	ScoutManager		scoutMgr				{ get { return Singleton<ScoutManager>.Inst; } }
	public override void Init()
	{
		base.Init();

		// The cost title comes from a string-table id and is set once here; SetComboGroupInfo
		// changes only the description, value and icon.
		UIUtil.SetLabel(label_CostTitle, Manage.Utility.GetString(931013));
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		return true;
	}

	/// <summary>
	/// The icon sprite name is the cost type zero-padded to three digits: costType 5 gives
	/// "Money005", and costType 12 gives "Money012".
	/// </summary>
	public void SetComboGroupInfo(int costType, int costValue, string desc)
	{
		UIUtil.SetLabel(label_Desc, desc);

		UIUtil.SetLabel(label_CostValue, Manage.Utility.GetMoneyText(costValue));
		UIUtil.SetSprite(sprite_CostIcon, string.Format("Money{0:000}", costType), true);
	}

	/// <summary>
	/// Same as the int overload, but for costs that need a long. The compiler picks the overload
	/// from the static type of costValue.
	/// </summary>
	public void SetComboGroupInfo(int costType, long costValue, string desc)
	{
		UIUtil.SetLabel(label_Desc, desc);

		UIUtil.SetLabel(label_CostValue, Manage.Utility.GetMoneyText(costValue));
		UIUtil.SetSprite(sprite_CostIcon, string.Format("Money{0:000}", costType), true);
	}
}
