/*
 * Runs the auction sub scene. Enter wires the UI's callbacks, then asks for the listing count and
 * for either the preselected players' base prices or the market's initial list. Replies come back
 * through the scene protocol into the Apply and Refresh methods. The auction manager's recruitInfo
 * is the shared state: the list of player ids, the fetched prices and selectInfo, which holds the
 * chosen offer between a click and its confirm box. Exit drops the player ids, so the next Enter
 * starts from the initial list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The auction market: the recruit page (search, prices, price graph, buy), the regist page (put
/// own cards up for sale, take them back) and the favourites page.
/// </summary>
public class PlayerRecruitAuctionScene : PlayerRecruitSubScene
{
	PlayerRecruitAuctionSceneUI auctionSceneUI;

	public PlayerRecruit.AuctionState currStat { get; private set; }

	public PlayerRecruitAuctionScene(PlayerRecruitScene root, bool bRootScene, bool bBackScene)
		: base(root, PlayerRecruitSubScene.Type.Auction, bRootScene, bBackScene)
	{
	}

	public override void Enter()
	{
		base.Enter();

		// Every callback is assigned before Apply so that no press made while the UI sets up is
		// lost.
		auctionSceneUI = sceneUI.ActivePlayerRecruitAuctionUI();
		if (auctionSceneUI != null)
		{
			auctionSceneUI.onClickPageChange = ChangeState;
			auctionSceneUI.onClickRecruitValueListItem = OnClickValueListItem;
			auctionSceneUI.onClickRecruitPriceListItem = OnClickPriceListItem;
			auctionSceneUI.onClickRecruit = OnClickRecruit;
			auctionSceneUI.onClickRegist = OnClickRegist;
			auctionSceneUI.onClickRegistItem = OnClickRegistItem;
			auctionSceneUI.onClickRegistRecord = OnClickRegistRecord;
			auctionSceneUI.onClickFavorite = OnClickFavorite;
			auctionSceneUI.onClickSearchClear = OnClickSearchClear;
			auctionSceneUI.onSelectSearchList = OnSelectSearchList;
			auctionSceneUI.onClickSearchDetail = OnClickSearchDetail;
			auctionSceneUI.Apply();
		}

		MainBottomUI.Active(MainBottomUI.Type.Default);
		MainTopUI.Active(true, Manage.Utility.GetString(933093), Manage.Utility.GetString(933094));

		sceneProtocol.OnSend_R_AUCTION_REGIST_COUNT();
		// A player chosen on another screen is looked up directly; otherwise the market's list.
		if (auctionMgr.recruitInfo.isSearchPlayerID)
			sceneProtocol.OnSend_R_AUCTION_BASEPRICE(auctionMgr.recruitInfo.lstPlayerID);
		else
			sceneProtocol.OnSend_R_AUCTION_INITIAL_LIST();
	}

	public override void Exit()
	{
		auctionSceneUI = null;
		sceneUI.InactivePlayerRecruitAuctionUI();
		auctionMgr.recruitInfo.ClearListPlayerID();

		base.Exit();
	}

	public override bool OnBack()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		sceneMgr.Change(PlayerRecruitSubScene.Type.Lobby, true);
		return true;
	}

	/// <summary>
	/// The recruit page sends nothing on a switch. The regist page fetches its history, and the
	/// favourites page asks for prices of its players.
	/// </summary>
	public void ChangeState(PlayerRecruit.AuctionState stat)
	{
		currStat = stat;
		if (stat == PlayerRecruit.AuctionState.Regist)
			sceneProtocol.OnSend_R_AUCTION_REGIST_HISTORY();
		else if (stat == PlayerRecruit.AuctionState.Favorite)
			RefreshFavorite();
	}

	//---------- replies
	/// <summary>
	/// The searched players with their base prices, cheapest first.
	/// </summary>
	public void ApplyBasePrice(List<Auction.DefaultInfo> lstInfo)
	{
		// The offers are kept twice: in reply order in lstDefInfo and by price in lstSortByPrice.
		// For example, prices 500, 200 and 300 sort to 200, 300, 500. List.Sort isn't stable, so
		// equal prices may swap.
		Auction.RecruitInfo info = auctionMgr.recruitInfo;
		info.ClearListDefInfo();
		info.lstDefInfo.AddRange(lstInfo);
		info.lstSortByPrice.Clear();
		info.lstSortByPrice.AddRange(lstInfo);
		info.lstSortByPrice.Sort((a, b) => a.price.CompareTo(b.price));
		// The player ids are taken from the reply only when none were set, as after an initial
		// list that left the list empty.
		if (info.lstPlayerID.Count == 0)
			lstInfo.ForEach(i => info.lstPlayerID.Add(i.playerID));

		if (auctionSceneUI != null && auctionSceneUI.recuitUI != null)
			auctionSceneUI.recuitUI.Apply(info);
	}

	/// <summary>
	/// The offers for one player by enchant, and its price over the week.
	/// </summary>
	public void ApplyGoods(List<Auction.DefaultInfo> lstInfo, Auction.WeeklyPrice graph)
	{
		// The first offer becomes the selection before ApplyWeeklyPrice reads it. An empty reply
		// keeps the old selection and leaves the goods list unchanged.
		if (lstInfo.Count > 0)
			auctionMgr.recruitInfo.selectInfo.Copy(lstInfo[0]);
		ApplyWeeklyPrice(graph);
		if (auctionSceneUI != null && auctionSceneUI.recuitUI != null && lstInfo.Count > 0)
			auctionSceneUI.recuitUI.ApplyGoodsList(lstInfo);
	}

	public void ApplyWeeklyPrice(Auction.WeeklyPrice graph)
	{
		Auction.DefaultInfo sel = auctionMgr.recruitInfo.selectInfo;
		if (auctionSceneUI != null && auctionSceneUI.recuitUI != null)
			auctionSceneUI.recuitUI.ApplyPlayerInfo(auctionMgr.IsFavorite(sel.playerID), sel, graph);
	}

	/// <summary>
	/// After a buy, the same player's offers and graph are asked for again, so the list shows what
	/// is left.
	/// </summary>
	public void OnBuyComplete(Auction.DefaultInfo info)
	{
		OnClickValueListItem(info.playerID);
	}

	/// <summary>
	/// The box's completion callback is what sends the listing itself.
	/// </summary>
	public void OpenRegistBox(Auction.DefaultRegistInfo info, List<Auction.DefaultInfo> lstInfo)
	{
		AuctionRegistBoxUI.Open(info.uID, false, info, lstInfo, OnRegistComplete);
	}

	public void RefreshRegist()
	{
		auctionSceneUI?.AdjustRegistCount(auctionMgr.registCount, auctionMgr.registCountMax);
		if (auctionSceneUI != null && auctionSceneUI.registUI != null)
			auctionSceneUI.registUI.ApplyRecord(auctionMgr.registRecord.lstRecordInfo);
	}

	/// <summary>
	/// Only players already in lstDefInfo are checked. When none is a favourite, no request goes
	/// out and the page keeps what it showed.
	/// </summary>
	void RefreshFavorite()
	{
		List<int> lst = new List<int>();
		foreach (Auction.DefaultInfo info in auctionMgr.recruitInfo.lstDefInfo)
		{
			if (auctionMgr.IsFavorite(info.playerID))
				lst.Add(info.playerID);
		}
		if (lst.Count > 0)
			sceneProtocol.OnSend_R_AUCTION_BASEPRICE(lst);
	}

	//---------- clicks
	void OnClickValueListItem(int playerID)
	{
		// Enchant and rank 0 ask for the player's offers with no enchant or rank chosen.
		sceneProtocol.OnSend_R_AUCTION_GOODS_GRAPH(playerID, 0, 0);
	}

	void OnClickPriceListItem(Auction.DefaultInfo info)
	{
		auctionMgr.recruitInfo.selectInfo.Copy(info);
		sceneProtocol.OnSend_R_AUCTION_WEEKLY_PRICE(info.playerID, info.enchant, info.rank);
	}

	void OnClickRecruit(Auction.DefaultInfo info)
	{
		// Not enough points: the market tells and nothing is sent.
		if (userBase.GetMoney(E_GAME_MONEY.eGM_POINT) < info.price)
		{
			MessageUI.Active(931022, -1, true, false);
			return;
		}
		// The inventory check comes after the points check. For example, with 60 cards in a
		// 60-card inventory, the full-inventory box opens and nothing is bought.
		if (cardMgr.cardCount >= cardMgr.invenCount)
		{
			MessageBoxUI.Open(MsgType.Ok, 900306);
			return;
		}
		// The offer is copied into selectInfo because the confirm box's callback carries only the
		// button pressed.
		auctionMgr.recruitInfo.selectInfo.Copy(info);
		MessageBoxUI.Open(MsgType.OkCancel, OnMsgBuy, NotiType.Question, 900088, 933104);
	}

	void OnMsgBuy(MsgID id)
	{
		if (id != MsgID.Ok)
			return;
		Auction.DefaultInfo info = auctionMgr.recruitInfo.selectInfo;
		sceneProtocol.OnSend_R_AUCTION_BUY(info.playerID, info.enchant, info.rank, info.price);
	}

	/// <summary>
	/// The listing cap is checked first, then whether the card is still owned. The card's player,
	/// enchant and rank are read from the local card for the request.
	/// </summary>
	void OnClickRegist(int uID)
	{
		if (auctionMgr.IsRegistCountMax())
		{
			MessageBoxUI.Open(MsgType.Ok, 933106);
			return;
		}
		PlayerBase card = cardMgr.FindCard(uID);
		if (card == null)
		{
			MessageUI.Active(933097, 3f, true, false);
			return;
		}
		sceneProtocol.OnSend_R_AUCTION_REGIST_INFO(uID, card.playerID, card.playerEnchant, card.rank);
	}

	void OnRegistComplete(bool isReregist, Auction.DefaultRegistInfo info)
	{
		// The card goes up at the price the user set, with the lock byte 0.
		sceneProtocol.OnSend_R_AUCTION_REGIST(info.uID, info.userPrice, 0);
	}

	/// <summary>
	/// A listed card still for sale (or unsold) is taken back.
	/// </summary>
	void OnClickRegistItem(Auction.DefaultRegistInfo info)
	{
		// The copy is what the confirm box reads its trade number from.
		auctionMgr.registInfo.CopyRegistInfo(info);
		MessageBoxUI.Open(MsgType.OkCancel, OnMsgCancelRegist, NotiType.Question, 900088, 933107);
	}

	void OnMsgCancelRegist(MsgID id)
	{
		if (id == MsgID.Ok)
			sceneProtocol.OnSend_R_AUCTION_FAILED_RECV(auctionMgr.registInfo.selectInfo.defInfo.tradeNo);
	}

	void OnClickRegistRecord()
	{
		sceneProtocol.OnSend_R_AUCTION_REGIST_HISTORY();
	}

	void OnClickFavorite(int playerNo, bool isFavorite)
	{
		Auction.App.Utility.ApplyFavoritePlayer(playerNo);
	}

	void OnClickSearchClear()
	{
		// The list of player ids is emptied before the initial list is asked for, so that reply's
		// base-price request works from a fresh list.
		auctionMgr.recruitInfo.ClearListPlayerID();
		sceneProtocol.OnSend_R_AUCTION_INITIAL_LIST();
	}

	/// <summary>
	/// The detail search: the players of the table that fit every filter chosen (a filter left
	/// empty or 0 takes all), at most the 255 one request holds.
	/// </summary>
	void OnClickSearchDetail(Auction.SearchInfo info)
	{
		// Blanks are stripped from both the player's full name and the search text, so spacing
		// doesn't matter. The match is a case-sensitive substring. For example, with year 0 and
		// kind 3, every player of kind 3 from any year fits. The count test is last, so matching
		// stops adding once 255 players are held.
		List<int> lst = new List<int>();
		foreach (PlayerData data in PlayerTBL.GetPlayerDataList().Values)
		{
			if ((info.year == 0 || data.year == info.year)
				&& (info.kind == 0 || data.kind == info.kind)
				&& (info.lstTeam.Count == 0 || info.lstTeam.Contains(data.teamNo))
				&& (info.lstPosition.Count == 0 || info.lstPosition.Contains(data.mainPosition))
				&& (string.IsNullOrEmpty(info.name) || Manage.Utility.ReplaceBlank(data.fullName).Contains(Manage.Utility.ReplaceBlank(info.name)))
				&& lst.Count < byte.MaxValue)
				lst.Add(data.playerID);
		}
		OnSelectSearchList(lst);
	}

	void OnSelectSearchList(List<int> lst)
	{
		// The search result replaces the old list of player ids rather than adding to it.
		auctionMgr.recruitInfo.ClearListPlayerID();
		lst.ForEach(id => auctionMgr.recruitInfo.AddListPlayerID(id));
		sceneProtocol.OnSend_R_AUCTION_BASEPRICE(lst);
	}
}
