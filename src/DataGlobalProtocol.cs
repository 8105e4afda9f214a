/*
 * Forwards client requests to Net.GProtocol and reacts to the parsed answers by raising RefreshUI
 * actions, refreshing specific UIs or showing messages. Send methods pass their arguments straight
 * through. Receive methods let GProtocol read the packet first and then decide what to refresh,
 * often from the Net.Result flags or out/ref values it fills. Staff release takes two steps that
 * share the static tempRelStaffUIDs: OnSend_R_TEAMSTAFF_RELEASE validates the list, stores it and
 * opens a confirmation box, and OnMsgStaffRelease sends the stored list only when Ok is chosen.
 * OnRecvMessageCx routes club packets by type and logs any type it does not handle.
 */
using LitJson;
using Manage;
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class DataGlobalProtocol : Singleton<DataGlobalProtocol>
{
	public void OnRecv_A_USER_CASH_INFO(PacketRead reader)
	{
		long realCash = 0L;
		long freeCash = 0L;
		Net.GProtocol.OnRecv_A_USER_CASH_INFO(reader, ref realCash, ref freeCash);
		RefreshUI.Action(RefreshType.UserCashInfo);
	}

	public void OnSend_R_SHOP_EVENT()
	{
		Net.GProtocol.OnSend_R_SHOP_EVENT();
	}

	private void OnRecv_A_SHOP_EVENT(PacketRead reader)
	{
		if (Net.GProtocol.OnRecv_A_SHOP_EVENT(reader).isOK)
		{
		}
		// This refresh runs whatever the parse result, because the isOK branch above is empty.
		RefreshUI.Action(RefreshType.Shop_EventTag);
	}

	public void OnSend_R_TEAMSTAFF_RELEASE(List<int> uIDs)
	{
		// The list is stored before validation, so an early return below still leaves it in the
		// field for OnMsgStaffRelease.
		DataGlobalProtocol.tempRelStaffUIDs = uIDs;
		if (uIDs != null && 0 < uIDs.Count)
		{
			long totalReturn = 0L;
			// Every uid must resolve to a card and to a release-table row for its grade. The first
			// failure shows a message and returns without opening the box.
			foreach (int staff_uid in uIDs)
			{
				StaffBase staffBase = Singleton<StaffManager>.Inst.FindCard(staff_uid);
				if (staffBase == null)
				{
					MessageUI.Active(Utility.GetStringFormat(941103, staff_uid), -1f, true, false, null, true);
					return;
				}
				ManageStaffReleaseData data = ManageStaffReleaseTBL.GetData(staffBase.grade);
				if (data == null)
				{
					MessageUI.Active(Utility.GetStringFormat(941113, staffBase.grade), -1f, true, false, null, true);
					return;
				}
				// Returns add up across all staff, e.g. grades returning 100 and 250 give
				// totalReturn 350 for the confirmation box.
				totalReturn += data.releaseReturn;
			}
			// The loop has already found this uid, so firstStaff is expected to be non-null here.
			StaffBase firstStaff = Singleton<StaffManager>.Inst.FindCard(uIDs[0]);
			string argMsg = string.Empty;
			// A single uid gets the one-name text. Otherwise the text shows the first name plus
			// the count of the others, e.g. 3 uids give name and 2.
			if (1 >= uIDs.Count)
			{
				argMsg = string.Format(Utility.GetString(941114), firstStaff.fullName);
			}
			else
			{
				argMsg = string.Format(Utility.GetString(941115), firstStaff.fullName, uIDs.Count - 1);
			}
			// totalReturn goes in one of the long slots of the box. The Ok/Cancel choice comes
			// back through OnMsgStaffRelease.
			MessageBoxUI.Open(MsgType.OkCancel, new dgMsgInvoke(this.OnMsgStaffRelease), NotiType.Notification, string.Empty, argMsg, string.Empty, string.Empty, -1L, totalReturn, -1L);
			return;
		}
		// Reached only for a null or empty list.
		MessageUI.Active(Utility.GetString(941103), -1f, true, false, null, true);
	}

	public Net.Result OnRecv_A_TEAMSTAFF_RELEASE(PacketRead reader)
	{
		List<StaffBase> list = null;
		Net.Result result = Net.GProtocol.OnRecv_A_TEAMSTAFF_RELEASE(reader, ref list);
		// A summary is shown only on client success with at least one released staff. The result
		// is returned to the caller either way.
		if (result.isClientOK && list != null && 1 <= list.Count)
		{
			StaffBase staffBase = list[0];
			string argMessage;
			if (1 >= list.Count)
			{
				argMessage = Utility.GetStringFormat(941117, staffBase.fullName);
			}
			else
			{
				argMessage = Utility.GetStringFormat(941116, staffBase.fullName, list.Count - 1);
			}
			MessageUI.Active(argMessage, -1f, true, false, null, true);
		}
		return result;
	}

	private void OnMsgStaffRelease(MsgID id)
	{
		if (id == MsgID.Ok)
		{
			// The stored list is cleared after sending. On Cancel it stays until the next
			// OnSend_R_TEAMSTAFF_RELEASE call overwrites it.
			Net.GProtocol.OnSend_R_TEAMSTAFF_RELEASE(DataGlobalProtocol.tempRelStaffUIDs);
			DataGlobalProtocol.tempRelStaffUIDs = null;
		}
	}

	public void OnSend_R_TEAM_ABILITY_ALL_REGIST(Roster rosterA, Roster rosterB)
	{
		Net.GProtocol.OnSend_R_TEAM_ABILITY_ALL_REGIST(rosterA, rosterB);
	}

	private void OnRecv_A_TEAM_ABILITY_ALL_REGIST(PacketRead reader)
	{
		if (Net.GProtocol.OnRecv_A_TEAM_ABILITY_ALL_REGIST(reader).isOK)
		{
		}
	}

	public void OnSend_R_SERVER_EVENT_INFO()
	{
		Net.GProtocol.OnSend_R_SERVER_EVENT_INFO();
	}

	private void OnRecv_A_SERVER_EVENT_INFO(PacketRead reader)
	{
		if (Net.GProtocol.OnRecv_A_SERVER_EVENT_INFO(reader).isOK)
		{
			RefreshUI.Action(RefreshType.Club_WarEvent);
			RefreshUI.Action(RefreshType.Auction_Event);
		}
	}

	public void OnRecvMessageAx(PROTOCOL_TYPE_AX type, PacketRead reader)
	{
		Debug.LogWarning(LocalizationStrName.game_common + ";" + type);
		this.OnRecv_UnknownProtocolAx(type);
	}

	private void OnRecv_UnknownProtocolAx(PROTOCOL_TYPE_AX type)
	{
		Debug.LogErrorFormat(StaffLocalizationMsg.StaffLocalizationMsg_00001, type);
	}

	public void OnRecvMessageCx(PROTOCOL_TYPE_CX type, PacketRead reader)
	{
		Debug.LogWarning(LocalizationStrName.game_common + ";" + type);
		switch (type)
		{
		case PROTOCOL_TYPE_CX.E_CLUB_NEWSFEED:
			this.OnRecv_E_CLUB_NEWSFEED(reader);
			break;
		case PROTOCOL_TYPE_CX.E_CLUB_LEVEL_UP:
			this.OnRecv_E_CLUB_LEVEL_UP(reader);
			break;
		default:
			// Taken together, the nested checks handle REDBEAN_UPDATE, BUFF_CHANGE and USERJOIN,
			// drop the two buff-change-confirm types silently, and report every other type as
			// unknown.
			if (type != PROTOCOL_TYPE_CX.E_CLUB_REDBEAN_UPDATE)
			{
				if (type != PROTOCOL_TYPE_CX.E_CLUB_BUFF_CHANGE)
				{
					if (type != PROTOCOL_TYPE_CX.A_CLUB_USERJOIN)
					{
						if (type != PROTOCOL_TYPE_CX.R_CLUB_BUFF_CHANGE_CONFIRM && type != PROTOCOL_TYPE_CX.A_CLUB_BUFF_CHANGE_CONFIRM)
						{
							this.OnRecv_UnknownProtocolCx(type);
						}
					}
					else
					{
						this.OnRecv_A_CLUB_USERJOIN(reader);
					}
				}
				else
				{
					this.OnRecv_E_CLUB_BUFF_CHANGE(reader);
				}
			}
			else
			{
				this.OnRecv_E_CLUB_REDBEAN_UPDATE(reader);
			}
			break;
		}
	}

	private void OnRecv_UnknownProtocolCx(PROTOCOL_TYPE_CX type)
	{
		Debug.LogErrorFormat(StaffLocalizationMsg.StaffLocalizationMsg_00002, type);
	}

	private void OnRecv_A_CLUB_USERJOIN(PacketRead reader)
	{
		Net.GProtocol.OnRecv_A_CLUB_USERJOIN(reader);
	}

	private void OnRecv_E_CLUB_NEWSFEED(PacketRead reader)
	{
		Club.NewsFeeds.Feed feed;
		// feed is assigned through out by GProtocol and then queued as coloured text for club
		// notices.
		Net.GProtocol.OnRecv_E_CLUB_NEWSFEED(reader, out feed);
		Singleton<ClubNoticeManager>.Inst.Add(feed.GetColorString());
	}

	private void OnRecv_E_CLUB_LEVEL_UP(PacketRead reader)
	{
		Net.GProtocol.OnRecv_E_CLUB_LEVEL_UP(reader);
	}

	private void OnRecv_E_CLUB_REDBEAN_UPDATE(PacketRead reader)
	{
		// A byte and then an Int16 are read in that order, which must match the packet layout. The
		// count is widened to int.
		byte notice_type = reader.ReadByte();
		int count = reader.ReadInt16();
		Utility.SetNoticeMarkData((ClubNoticeType)notice_type, count);
	}

	private void OnRecv_E_CLUB_BUFF_CHANGE(PacketRead reader)
	{
		Net.GProtocol.OnRecv_E_CLUB_BUFF_CHANGE(reader);
		ClubInterface.RefreshMainScene();
	}

	public void OnSend_R_SHOP_LIST(GoodsCategory category)
	{
		Net.GProtocol.OnSend_R_SHOP_LIST(category);
	}

	private void OnRecv_A_SHOP_LIST(PacketRead reader)
	{
		Net.GProtocol.OnRecv_A_SHOP_LIST(reader);
		// The shop refreshes only while it is open for the current scene. Tab index 0 with
		// today-player goods present refreshes that view, and anything else refreshes the request
		// list.
		if (ShopPopUp.IsOpenShopBySceneType() && ShopPopUp.Inst != null)
		{
			if (ShopPopUp.Inst.selectMainTabIdx == 0 && Singleton<GoodsManager>.Inst.todayplayerGoods != null)
			{
				RefreshUI.Action(RefreshType.Shop_TodayPlayer);
			}
			else
			{
				RefreshUI.Action(RefreshType.Shop_ReqeustList);
			}
		}
		if (MainUI.IsActiveUI(UI.RechargeCashBoxUI))
		{
			RechargeCashBoxUI.RefreshList();
		}
		// This choice is independent of the shop popup. The recruit scene refreshes today-player
		// or hot goods, and every other scene refreshes the main hot-goods notice.
		SceneType sceneType = AppScene.sceneType;
		if (sceneType == SceneType.PlayerRecruitScene)
		{
			if (Singleton<GoodsManager>.Inst.todayplayerGoods != null)
			{
				RefreshUI.Action(RefreshType.Shop_TodayPlayer);
			}
			else
			{
				RefreshUI.Action(RefreshType.PlayerRecruit_HotGoods);
			}
		}
		else
		{
			RefreshUI.Action(RefreshType.Main_HotGoodsNotice);
		}
	}

	public void OnSend_R_SHOP_MONTHLY_LIST()
	{
		Net.GProtocol.OnSend_R_SHOP_MONTHLY_LIST();
	}

	public void OnRecv_A_SHOP_MONTHLY_LIST(PacketRead reader)
	{
		byte monthlyFlag = 0;
		if (Net.GProtocol.OnRecv_A_SHOP_MONTHLY_LIST(reader, ref monthlyFlag).isOK)
		{
		}
	}

	public void OnSend_R_SHOP_BIGSALE_LIST(byte category)
	{
		Net.GProtocol.OnSend_R_SHOP_BIGSALE_LIST(category);
	}

	public void OnRecv_A_SHOP_BIGSALE_LIST(PacketRead reader)
	{
		byte soldOutFlag = 0;
		if (Net.GProtocol.OnRecv_A_SHOP_BIGSALE_LIST(reader, ref soldOutFlag).isOK)
		{
			SpecialProductUI.Open();
			// Any nonzero flag adds message 936390 after the special product UI opens.
			if (1 <= soldOutFlag)
			{
				MessageUI.Active(936390, -1f, true, false, null, true);
			}
		}
	}

	public void OnSend_R_SHOP_PREMIUM_BUFF_LIST()
	{
		Net.GProtocol.OnSend_R_SHOP_PREMIUM_BUFF_LIST();
	}

	public void OnRecv_A_SHOP_PREMIUM_BUFF_LIST(PacketRead reader)
	{
		byte premiumFlag = 0;
		Net.Result result = Net.GProtocol.OnRecv_A_SHOP_PREMIUM_BUFF_LIST(reader, ref premiumFlag);
		if (result.isOK)
		{
		}
		// This runs regardless of the result. premiumFlag is 0 unless GProtocol sets it, which
		// gives false.
		SpecialItemBoxUI.Refresh_PremiumServiceUI(1 <= premiumFlag);
		if (MainUI.IsActiveUI(UI.SpecialItemBoxUI))
		{
		}
	}

	public void OnSend_R_SHOP_COMEBACK_LIST()
	{
		Net.GProtocol.OnSend_R_SHOP_COMEBACK_LIST();
	}

	public void OnRecv_A_SHOP_COMEBACK_LIST(PacketRead reader)
	{
		Net.Result result = Net.GProtocol.OnRecv_A_SHOP_COMEBACK_LIST(reader);
		ushort server = result.server;
		// Both branches are empty, so message 936379 is shown for every server code.
		if (server != 0)
		{
			if (server != 1)
			{
			}
		}
		MessageUI.Active(936379, -1f, true, false, null, true);
	}

	public void OnSend_R_SHOP_DAILY_CARD_LIST()
	{
		Net.GProtocol.OnSend_R_SHOP_DAILY_CARD_LIST();
	}

	public void OnRecv_A_SHOP_DAILY_CARD_LIST(PacketRead reader)
	{
		Net.Result result = Net.GProtocol.OnRecv_A_SHOP_DAILY_CARD_LIST(reader);
		if (result.isOK)
		{
			// The shop list refreshes only when the popup exists, is open for the scene and is
			// active, outside the recruit scene. Hot goods refresh on every success.
			if (ShopPopUp.Inst != null && ShopPopUp.IsOpenShopBySceneType() && MainUI.IsActiveUI(UI.ShopPopup) && AppScene.sceneType != SceneType.PlayerRecruitScene)
			{
				RefreshUI.Action(RefreshType.Shop_ReqeustList);
			}
			RefreshUI.Action(RefreshType.PlayerRecruit_HotGoods);
			return;
		}
		// On failure only the result is logged and no UI is refreshed.
		Debug.LogError(StaffLocalizationMsg.StaffLocalizationMsg_00003 + result);
	}

	public void OnSend_R_SHOP_DAILY_CARD_UPDATE_BUY(List<TodayPlayerInfo> lstInfo, byte costKind, int totalCost)
	{
		// All three arguments are forwarded unchanged, and totalCost is not checked here.
		Net.GProtocol.OnSend_R_SHOP_DAILY_CARD_UPDATE_BUY(lstInfo, costKind, totalCost);
	}
}
