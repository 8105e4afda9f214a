/*
 * Connects the recruit scene to the network. Initialize takes the PlayerRecruitScene and points
 * the network manager's receive callback at OnRecvMessage, and Destroy hands it back to
 * GlobalProtocol. Each send is passed straight to GProtocol. Each reply is parsed by GProtocol and
 * checked, updates the shared managers (cards, auction, pieces), and then draws on the current sub
 * scene only when that scene is of the expected type. A reply arriving while another sub scene is
 * showing still updates the managers but draws nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using Net;

/// <summary>
/// Sends the recruit screens' requests and routes their replies to the sub scene they belong to;
/// every other packet goes on to GlobalProtocol.
/// </summary>
public class PlayerRecruitSceneProtocol : IProtocol
{
	PlayerRecruitScene scene { get; set; }

	NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }
	ScoutManager scoutMgr { get { return Singleton<ScoutManager>.Inst; } }
	AuctionManager auctionMgr { get { return Singleton<AuctionManager>.Inst; } }
	PlayerPieceManager playerPieceMgr { get { return Singleton<PlayerPieceManager>.Inst; } }
	CardManager cardMgr { get { return Singleton<CardManager>.Inst; } }

	/// <summary>
	/// The cast yields null when the current sub scene is of another type, so replies never draw on
	/// the wrong screen.
	/// </summary>
	T Current<T>() where T : PlayerRecruitSubScene
	{
		if (scene == null || scene.sceneMgr == null)
			return null;
		return scene.sceneMgr.currentObject as T;
	}

	public bool Initialize(IScene obj)
	{
		scene = obj as PlayerRecruitScene;
		if (scene == null)
		{
			Debug.LogError("[PlayerRecruitSceneProtocol] scene == null");
			return false;
		}

		netMgr.CallBackRecv(OnRecvMessage);
		return true;
	}

	public void Destroy()
	{
		scene = null;
		netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
	}

	/// <summary>
	/// Any packet without a case goes to GlobalProtocol, so shared messages keep working while this
	/// protocol holds the callback.
	/// </summary>
	public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		switch (pType)
		{
			case PROTOCOL_TYPE.A_RECRUIT_LOBBY_INFO:		OnRecv_A_RECRUIT_LOBBY_INFO(reader); break;
			case PROTOCOL_TYPE.A_SCOUT_INFO:				OnRecv_A_SCOUT_INFO(reader); break;
			case PROTOCOL_TYPE.A_SCOUT_DETAIL_INFO:			OnRecv_A_SCOUT_DETAIL_INFO(reader); break;
			case PROTOCOL_TYPE.A_SCOUT_DISPATCH:			OnRecv_A_SCOUT_DISPATCH(reader); break;
			case PROTOCOL_TYPE.A_SCOUT_RECRUIT:				OnRecv_A_SCOUT_RECRUIT(reader); break;
			case PROTOCOL_TYPE.A_SCOUT_RELEASE:				OnRecv_A_SCOUT_RELEASE(reader); break;
			case PROTOCOL_TYPE.A_PIECE_INFO:				OnRecv_A_PIECE_INFO(reader); break;
			case PROTOCOL_TYPE.A_PIECE_EXCHANGE:			OnRecv_A_PIECE_EXCHANGE(reader); break;
			case PROTOCOL_TYPE.A_PIECE_DAILYCOUNT_EXTEND:	OnRecv_A_PIECE_DAILYCOUNT_EXTEND(reader); break;
			case PROTOCOL_TYPE.A_AUCTION_INITIAL_LIST:		OnRecv_A_AUCTION_INITIAL_LIST(reader); break;
			case PROTOCOL_TYPE.A_AUCTION_BASEPRICE:			OnRecv_A_AUCTION_BASEPRICE(reader); break;
			case PROTOCOL_TYPE.A_AUCTION_GOODS_GRAPH:		OnRecv_A_AUCTION_GOODS_GRAPH(reader); break;
			case PROTOCOL_TYPE.A_AUCTION_WEEKLY_PRICE:		OnRecv_A_AUCTION_WEEKLY_PRICE(reader); break;
			case PROTOCOL_TYPE.A_AUCTION_BUY:				OnRecv_A_AUCTION_BUY(reader); break;
			case PROTOCOL_TYPE.A_AUCTION_REGIST_COUNT:		OnRecv_A_AUCTION_REGIST_COUNT(reader); break;
			case PROTOCOL_TYPE.A_AUCTION_REGIST_INFO:		OnRecv_A_AUCTION_REGIST_INFO(reader); break;
			case PROTOCOL_TYPE.A_AUCTION_REGIST:			OnRecv_A_AUCTION_REGIST(reader); break;
			case PROTOCOL_TYPE.A_AUCTION_REGIST_HISTORY:	OnRecv_A_AUCTION_REGIST_HISTORY(reader); break;
			case PROTOCOL_TYPE.A_AUCTION_FAILED_RECV:		OnRecv_A_AUCTION_FAILED_RECV(reader); break;
			default:
				GlobalProtocol.OnRecvMessage(pType, reader);
				break;
		}
	}

	/// <summary>
	/// A failed reply shows its code; true when the reply was OK.
	/// </summary>
	bool CheckResult(Result result)
	{
		if (result.isOK)
			return true;
		MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(900088), Manage.Utility.GetStringFormat(936132, result));
		return false;
	}

	//---------- lobby
	public void OnSend_R_RECRUIT_LOBBY_INFO()
	{
		GProtocol.OnSend_R_RECRUIT_LOBBY_INFO();
	}

	void OnRecv_A_RECRUIT_LOBBY_INFO(PacketRead reader)
	{
		if (!CheckResult(GProtocol.OnRecv_A_RECRUIT_LOBBY_INFO(reader)))
			return;
		PlayerRecruitLobbyScene lobby = Current<PlayerRecruitLobbyScene>();
		if (lobby != null)
			lobby.ApplyLobby();
	}

	//---------- scout
	public void OnSend_R_SCOUT_INFO()
	{
		GProtocol.OnSend_R_SCOUT_INFO();
	}

	void OnRecv_A_SCOUT_INFO(PacketRead reader)
	{
		if (!CheckResult(GProtocol.OnRecv_A_SCOUT_INFO(reader)))
			return;
		scoutMgr.isLoaded_ScoutPacket = true;
		PlayerRecruitScoutScene scout = Current<PlayerRecruitScoutScene>();
		if (scout != null)
			scout.RefreshScouterInfo();
	}

	public void OnSend_R_SCOUT_DETAIL_INFO(byte scoutKind)
	{
		GProtocol.OnSend_R_SCOUT_DETAIL_INFO(scoutKind);
	}

	void OnRecv_A_SCOUT_DETAIL_INFO(PacketRead reader)
	{
		// A reply that passes the check but brings no scouter draws nothing.
		Scouter scouter = null;
		if (!CheckResult(GProtocol.OnRecv_A_SCOUT_DETAIL_INFO(reader, ref scouter)) || scouter == null)
			return;
		PlayerRecruitScoutScene scout = Current<PlayerRecruitScoutScene>();
		if (scout != null)
			scout.RefreshScoutPlayerInfo(scouter);
	}

	public void OnSend_R_SCOUT_DISPATCH(byte scoutKind, int[] optionData)
	{
		GProtocol.OnSend_R_SCOUT_DISPATCH(scoutKind, optionData);
	}

	void OnRecv_A_SCOUT_DISPATCH(PacketRead reader)
	{
		Scouter scouter = new Scouter();
		if (!CheckResult(GProtocol.OnRecv_A_SCOUT_DISPATCH(reader, ref scouter)))
			return;
		MainTopUI.RefreshMyMoney();
		PlayerRecruitScoutScene scout = Current<PlayerRecruitScoutScene>();
		if (scout != null)
			scout.RefreshScoutPlayerInfo(scouter);
	}

	public void OnSend_R_SCOUT_RECRUIT(byte scoutKind, byte playerIndex)
	{
		GProtocol.OnSend_R_SCOUT_RECRUIT(scoutKind, playerIndex);
	}

	void OnRecv_A_SCOUT_RECRUIT(PacketRead reader)
	{
		ScoutPlayerInfo info = new ScoutPlayerInfo();
		// The result is kept rather than checked at once, so that info's full-inventory flag can
		// be read on failure.
		Result result = GProtocol.OnRecv_A_SCOUT_RECRUIT(reader, ref info);
		if (!result.isOK)
		{
			// A full roster is the one refusal the player can mend himself.
			if (info.IsFullInven != 0)
				MessageBoxUI.Open(MsgType.Ok, 900306);
			else
				CheckResult(result);
			return;
		}
		// On success the card is built locally, and the scouted player is marked done before the
		// scouter info is redrawn.
		cardMgr.BuildCard(info.nUniqueID, info.nPlayerUID, info.btEnchant, info.btRank);
		MainTopUI.RefreshMyMoney();
		MessageUI.Active(931023, -1, true, false);
		PlayerRecruitScoutScene scout = Current<PlayerRecruitScoutScene>();
		if (scout != null)
		{
			scout.CompleteScouterPlayerInfo(info.btPlayerIndex);
			scout.RefreshScouterInfo();
		}
	}

	public void OnSend_R_SCOUT_RELEASE(byte scoutKind)
	{
		GProtocol.OnSend_R_SCOUT_RELEASE(scoutKind);
	}

	void OnRecv_A_SCOUT_RELEASE(PacketRead reader)
	{
		byte releaseKind;
		if (!GProtocol.OnRecv_A_SCOUT_RELEASE(reader, out releaseKind).isOK)
			return;
		PlayerRecruitScoutScene scout = Current<PlayerRecruitScoutScene>();
		if (scout != null)
			scout.RefreshScouterInfo();
	}

	//---------- player piece
	public void OnSend_R_PIECE_INFO()
	{
		GProtocol.OnSend_R_PIECE_INFO();
	}

	void OnRecv_A_PIECE_INFO(PacketRead reader)
	{
		if (!CheckResult(GProtocol.OnRecv_A_PIECE_INFO(reader)))
			return;
		// When another sub scene is current, this reply switches to the piece screen. Asking for
		// the piece info thus both opens and refreshes that screen.
		PlayerRecruitPlayerPieceScene piece = Current<PlayerRecruitPlayerPieceScene>();
		if (piece != null)
			piece.Refresh();
		else
			scene.sceneMgr.Change(PlayerRecruitSubScene.Type.PlayerPiece, true);
	}

	public void OnSend_R_PIECE_EXCHANGE(int slotNo)
	{
		GProtocol.OnSend_R_PIECE_EXCHANGE((byte)slotNo);
	}

	void OnRecv_A_PIECE_EXCHANGE(PacketRead reader)
	{
		PieceExchangeResultInfo info = new PieceExchangeResultInfo();
		if (!CheckResult(GProtocol.OnRecv_A_PIECE_EXCHANGE(reader, ref info)))
			return;
		PlayerPiece.PlayerPieceData data = playerPieceMgr.playerPieceData;
		// The new card, of the slot's player.
		PlayerPiece.PiecePlayerInfo offer = data.FindPiecePlayerBySlot(info.slotNo);
		if (offer != null)
			cardMgr.BuildCard(info.playerUID, offer.playerUID, info.btEnchant, info.btRank);
		// The subtraction runs in int and is clamped at 0 before the cast back. For example, 3 − 5
		// stores 0 instead of wrapping.
		data.curPiece = (ushort)System.Math.Max(0, data.curPiece - info.usePiece);
		MessageUI.Active(928012, -1, true, false);
		// The offers left come with a fresh piece list.
		GProtocol.OnSend_R_PIECE_INFO();
	}

	public void OnSend_R_PIECE_DAILYCOUNT_EXTEND()
	{
		GProtocol.OnSend_R_PIECE_DAILYCOUNT_EXTEND();
	}

	void OnRecv_A_PIECE_DAILYCOUNT_EXTEND(PacketRead reader)
	{
		if (!CheckResult(GProtocol.OnRecv_A_PIECE_DAILYCOUNT_EXTEND(reader)))
			return;
		MainTopUI.RefreshMyMoney();
		PlayerRecruitPlayerPieceScene piece = Current<PlayerRecruitPlayerPieceScene>();
		if (piece != null)
			piece.RefreshTodayPieceInfo();
	}

	//---------- auction
	public void OnSend_R_AUCTION_INITIAL_LIST()
	{
		GProtocol.OnSend_R_AUCTION_INITIAL_LIST();
	}

	void OnRecv_A_AUCTION_INITIAL_LIST(PacketRead reader)
	{
		// The initial list is followed at once by a base-price request for recruitInfo's player
		// ids.
		if (CheckResult(GProtocol.OnRecv_A_AUCTION_INITIAL_LIST(reader)))
			OnSend_R_AUCTION_BASEPRICE(auctionMgr.recruitInfo.lstPlayerID);
	}

	public void OnSend_R_AUCTION_BASEPRICE(List<int> lstPlayerID)
	{
		GProtocol.OnSend_R_AUCTION_BASEPRICE(lstPlayerID);
	}

	void OnRecv_A_AUCTION_BASEPRICE(PacketRead reader)
	{
		List<Auction.DefaultInfo> lstInfo;
		if (!CheckResult(GProtocol.OnRecv_A_AUCTION_BASEPRICE(reader, out lstInfo)))
			return;
		PlayerRecruitAuctionScene auction = Current<PlayerRecruitAuctionScene>();
		if (auction != null)
			auction.ApplyBasePrice(lstInfo);
	}

	public void OnSend_R_AUCTION_GOODS_GRAPH(int playerID, int enchant, int rank)
	{
		GProtocol.OnSend_R_AUCTION_GOODS_GRAPH(playerID, enchant, rank);
	}

	void OnRecv_A_AUCTION_GOODS_GRAPH(PacketRead reader)
	{
		List<Auction.DefaultInfo> lstInfo;
		Auction.WeeklyPrice graph;
		if (!CheckResult(GProtocol.OnRecv_A_AUCTION_GOODS_GRAPH(reader, out lstInfo, out graph)))
			return;
		PlayerRecruitAuctionScene auction = Current<PlayerRecruitAuctionScene>();
		if (auction != null)
			auction.ApplyGoods(lstInfo, graph);
	}

	public void OnSend_R_AUCTION_WEEKLY_PRICE(int playerID, byte enchant, byte rank)
	{
		GProtocol.OnSend_R_AUCTION_WEEKLY_PRICE(playerID, enchant, rank);
	}

	void OnRecv_A_AUCTION_WEEKLY_PRICE(PacketRead reader)
	{
		Auction.WeeklyPrice graph;
		if (!CheckResult(GProtocol.OnRecv_A_AUCTION_WEEKLY_PRICE(reader, out graph)))
			return;
		PlayerRecruitAuctionScene auction = Current<PlayerRecruitAuctionScene>();
		if (auction != null)
			auction.ApplyWeeklyPrice(graph);
	}

	public void OnSend_R_AUCTION_BUY(int playerID, byte enchant, byte rank, long price)
	{
		GProtocol.OnSend_R_AUCTION_BUY(playerID, enchant, rank, price);
	}

	void OnRecv_A_AUCTION_BUY(PacketRead reader)
	{
		Auction.DefaultInfo info;
		if (!CheckResult(GProtocol.OnRecv_A_AUCTION_BUY(reader, out info)))
			return;
		// The bought card's id follows the buy's answer: it joins the cards at once.
		cardMgr.BuildCard(reader.ReadInt32(), info.playerID, info.enchant, info.rank);
		MainTopUI.RefreshMyMoney();
		MessageUI.Active(933105, -1, true, false);
		PlayerRecruitAuctionScene auction = Current<PlayerRecruitAuctionScene>();
		if (auction != null)
			auction.OnBuyComplete(info);
	}

	public void OnSend_R_AUCTION_REGIST_COUNT()
	{
		GProtocol.OnSend_R_AUCTION_REGIST_COUNT();
	}

	void OnRecv_A_AUCTION_REGIST_COUNT(PacketRead reader)
	{
		if (!CheckResult(GProtocol.OnRecv_A_AUCTION_REGIST_COUNT(reader)))
			return;
		PlayerRecruitAuctionScene auction = Current<PlayerRecruitAuctionScene>();
		if (auction != null)
			auction.RefreshRegist();
	}

	public void OnSend_R_AUCTION_REGIST_INFO(int uniqueID, int playerID, byte enchant, byte rank)
	{
		GProtocol.OnSend_R_AUCTION_REGIST_INFO(uniqueID, playerID, enchant, rank);
	}

	void OnRecv_A_AUCTION_REGIST_INFO(PacketRead reader)
	{
		Auction.DefaultRegistInfo info;
		List<Auction.DefaultInfo> lstInfo;
		if (!CheckResult(GProtocol.OnRecv_A_AUCTION_REGIST_INFO(reader, out info, out lstInfo)))
			return;
		PlayerRecruitAuctionScene auction = Current<PlayerRecruitAuctionScene>();
		if (auction != null)
			auction.OpenRegistBox(info, lstInfo);
	}

	public void OnSend_R_AUCTION_REGIST(int uniqueID, long price, byte isLock)
	{
		GProtocol.OnSend_R_AUCTION_REGIST(uniqueID, price, isLock);
	}

	void OnRecv_A_AUCTION_REGIST(PacketRead reader)
	{
		Auction.DefaultRegistInfo info;
		if (!CheckResult(GProtocol.OnRecv_A_AUCTION_REGIST(reader, out info)))
			return;
		MainTopUI.RefreshMyMoney();
		// The listed card leaves the inventory while it is for sale.
		cardMgr.RemoveCard(info.uID);
		info.stat = Auction.AuctionRegistState.Sale;
		auctionMgr.registRecord.lstRecordInfo.Add(info);
		AuctionRegistBoxUI.Close();
		PlayerRecruitAuctionScene auction = Current<PlayerRecruitAuctionScene>();
		if (auction != null)
			auction.RefreshRegist();
	}

	public void OnSend_R_AUCTION_REGIST_HISTORY()
	{
		GProtocol.OnSend_R_AUCTION_REGIST_HISTORY();
	}

	void OnRecv_A_AUCTION_REGIST_HISTORY(PacketRead reader)
	{
		List<Auction.DefaultRegistInfo> lstInfo;
		if (!CheckResult(GProtocol.OnRecv_A_AUCTION_REGIST_HISTORY(reader, out lstInfo)))
			return;
		// The history replaces the whole record rather than adding to it.
		auctionMgr.registRecord.Clear();
		auctionMgr.registRecord.lstRecordInfo.AddRange(lstInfo);
		PlayerRecruitAuctionScene auction = Current<PlayerRecruitAuctionScene>();
		if (auction != null)
			auction.RefreshRegist();
	}

	public void OnSend_R_AUCTION_FAILED_RECV(long tradeNo)
	{
		GProtocol.OnSend_R_AUCTION_FAILED_RECV(tradeNo);
	}

	void OnRecv_A_AUCTION_FAILED_RECV(PacketRead reader)
	{
		Auction.DefaultInfo info;
		if (!CheckResult(GProtocol.OnRecv_A_AUCTION_FAILED_RECV(reader, out info)))
			return;
		// The card taken back returns to the inventory under the id it was listed with.
		Auction.DefaultRegistInfo record = auctionMgr.registRecord.lstRecordInfo.Find(r => r.defInfo.tradeNo == info.tradeNo);
		if (record != null && record.uID != 0)
			cardMgr.BuildCard(record.uID, info.playerID, info.enchant, info.rank);
		auctionMgr.registRecord.lstRecordInfo.RemoveAll(r => r.defInfo.tradeNo == info.tradeNo);
		PlayerRecruitAuctionScene auction = Current<PlayerRecruitAuctionScene>();
		if (auction != null)
			auction.RefreshRegist();
		// The answer carries no count: the listings on sale are asked again.
		OnSend_R_AUCTION_REGIST_COUNT();
	}
}
