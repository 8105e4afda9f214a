/*
 * Root MonoBehaviour of the friend screen: Start registers it with AppScene, and Initialize builds
 * the protocol handler, the sub-scene manager and the scene UI, giving the first two this object.
 * Sub-scenes reach the server and the UI through these three properties, and Refresh re-applies
 * whichever sub-scene is current after data changes. OnDestroy tears all three down and clears
 * them.
 */
using System;
using UnityEngine;

public class FriendScene : MonoBehaviour, IScene
{
    public FriendSceneProtocol sceneProtocol { get; private set; }

	public FriendSceneUI sceneUI { get; private set; }

	public FriendSceneMananger sceneMgr { get; private set; }

	public UserBase userBase
	{
		get
		{
			return Singleton<UserBase>.Inst;
		}
	}

	private void Start()
	{
		AppScene.Push(this);
		this.Initialize();
	}

	private void OnDestroy()
	{
		this.Destroy();
	}

	private void Update()
	{
		if (this.sceneMgr != null)
		{
			this.sceneMgr.Update();
		}
	}

	public bool OnBack()
	{
		// Without a manager, the back action is reported as not handled.
		return this.sceneMgr != null && this.sceneMgr.OnBack();
	}

	public bool OnMove(int subScene)
	{
		if (this.sceneMgr == null)
		{
			return false;
		}
		// The integer is cast straight to a sub-scene type, and the false flag differs from
		// StateChange, which passes true.
		this.sceneMgr.ChangeState((FriendSubScene.Type)subScene, false);
		return true;
	}

	/// <summary>
	/// Order matters: the manager must exist before StateChange switches to the sub-scene stored in
	/// AppScene, and the UI must exist before the friend point and count are refreshed at the end.
	/// </summary>
	private bool Initialize()
	{
		// A value of -1 keeps the device screen from sleeping while this scene is shown.
		UnityEngine.Screen.sleepTimeout = -1;
		this.sceneProtocol = new FriendSceneProtocol();
		this.sceneProtocol.Initialize(this);
		this.sceneMgr = new FriendSceneMananger();
		this.sceneMgr.Initialize(this);
		this.sceneUI = MainUI.ActiveUI<FriendSceneUI>(UI.FriendScene, new UIResc("UI/UI_Friend_Scene_V2"), true, false);
		if (this.sceneUI != null)
		{
			this.sceneUI.stateChange = new Action<FriendSubScene.Type>(this.StateChange);
			this.sceneUI.onSearchFriend = new Action<string>(this.OnSearchFriend);
			this.sceneUI.onItemExchange = new Action(this.OnGotoItemExchange);
		}
		MainBottomUI.Active(MainBottomUI.Type.Default, null, -1);
		this.StateChange((FriendSubScene.Type)Singleton<AppScene>.Inst.subSceneType);
		this.sceneProtocol.OnSend_R_FRIEND_LIST();
		// These two extra requests are sent only in the CYVERA build.
		if (Config.isCYVERA)
		{
			this.sceneProtocol.OnSend_R_FACEBOOK_USER_INFO();
			this.sceneProtocol.OnSend_R_FRIEND_HIVE_INFO();
		}
		// Both lineup totals are cast to byte for the message, so only their low eight bits are
		// sent.
		Net.GProtocol.OnSend_N_DAILY_UPDATE((byte)Manage.Utility.GetLineupTotalOverall(1), (byte)Manage.Utility.GetLineupTotalOverall(2));
		this.RefreshFriendPoint();
		this.RefreshFriendCount();
		return true;
	}

	private void Destroy()
	{
		if (this.sceneProtocol != null)
		{
			this.sceneProtocol.Destroy();
			this.sceneProtocol = null;
		}
		if (this.sceneMgr != null)
		{
			this.sceneMgr.Destroy();
			this.sceneMgr = null;
		}
		if (this.sceneUI != null)
		{
			MainUI.CleanUIs();
			this.sceneUI = null;
		}
	}

	public void StateChange(FriendSubScene.Type type)
	{
		this.sceneMgr.ChangeState(type, true);
		MainTopUI.Active(true, string.Empty, Manage.Utility.GetString(961000), null, -1);
	}

	public void Refresh()
	{
		if (this.sceneMgr.currentScene.sceneType == FriendSubScene.Type.relation)
		{
			((FriendRelationScene)this.sceneMgr.currentScene).Apply();
		}
		else if (this.sceneMgr.currentScene.sceneType == FriendSubScene.Type.List)
		{
			((FriendListScene)this.sceneMgr.currentScene).Apply();
		}
		else if (this.sceneMgr.currentScene.sceneType == FriendSubScene.Type.Invite)
		{
			((FriendInviteScene)this.sceneMgr.currentScene).Apply();
		}
		this.RefreshFriendCount();
	}

	public void RefreshFriendPoint()
	{
		this.sceneUI.RefreshFriendPoint();
	}

	public void RefreshFriendCount()
	{
		this.sceneUI.RefreshFriendCount();
	}

	private void OnSearchFriend(string szName)
	{
		if (szName.Length <= 0)
		{
			return;
		}
		// The name is kept in a field because the confirmation box calls SendFriendSearch with
		// only the chosen button; an empty name opens no box.
		this.szSearchName = szName;
		MessageBoxUI.Open(MsgType.OkCancel, new dgMsgInvoke(this.SendFriendSearch), NotiType.Notification, null, Manage.Utility.GetStringFormat(913031, new object[]
		{
			szName
		}), null, null, -1L, -1L, -1L);
	}

	private void SendFriendSearch(MsgID id)
	{
		if (id == MsgID.Ok)
		{
			this.sceneProtocol.OnSend_R_FRIEND_SEARCH(this.szSearchName);
		}
	}

	private void OnGotoItemExchange()
	{
		AppScene.Load(SceneType.MailBoxScene, 2, true);
	}

    private string szSearchName = string.Empty;
}
