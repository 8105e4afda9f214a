/*
 * Takes over the network receive callback while the friend scene is active. It sends friend
 * requests through the network layer and handles their replies, redrawing the scene or its list
 * sub-scene. Initialize must succeed before replies reach this class, and Destroy hands the
 * callback back to GlobalProtocol. A nonzero server code shows an error and skips the redraw.
 * Codes this class does not handle fall through to the global handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Net;

/// <summary>
/// Handles the friend scene's requests and replies while the scene is active. Codes it does not
/// handle go to GlobalProtocol.
/// </summary>
public class FriendSceneProtocol : IProtocol
{
	private FriendScene scene { get; set; }

	private NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }

	public bool Initialize(IScene obj)
	{
		scene = obj as FriendScene;

		if (scene == null)
		{
			Debug.LogError("FriendSceneProtocol::Initialize() - Cast Failure. IScene To FriendScene.");
			return false;
		}

		// Only one receive callback is held, so registering this one replaces the global handler
		// until Destroy.
		netMgr.CallBackRecv(this.OnRecvMessage);

		return true;
	}

	public void Destroy()
	{
		scene = null;
		// The scene is cleared before the handover, so Refresh and GetListScene do nothing for
		// replies handled after this.
		netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
	}

	public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		switch (pType)
		{
			case PROTOCOL_TYPE.A_FRIEND_LIST			: { OnRecv_A_FRIEND_LIST(reader); break; }
			case PROTOCOL_TYPE.A_FRIEND_SEARCH			: { OnRecv_A_FRIEND_SEARCH(reader); break; }
			case PROTOCOL_TYPE.A_FRIEND_REQUEST			: { OnRecv_A_FRIEND_REQUEST(reader); break; }
			case PROTOCOL_TYPE.E_FRIEND_REQUEST			: { GProtocol.OnRecv_E_FRIEND_REQUEST(reader); break; }
			case PROTOCOL_TYPE.A_FRIEND_CONFIRM			: { OnRecv_A_FRIEND_CONFIRM(reader); break; }
			case PROTOCOL_TYPE.A_FRIEND_REQUEST_CANCEL	: { OnRecv_A_FRIEND_REQUEST_CANCEL(reader); break; }
			case PROTOCOL_TYPE.A_FRIEND_REQUEST_DENY	: { OnRecv_A_FRIEND_REQUEST_DENY(reader); break; }
			case PROTOCOL_TYPE.A_FRIEND_DELETE			: { OnRecv_A_FRIEND_DELETE(reader); break; }
			case PROTOCOL_TYPE.A_FRIEND_SEND_MILEAGE	: { OnRecv_A_FRIEND_SEND_MILEAGE(reader); break; }
			case PROTOCOL_TYPE.A_FRIEND_RECV_MILEAGE	: { OnRecv_A_FRIEND_RECV_MILEAGE(reader); break; }
			case PROTOCOL_TYPE.A_CLUB_INVITE_SEND		: { OnRecv_A_CLUB_INVITE_SEND(reader); break; }

			default										:
			{ GlobalProtocol.OnRecvMessage(pType, reader); break; }
		}
	}

	/// <summary>
	/// The codes every scene shares: 95 to 99 have fixed messages, any other is shown with its
	/// number.
	/// </summary>
	private void ShowError(Net.Result result)
	{
		switch (result.server)
		{
			case 95: MessageUI.Active(970265); break;
			case 96: MessageUI.Active(970266); break;
			case 97: MessageUI.Active(970267); break;
			case 98: MessageUI.Active(970268); break;
			case 99: MessageUI.Active(970269); break;
			default: MessageUI.Active(Manage.Utility.GetStringFormat(970093, result.server)); break;
		}
	}

	private void Refresh()
	{
		// A redraw happens only while the scene and its current sub-scene exist, such as between
		// Initialize and Destroy.
		if (scene != null && scene.sceneMgr != null && scene.sceneMgr.currentScene != null)
		{
			scene.Refresh();
		}
	}

	#region 친구 리스트
	public void OnSend_R_FRIEND_LIST()
	{
		GProtocol.OnSend_R_FRIEND_LIST();
	}

	private void OnRecv_A_FRIEND_LIST(PacketRead reader)
	{
		GProtocol.OnRecv_A_FRIEND_LIST(reader);
		Refresh();
	}
	#endregion

	#region 친구 검색
	public void OnSend_R_FRIEND_SEARCH(string name)
	{
		GProtocol.OnSend_R_FRIEND_SEARCH(name);
	}

	/// <summary>
	/// The player already confirmed the name before the search, so a found team is asked for
	/// friendship at once.
	/// </summary>
	private void OnRecv_A_FRIEND_SEARCH(PacketRead reader)
	{
		string name = null;
		// The reply fills in name, which is then used for the friend request.
		Net.Result result = GProtocol.OnRecv_A_FRIEND_SEARCH(reader, ref name);
		if (result.server != 0)
		{
			ShowFriendRequestError(result);
			return;
		}
		OnSend_R_FRIEND_REQUEST(name);
	}
	#endregion

	#region 친구 요청
	public void OnSend_R_FRIEND_REQUEST(string name)
	{
		GProtocol.OnSend_R_FRIEND_REQUEST(name);
	}

	private void OnRecv_A_FRIEND_REQUEST(PacketRead reader)
	{
		FriendData friend;
		Net.Result result = GProtocol.OnRecv_A_FRIEND_REQUEST(reader, out friend);
		if (result.server != 0)
		{
			ShowFriendRequestError(result);
			return;
		}
		// The request has already reached the server here, so the list is refreshed to show the
		// pending friend.
		MessageUI.Active(Manage.Utility.GetStringFormat(912091, friend.friendName));
		Refresh();
	}

	/// <summary>
	/// Codes 1 to 9 of a friend request have their own messages, 961015 to 961023.
	/// </summary>
	private void ShowFriendRequestError(Net.Result result)
	{
		if (1 <= result.server && result.server <= 9)
		{
			// For example, code 3 shows string 961015 + 3 - 1 = 961017. Codes 0, 10 and above go
			// to the shared messages.
			MessageUI.Active(961015 + result.server - 1);
			return;
		}
		ShowError(result);
	}
	#endregion

	#region 친구 수락, 취소, 거절, 삭제
	public void OnSend_R_FRIEND_CONFIRM(byte friendDivision, int friendIndex)
	{
		GProtocol.OnSend_R_FRIEND_CONFIRM(friendDivision, friendIndex);
	}

	private void OnRecv_A_FRIEND_CONFIRM(PacketRead reader)
	{
		FriendData friend;
		Net.Result result = GProtocol.OnRecv_A_FRIEND_CONFIRM(reader, out friend);
		if (result.server != 0)
		{
			ShowError(result);
			return;
		}
		Refresh();
	}

	public void OnSend_R_FRIEND_REQUEST_CANCEL(byte friendDivision, int friendIndex)
	{
		GProtocol.OnSend_R_FRIEND_REQUEST_CANCEL(friendDivision, friendIndex);
	}

	private void OnRecv_A_FRIEND_REQUEST_CANCEL(PacketRead reader)
	{
		FriendData friend;
		Net.Result result = GProtocol.OnRecv_A_FRIEND_REQUEST_CANCEL(reader, out friend);
		if (result.server != 0)
		{
			ShowError(result);
			return;
		}
		Refresh();
	}

	public void OnSend_R_FRIEND_REQUEST_DENY(byte friendDivision, int friendIndex)
	{
		GProtocol.OnSend_R_FRIEND_REQUEST_DENY(friendDivision, friendIndex);
	}

	private void OnRecv_A_FRIEND_REQUEST_DENY(PacketRead reader)
	{
		FriendData friend;
		Net.Result result = GProtocol.OnRecv_A_FRIEND_REQUEST_DENY(reader, out friend);
		if (result.server != 0)
		{
			ShowError(result);
			return;
		}
		Refresh();
	}

	public void OnSend_R_FRIEND_DELETE(byte friendDivision, int friendIndex)
	{
		GProtocol.OnSend_R_FRIEND_DELETE(friendDivision, friendIndex);
	}

	private void OnRecv_A_FRIEND_DELETE(PacketRead reader)
	{
		FriendData friend;
		Net.Result result = GProtocol.OnRecv_A_FRIEND_DELETE(reader, out friend);
		if (result.server != 0)
		{
			ShowError(result);
			return;
		}
		Refresh();
	}
	#endregion

	#region 우정 포인트
	public void OnSend_R_FRIEND_SEND_MILEAGE(List<FriendData> lstData)
	{
		GProtocol.OnSend_R_FRIEND_SEND_MILEAGE(lstData);
	}

	private void OnRecv_A_FRIEND_SEND_MILEAGE(PacketRead reader)
	{
		FriendsGiftInfo giftInfo;
		Net.Result result = GProtocol.OnRecv_A_FRIEND_SEND_MILEAGE(reader, out giftInfo);
		if (result.server != 0)
		{
			ShowError(result);
			return;
		}
		FriendListScene listScene = GetListScene();
		if (listScene != null)
		{
			// Only the list sub-scene is updated. Without it, the sent gift leaves the screen as
			// it was.
			listScene.ReceiveSendMileage(giftInfo.friends, giftInfo.giftCount);
		}
	}

	public void OnSend_R_FRIEND_RECV_MILEAGE(List<FriendData> lstData)
	{
		GProtocol.OnSend_R_FRIEND_RECV_MILEAGE(lstData);
	}

	private void OnRecv_A_FRIEND_RECV_MILEAGE(PacketRead reader)
	{
		FriendsGiftInfo giftInfo;
		Net.Result result = GProtocol.OnRecv_A_FRIEND_RECV_MILEAGE(reader, out giftInfo);
		if (result.server != 0)
		{
			ShowError(result);
			return;
		}
		FriendListScene listScene = GetListScene();
		if (listScene != null)
		{
			listScene.ReceiveMileage(giftInfo.friends, giftInfo.giftCount);
		}
		if (scene != null)
		{
			// Receiving also changes the player's own friend points, so those are redrawn as well.
			scene.RefreshFriendPoint();
		}
	}

	private FriendListScene GetListScene()
	{
		if (scene == null || scene.sceneMgr == null)
		{
			return null;
		}
		return scene.sceneMgr.Find(FriendSubScene.Type.List) as FriendListScene;
	}
	#endregion

	#region 클럽 초대
	public void OnSend_R_CLUB_INVITE_SEND(string friendName)
	{
		GProtocol.OnSend_R_CLUB_INVITE_SEND(friendName);
	}

	private void OnRecv_A_CLUB_INVITE_SEND(PacketRead reader)
	{
		string friendName;
		Net.Result result = GProtocol.OnRecv_A_CLUB_INVITE_SEND(reader, out friendName);
		if (result.server != 0)
		{
			ShowError(result);
		}
	}
	#endregion

	#region 외부 친구 정보
	/// <summary>
	/// The two requests of the CYVERA build carry no payload; their answers come as pushes.
	/// </summary>
	public void OnSend_R_FACEBOOK_USER_INFO()
	{
		// Both requests go out unencrypted with no body written.
		PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_FACEBOOK_USER_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
		writer.SendPacketEx(false);
	}

	public void OnSend_R_FRIEND_HIVE_INFO()
	{
		PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_HIVE_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
		writer.SendPacketEx(false);
	}
	#endregion
}
