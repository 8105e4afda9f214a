/*
 * Routes the versus scene's network messages. Initialize registers OnRecvMessage and
 * OnRecvMessageAx with NetworkManager, and each handler lets Net.GProtocol parse the packet; on
 * success it then refreshes the scene, opens a popup or switches the sub-scene through sceneMgr.
 * Types not handled here fall through to GlobalProtocol, or to DataGlobalProtocol for match-server
 * messages. A match runs from the join request, through E_VERSUS_MATCHING (connect to ASERVER and
 * send R_USER_JOIN), to E_MATCH_GAME_RESULT. The public send methods only forward to
 * Net.GProtocol, and Destroy clears scene and hands the main receiver back to GlobalProtocol.
 */
using UnityEngine;

/// <summary>
/// Receives the versus mode messages while its scene is loaded, and hands the receiver back to
/// GlobalProtocol when destroyed.
/// </summary>
public class VersusSceneProtocol : IProtocol
{
	/// <summary>
	/// Built on the first Destroy and kept, so every later Destroy registers this same delegate
	/// instance instead of making a new one.
	/// </summary>
	static NetworkCallBack.OnRecvMessage _sOnReadyRecvMessage = null;

	VersusScene scene { get; set; }
	/// <summary>
	/// Reads through scene, so it is only usable while scene is set; OnAServerConnectResult checks
	/// scene before reaching it.
	/// </summary>
	VersusSceneManager sceneMgr { get { return scene.sceneMgr; } }
	VersusManager versusMgr { get { return Singleton<VersusManager>.Inst; } }
	NetworkManager netMgr { get { return NetworkManager.Inst; } }

	/// <summary>
	/// Which history tab the next ranking answer opens: 1 the record tab, otherwise the rank tab.
	/// </summary>
	int rankingOpenTab;

	public bool Initialize(IScene obj)
	{
		scene = obj as VersusScene;
		// A wrong scene type returns false before either receiver is registered.
		if (null == scene) { Debug.LogError("invalid arg[ IScene ]"); return false; }

		netMgr.CallBackRecv(OnRecvMessage);
		netMgr.CallBackRecvAx(OnRecvMessageAx);
		return true;
	}

	public void Destroy()
	{
		scene = null;
		// The main receiver goes back to GlobalProtocol.OnRecvMessage, and null is passed for the
		// match-server receiver.
		netMgr.CallBackRecv((_sOnReadyRecvMessage = _sOnReadyRecvMessage ?? new NetworkCallBack.OnRecvMessage(GlobalProtocol.OnRecvMessage)));
		netMgr.CallBackRecvAx(null);
	}

	public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		switch (pType)
		{
		case PROTOCOL_TYPE.A_VERSUS_INFO:			OnRecv_A_VERSUS_INFO(reader); break;
		case PROTOCOL_TYPE.A_VERSUS_HISTORY:		OnRecv_A_VERSUS_HISTORY(reader); break;
		case PROTOCOL_TYPE.A_VERSUS_TICKET:			OnRecv_A_VERSUS_TICKET(reader); break;
		case PROTOCOL_TYPE.A_VERSUS_RANKING_USER:	OnRecv_A_VERSUS_RANKING_USER(reader); break;
		case PROTOCOL_TYPE.A_VERSUS_PLAYER_RECORD:	OnRecv_A_VERSUS_PLAYER_RECORD(reader); break;
		case PROTOCOL_TYPE.A_VERSUS_JOIN:			OnRecv_A_VERSUS_JOIN(reader); break;
		case PROTOCOL_TYPE.A_VERSUS_AI_JOIN:		OnRecv_A_VERSUS_AI_JOIN(reader); break;
		// The cancel answer is left wholly to Net.GProtocol with no refresh; only the
		// E_VERSUS_CANCEL event below also resets the status.
		case PROTOCOL_TYPE.A_VERSUS_CANCEL:			Net.GProtocol.OnRecv_A_VERSUS_CANCEL(reader); break;
		case PROTOCOL_TYPE.E_VERSUS_CANCEL:			OnRecv_E_VERSUS_CANCEL(reader); break;
		case PROTOCOL_TYPE.E_VERSUS_MATCHING:		OnRecv_E_VERSUS_MATCHING(reader); break;
		case PROTOCOL_TYPE.E_VERSUS_MATCHSTART:		OnRecv_E_VERSUS_MATCHSTART(reader); break;
		case PROTOCOL_TYPE.E_VERSUS_WEEKLY_REWARD:	OnRecv_E_VERSUS_WEEKLY_REWARD(reader); break;
		case PROTOCOL_TYPE.E_VERSUS_REWARD_RESULT:	OnRecv_E_VERSUS_REWARD_RESULT(reader); break;
		case PROTOCOL_TYPE.A_EXERCISE_INVITE_JOIN:	OnRecv_A_EXERCISE_INVITE_JOIN(reader); break;
		case PROTOCOL_TYPE.E_EXERCISE_INFO:			OnRecv_E_EXERCISE_INFO(reader); break;
		case PROTOCOL_TYPE.E_EXERCISE_READY:		OnRecv_E_EXERCISE_READY(reader); break;
		case PROTOCOL_TYPE.E_EXERCISE_START:		OnRecv_E_EXERCISE_START(reader); break;
		// The scene is refreshed after this parse whatever its result, unlike the handlers that
		// check isOK.
		case PROTOCOL_TYPE.E_EXERCISE_MATCHSTART:	Net.GProtocol.OnRecv_E_EXERCISE_MATCHSTART(reader); RefreshScene(); break;

		// Any type not handled here goes to GlobalProtocol, so shared messages still work in this
		// scene.
		default: GlobalProtocol.OnRecvMessage(pType, reader); break;
		}
	}

	/// <summary>
	/// The match server's messages (ASERVER): the join's load and the played match's result.
	/// </summary>
	public void OnRecvMessageAx(PROTOCOL_TYPE_AX pType, PacketRead reader)
	{
		switch (pType)
		{
		case PROTOCOL_TYPE_AX.A_USER_JOIN:			OnRecv_A_USER_JOIN(reader); break;
		case PROTOCOL_TYPE_AX.E_MATCH_GAME_RESULT:	OnRecv_E_MATCH_GAME_RESULT(reader); break;

		// Other match-server types go to the DataGlobalProtocol singleton, not to GlobalProtocol.
		default: Singleton<DataGlobalProtocol>.Inst.OnRecvMessageAx(pType, reader); break;
		}
	}

	void RefreshScene()
	{
		// A call that comes after Destroy has cleared scene changes nothing.
		if (scene != null)
			scene.RefreshUI();
	}

	//
	// Info / Ticket
	//
	public void OnSend_R_VERSUS_INFO(Versus.eModeType modeType)
	{
		Net.GProtocol.OnSend_R_VERSUS_INFO(modeType);
	}

	void OnRecv_A_VERSUS_INFO(PacketRead reader)
	{
		// Only a successful parse refreshes; a failed answer leaves the screen as it was and shows
		// no message.
		if (Net.GProtocol.OnRecv_A_VERSUS_INFO(reader).isOK)
			RefreshScene();
	}

	void OnRecv_A_VERSUS_HISTORY(PacketRead reader)
	{
		Versus.eModeType modeType;
		Net.Result n = Net.GProtocol.OnRecv_A_VERSUS_HISTORY(reader, out modeType);
		if (n.isOK)
			RefreshScene();
	}

	public void OnSene_R_VERSUS_TICKET(int currentTicketCount)
	{
		Net.GProtocol.OnSene_R_VERSUS_TICKET(currentTicketCount);
	}

	void OnRecv_A_VERSUS_TICKET(PacketRead reader)
	{
		Net.Result n = Net.GProtocol.OnRecv_A_VERSUS_TICKET(reader);
		if (n.isOK)
			RefreshScene();
	}

	//
	// Ranking / Record
	//
	public void OnSene_R_VERSUS_RANKING_USER(Match.PlayType playType, Versus.eRankType rankType, int openTab)
	{
		// Stored before the request goes out, because the answer handler reads this field. A
		// second request sent before the first answer arrives changes the tab that both answers
		// open.
		rankingOpenTab = openTab;
		Net.GProtocol.OnSene_R_VERSUS_RANKING_USER(playType, rankType);
	}

	void OnRecv_A_VERSUS_RANKING_USER(PacketRead reader)
	{
		Versus.UserRankList rankInfos;
		Net.Result n = Net.GProtocol.OnRecv_A_VERSUS_RANKING_USER(reader, out rankInfos);
		if (!n.isOK)
			return;

		// Only the value 1 opens the record view, for the answer's mode type; any other value,
		// such as 0 or 2, opens the user rank list.
		if (rankingOpenTab == 1)
			VersusHistoryBoxUI.OpenRecord(rankInfos.modeType);
		else
			VersusHistoryBoxUI.OpenRank(rankInfos, Versus.eRankKind.UserRank);
	}

	public void OnSend_R_VERSUS_PLAYER_RECORD()
	{
		Net.GProtocol.OnSend_R_VERSUS_PLAYER_RECORD();
	}

	void OnRecv_A_VERSUS_PLAYER_RECORD(PacketRead reader)
	{
		// The result is not checked, and nothing on screen changes here.
		Net.GProtocol.OnRecv_A_VERSUS_PLAYER_RECORD(reader);
	}

	//
	// Join / Cancel / Matching
	//
	public void OnSend_R_VERSUS_JOIN(VersusSetInfo setInfo)
	{
		Net.GProtocol.OnSend_R_VERSUS_JOIN(setInfo);
	}

	void OnRecv_A_VERSUS_JOIN(PacketRead reader)
	{
		Net.Result n = Net.GProtocol.OnRecv_A_VERSUS_JOIN(reader);
		// On failure the waiting box is closed and an alert shows string 914046 formatted with
		// n.server; on success nothing happens here and the waiting box stays open.
		if (!n.isOK)
		{
			VersusMatchWaitingBoxUI.Close();
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(912000), Manage.Utility.GetStringFormat(914046, n.server));
		}
	}

	public void OnSend_R_VERSUS_AI_JOIN(VersusSetInfo setInfo)
	{
		Net.GProtocol.OnSend_R_VERSUS_AI_JOIN(setInfo);
	}

	void OnRecv_A_VERSUS_AI_JOIN(PacketRead reader)
	{
		Net.Result n = Net.GProtocol.OnRecv_A_VERSUS_AI_JOIN(reader);
		// Same failure path as OnRecv_A_VERSUS_JOIN.
		if (!n.isOK)
		{
			VersusMatchWaitingBoxUI.Close();
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(912000), Manage.Utility.GetStringFormat(914046, n.server));
		}
	}

	public void OnSend_R_VERSUS_CANCEL()
	{
		Net.GProtocol.OnSend_R_VERSUS_CANCEL();
	}

	void OnRecv_E_VERSUS_CANCEL(PacketRead reader)
	{
		// The result is not checked: any cancel event sets the status back to Main and refreshes
		// the scene.
		Net.GProtocol.OnRecv_E_VERSUS_CANCEL(reader);
		versusMgr.OnStatus(Versus.eStatus.Main);
		RefreshScene();
	}

	/// <summary>
	/// An opponent was found: the match start screen takes over.
	/// </summary>
	void OnRecv_E_VERSUS_MATCHING(PacketRead reader)
	{
		int eventType;
		Net.Result n = Net.GProtocol.OnRecv_E_VERSUS_MATCHING(reader, out eventType);
		if (!n.isOK)
			return;

		// The steps run in this order: the waiting box closes, the status becomes MatchStart and
		// the MatchStart state is entered, and only then does the connect start. Its outcome
		// arrives later in OnAServerConnectResult.
		VersusMatchWaitingBoxUI.Close();
		versusMgr.OnStatus(Versus.eStatus.MatchStart);
		sceneMgr.ChangeState(VersusSubScene.Type.MatchStart, true);

		// The match is played on the match server the answer names.
		netMgr.UpdateServerInfo(SERVER_TYPE.ASERVER, versusMgr.matchNetIP, versusMgr.matchNetPort);
		netMgr.ConnectToServerEx(OnAServerConnectResult, SERVER_TYPE.ASERVER);
	}

	void OnAServerConnectResult(NetworkResult result)
	{
		// The scene may be destroyed while the connect is pending; its result is then dropped.
		if (scene == null)
			return;
		if (result.bResult)
		{
			// 0: a friendly match, 1: a ranked one.
			byte versusMode = (byte)(versusMgr.curModeType == Versus.eModeType.Friendly ? 0 : 1);
			// The join sends GetPID's value, the build's version name, the market as a byte and
			// the mode byte. Its answer comes back through OnRecvMessageAx as A_USER_JOIN.
			Net.GProtocol.OnSend_R_USER_JOIN(Singleton<ServiceModule>.Inst.GetPID(), BuildConfig.VersionName, (byte)BuildConfig.buildMarket, versusMode);
			return;
		}
		// A connect result that is not a success is ignored once the status is MatchResult or
		// FriendlyResult, so a result screen stays shown.
		if (versusMgr.status == Versus.eStatus.MatchResult || versusMgr.status == Versus.eStatus.FriendlyResult)
			return;

		// The match server is gone before the result: back to the versus list.
		MessageUI.Active(912104, -1f, true, false, null, true);
		// The status is reset to Main before the state change to VersusMain.
		versusMgr.OnStatus(Versus.eStatus.Main);
		sceneMgr.ChangeState(VersusSubScene.Type.VersusMain, true);
	}

	void OnRecv_A_USER_JOIN(PacketRead reader)
	{
		Net.Result n = Net.GProtocol.OnRecv_A_USER_JOIN(reader);
		if (!n.isOK)
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(912000), Manage.Utility.GetStringFormat(914046, n.server));
	}

	/// <summary>
	/// The match is over: its result, points and rewards take the screen; a friendly match's on
	/// the friendly result screen.
	/// </summary>
	void OnRecv_E_MATCH_GAME_RESULT(PacketRead reader)
	{
		Net.VersusMatchResult info = new Net.VersusMatchResult();
		// Passed by ref so that Net.GProtocol fills this instance.
		if (!Net.GProtocol.OnRecv_E_MATCH_GAME_RESULT(reader, ref info).isOK)
			return;

		// Only the friendly path sets a status here; for other modes the status is left as it was.
		if (versusMgr.curModeType == Versus.eModeType.Friendly)
		{
			versusMgr.OnStatus(Versus.eStatus.FriendlyResult);
			sceneMgr.ChangeState(VersusSubScene.Type.FriendShipResult, true);
		}
		else
			sceneMgr.ChangeState(VersusSubScene.Type.MatchResult, true);
	}

	void OnRecv_E_VERSUS_MATCHSTART(PacketRead reader)
	{
		Net.GProtocol.OnRecv_E_VERSUS_MATCHSTART(reader);
		// Refreshes whether or not the parse succeeded.
		RefreshScene();
	}

	//
	// Rewards
	//
	void OnRecv_E_VERSUS_WEEKLY_REWARD(PacketRead reader)
	{
		Versus.eModeType modeType;
		Net.Result n = Net.GProtocol.OnRecv_E_VERSUS_WEEKLY_REWARD(reader, out modeType);
		if (!n.isOK)
			return;

		// Only on success, the top bar's money display is refreshed before the scene.
		MainTopUI.RefreshMyMoney();
		RefreshScene();
	}

	void OnRecv_E_VERSUS_REWARD_RESULT(PacketRead reader)
	{
		Net.Result n = Net.GProtocol.OnRecv_E_VERSUS_REWARD_RESULT(reader);
		if (n.isOK)
			RefreshScene();
	}

	//
	// Friendly
	//
	void OnRecv_A_EXERCISE_INVITE_JOIN(PacketRead reader)
	{
		Net.Result n = Net.GProtocol.OnRecv_A_EXERCISE_INVITE_JOIN(reader);
		// The logic is inverted from the other handlers: success returns quietly, and only a
		// failure shows the alert.
		if (n.isOK)
			return;

		MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(912000), Manage.Utility.GetStringFormat(914046, n.server));
	}

	void OnRecv_E_EXERCISE_INFO(PacketRead reader)
	{
		if (Net.GProtocol.OnRecv_E_EXERCISE_INFO(reader).isOK)
			RefreshScene();
	}

	void OnRecv_E_EXERCISE_READY(PacketRead reader)
	{
		byte ready;
		if (Net.GProtocol.OnRecv_E_EXERCISE_READY(reader, out ready).isOK)
			RefreshScene();
	}

	void OnRecv_E_EXERCISE_START(PacketRead reader)
	{
		Net.Result n = Net.GProtocol.OnRecv_E_EXERCISE_START(reader);
		if (!n.isOK)
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(912000), Manage.Utility.GetStringFormat(914046, n.server));
	}

	//
	// Match
	//
	public void OnSend_N_MATCH_BUFFITEM()
	{
		// None of the N_ sends has an answer case in this class's switches.
		Net.GProtocol.OnSend_N_MATCH_BUFFITEM();
	}

	public void OnSend_N_MATCH_STATUS(Match.MatchStatus status)
	{
		Net.GProtocol.OnSend_N_MATCH_STATUS(status);
	}

	//
	// Friend
	//
	public void OnSend_R_FRIEND_REQUEST(string name)
	{
		Net.GProtocol.OnSend_R_FRIEND_REQUEST(name);
	}
}
