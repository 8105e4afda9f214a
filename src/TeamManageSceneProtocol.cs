/*
 * Connects the team management screens to the network. Each OnSend_R_ method passes its arguments
 * to GProtocol. OnRecvMessage routes each answer type to a handler, which lets GProtocol read the
 * packet, checks its Result and then redraws whichever sub scene is current. Initialize must run
 * first to register OnRecvMessage with NetworkManager, and Destroy hands reception back to
 * GlobalProtocol. Handlers reach screens only through Current<T>, so an answer that arrives after
 * the user has moved on changes nothing on screen. A few fields carry request state from a send to
 * its reply: the enchant card's price, and the staff trade's UIDs and kind.
 */
using System.Collections.Generic;
using UnityEngine;
using Net;

/// <summary>
/// Sends the team management screens' requests and routes their replies to the sub scene they
/// belong to; every other packet goes on to GlobalProtocol. The model (cards, rosters, staff,
/// items) is updated by GProtocol's readers, so a reply here only refreshes the screen.
/// </summary>
public class TeamManageSceneProtocol : IProtocol
{
	/// <summary>
	/// Null before Initialize and after Destroy. Current&lt;T&gt; and RefreshScene both check it,
	/// so a reply that arrives in that time touches no screen.
	/// </summary>
	TeamManageScene scene { get; set; }

	/// <summary>
	/// Fetched from the Singleton on every use rather than kept in a field.
	/// </summary>
	NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }

	// The base price of the last card asked for, sent again with the enchant request.
	int enchantDestUID;
	/// <summary>
	/// Paired with enchantDestUID. Both change only on an OK price reply, so a refused price query
	/// leaves the older pair in place.
	/// </summary>
	long enchantDestPrice;

	/// <summary>
	/// Returns the current sub scene cast to T. It returns null when the scene is gone, when it has
	/// no sceneMgr, or when another kind of sub scene is showing. The as cast gives null for a
	/// wrong type instead of throwing.
	/// </summary>
	T Current<T>() where T : class
	{
		if (scene == null || scene.sceneMgr == null)
			return null;
		return scene.sceneMgr.currentObject as T;
	}

	public bool Initialize(IScene obj)
	{
		// Any IScene that is not a TeamManageScene fails here, before the receive callback is
		// registered, so a failed Initialize leaves packet reception as it was.
		scene = obj as TeamManageScene;
		if (scene == null)
		{
			Debug.LogError("[TeamManageSceneProtocol] scene == null");
			return false;
		}

		// From here on, every packet passes through OnRecvMessage until Destroy.
		netMgr.CallBackRecv(OnRecvMessage);
		return true;
	}

	public void Destroy()
	{
		// Cleared before reception is handed back, so any call still arriving finds no scene and
		// redraws nothing.
		scene = null;
		// Hands packet reception to GlobalProtocol.OnRecvMessage, the same handler the default
		// case forwards to.
		netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
	}

	public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		// Each case lets one handler read the whole packet. Types not listed go on to
		// GlobalProtocol, so shared packets are still handled while this scene is active.
		switch (pType)
		{
			case PROTOCOL_TYPE.A_MANAGE_LOBBY_INFO:				OnRecv_A_MANAGE_LOBBY_INFO(reader); break;
			case PROTOCOL_TYPE.A_TEAMCARD_SWAPLINEUP:			OnRecv_A_TEAMCARD_SWAPLINEUP(reader); break;
			case PROTOCOL_TYPE.A_TEAMCARD_SWAPLINEUP_POSITION:	OnRecv_A_TEAMCARD_SWAPLINEUP_POSITION(reader); break;
			case PROTOCOL_TYPE.A_TEAMCARD_SWAPINVEN:			OnRecv_A_TEAMCARD_SWAPINVEN(reader); break;
			case PROTOCOL_TYPE.A_TEAMSTAFF_SWAPINVEN:			OnRecv_A_TEAMSTAFF_SWAPINVEN(reader); break;
			case PROTOCOL_TYPE.A_LINEUP_OPTIMIZE:				OnRecv_A_LINEUP_OPTIMIZE(reader); break;
			case PROTOCOL_TYPE.A_TEAMCARD_RELEASE:				OnRecv_A_TEAMCARD_RELEASE(reader); break;
			case PROTOCOL_TYPE.A_TEAMCARD_LOCK:					OnRecv_A_TEAMCARD_LOCK(reader); break;
			case PROTOCOL_TYPE.A_TEAMSTAFF_RELEASE:				OnRecv_A_TEAMSTAFF_RELEASE(reader); break;
			case PROTOCOL_TYPE.A_TEAMSTAFF_LOCK:				OnRecv_A_TEAMSTAFF_LOCK(reader); break;
			case PROTOCOL_TYPE.A_TEAMCARD_OFFER_CHECK:			OnRecv_A_TEAMCARD_OFFER_CHECK(reader); break;
			case PROTOCOL_TYPE.A_TEAMCARD_TRADE:				OnRecv_A_TEAMCARD_TRADE(reader); break;
			case PROTOCOL_TYPE.A_TEAMCARD_TRADE_SELECT:			OnRecv_A_TEAMCARD_TRADE_SELECT(reader); break;
			case PROTOCOL_TYPE.A_TEAMCARD_TRADE_REOFFER:		OnRecv_A_TEAMCARD_TRADE_REOFFER(reader); break;
			case PROTOCOL_TYPE.A_TEAMSTAFF_TRADE_CHECK:			OnRecv_A_TEAMSTAFF_TRADE_CHECK(reader); break;
			case PROTOCOL_TYPE.A_TEAMSTAFF_TRADE:				OnRecv_A_TEAMSTAFF_TRADE(reader); break;
			case PROTOCOL_TYPE.A_TEAMSTAFF_TRADE_SELECT:		OnRecv_A_TEAMSTAFF_TRADE_SELECT(reader); break;
			case PROTOCOL_TYPE.A_TEAMSTAFF_TRADE_REOFFER:		OnRecv_A_TEAMSTAFF_TRADE_REOFFER(reader); break;
			case PROTOCOL_TYPE.A_TEAMCARD_ENCHANT_CARD_PRICE:	OnRecv_A_TEAMCARD_ENCHANT_CARD_PRICE(reader); break;
			case PROTOCOL_TYPE.A_TEAMCARD_ENCHANT:				OnRecv_A_TEAMCARD_ENCHANT(reader); break;
			case PROTOCOL_TYPE.A_TEAM_ABILITY_INFO:				OnRecv_A_TEAM_ABILITY_INFO(reader); break;
			case PROTOCOL_TYPE.A_TEAM_ABILITY_REGIST:			OnRecv_A_TEAM_ABILITY_REGIST(reader); break;
			case PROTOCOL_TYPE.A_TEAM_ABILITY_ALL_REGIST:		OnRecv_A_TEAM_ABILITY_ALL_REGIST(reader); break;
			case PROTOCOL_TYPE.A_EQUIP_UNIFORM:					OnRecv_A_EQUIP_UNIFORM(reader); break;
			case PROTOCOL_TYPE.A_UNEQUIP_UNIFORM:				OnRecv_A_UNEQUIP_UNIFORM(reader); break;
			case PROTOCOL_TYPE.A_ITEM_DELETE:					OnRecv_A_ITEM_DELETE(reader); break;
			case PROTOCOL_TYPE.A_EQUIPEVENT_INFO:				OnRecv_A_EQUIPEVENT_INFO(reader); break;
			case PROTOCOL_TYPE.A_EQUIP_ITEM_MIX:				OnRecv_A_EQUIP_ITEM_MIX(reader); break;
			case PROTOCOL_TYPE.A_EQUIP_ENCHANT:					OnRecv_A_EQUIP_ENCHANT(reader); break;
			case PROTOCOL_TYPE.A_EQUIP_EXPUP:					OnRecv_A_EQUIP_EXPUP(reader); break;
			case PROTOCOL_TYPE.A_TEAMCARD_EQUIP_ITEM:			OnRecv_A_TEAMCARD_EQUIP_ITEM(reader); break;
			case PROTOCOL_TYPE.A_TEAMCARD_UNEQUIP_ITEM:			OnRecv_A_TEAMCARD_UNEQUIP_ITEM(reader); break;
			case PROTOCOL_TYPE.A_TEAMCARD_ENCHANT_RESTORE:		OnRecv_A_TEAMCARD_ENCHANT_RESTORE(reader); break;
			case PROTOCOL_TYPE.A_TEAMCARD_TRAINING:				OnRecv_A_TEAMCARD_TRAINING(reader); break;
			case PROTOCOL_TYPE.A_RANK_UP_ENCHANT_DEST_CHOICE:	OnRecv_A_RANK_UP_ENCHANT_DEST_CHOICE(reader); break;
			case PROTOCOL_TYPE.A_RANK_UP_ENCHANT:				OnRecv_A_RANK_UP_ENCHANT(reader); break;
			case PROTOCOL_TYPE.A_TEAMCARD_SKILL_REGRANT:		OnRecv_A_TEAMCARD_SKILL_REGRANT(reader); break;
			case PROTOCOL_TYPE.A_TEAMCARD_PLAYSTYLE_REGRANT:	OnRecv_A_TEAMCARD_PLAYSTYLE_REGRANT(reader); break;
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
		// An OK result returns at once and shows nothing.
		if (result.isOK)
			return true;
		// Opens an Ok alert with a title string and a text string from the string table, the text
		// formatted with the result. Returning false makes the caller skip its screen update.
		MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(900088), Manage.Utility.GetStringFormat(936132, result));
		return false;
	}

	/// <summary>
	/// Redraws whichever sub scene is showing from the model.
	/// </summary>
	void RefreshScene()
	{
		// Does nothing once Destroy has cleared the scene.
		if (scene != null)
			scene.Refresh();
	}

	//---------- lobby
	public void OnSend_R_MANAGE_LOBBY_INFO()
	{
		GProtocol.OnSend_R_MANAGE_LOBBY_INFO();
	}

	void OnRecv_A_MANAGE_LOBBY_INFO(PacketRead reader)
	{
		if (!CheckResult(GProtocol.OnRecv_A_MANAGE_LOBBY_INFO(reader)))
			return;
		// Only the lobby sub scene is redrawn. On any other sub scene this reply changes just the
		// model.
		TeamManageLobbyScene lobby = Current<TeamManageLobbyScene>();
		if (lobby != null)
			lobby.Refresh();
	}

	//---------- roster / lineup
	public void OnSend_R_TEAMCARD_SWAPLINEUP(int rosterNo, int destUID, int destPlayerID, int srcUID, int srcPlayerID, byte btDH)
	{
		GProtocol.OnSend_R_TEAMCARD_SWAPLINEUP(rosterNo, destUID, destPlayerID, srcUID, srcPlayerID, btDH);
	}

	void OnRecv_A_TEAMCARD_SWAPLINEUP(PacketRead reader)
	{
		// Every reply that changes a lineup or roster ends in OnRecvLineup, so they all behave
		// alike on success and refusal.
		OnRecvLineup(GProtocol.OnRecv_A_TEAMCARD_SWAPLINEUP(reader));
	}

	public void OnSend_R_TEAMCARD_SWAPLINEUP_POSITION(int rosterNo, int destUID, int destPlayerID, int srcUID, int srcPlayerID, byte btDH)
	{
		GProtocol.OnSend_R_TEAMCARD_SWAPLINEUP_POSITION(rosterNo, destUID, destPlayerID, srcUID, srcPlayerID, btDH);
	}

	void OnRecv_A_TEAMCARD_SWAPLINEUP_POSITION(PacketRead reader)
	{
		OnRecvLineup(GProtocol.OnRecv_A_TEAMCARD_SWAPLINEUP_POSITION(reader));
	}

	public void OnSend_R_TEAMCARD_SWAPINVEN(int rosterNo, int destUID, int destPlayerID, int srcUID, int srcPlayerID)
	{
		GProtocol.OnSend_R_TEAMCARD_SWAPINVEN(rosterNo, destUID, destPlayerID, srcUID, srcPlayerID);
	}

	void OnRecv_A_TEAMCARD_SWAPINVEN(PacketRead reader)
	{
		int rosterNo;
		OnRecvLineup(GProtocol.OnRecv_A_TEAMCARD_SWAPINVEN(reader, out rosterNo));
	}

	public void OnSend_R_TEAMSTAFF_SWAPINVEN(int rosterNo, int destUID, int destID, int srcUID, int srcID)
	{
		GProtocol.OnSend_R_TEAMSTAFF_SWAPINVEN(rosterNo, destUID, destID, srcUID, srcID);
	}

	void OnRecv_A_TEAMSTAFF_SWAPINVEN(PacketRead reader)
	{
		OnRecvLineup(GProtocol.OnRecv_A_TEAMSTAFF_SWAPINVEN(reader));
	}

	public void OnSend_R_LINEUP_OPTIMIZE(byte rosterNo, byte selLineup, List<OptimizerData> lineup)
	{
		GProtocol.OnSend_R_LINEUP_OPTIMIZE(rosterNo, selLineup, lineup);
	}

	void OnRecv_A_LINEUP_OPTIMIZE(PacketRead reader)
	{
		Roster roster = null;
		OnRecvLineup(GProtocol.OnRecv_A_LINEUP_OPTIMIZE(reader, ref roster));
	}

	/// <summary>
	/// The roster screen ends its change step and redraws; on a refusal it is redrawn too, so the
	/// cards go back to what the model holds.
	/// </summary>
	void OnRecvLineup(Result result)
	{
		// CheckResult runs first, so a refusal shows its alert before the roster screen redraws.
		bool isOK = CheckResult(result);
		TeamManageRosterScene roster = Current<TeamManageRosterScene>();
		// When the roster screen is current it gets the outcome either way. On any other screen
		// only an OK reply redraws, and a refusal shows just the alert.
		if (roster != null)
			roster.OnRecvLineup(isOK);
		else if (isOK)
			RefreshScene();
	}

	//---------- inventory (release, lock)
	public void OnSend_R_TEAMCARD_RELEASE(List<int> uIDs)
	{
		GProtocol.OnSend_R_TEAMCARD_RELEASE(uIDs);
	}

	void OnRecv_A_TEAMCARD_RELEASE(PacketRead reader)
	{
		List<PlayerBase> players = new List<PlayerBase>();
		// On OK the whole current sub scene redraws; on a refusal the alert is all that happens.
		if (CheckResult(GProtocol.OnRecv_A_TEAMCARD_RELEASE(reader, ref players)))
			RefreshScene();
	}

	/// <summary>
	/// Locks or unlocks one card. The overload below does the same for a list, and both answer with
	/// A_TEAMCARD_LOCK.
	/// </summary>
	public void OnSend_R_TEAMCARD_LOCK(int uID, bool isLock)
	{
		GProtocol.OnSend_R_TEAMCARD_LOCK(uID, isLock);
	}

	public void OnSend_R_TEAMCARD_LOCK(List<int> uIDs, bool isLock)
	{
		GProtocol.OnSend_R_TEAMCARD_LOCK(uIDs, isLock);
	}

	void OnRecv_A_TEAMCARD_LOCK(PacketRead reader)
	{
		bool isLock = false;
		List<PlayerBase> lst = new List<PlayerBase>();
		if (CheckResult(GProtocol.OnRecv_A_TEAMCARD_LOCK(reader, ref isLock, ref lst)))
			RefreshScene();
	}

	public void OnSend_R_TEAMSTAFF_RELEASE(List<int> uIDs)
	{
		GProtocol.OnSend_R_TEAMSTAFF_RELEASE(uIDs);
	}

	void OnRecv_A_TEAMSTAFF_RELEASE(PacketRead reader)
	{
		List<StaffBase> staffs = new List<StaffBase>();
		if (!CheckResult(GProtocol.OnRecv_A_TEAMSTAFF_RELEASE(reader, ref staffs)))
			return;
		// On the roster screen a staff release ends the change step as if a lineup change had
		// succeeded, so the roster redraws without the released staff.
		TeamManageRosterScene roster = Current<TeamManageRosterScene>();
		if (roster != null)
			roster.OnRecvLineup(true);
		else
			RefreshScene();
	}

	public void OnSend_R_TEAMSTAFF_LOCK(List<int> uIDs, bool isLock)
	{
		GProtocol.OnSend_R_TEAMSTAFF_LOCK(uIDs, isLock);
	}

	void OnRecv_A_TEAMSTAFF_LOCK(PacketRead reader)
	{
		bool isLock = false;
		List<int> lstUID = new List<int>();
		if (CheckResult(GProtocol.OnRecv_A_TEAMSTAFF_LOCK(reader, ref isLock, ref lstUID)))
			RefreshScene();
	}

	//---------- player trade
	public void OnSend_R_TEAMCARD_OFFER_CHECK()
	{
		GProtocol.OnSend_R_TEAMCARD_OFFER_CHECK();
	}

	void OnRecv_A_TEAMCARD_OFFER_CHECK(PacketRead reader)
	{
		List<TradeSuggestData> lstData;
		bool reoffer;
		if (!CheckResult(GProtocol.OnRecv_A_TEAMCARD_OFFER_CHECK(reader, out lstData, out reoffer)))
			return;
		// The reoffer flag from the reply tells the offer panel whether these offers come from a
		// re-offer.
		ShowPlayerSuggest(lstData, reoffer);
	}

	public void OnSend_R_TEAMCARD_TRADE(byte offerUp, byte overallUp, byte selectLeague, byte selectRegion, List<int> uid)
	{
		GProtocol.OnSend_R_TEAMCARD_TRADE(offerUp, overallUp, selectLeague, selectRegion, uid);
	}

	void OnRecv_A_TEAMCARD_TRADE(PacketRead reader)
	{
		List<TradeSuggestData> lstData;
		TradeInfo tradeInfo;
		if (!CheckResult(GProtocol.OnRecv_A_TEAMCARD_TRADE(reader, out lstData, out tradeInfo)))
			return;
		// Offers from a fresh trade are never marked as a re-offer.
		ShowPlayerSuggest(lstData, false);
	}

	public void OnSend_R_TEAMCARD_TRADE_SELECT(byte index)
	{
		GProtocol.OnSend_R_TEAMCARD_TRADE_SELECT(index);
	}

	void OnRecv_A_TEAMCARD_TRADE_SELECT(PacketRead reader)
	{
		TradeSelectInfo info;
		if (!CheckResult(GProtocol.OnRecv_A_TEAMCARD_TRADE_SELECT(reader, out info)))
			return;
		// The chosen player is in the inventory now; the offers are closed.
		ShowPlayerSuggest(null, false);
	}

	public void OnSend_R_TEAMCARD_TRADE_REOFFER(byte btIsCash)
	{
		GProtocol.OnSend_R_TEAMCARD_TRADE_REOFFER(btIsCash);
	}

	void OnRecv_A_TEAMCARD_TRADE_REOFFER(PacketRead reader)
	{
		List<TradeSuggestData> lstData;
		TradeInfo tradeInfo;
		if (!CheckResult(GProtocol.OnRecv_A_TEAMCARD_TRADE_REOFFER(reader, out lstData, out tradeInfo)))
			return;
		// Offers that answer a re-offer request are always shown as a re-offer.
		ShowPlayerSuggest(lstData, true);
	}

	/// <summary>
	/// A list with offers opens the offer panel; null or empty closes it and redraws the roster.
	/// </summary>
	void ShowPlayerSuggest(List<TradeSuggestData> lstData, bool reoffer)
	{
		// Example: three offers make active true and open the panel. A null list, as the select
		// reply passes, or an empty list makes it false and closes the panel.
		bool active = (lstData != null && 0 < lstData.Count);

		// TradeScene is tried first. PlayerTradeScene is used only when TradeScene is not the
		// current sub scene, and with neither current nothing happens.
		TradeScene trade = Current<TradeScene>();
		if (trade != null)
		{
			trade.SetPlayerSuggestList(active ? lstData : null);
			// Only TradeScene takes the reoffer flag; PlayerTradeScene gets just the list.
			trade.SetActive_PlayerSuggestUI(active, reoffer);
			// Closing the panel applies the changed cards, so the newly chosen player shows on the
			// trade screen.
			if (!active)
				trade.Apply();
			return;
		}

		PlayerTradeScene playerTrade = Current<PlayerTradeScene>();
		if (playerTrade != null)
		{
			playerTrade.SetSuggestList(active ? lstData : null);
			if (!active)
				playerTrade.Apply();
		}
	}

	//---------- staff trade
	public void OnSend_R_TEAMSTAFF_TRADE_CHECK()
	{
		GProtocol.OnSend_R_TEAMSTAFF_TRADE_CHECK();
	}

	void OnRecv_A_TEAMSTAFF_TRADE_CHECK(PacketRead reader)
	{
		List<TradeStaffSuggestData> lstData;
		byte kindID;
		bool reoffer;
		if (!CheckResult(GProtocol.OnRecv_A_TEAMSTAFF_TRADE_CHECK(reader, out lstData, out kindID, out reoffer)))
			return;
		// The kind from this reply is stored through ShowStaffSuggest, so later re-offer and
		// select replies can use it.
		ShowStaffSuggest(lstData, kindID, reoffer);
	}

	public void OnSend_R_TEAMSTAFF_TRADE(List<int> lstUID, byte[] lstProb, long costCash, byte kindID)
	{
		// Kept until the reply, whose OK path removes these staff. A new request replaces the
		// list. A refused reply leaves it in place until the next send overwrites it.
		staffTradeUIDs = lstUID;
		GProtocol.OnSend_R_TEAMSTAFF_TRADE(lstUID, lstProb, costCash, kindID);
	}

	void OnRecv_A_TEAMSTAFF_TRADE(PacketRead reader)
	{
		List<TradeStaffSuggestData> lstData;
		byte kindID;
		if (!CheckResult(GProtocol.OnRecv_A_TEAMSTAFF_TRADE(reader, out lstData, out kindID)))
			return;
		// The staff traded are gone; the answer does not name them.
		foreach (int uid in staffTradeUIDs)
			Singleton<StaffManager>.Inst.RemoveCard(uid);
		staffKindID = kindID;
		ShowStaffSuggest(lstData, kindID, false);
	}

	public void OnSend_R_TEAMSTAFF_TRADE_SELECT(int selectIndex)
	{
		GProtocol.OnSend_R_TEAMSTAFF_TRADE_SELECT(selectIndex);
	}

	void OnRecv_A_TEAMSTAFF_TRADE_SELECT(PacketRead reader)
	{
		if (!CheckResult(GProtocol.OnRecv_A_TEAMSTAFF_TRADE_SELECT(reader)))
			return;
		// The select reply carries no kind, so the one stored from the earlier check or trade
		// reply is used again. The null list closes the panel.
		ShowStaffSuggest(null, staffKindID, false);
	}

	public void OnSend_R_TEAMSTAFF_TRADE_REOFFER(long costCash)
	{
		GProtocol.OnSend_R_TEAMSTAFF_TRADE_REOFFER(costCash);
	}

	void OnRecv_A_TEAMSTAFF_TRADE_REOFFER(PacketRead reader)
	{
		List<TradeStaffSuggestData> lstData;
		if (!CheckResult(GProtocol.OnRecv_A_TEAMSTAFF_TRADE_REOFFER(reader, out lstData)))
			return;
		// The re-offer reply also carries no kind, so the stored kind goes with the new offers,
		// marked as a re-offer.
		ShowStaffSuggest(lstData, staffKindID, true);
	}

	// The kind of the staff trade in progress; the re-offer and select replies do not carry it.
	byte staffKindID;

	// The staff sent in the last trade request.
	List<int> staffTradeUIDs = new List<int>();

	/// <summary>
	/// Works like ShowPlayerSuggest, but only TradeScene shows staff offers. The kind is stored
	/// before the scene check, so later replies still have it even when another sub scene is
	/// current.
	/// </summary>
	void ShowStaffSuggest(List<TradeStaffSuggestData> lstData, byte kindID, bool reoffer)
	{
		bool active = (lstData != null && 0 < lstData.Count);
		staffKindID = kindID;

		TradeScene trade = Current<TradeScene>();
		if (trade == null)
			return;

		trade.SetStaffSuggestList(active ? lstData : null);
		trade.SetActive_StaffSuggestUI(active, kindID, reoffer);
		// Closing the panel redraws the trade scene, so traded-away staff and the chosen one show
		// as the model now holds them.
		if (!active)
			trade.Refresh();
	}

	//---------- player upgrade
	public void OnSend_R_TEAMCARD_ENCHANT_CARD_PRICE(int destCardUid)
	{
		GProtocol.OnSend_R_TEAMCARD_ENCHANT_CARD_PRICE(destCardUid);
	}

	void OnRecv_A_TEAMCARD_ENCHANT_CARD_PRICE(PacketRead reader)
	{
		TEAMCARD_ENCHANT_CARD_PRICE cardPrice;
		if (!CheckResult(GProtocol.OnRecv_A_TEAMCARD_ENCHANT_CARD_PRICE(reader, out cardPrice)))
			return;
		// Stored even when the upgrade screen is no longer current, so a later enchant request
		// still sends the price.
		enchantDestUID = cardPrice.destCardUID;
		enchantDestPrice = cardPrice.basePrice;
		PlayerUpgradeScene upgrade = Current<PlayerUpgradeScene>();
		if (upgrade != null)
			upgrade.Recv_A_TEAMCARD_ENCHANT_CARD_PRICE(cardPrice);
	}

	public void OnSend_R_TEAMCARD_ENCHANT(PlayerBase targetPlayer, List<PlayerBase> lstSrcPlayer, int trainerItemId)
	{
		// A null target sends no request and shows nothing.
		if (targetPlayer == null)
			return;
		// Example: after a price reply for card 42 with base price 1500, enchanting card 42 sends
		// 1500. Enchanting card 43 sends 0 until its own price has been asked for.
		long price = (targetPlayer.uniqueID == enchantDestUID) ? enchantDestPrice : 0;
		GProtocol.OnSend_R_TEAMCARD_ENCHANT(targetPlayer.uniqueID, price, lstSrcPlayer, trainerItemId);
	}

	void OnRecv_A_TEAMCARD_ENCHANT(PacketRead reader)
	{
		PlayerBase prevPlayer;
		PlayerBase curPlayer;
		int trainingPoint;
		bool isSuccess;
		if (!CheckResult(GProtocol.OnRecv_A_TEAMCARD_ENCHANT(reader, out prevPlayer, out curPlayer, out trainingPoint, out isSuccess)))
			return;
		PlayerUpgradeScene upgrade = Current<PlayerUpgradeScene>();
		// The enchant panel gets the card before and after the enchant plus the success flag.
		// Without the upgrade UI the current sub scene simply redraws.
		if (upgrade != null && upgrade.uiScene != null)
			upgrade.uiScene.uiPlayerEnchant.Recv_Enchant(prevPlayer, curPlayer, isSuccess);
		else
			RefreshScene();
	}

	public void OnSend_R_TEAMCARD_ENCHANT_RESTORE(int uniqueId, byte playerEnchant, int costCash)
	{
		GProtocol.OnSend_R_TEAMCARD_ENCHANT_RESTORE(uniqueId, playerEnchant, costCash);
	}

	/// <summary>
	/// A restored card shows on the enchant screen as an enchant that succeeded.
	/// </summary>
	void OnRecv_A_TEAMCARD_ENCHANT_RESTORE(PacketRead reader)
	{
		PlayerBase prevPlayer;
		PlayerBase curPlayer;
		if (!CheckResult(GProtocol.OnRecv_A_TEAMCARD_ENCHANT_RESTORE(reader, out prevPlayer, out curPlayer)))
			return;
		PlayerUpgradeScene upgrade = Current<PlayerUpgradeScene>();
		if (upgrade != null && upgrade.uiScene != null)
			upgrade.uiScene.uiPlayerEnchant.Recv_Enchant(prevPlayer, curPlayer, true);
		else
			RefreshScene();
	}

	void OnRecv_A_TEAMCARD_TRAINING(PacketRead reader)
	{
		byte phase = 0;
		byte grade = 0;
		PlayerBase prevPlayer = null;
		PlayerBase curPlayer = null;
		int[] addStats = new int[14];	// GProtocol fills the 14 add-stats
		if (!CheckResult(GProtocol.OnRecv_A_TEAMCARD_TRAINING(reader, ref phase, ref grade, ref prevPlayer, ref curPlayer, ref addStats)))
			return;
		PlayerUpgradeScene upgrade = Current<PlayerUpgradeScene>();
		if (upgrade != null && upgrade.uiScene != null)
			upgrade.uiScene.uiPlayerTraining.Recv_Training(curPlayer);
		else
			RefreshScene();
	}

	public void OnSend_R_RANK_UP_ENCHANT_DEST_CHOICE(int targetPlayerUid)
	{
		GProtocol.OnSend_R_RANK_UP_ENCHANT_DEST_CHOICE(targetPlayerUid);
	}

	/// <summary>
	/// The rank-up screen shows the server's code itself, so it gets every answer.
	/// </summary>
	void OnRecv_A_RANK_UP_ENCHANT_DEST_CHOICE(PacketRead reader)
	{
		// There is no CheckResult here, so no alert appears. The upgrade screen gets the server
		// code whether the reply succeeded or not, and with another screen current a refusal stays
		// silent.
		Result result = GProtocol.OnRecv_A_RANK_UP_ENCHANT_DEST_CHOICE(reader);
		PlayerUpgradeScene upgrade = Current<PlayerUpgradeScene>();
		if (upgrade != null)
			upgrade.Recv_A_RANK_UP_ENCHANT_DEST_CHOICE(result.server);
	}

	public void OnSend_R_RANK_UP_ENCHANT(int targetPlayerUid, int materialPlayerUid, int materialStaffUid)
	{
		GProtocol.OnSend_R_RANK_UP_ENCHANT(targetPlayerUid, materialPlayerUid, materialStaffUid);
	}

	void OnRecv_A_RANK_UP_ENCHANT(PacketRead reader)
	{
		PlayerBase prevPlayer;
		PlayerBase resPlayer;
		// This is also passed on without CheckResult. The server code and the resulting card go to
		// the upgrade screen, which deals with failure itself.
		Result result = GProtocol.OnRecv_A_RANK_UP_ENCHANT(reader, out prevPlayer, out resPlayer);
		PlayerUpgradeScene upgrade = Current<PlayerUpgradeScene>();
		if (upgrade != null)
			upgrade.Recv_A_RANK_UP_ENCHANT(result.server, resPlayer);
	}

	//---------- skill / play style
	void OnRecv_A_TEAMCARD_SKILL_REGRANT(PacketRead reader)
	{
		PlayerSkillResultInfo info = null;
		if (!CheckResult(GProtocol.OnRecv_A_TEAMCARD_SKILL_REGRANT(reader, ref info)))
			return;
		// The box compares the card's new skill with the old skill from the reply. Afterwards the
		// top bar's money and then the sub scene are redrawn.
		SkillChangeMessageBoxUI.Open(info.player.skillUID, info.oldSkill);
		MainTopUI.RefreshMyMoney();
		RefreshScene();
	}

	void OnRecv_A_TEAMCARD_PLAYSTYLE_REGRANT(PacketRead reader)
	{
		PlayerPlayStyleResultInfo info = null;
		if (!CheckResult(GProtocol.OnRecv_A_TEAMCARD_PLAYSTYLE_REGRANT(reader, ref info)))
			return;
		// The old style arrives as a number and is cast to PlayStyle, so it can be shown next to
		// the card's current style.
		PlayStyleChangeMessageBoxUI.Open(info.player.playStyle, (PlayStyle)info.oldPlayStyle);
		RefreshScene();
	}

	//---------- team ability (badge)
	public void OnSend_R_TEAM_ABILITY_INFO()
	{
		GProtocol.OnSend_R_TEAM_ABILITY_INFO();
	}

	void OnRecv_A_TEAM_ABILITY_INFO(PacketRead reader)
	{
		if (CheckResult(GProtocol.OnRecv_A_TEAM_ABILITY_INFO(reader)))
			RefreshScene();
	}

	public void OnSend_R_TEAM_ABILITY_REGIST(Roster roster)
	{
		GProtocol.OnSend_R_TEAM_ABILITY_REGIST(roster);
	}

	void OnRecv_A_TEAM_ABILITY_REGIST(PacketRead reader)
	{
		if (!CheckResult(GProtocol.OnRecv_A_TEAM_ABILITY_REGIST(reader)))
			return;
		// RefreshEffect follows the redraw. Only single registration calls it; the all-rosters
		// registration below just redraws.
		RefreshScene();
		if (scene != null)
			scene.RefreshEffect();
	}

	public void OnSend_R_TEAM_ABILITY_ALL_REGIST(Roster rosterA, Roster rosterB)
	{
		GProtocol.OnSend_R_TEAM_ABILITY_ALL_REGIST(rosterA, rosterB);
	}

	void OnRecv_A_TEAM_ABILITY_ALL_REGIST(PacketRead reader)
	{
		if (CheckResult(GProtocol.OnRecv_A_TEAM_ABILITY_ALL_REGIST(reader)))
			RefreshScene();
	}

	//---------- uniform / equipment
	public void OnSend_R_EQUIP_UNIFORM(Bit32Flag flagRosterNo, int invenID)
	{
		GProtocol.OnSend_R_EQUIP_UNIFORM(flagRosterNo, invenID);
	}

	void OnRecv_A_EQUIP_UNIFORM(PacketRead reader)
	{
		List<EquipInfo> lstInfo;
		// Equip, unequip and item delete all redraw through RefreshUniform, so the uniform screen
		// updates when it is current.
		if (CheckResult(GProtocol.OnRecv_A_EQUIP_UNIFORM(reader, out lstInfo)))
			RefreshUniform();
	}

	public void OnSend_R_UNEQUIP_UNIFORM(int rosterNO, int invenID)
	{
		GProtocol.OnSend_R_UNEQUIP_UNIFORM(rosterNO, invenID);
	}

	void OnRecv_A_UNEQUIP_UNIFORM(PacketRead reader)
	{
		List<EquipInfo> lstInfo;
		if (CheckResult(GProtocol.OnRecv_A_UNEQUIP_UNIFORM(reader, out lstInfo)))
			RefreshUniform();
	}

	public void OnSend_R_ITEM_DELETE(int nItemUniqueID, int nDeleteCount)
	{
		GProtocol.OnSend_R_ITEM_DELETE(nItemUniqueID, nDeleteCount);
	}

	void OnRecv_A_ITEM_DELETE(PacketRead reader)
	{
		ItemUseInfo useInfo = null;
		if (CheckResult(GProtocol.OnRecv_A_ITEM_DELETE(reader, ref useInfo)))
			RefreshUniform();
	}

	/// <summary>
	/// The uniform screen sits inside the equipment scene, so it is looked up there first.
	/// </summary>
	void RefreshUniform()
	{
		TeamUniformEquipmentScene uniform = Current<TeamUniformEquipmentScene>();
		if (uniform != null)
			uniform.Refresh();
		else
			RefreshScene();
	}

	public void OnSend_R_EQUIPEVENT_INFO()
	{
		GProtocol.OnSend_R_EQUIPEVENT_INFO();
	}

	void OnRecv_A_EQUIPEVENT_INFO(PacketRead reader)
	{
		if (CheckResult(GProtocol.OnRecv_A_EQUIPEVENT_INFO(reader)))
			RefreshScene();
	}

	public void OnSend_R_EQUIP_ITEM_MIX(int[] eqUID)
	{
		GProtocol.OnSend_R_EQUIP_ITEM_MIX(eqUID);
	}

	void OnRecv_A_EQUIP_ITEM_MIX(PacketRead reader)
	{
		int newUid;
		List<int> materials;
		if (CheckResult(GProtocol.OnRecv_A_EQUIP_ITEM_MIX(reader, out newUid, out materials)))
		{
			RefreshScene();
			MainTopUI.RefreshMyMoney();		// the top bar shows the money left after the combine's cost
		}
	}

	public void OnSend_R_EQUIP_EXPUP(int eqUID, List<int> srcEquipUIDs)
	{
		GProtocol.OnSend_R_EQUIP_EXPUP(eqUID, srcEquipUIDs);
	}

	void OnRecv_A_EQUIP_EXPUP(PacketRead reader)
	{
		GProtocol.EquipExpUpResultInfo info = new GProtocol.EquipExpUpResultInfo();
		if (CheckResult(GProtocol.OnRecv_A_EQUIP_EXPUP(reader, ref info)))
			RefreshScene();
	}

	public void OnSend_R_TEAMCARD_EQUIP_ITEM(int pBaseUID, int eqBaseUID)
	{
		GProtocol.OnSend_R_TEAMCARD_EQUIP_ITEM(pBaseUID, eqBaseUID);
	}

	void OnRecv_A_TEAMCARD_EQUIP_ITEM(PacketRead reader)
	{
		PlayerEquipResultInfo info = null;
		// CheckResult runs first, so a refusal shows its alert. The equipment tab then gets the
		// outcome either way.
		OnRecvPlayerEquip(CheckResult(GProtocol.OnRecv_A_TEAMCARD_EQUIP_ITEM(reader, ref info)));
	}

	public void OnSend_R_TEAMCARD_UNEQUIP_ITEM(int pBaseUID, int[] eqUIDs)
	{
		GProtocol.OnSend_R_TEAMCARD_UNEQUIP_ITEM(pBaseUID, eqUIDs);
	}

	void OnRecv_A_TEAMCARD_UNEQUIP_ITEM(PacketRead reader)
	{
		PlayerEquipResultInfo info = null;
		OnRecvPlayerEquip(CheckResult(GProtocol.OnRecv_A_TEAMCARD_UNEQUIP_ITEM(reader, ref info)));
	}

	/// <summary>
	/// The player equipment tab sits inside the equipment scene.
	/// </summary>
	void OnRecvPlayerEquip(bool isOK)
	{
		EquipManageScene equip = Current<EquipManageScene>();
		// The equipment tab sits one level down, as the current object of EquipManageScene's own
		// subSceneMgr. If any other screen is current, nothing redraws.
		PlayerEquipmentScene playerEquip = (equip != null) ? equip.subSceneMgr.currentObject as PlayerEquipmentScene : null;
		if (playerEquip != null)
			playerEquip.OnRecvEquip(isOK);
	}

	public void OnSend_R_EQUIP_ENCHANT(int eqUID, List<GProtocol.TranscendItemInfo> srcItems)
	{
		GProtocol.OnSend_R_EQUIP_ENCHANT(eqUID, srcItems);
	}

	void OnRecv_A_EQUIP_ENCHANT(PacketRead reader)
	{
		EquipBase eqBase = null;
		int orgItemID = 0;
		int resultItemID = 0;
		byte resultCode;
		if (CheckResult(GProtocol.OnRecv_A_EQUIP_ENCHANT(reader, ref eqBase, ref orgItemID, ref resultItemID, out resultCode)))
			RefreshScene();
	}
}
