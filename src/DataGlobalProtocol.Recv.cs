/*
 * Routes every protocol that arrives while no scene protocol has taken over. A few protocols are
 * parsed by the network layer alone. The rest are parsed and then update the matching UI: refresh
 * a box, redraw money or equipment, or show an error built from the server code. The
 * friendly-match invite handlers form one flow. The inviter's send opens a waiting box, the
 * friend's answer either closes it with a notice or opens the room as host, and the invitee's
 * accept box joins the room.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The default receive handler's switch: each protocol goes to its handler in the other pieces of
/// this class, a request type sent back by the server frees that request, and the rest go to
/// OnRecv_UnknownProtocol.
/// </summary>
public partial class DataGlobalProtocol : Singleton<DataGlobalProtocol>
{
	private static List<int> tempRelStaffUIDs;

	private dgMsgInvoke extendPlayerInvenCallback;

	private static UserBase userBase { get { return Singleton<UserBase>.Inst; } }

	/// <summary> The invited friend's name, for the invite box that the server's answer opens. </summary>
	private string inviteName;

	public void OnRecvMessage(PROTOCOL_TYPE type, PacketRead reader)
	{
		switch (type)
		{
		case PROTOCOL_TYPE.E_LOAD_GAMEINFO:				Net.GProtocol.OnRecv_E_LOAD_GAMEINFO(reader); break;
		case PROTOCOL_TYPE.E_LOAD_CARDINFO:				Net.GProtocol.OnRecv_E_LOAD_CARDINFO(reader); break;
		case PROTOCOL_TYPE.E_LOAD_CARDINFO_EX:			Net.GProtocol.OnRecv_E_LOAD_CARDINFO_EX(reader); break;
		case PROTOCOL_TYPE.E_LOAD_CLUBINFO:				Net.GProtocol.OnRecv_E_LOAD_CLUBINFO(reader); break;
		case PROTOCOL_TYPE.E_LOAD_ITEMINFO:				Net.GProtocol.OnRecv_E_LOAD_ITEMINFO(reader); break;
		case PROTOCOL_TYPE.E_USER_LOGOUT:				Net.GProtocol.OnRecv_E_USER_LOGOUT(reader); break;
		case PROTOCOL_TYPE.E_DAILY_UPDATE:				OnRecv_E_DAILY_UPDATE(reader); break;
		case PROTOCOL_TYPE.E_DAILY_MISSION_CHECK:		OnRecv_E_DAILY_MISSION_CHECK(reader); break;
		case PROTOCOL_TYPE.E_BROADCAST_MESSAGE:			OnRecv_E_BROADCAST_MESSAGE(reader); break;
		case PROTOCOL_TYPE.E_NOTICE:					OnRecv_E_NOTICE(reader); break;
		case PROTOCOL_TYPE.E_SHOP_CHAIN_LIST:			OnRecv_E_SHOP_CHAIN_LIST(reader); break;
		case PROTOCOL_TYPE.E_CARD_SELECT:				OnRecv_E_CARD_SELECT(reader); break;
		case PROTOCOL_TYPE.E_CARD_OPEN:					OnRecv_E_CARD_OPEN(reader); break;
		case PROTOCOL_TYPE.A_USER_CASH_INFO:			OnRecv_A_USER_CASH_INFO(reader); break;
		case PROTOCOL_TYPE.A_SHOP_EVENT:				OnRecv_A_SHOP_EVENT(reader); break;
		case PROTOCOL_TYPE.A_SHOP_LIST:					OnRecv_A_SHOP_LIST(reader); break;
		// The refresh runs after parsing, so the exchange screen redraws from the updated data.
		case PROTOCOL_TYPE.A_ITEM_EXCHANGE_INFO:		Net.GProtocol.OnRecv_A_ITEM_EXCHANGE_INFO(reader); RefreshUI.Action(RefreshType.ItemExchange); break;
		case PROTOCOL_TYPE.A_SHOP_MONTHLY_LIST:			OnRecv_A_SHOP_MONTHLY_LIST(reader); break;
		case PROTOCOL_TYPE.A_SHOP_BIGSALE_LIST:			OnRecv_A_SHOP_BIGSALE_LIST(reader); break;
		case PROTOCOL_TYPE.A_SHOP_PREMIUM_BUFF_LIST:	OnRecv_A_SHOP_PREMIUM_BUFF_LIST(reader); break;
		case PROTOCOL_TYPE.A_SHOP_COMEBACK_LIST:		OnRecv_A_SHOP_COMEBACK_LIST(reader); break;
		case PROTOCOL_TYPE.A_SHOP_DAILY_CARD_LIST:		OnRecv_A_SHOP_DAILY_CARD_LIST(reader); break;
		case PROTOCOL_TYPE.A_SHOP_DAILY_CARD_UPDATE_BUY:	OnRecv_A_SHOP_DAILY_CARD_UPDATE_BUY(reader); break;
		case PROTOCOL_TYPE.A_SHOP_DAILY_CARD_CHECK:		OnRecv_A_SHOP_DAILY_CARD_CHECK(reader); break;
		case PROTOCOL_TYPE.A_SHOP_BUY:					OnRecv_A_SHOP_BUY(reader); break;
		case PROTOCOL_TYPE.A_SHOP_MISSION_LIST:			OnRecv_A_SHOP_MISSION_LIST(reader); break;
		case PROTOCOL_TYPE.A_SHOP_SPECIAL_LIST:			OnRecv_A_SHOP_SPECIAL_LIST(reader); break;
		case PROTOCOL_TYPE.A_MISSION_PRODUCT_RECV:		OnRecv_A_MISSION_PRODUCT_RECV(reader); break;
		case PROTOCOL_TYPE.A_ROSTER_PURCHASE:			OnRecv_A_ROSTER_PURCHASE(reader); break;
		case PROTOCOL_TYPE.A_TEAMSTAFF_RELEASE:			OnRecv_A_TEAMSTAFF_RELEASE(reader); break;
		case PROTOCOL_TYPE.A_TEAM_ABILITY_ALL_REGIST:	OnRecv_A_TEAM_ABILITY_ALL_REGIST(reader); break;
		case PROTOCOL_TYPE.A_SERVER_EVENT_INFO:			OnRecv_A_SERVER_EVENT_INFO(reader); break;
		case PROTOCOL_TYPE.A_TUTORIAL_COMPLETE:			OnRecv_A_TUTORIAL_COMPLETE(reader); break;
		case PROTOCOL_TYPE.A_USER_LINEUP:				OnRecv_A_USER_LINEUP(reader); break;
		case PROTOCOL_TYPE.A_AGENT_UPDATE:				OnRecv_A_AGENT_UPDATE(reader); break;
		case PROTOCOL_TYPE.A_AUCTION_WEEKLY_GRAPH:		OnRecv_A_AUCTION_WEEKLY_GRAPH(reader); break;
		// The update and reward replies are parsed differently but end in the same result
		// handling.
		case PROTOCOL_TYPE.A_EQUIP_EXCHANGE_UPDATE:		OnRecv_A_EQUIP_EXCHANGE(Net.GProtocol.OnRecv_A_EQUIP_EXCHANGE_UPDATE(reader)); break;
		case PROTOCOL_TYPE.A_EXERCISE_INVITE_SEND:		OnRecv_A_EXERCISE_INVITE_SEND(reader); break;
		case PROTOCOL_TYPE.A_EXERCISE_INVITE_SEND_CANCEL:	Net.GProtocol.OnRecv_A_EXERCISE_INVITE_SEND_CANCEL(reader); break;
		case PROTOCOL_TYPE.E_EXERCISE_INVITE:			OnRecv_E_EXERCISE_INVITE(reader); break;
		case PROTOCOL_TYPE.E_EXERCISE_INVITE_DENY:		OnRecv_E_EXERCISE_INVITE_DENY(reader); break;
		case PROTOCOL_TYPE.E_EXERCISE_INFO:				OnRecv_E_EXERCISE_INFO(reader); break;
		case PROTOCOL_TYPE.A_EQUIP_EXCHANGE_REWARD:		OnRecv_A_EQUIP_EXCHANGE(Net.GProtocol.OnRecv_A_EQUIP_EXCHANGE_REWARD(reader)); break;
		default:
			// The test is on the enum member's name, so only members whose names begin with R_
			// count as a returned request.
			if (type.ToString().StartsWith("R_"))
			{
				// The server answers a request it refuses with the request's own type.
				Debug.LogWarningFormat("[Recv] {0} refused", type);
				Packet.Unlock(type);
				WaitingUI.Active(false);
			}
			else
			{
				OnRecv_UnknownProtocol(type, reader);
			}
			break;
		}
	}

	/// <summary> A package opened: its cards joined the team; today's player bought shows in its box. </summary>
	private void OnRecv_E_CARD_OPEN(PacketRead reader)
	{
		Net.CardOpenInfo info;
		// The today-player box is refreshed only when the box is open and the open succeeded.
		if (Net.GProtocol.OnRecv_E_CARD_OPEN(reader, out info).isOK && MainUI.IsActiveUI(UI.TodayPlayerBoxUI))
			TodayPlayerBoxUI.RefreshPurchase(info.obtainCards[0].playerID, (byte)info.obtainCards[0].playStyle);
	}

	private void OnRecv_A_USER_LINEUP(PacketRead reader)
	{
		int userKey;
		string userName;
		Net.Result result = Net.GProtocol.OnRecv_A_USER_LINEUP(reader, out userKey, out userName);
		if (result.isOK)
			Debug.LogFormat("[Recv] A_USER_LINEUP {0} : {1}", userKey, userName);
		else
			MessageUI.Active(Manage.Utility.GetStringFormat(970093, result.server), -1f, true, false, null, true);
	}

	private void OnRecv_A_AGENT_UPDATE(PacketRead reader)
	{
		Net.Result result = Net.GProtocol.OnRecv_A_AGENT_UPDATE(reader);
		if (result.isOK)
			MainTopUI.RefreshMyMoney();
		else
			MessageUI.Active(Manage.Utility.GetStringFormat(970093, result.server), -1f, true, false, null, true);
	}

	private void OnRecv_A_AUCTION_WEEKLY_GRAPH(PacketRead reader)
	{
		Auction.WeeklyPrice info;
		if (Net.GProtocol.OnRecv_A_AUCTION_WEEKLY_GRAPH(reader, out info).isOK)
			AuctionLineupViewBoxUI.RefreshWeeklyAuctionPrice(info);
	}

	private void OnRecv_A_EQUIP_EXCHANGE(Net.Result result)
	{
		if (result.isOK)
			RefreshUI.Action(RefreshType.Equipment);
		else
			MessageUI.Active(Manage.Utility.GetStringFormat(970093, result.server), -1f, true, false, null, true);
	}

	/// <summary> The invitation went out: the box waits for the friend's answer and its cancel withdraws it. </summary>
	private void OnRecv_A_EXERCISE_INVITE_SEND(PacketRead reader)
	{
		Net.Result result = Net.GProtocol.OnRecv_A_EXERCISE_INVITE_SEND(reader);
		if (result.isOK)
			FriendMatchInviteBoxUI.Open(inviteName, delegate { Net.GProtocol.OnSend_R_EXERCISE_INVITE_SEND_CANCEL(); });
		else
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(912000), Manage.Utility.GetStringFormat(914046, result.server));
	}

	/// <summary> A friend's invitation: accepting opens the friendly room where it is joined; declining tells the friend. </summary>
	private void OnRecv_E_EXERCISE_INVITE(PacketRead reader)
	{
		Net.GProtocol.OnRecv_E_EXERCISE_INVITE(reader);
		VersusManager versusMgr = Singleton<VersusManager>.Inst;
		string name = versusMgr.vsInvitation.friendName;
		// The box shows the inviting team's logo, found among the friends by the team name.
		int teamNo = 0;
		// Only accepted friends are searched. When several share the name, the last one's team
		// number is used, and when none matches the logo uses 0.
		FriendList friends = Singleton<FriendManager>.Inst.GetFriends(FriendType.Accept);
		for (int i = 0; i < friends.friendCount; i++)
		{
			if (friends[i].friendName == name)
				teamNo = friends[i].friendTeamNo;
		}
		FriendMatchAcceptBoxUI ui = FriendMatchAcceptBoxUI.Open(name, teamNo);
		// Without a box there is no answer, so the invitation is left as it is.
		if (ui == null)
			return;
		ui.onConfirm = delegate(bool accept)
		{
			if (accept)
			{
				versusMgr.OnStatus(Versus.eStatus.FriendlyWait);
				// Forced: an invitation that comes while versus is open reloads it into the room.
				AppScene.Load(SceneType.VersusScene, true);
			}
			else
			{
				Net.GProtocol.OnSend_N_EXERCISE_INVITE_DENY();
				// Declining tells the server first, then clears the local invitation.
				versusMgr.vsInvitation.Inactive();
			}
		};
	}

	private void OnRecv_E_EXERCISE_INVITE_DENY(PacketRead reader)
	{
		Net.Result result = Net.GProtocol.OnRecv_E_EXERCISE_INVITE_DENY(reader);
		FriendMatchInviteBoxUI.Close();
		MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, Manage.Utility.GetString(912000), Manage.Utility.GetStringFormat(914046, result.server));
	}

	/// <summary> The invited friend joined: the inviter hosts the friendly room. </summary>
	private void OnRecv_E_EXERCISE_INFO(PacketRead reader)
	{
		// A failed join changes nothing, and the invite box stays open.
		if (Net.GProtocol.OnRecv_E_EXERCISE_INFO(reader).isOK == false)
			return;
		FriendMatchInviteBoxUI.Close();
		Singleton<VersusManager>.Inst.OnStatus(Versus.eStatus.FriendlyHost);
		AppScene.Load(SceneType.VersusScene);
	}

	private void OnRecv_E_GOOGLE_ACHIEVEMENT(PacketRead reader)
	{
		Net.AchievementCheckInfo checkInfo;
		Net.GProtocol.OnRecv_E_GOOGLE_ACHIEVEMENT(reader, out checkInfo);
		Debug.LogFormat("[Recv] E_GOOGLE_ACHIEVEMENT {0} : {1}", checkInfo.uID, checkInfo.count);
	}

	public bool OnRecv_A_Verify(PacketRead reader)
	{
		// The request is unlocked and the waiting UI hidden before the result is read, so both
		// outcomes release them.
		Packet.Unlock(PROTOCOL_TYPE.R_IAP_VERIFY);
		WaitingUI.Active(false);

		byte result = reader.ReadByte();
		if (result != 0)
		{
			// Any nonzero code is appended to the message text, for example code 3 shows the
			// string followed by 3.
			MessageBoxUI.Open(MsgType.Ok, (dgMsgInvoke)null, NotiType.Notification, string.Empty, Manage.Utility.GetString(936389) + result);
			return false;
		}
		// The result is true only for code 0.
		return true;
	}
}

/// <summary>
/// The default receive handler that protocols register when their scene lets go.
/// </summary>
public static class GlobalProtocol
{
	public static void OnRecvMessage(PROTOCOL_TYPE type, PacketRead reader)
	{
		// Both entry points delegate to the singleton. Registering these static methods leaves no
		// scene object behind in the network callback.
		Singleton<DataGlobalProtocol>.Inst.OnRecvMessage(type, reader);
	}

	public static void OnRecvMessageCX(PROTOCOL_TYPE_CX type, PacketRead reader)
	{
		Singleton<DataGlobalProtocol>.Inst.OnRecvMessageCx(type, reader);
	}
}
