using UnityEngine;

/// <summary>
/// The turn-versus scene: the user's running turn matches and the finished ones, the week's
/// active point, a match's situation, and the start of the user's next turn.
/// </summary>
public class TurnVersusScene : MonoBehaviour, IScene
{
	static NetworkCallBack.OnRecvMessage _sOnReadyRecvMessage = null;

	public TurnVersusManager turnVsMgr { get { return Singleton<TurnVersusManager>.Inst; } }
	public TurnVersusSceneUI sceneUI { get; private set; }
	NetworkManager netMgr { get { return NetworkManager.Inst; } }

	private void Start()
	{
		AppScene.Push(this);

		netMgr.CallBackRecv(OnRecvMessage);
		sceneUI = MainUI.ActiveUI<TurnVersusSceneUI>(UI.TurnVersusScene, new UIResc("UI/TurnVersus/Prefab/TurnVersusScene"), true);
		if (sceneUI != null)
		{
			sceneUI.onClickMatch = OnClickMatch;
			sceneUI.onClickPlay = OnClickPlay;
		}

		MainTopUI.Active(true, string.Empty, Manage.Utility.GetString(915065));
		MainBottomUI.Active(MainBottomUI.Type.Default);

		Net.GProtocol.OnSend_R_TURNVERSUS_USER_INFO();
	}

	private void OnDestroy()
	{
		netMgr.CallBackRecv((_sOnReadyRecvMessage = _sOnReadyRecvMessage ?? new NetworkCallBack.OnRecvMessage(GlobalProtocol.OnRecvMessage)));
		if (sceneUI != null)
		{
			sceneUI = null;
			MainUI.CleanUIs();
		}
	}

	/// <summary>
	/// False: the back press is left to AppScene.
	/// </summary>
	public bool OnBack()
	{
		return false;
	}

	public bool OnMove(int subScene)
	{
		return true;
	}

	public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		switch (pType)
		{
		case PROTOCOL_TYPE.A_TURNVERSUS_USER_INFO:	OnRecv_A_TURNVERSUS_USER_INFO(reader); break;
		case PROTOCOL_TYPE.A_TURNVERSUS_MATCH_INFO:	OnRecv_A_TURNVERSUS_MATCH_INFO(reader); break;
		case PROTOCOL_TYPE.A_TURNVERSUS_MATCH_PLAY:	OnRecv_A_TURNVERSUS_MATCH_PLAY(reader); break;
		case PROTOCOL_TYPE.E_TURNVERSUS_REWARD:		OnRecv_E_TURNVERSUS_REWARD(reader); break;
		default:									GlobalProtocol.OnRecvMessage(pType, reader); break;
		}
	}

	void OnRecv_A_TURNVERSUS_USER_INFO(PacketRead reader)
	{
		Net.Result n = Net.GProtocol.OnRecv_A_TURNVERSUS_USER_INFO(reader);
		if (n.isOK && sceneUI != null)
			sceneUI.Apply(turnVsMgr);
	}

	/// <summary>
	/// Shows the rebuilt match's situation and records.
	/// </summary>
	void OnRecv_A_TURNVERSUS_MATCH_INFO(PacketRead reader)
	{
		uint matchIDx = 0;
		Net.Result n = Net.GProtocol.OnRecv_A_TURNVERSUS_MATCH_INFO(reader, ref matchIDx);
		if (n.isOK == false)
		{
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(914000), n.ToString());
			return;
		}

		TurnVersus.MatchInfoEx info = turnVsMgr.GetMatchInfoEx(matchIDx);
		if (info == null || info.matchResult == null)
			return;

		bool isUserHome = info.homeTeamInfo != null && info.homeTeamInfo.isUserTeam;
		TeamRecord userRec = isUserHome ? info.matchResult.homeTeamRecord : info.matchResult.awayTeamRecord;
		TeamRecord otherRec = isUserHome ? info.matchResult.awayTeamRecord : info.matchResult.homeTeamRecord;
		TurnVersusHistoryBoxUI.Open(userRec, otherRec, info.matchResult, info.awayTeamInfo, info.homeTeamInfo, info.isMatchEnd);
	}

	/// <summary>
	/// The turn's match is loaded: it is played in the game scene.
	/// </summary>
	void OnRecv_A_TURNVERSUS_MATCH_PLAY(PacketRead reader)
	{
		uint matchIDx = 0;
		Net.Result n = Net.GProtocol.OnRecv_A_TURNVERSUS_MATCH_PLAY(reader, ref matchIDx);
		if (n.isOK == false)
		{
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(914000), n.ToString());
			return;
		}

		// The user's turn is played by the turn-versus module, which ends it at the half's third out.
		turnVsMgr.matchDataMgr.SetModuleType(Match.PlayModuleType.TurnVersus);
		GameData.OnMatchMode(Match.GameMode.TurnVersus);
		AppSound.StopBGMSound();
		MainTopUI.Active(false);
		AppScene.Load(SceneType.GamePlayScene);
	}

	/// <summary>
	/// A week ended: its settlement is shown once, then the week's info is asked again.
	/// </summary>
	void OnRecv_E_TURNVERSUS_REWARD(PacketRead reader)
	{
		Net.Result n = Net.GProtocol.OnRecv_E_TURNVERSUS_REWARD(reader);
		if (n.isOK == false)
			return;

		if (sceneUI != null)
			sceneUI.ApplyWeeklyResult(turnVsMgr.weeklyResult);
		turnVsMgr.ClearWeeklyResult();
		MainTopUI.RefreshMyMoney();
		Net.GProtocol.OnSend_R_TURNVERSUS_USER_INFO();
	}

	void OnClickMatch(uint matchIDx)
	{
		Net.GProtocol.OnSend_R_TURNVERSUS_MATCH_INFO(matchIDx);
	}

	/// <summary>
	/// matchIDx 0 asks for a new opponent; any other plays the user's turn of that match. The
	/// match is played with the first roster.
	/// </summary>
	void OnClickPlay(uint matchIDx)
	{
		Net.GProtocol.OnSend_R_TURNVERSUS_MATCH_PLAY((byte)(matchIDx == 0 ? 1 : 0), 0, matchIDx);
	}
}
