/*
 * Drives the accepted-friends list screen. On entry it takes the list UI from the shared scene UI,
 * points that UI's action fields at its own handlers, builds the rows and updates the friend
 * count. Handlers turn UI events into protocol requests. A single friend is wrapped in a one-item
 * list, so single and bulk mileage use the same send and receive calls. ReceiveMileage and
 * ReceiveSendMileage handle the replies: they refresh the existing rows and show a summary box.
 */
using System;
using System.Collections.Generic;

public class FriendListScene : FriendSubScene
{
	private FriendListSceneUI ui;

	public FriendListScene(FriendScene root)
		: base(root, FriendSubScene.Type.List)
	{
	}

	public override void Enter()
	{
		base.Enter();
		// The as-cast yields null when the active UI is of another type, and then no handlers are
		// wired.
		ui = sceneUI.ActiveUI(FriendSubScene.Type.List) as FriendListSceneUI;
		if (ui != null)
		{
			ui.onInvite = OnInvite;
			ui.onSend = OnSend;
			ui.onReceive = OnReceive;
			ui.onSendAll = OnSendAll;
			ui.onReceiveAll = OnReceiveAll;
			ui.onRefresh = OnRefresh;
			ui.onUserLineupView = OnUserLineupView;
			ui.match = OnMatchStart;
		}
		Apply();
		scene.RefreshFriendCount();
	}

	public override void Exit()
	{
		sceneUI.InActiveUI(FriendSubScene.Type.List);
		base.Exit();
	}

	public void Apply()
	{
		ui.Apply();
	}

	/// <summary>
	/// Looks the friend up by index in the accepted list; a missing entry trips the assertion and
	/// no invite is sent.
	/// </summary>
	public void OnMatchStart(int index)
	{
		FriendData friend = Singleton<FriendManager>.Inst.GetFriend(FriendType.Accept, index);
		if (friend == null)
		{
			App.Utility.Assert(false);
			return;
		}
		Singleton<DataGlobalProtocol>.Inst.OnSend_R_EXERCISE_INVITE_SEND(friend.friendIndex, friend.friendName);
	}

	public void OnSend(FriendData data)
	{
		List<FriendData> list = new List<FriendData>();
		list.Add(data);
		sceneProtocol.OnSend_R_FRIEND_SEND_MILEAGE(list);
	}

	public void OnRefresh()
	{
		sceneProtocol.OnSend_R_FRIEND_LIST();
	}

	public void OnReceive(FriendData data)
	{
		List<FriendData> list = new List<FriendData>();
		list.Add(data);
		sceneProtocol.OnSend_R_FRIEND_RECV_MILEAGE(list);
	}

	public void OnInvite(FriendData data)
	{
		sceneProtocol.OnSend_R_CLUB_INVITE_SEND(data.friendName);
	}

	/// <summary>
	/// Collects only accepted friends whose isSendOK flag is set; when none qualify a notice box is
	/// shown and no request is sent.
	/// </summary>
	public void OnSendAll()
	{
		FriendList friends = Singleton<FriendManager>.Inst.GetFriends(FriendType.Accept);
		List<FriendData> list = new List<FriendData>();
		for (int i = 0; i < friends.friendCount; i++)
		{
			if (friends[i].isSendOK)
			{
				list.Add(friends[i]);
			}
		}
		if (list.Count == 0)
		{
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961030));
			return;
		}
		sceneProtocol.OnSend_R_FRIEND_SEND_MILEAGE(list);
	}

	/// <summary>
	/// Same as OnSendAll but filtered on isRecvOK, with its own notice string.
	/// </summary>
	public void OnReceiveAll()
	{
		FriendList friends = Singleton<FriendManager>.Inst.GetFriends(FriendType.Accept);
		List<FriendData> list = new List<FriendData>();
		for (int i = 0; i < friends.friendCount; i++)
		{
			if (friends[i].isRecvOK)
			{
				list.Add(friends[i]);
			}
		}
		if (list.Count == 0)
		{
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961029));
			return;
		}
		sceneProtocol.OnSend_R_FRIEND_RECV_MILEAGE(list);
	}

	/// <summary>
	/// Rows are refreshed in place rather than rebuilt. One entry gives a message naming that
	/// friend, and two or more give the count instead; nRecvCount and the FriendGiftGiveMax table
	/// value fill the later format slots. With an empty list, message stays null when the box
	/// opens.
	/// </summary>
	public void ReceiveMileage(List<FriendData> dataList, int nRecvCount)
	{
		ui.Refresh();
		string message = null;
		if (dataList.Count == 1)
		{
			FriendData friend = Singleton<FriendManager>.Inst.GetFriend(FriendType.Accept, dataList[0].friendIndex);
			message = string.Format(Manage.Utility.GetString(961024), CustomColor.Color_20.ToString(friend.friendName), Manage.Utility.GetString(961025), CustomColor.ETC_Red.ToString(), Manage.Utility.GetString(961026), nRecvCount, GameCommonTBL.GetData(GameCommonData.FriendGiftGiveMax));
		}
		else if (1 < dataList.Count)
		{
			message = string.Format(Manage.Utility.GetString(961024), dataList.Count, Manage.Utility.GetString(961027), dataList.Count, Manage.Utility.GetString(961028), CustomColor.ETC_Red.ToString(), nRecvCount, GameCommonTBL.GetData(GameCommonData.FriendGiftGiveMax));
		}
		MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, message);
	}

	/// <summary>
	/// Same shape as ReceiveMileage, for the reply to a send request, with different string ids.
	/// </summary>
	public void ReceiveSendMileage(List<FriendData> dataList, int nRecvCount)
	{
		ui.Refresh();
		string message = null;
		if (dataList.Count == 1)
		{
			FriendData friend = Singleton<FriendManager>.Inst.GetFriend(FriendType.Accept, dataList[0].friendIndex);
			message = string.Format(Manage.Utility.GetString(961040), CustomColor.Color_20.ToString(friend.friendName), Manage.Utility.GetString(961038), CustomColor.ETC_Red.ToString(), Manage.Utility.GetString(961039), nRecvCount, GameCommonTBL.GetData(GameCommonData.FriendGiftGiveMax));
		}
		else if (1 < dataList.Count)
		{
			message = string.Format(Manage.Utility.GetString(961040), dataList.Count, Manage.Utility.GetString(961041), dataList.Count, Manage.Utility.GetString(961028), CustomColor.ETC_Red.ToString(), nRecvCount, GameCommonTBL.GetData(GameCommonData.FriendGiftGiveMax));
		}
		MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, message);
	}

	private void OnUserLineupView(int userIndex, byte division, bool bFriend)
	{
		// The division is sent one lower. The subtraction is done in int, so 3 goes out as 2, and
		// 0 becomes 255 when cast back to byte in an unchecked context.
		Singleton<DataGlobalProtocol>.Inst.OnSend_R_USER_LINEUP(userIndex, (byte)(division - 1));
	}
}
