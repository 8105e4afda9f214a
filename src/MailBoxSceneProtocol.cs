/*
 * Handles the mailbox scene's network traffic: mail listing, mail claiming and deletion, inventory
 * item use, deletion and opening, team change and item exchange. Initialize casts the scene and
 * registers OnRecvMessage as the network receive callback, and Destroy hands that callback back to
 * GlobalProtocol, so the two must be paired. Each OnSend method forwards to GProtocol, and each
 * reply is parsed by the matching GProtocol receive method. The result then updates the user's
 * money in UserBase, refreshes the sub-scene found through scene.sceneMgr, shows a dialog and
 * sends a log entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using DG.Tweening;

using Net;
using Log;


public class MailBoxSceneProtocol : IProtocol
{
	/// <summary>
	/// Set by Initialize and cleared by Destroy; several receive handlers dereference it and its
	/// sceneMgr without a null check.
	/// </summary>
	private MailBoxScene scene { get; set; }

	private NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }

	private UserBase userBase { get { return Singleton<UserBase>.Inst; } }


	/// <summary>
	/// Returns false and leaves the network callback untouched when the scene is not a
	/// MailBoxScene.
	/// </summary>
	public bool Initialize(IScene obj)
	{
		scene = obj as MailBoxScene;

		if(scene == null)
		{
			Debug.LogError("MailBoxSceneProtocol::Initialize() - Cast Failure. IScene To MailBoxScene.");
			return false;
		}

		netMgr.CallBackRecv(this.OnRecvMessage);

		return true;
	}

	public void Destroy()
	{
		scene = null;
		// Gives the receive callback back to the global handler so replies arriving after this
		// scene closes still get processed.
		netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
	}
	
	/// <summary>
	/// Routes each packet type owned by this scene to its handler; every other type falls through
	/// to GlobalProtocol, so shared packets are still handled while this scene is active.
	/// </summary>
	public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		switch(pType)
		{
			case PROTOCOL_TYPE.A_MAIL_LIST				: { OnRecv_A_MAIL_LIST(reader); break; }
			case PROTOCOL_TYPE.A_MAIL_RECV				: { OnRecv_A_MAIL_RECV(reader); break; }
			case PROTOCOL_TYPE.A_MAIL_DELETE			: { OnRecv_A_MAIL_DELETE(reader); break; }

			case PROTOCOL_TYPE.E_PIECEBOX_OPEN			: { OnRecv_E_PIECEBOX_OPEN(reader); break; }
			case PROTOCOL_TYPE.E_MONEYPACK_OPEN			: { OnRecv_E_MONEYPACK_OPEN(reader); break; }
			case PROTOCOL_TYPE.E_PACKAGE_OPEN			: { OnRecv_E_PACKAGE_OPEN(reader); break; }

			case PROTOCOL_TYPE.A_ITEM_USE				: { OnRecv_A_ITEM_USE(reader); break; }
			case PROTOCOL_TYPE.A_ITEM_DELETE			: { OnRecv_A_ITEM_DELETE(reader); break; }

			case PROTOCOL_TYPE.A_TEAM_CHANGE			: { OnRecv_A_TEAM_CHANGE(reader); break; }
			case PROTOCOL_TYPE.A_ITEM_EXCHANGE			: { OnRecv_A_ITEM_EXCHANGE(reader); break; }

			default										: 
			{ GlobalProtocol.OnRecvMessage(pType, reader); break; }
		}
	}

	//メール関連

	#region 메일 리스트 요청
	public void OnSend_R_MAIL_LIST(byte btPage)
	{
		GProtocol.OnSend_R_MAIL_LIST(btPage);
	}

	/// <summary>
	/// A failed result is dropped without logging or UI, and the list is only delivered when the
	/// scene, its manager and the Mail sub-scene all exist.
	/// </summary>
	private void OnRecv_A_MAIL_LIST(PacketRead reader)
	{
		Net.Result result;
		Net.MailRecvInfo info;

		result = GProtocol.OnRecv_A_MAIL_LIST(reader, out info);
		if(result.isOK != true)
		{
			return;
		}

		if(scene != null && scene.sceneMgr != null)
		{
			MailGroupScene groupScene = (MailGroupScene)scene.sceneMgr.Find(MailBoxSubScene.Type.Mail);
			if(groupScene != null)
			{
				groupScene.RecvMailList(info.totalCount, info.lstMail);
			}
		}
	}
	#endregion

	#region 메일 삭제 요청
	public void OnSend_MAIL_DELETE(int nMailUID)
	{
		GProtocol.OnSend_R_MAIL_DELETE(nMailUID);
	}

	/// <summary>
	/// On success the Mail sub-scene removes the mail whose UID the server echoed back.
	/// </summary>
	public void OnRecv_A_MAIL_DELETE(PacketRead reader)
	{
		Net.Result			result;
		int					nMailUID = 0;

		result = GProtocol.OnRecv_A_MAIL_DELETE(reader, ref nMailUID);
		if(result.isOK != true)
		{
			Debug.LogErrorFormat("MailUI::OnRecv_A_MAIL_DELETE() - ErrorCode = {0}.", result.ToString());
			return;
		}

		((MailGroupScene)scene.sceneMgr.Find(MailBoxSubScene.Type.Mail)).RecvDeleteMail(nMailUID);
	}
	#endregion

	#region 메일 수령 요청
	public void OnSend_MAIL_RECV(System.Collections.Generic.List<MailData> maillist)
	{
		GProtocol.OnSend_R_MAIL_RECV(maillist);
	}

	/// <summary>
	/// Known server error codes each show their own dialog and stop. Any other non-zero code is
	/// only logged. Only a zero code goes on to apply the claimed mails.
	/// </summary>
	public void OnRecv_A_MAIL_RECV(PacketRead reader)
	{
		Net.MailOpenInfo info = null;

		Net.Result result = GProtocol.OnRecv_A_MAIL_RECV(reader, ref info);

		switch(result.server) 
		{
			case (ushort)Protocol.SERVER_ERRCODE.MAIL_INVENTORY_ERROR				:
			{
				// The inventory-full message is formatted with the staff inventory limit read from
				// the common table.
				int nMaxStaff = GameCommonTBL.GetData(GameCommonData.TEAMMANAGE_INVENTORY_STAFF_MAX);
				MessageBoxUI.Open(MsgType.Ok, Manage.App.CallBackMsg.OnExtendPlayerInven, NotiType.Question, null, Manage.Utility.GetStringFormat(981065, nMaxStaff));
				return;
			}

			case (ushort)Protocol.SERVER_ERRCODE.MAIL_RECEIVE_FULL_CHECK			:
			{
				MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(981026));
				return;
			}

			case (ushort)Protocol.SERVER_ERRCODE.MAIL_EXPIRATION_ERROR				:
			{
				MessageUI.Active(Manage.Utility.GetString(981066));
				return;
			}

			case (ushort)Protocol.SERVER_ERRCODE.MAIL_OPEN_SERVER_ERROR				:
			{
				MessageBoxUI.Open(MsgType.Ok, Manage.App.CallBackMsg.OnExtendPlayerInven, NotiType.Question, null, Manage.Utility.GetString(981025));
				return;
			}

			case (ushort)Protocol.SERVER_ERRCODE.MAIL_REWARD_ITEM_ERROR				:
			{
				MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(981028));
				return;
			}
		}

		if(result.server != 0)
		{
			Debug.LogErrorFormat("MailUI::OnRecv_A_MAIL_RECV() - ErrorCode = {0}.", result.ToString());
			return;
		}

		MessageItemBoxUI.OpenDialog(info.ShowobtainItems.items, info.ShowobtainPlayers, info.ShowobtainStaffs, MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(981024));

		// The money bar is refreshed here, before the balance adjustments below are applied.
		MainTopUI.RefreshMyMoney();

		List<MailData> lstMail = null;
		((MailGroupScene)scene.sceneMgr.Find(MailBoxSubScene.Type.Mail)).ReceiveMail(info.openMailUIDs, out lstMail);

		// The server's obtained totals are subtracted first; each claimed mail of a currency
		// category then adds its own count back in the loop.
		userBase.Point_Add(-info.obtainPoint);
		userBase.Cash_Add(-info.obtainCash);
		userBase.Mileage_Add(-info.obtainMileage);

		int nReviewIndex	= 0;
		int nPopupIndex		= 0;
		int nLogTypeIndex	= 0;

		if(lstMail != null)
		{
			for(int i=0; i<lstMail.Count; i++)
			{
				// The log type and popup index both come from the mail type table for each mail.
				nLogTypeIndex = CommonMailTypeTBL.GetMailLogType(lstMail[i].nMailType);

				nPopupIndex = CommonMailTypeTBL.GetMailPopup(lstMail[i].nMailType);

				// Only positive popup indexes are kept, and later mails overwrite earlier ones:
				// popups 0, 2, 0 give 2, and 1 then 3 gives 3. If none is positive, ShowReview
				// gets 0.
				if(0 < nPopupIndex)
				{
					nReviewIndex = nPopupIndex;
				}

				userBase.InitPrevExchange();
				ITEM_EFFECT_CATEGORY eCategory = Manage.Utility.GetItemCategoryByID(lstMail[i].nItemUID);

				//아이템이 게임머니 일때 보유금액 증가
				if(eCategory == ITEM_EFFECT_CATEGORY.GameMoney)
				{
					userBase.Point_Add(lstMail[i].nItemCount);
					// Zeroing the UID and count marks the entry as already credited, so the log
					// call below records 0 and 0 for currency mails.
					lstMail[i].nItemUID = 0;
					lstMail[i].nItemCount = 0;
				}
				//아이템이 캐시 일때 보유금액 증가
				else if(eCategory == ITEM_EFFECT_CATEGORY.Cash)
				{
					userBase.Cash_Add(lstMail[i].nItemCount);
					lstMail[i].nItemUID = 0;
					lstMail[i].nItemCount = 0;
				}
				//아이템이 마일리지 일때 보유금액 증가
				else if(eCategory == ITEM_EFFECT_CATEGORY.Mileage)
				{
					userBase.Mileage_Add(lstMail[i].nItemCount);
					lstMail[i].nItemUID = 0;
					lstMail[i].nItemCount = 0;
				}

				// Only log types 0 to 3 are sent; indexes outside that range skip logging for that
				// mail.
				if(0 <= nLogTypeIndex && nLogTypeIndex < 4)
				{
					Log.LogSystem.OnSend_ItemGet_MailBox_Log(nLogTypeIndex, lstMail[i].nMailType, lstMail[i].nItemUID, lstMail[i].nItemCount);
				}
			}
		}

		Singleton<ServiceModule>.Inst.ShowReview(nReviewIndex);
	}
	#endregion

	//아이템 함 관련

	#region 아이템 사용 요청
	public void OnSend_R_ITEM_USE(int nItemUniqueID, int nUseCount)
	{
		GProtocol.OnSend_R_ITEM_USE(nItemUniqueID, nUseCount);
	}

	/// <summary>
	/// Result codes 0 and 3 both count as success. Code 2 and the two named error codes open
	/// dialogs, and anything else is only logged. All non-success cases return before the inventory
	/// is touched.
	/// </summary>
	private void OnRecv_A_ITEM_USE(PacketRead reader)
	{
		Net.Result		result;
		ushort			result_code;
		Net.ItemUseInfo	info = null;
		ItemTBLData		itemInfo;

		result = GProtocol.OnRecv_A_ITEM_USE(reader, ref info);

		result_code = result.server;
		switch(result_code) 
		{
			case 0	:
			case 3	:
				{ break; }

			//이벤트 아이템 리워드가 없을경우.
			case (ushort)Protocol.SERVER_ERRCODE.ITEMUSE_REWARD_NOT_FOUND			:
			{
				MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(981028));
				return;
			}

			case 2	:
			{
				MessageBoxUI.Open(MsgType.Ok, Manage.App.CallBackMsg.OnExtendPlayerInven, NotiType.Question, null, Manage.Utility.GetString(981025));
				return;
			}

			//유저 인벤에 넣을 자리가 없는경우
			case (ushort)Protocol.SERVER_ERRCODE.ITEMUSE_USER_INVENTORY_ERROR		:
			{
				int nMaxStaff = GameCommonTBL.GetData(GameCommonData.TEAMMANAGE_INVENTORY_STAFF_MAX);
				MessageBoxUI.Open(MsgType.Ok, Manage.App.CallBackMsg.OnExtendPlayerInven, NotiType.Question, null, Manage.Utility.GetStringFormat(981065, nMaxStaff));
				return;
			}

			default													:
			{
				Debug.LogErrorFormat("MailUI::OnRecv_A_ITEM_USE() - ErrorCode = {0}.", result.ToString());
				return;
			}
		}

		// The item table lookup only gates the log entry; the inventory refresh runs whenever the
		// reply info is valid.
		if(info != null && info.isValid)
		{
			itemInfo = ItemTBL.GetData(info.useItemID);

			if(itemInfo != null)
			{
				userBase.InitPrevExchange();

				Log.LogSystem.OnSend_ItemUse_Log(itemInfo.itemEffectCategory, itemInfo.uID.ToString(), info.useCount, info.remainCount);
			}

			((InventoryGroupScene)scene.sceneMgr.Find(MailBoxSubScene.Type.Inventory)).RefreshInven();
		}
	}
	#endregion

	#region 아이템 삭제 요청
	public void OnSend_R_ITEM_DELETE(int nItemUniqueID, int nDeleteCount)
	{
		GProtocol.OnSend_R_ITEM_DELETE(nItemUniqueID, nDeleteCount);
	}

	/// <summary>
	/// Any failure shows an alert containing the result text. On success the inventory refreshes
	/// and a dialog shows the deleted item and count.
	/// </summary>
	private void OnRecv_A_ITEM_DELETE(PacketRead reader)
	{
		Net.Result result;
		Net.ItemUseInfo info = null;

		result = GProtocol.OnRecv_A_ITEM_DELETE(reader, ref info);
		if(result.isOK == false)
		{
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(981022), Manage.Utility.GetStringFormat(981029, result.ToString()));
			return;
		}

		// Runs on every successful reply, even when the info turns out invalid below.
		userBase.InitPrevExchange();

		if(info != null && info.isValid)
		{
			ItemTBLData itemInfo = ItemTBL.GetData(info.useItemID);

			if(itemInfo != null)
			{
				Log.LogSystem.OnSend_ItemDelete_Log((int)itemInfo.effectCategory, info.useItemID.ToString(), info.useCount);
			}

			((InventoryGroupScene)scene.sceneMgr.Find(MailBoxSubScene.Type.Inventory)).RefreshInven();

			// When the item is not in the table, an empty string takes the place of its name in
			// the dialog text.
			MessageItemBoxExUI.OpenDialog(info.useItemID, info.useCount, MsgType.Ok, null, NotiType.Notification, null, string.Format(Module1.kf<string>(4264849468u), (itemInfo != null ? Manage.Utility.GetString(itemInfo.itemName) : string.Empty), Manage.Utility.GetString(981019)));
		}
	}
	#endregion

	#region 아이템 오픈 요청
	/// <summary>
	/// The log string lists every obtained item ID before any balance changes are applied.
	/// </summary>
	private void OnRecv_E_PIECEBOX_OPEN(PacketRead reader)
	{
		Net.Result result;
		Net.ItemOpenInfo info;

		result = GProtocol.OnRecv_E_PIECEBOX_OPEN(reader, out info);

		if(result.isOK == false)
		{
			return;
		}

		LogStringUtility logStr = new LogStringUtility();

		foreach(ItemUnitEx item in info.obtainItems.items)
		{
			logStr.Add(Module1.kg<string>(2062085745u), item.itemID);
		}

		userBase.InitPrevExchange();

		//잔여 포인트
		if(info.remainPoint > 0)
		{
			userBase.Point_Change(info.remainPoint);
		}
		//잔여 캐시
		if(info.remainCash > 0)
		{
			userBase.Cash_Change(info.remainCash);
		}
		//잔여 마일리지
		if(info.remainMileage > 0)
		{
			userBase.Mileage_Change(info.remainMileage);
		}

		EffectItemOpen.Open(info.openItemID, info.obtainItems);

		Log.LogSystem.OnSend_PlayerPiece_Get_Log(logStr.ToString(Module1.kh<string>(3939367006u), LogStringUtility.StringFormat.Comma), Module1.ki<string>(686131830u));

		MainTopUI.RefreshMyMoney();
	}

	/// <summary> A money pack used from the inventory: the points it gave and the points held after it. </summary>
	private void OnRecv_E_MONEYPACK_OPEN(PacketRead reader)
	{
		Net.ItemOpenInfo info;

		if(GProtocol.OnRecv_E_MONEYPACK_OPEN(reader, out info).isOK == false)
		{
			return;
		}

		userBase.InitPrevExchange();
		// Unlike the piece box handler, the point balance is overwritten even when the remainder
		// is zero.
		userBase.Point_Change(info.remainPoint);

		EffectItemOpen.Open(info.openItemID, info.obtainItems);

		MainTopUI.RefreshMyMoney();
	}

	/// <summary> A package used from the inventory: what it gave (its items and pieces already added) and the goods held after it. </summary>
	private void OnRecv_E_PACKAGE_OPEN(PacketRead reader)
	{
		Net.ItemOpenInfo info;

		if(GProtocol.OnRecv_E_PACKAGE_OPEN(reader, out info).isOK == false)
		{
			return;
		}

		userBase.InitPrevExchange();
		// All three balances are overwritten with the server's remainders, zero included.
		userBase.Point_Change(info.remainPoint);
		userBase.Cash_Change(info.remainCash);
		userBase.Mileage_Change(info.remainMileage);

		EffectItemOpen.Open(info.openItemID, info.obtainItems);

		MainTopUI.RefreshMyMoney();
	}

	#endregion

	//팀원 교체 관련

	#region 팀 교체 요청
	public void OnSend_R_TEAM_CHANGE(byte SelectTeamNo, int iteminvenuid)
	{
		GProtocol.OnSend_R_TEAM_CHANGE(SelectTeamNo, iteminvenuid);
	}

	public void OnRecv_A_TEAM_CHANGE(PacketRead reader)
	{
		int			btBeforeTeamNo;
		int			btAfterTeamNo;

		Net.Result	result	= GProtocol.OnRecv_A_TEAM_CHANGE(reader, out btAfterTeamNo);

		// The current team is read from UserBase before the result check, so the log below records
		// the team from before the switch.
		btBeforeTeamNo	= Singleton<UserBase>.Inst.TeamNo;

		if(result.isOK != true)
		{
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(920070), Manage.Utility.GetStringFormat(920074, result.ToString()));
			return;
		}

		MessageUI.Active(920075, 3f);

		// Season state is reset and cleaned up before the main menu scene is loaded.
		Singleton<SeasonManager>.Inst.OnStatus(SeasonStatus.None);
		Singleton<SeasonManager>.Inst.Cleanup();

		// The team change log is sent after the scene load is requested.
		AppScene.Load(SceneType.MainMenuScene, true);

		LogSystem.OnSend_TeamChange_Log(btBeforeTeamNo.ToString(), btAfterTeamNo);
	}
	#endregion

	//아이템 교환 관련

	#region 아이템 교환 요청
	public void OnSend_R_ITEM_EXCHANGE(byte isevent, int exchangeUID, int count, int[] invenid)
	{
		GProtocol.OnSend_R_ITEM_EXCHANGE(isevent, exchangeUID, count, invenid);
	}

	/// <summary>
	/// A failure shows a dialog for each of three known error codes and returns silently for any
	/// other code. Success refreshes the Exchange sub-scene, the money bar and the notice mark,
	/// then logs the exchange.
	/// </summary>
	public void OnRecv_A_ITEM_EXCHANGE(PacketRead reader)
	{
		ItemExchangeData			itemExchangeData;
		int							nCurrentCount;
		int							nExchangeMax;

		Net.ExchangeResultInfo		info;
		Net.Result					result = GProtocol.OnRecv_A_ITEM_EXCHANGE(reader, out info);

		if(result.isOK != true)
		{

			if(result.code == (uint)Protocol.SERVER_ERRCODE.NOT_ENOUGH_ITEM)
			{
				MessageBoxUI.Open(MsgType.Ok, null, NotiType.Question, 0, 981044);
			}

			if(result.code == (uint)Protocol.SERVER_ERRCODE.ITEMEXCHANGE_NOT_ENOUGH_INVEN)
			{
				MessageBoxUI.Open(MsgType.Ok, null, NotiType.Question, 0, 981045);
			}

			if(result.code == (uint)Protocol.SERVER_ERRCODE.ITEMEXCHANGE_MAX)
			{
				MessageBoxUI.Open(MsgType.Ok, null, NotiType.Question, 0, 981046);
			}

			return;
		}

		((ItemExchangeScene)scene.sceneMgr.Find(MailBoxSubScene.Type.Exchange)).Refresh();

		MainTopUI.RefreshMyMoney();
		MessageBoxUI.Open(MsgType.Ok, null, NotiType.Question, 0, 981047);

		//교환하기 알림을 먼저 확인한다.
		itemExchangeData = Singleton<ItemExchangeManager>.Inst.Get(info.nExchangeUID);

		// Runs after the exchange data lookup and whether or not that lookup found an entry; only
		// the log depends on the entry.
		Manage.Utility.CheckNoticeMark_ItemExchange();

		if(itemExchangeData != null)
		{
			nCurrentCount = 0;
			nExchangeMax = itemExchangeData.ExchangeMax;

			// The current count is only read when the entry has a positive exchange limit;
			// otherwise the log records 0 for both values.
			if(nExchangeMax > 0)
			{
				nCurrentCount = itemExchangeData.CurrentCount;
			}

			// Reads material slots 0 to 3, so the material UID and count arrays must each hold at
			// least four entries.
			Log.LogSystem.OnSend_ItemChange_Log(info.nMatItemUID[0].ToString(), info.nMatItemUID[1].ToString(), info.nMatItemUID[2].ToString(), info.nMatItemUID[3].ToString(), info.nMatItemCount[0], info.nMatItemCount[1], info.nMatItemCount[2], info.nMatItemCount[3], string.Format(Module1.ke<string>(2994356566u), info.nRewardItemUID, info.nExchangeCount), nExchangeMax, nCurrentCount);
		}
	}
	#endregion
}
