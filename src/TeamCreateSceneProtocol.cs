/*
 * Drives the network side of team creation. Initialize takes over the network receive callback for
 * the team-create scene, and Destroy hands it back to the global handler. OnRecvMessage sends
 * name-check and team-create replies to the local handlers and passes the other packets it routes
 * to GlobalProtocol. A successful name check moves the flow to the nation step. After creation,
 * the load-info replies go to the main menu once the login flag is set.
 */
using Manage;
using Log;
using Net;
public class TeamCreateSceneProtocol : IProtocol
{
	/// <summary>
	/// Built once, on the first Destroy, then reused for every later instance.
	/// </summary>
	private static NetworkCallBack.OnRecvMessage globalRecvCallback;
	private TeamCreateSceneUI sceneUI => scene.sceneUI;
	private TeamCreateSceneManager sceneMgr => scene.sceneMgr;
	private TeamCreateScene scene { get; set; }
	private DataGlobalProtocol globalProtocol => Singleton<DataGlobalProtocol>.Inst;
	private NetworkManager netMgr => Singleton<NetworkManager>.Inst;
	public bool Initialize(IScene obj)
	{
		scene = obj as TeamCreateScene;
		if (scene == null)
		{
			UnityEngine.Debug.LogError("TeamCreateSceneProtocol: scene is not a TeamCreateScene");
			return false;
		}
		// Resets the login flag and load count, so the load-info handling below waits for this
		// session's data.
		Net.GServer.OnLogin(false);
		Net.GServer.OnLoadDataCount(0);
		// Replaces whatever receive callback was active, so all packets reach this scene until
		// Destroy runs.
		netMgr.CallBackRecv(new NetworkCallBack.OnRecvMessage(OnRecvMessage));
		return true;
	}
	public void Destroy()
	{
		scene = null;
		NetworkManager networkManager = netMgr;
		if (globalRecvCallback == null)
		{
			globalRecvCallback = new NetworkCallBack.OnRecvMessage(GlobalProtocol.OnRecvMessage);
		}
		networkManager.CallBackRecv(globalRecvCallback);
	}
	public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		switch (pType)
		{
		case PROTOCOL_TYPE.E_LOAD_GAMEINFO:
		case PROTOCOL_TYPE.E_LOAD_CARDINFO:
		case PROTOCOL_TYPE.E_LOAD_CARDINFO_EX:
		case PROTOCOL_TYPE.E_LOAD_ITEMINFO:
			GlobalProtocol.OnRecvMessage(pType, reader);
			// Each load-info packet is processed, but the scene only switches once the global
			// handler reports login complete.
			if (Net.GServer.isLogin)
			{
				Singleton<UserBase>.Inst.InitPrevExchange();
				Log.LogSystem.OnSend_CreateTeam_Log();
				AppScene.Load(SceneType.MainMenuScene, false);
			}
			break;
		// The send-side request types are passed straight through to the global handler.
		case PROTOCOL_TYPE.R_TEAMNAME_CHECK:
		case PROTOCOL_TYPE.R_TEAM_CREATE:
			GlobalProtocol.OnRecvMessage(pType, reader);
			break;
		case PROTOCOL_TYPE.A_TEAMNAME_CHECK:
			OnRecv_A_TEAMNAME_CHECK(reader);
			break;
		case PROTOCOL_TYPE.A_TEAM_CREATE:
			OnRecv_A_TEAM_CREATE(reader);
			break;
		}
	}
	/// <summary>
	/// Returns 1 if a create request is already locked, -1 if the send fails and 0 on success. The
	/// waiting overlay stays up in the failure cases.
	/// </summary>
	public int OnSend_R_TEAM_CREATE(string teamName, int teamNo, int nationNo)
	{
		if (!Packet.Lock(PROTOCOL_TYPE.R_TEAM_CREATE))
		{
			return 1;
		}
		WaitingUI.Active(true, null);
		PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAM_CREATE, PACKET_ENCRYPT_TYPE.pET_AES);
		writer.Serialize(teamName);
		// Team and nation numbers travel as single bytes, so values outside 0–255 wrap.
		writer.Serialize((byte)teamNo);
		writer.Serialize((byte)nationNo);
		if (!writer.SendPacketEx(false))
		{
			return -1;
		}
		return 0;
	}
	private void OnRecv_A_TEAM_CREATE(PacketRead reader)
	{
		Net.Result result = Net.GProtocol.OnRecv_A_TEAM_CREATE(reader);
		// Only server codes 1 and 2 show an alert; any other code shows nothing here.
		switch (result.server)
		{
		case 1:
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 900088, 920005, 0, 0);
			break;
		case 2:
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 900088, 920006, 0, 0);
			break;
		}
	}
	public void OnSend_R_TEAMNAME_CHECK(string teamName)
	{
		Net.GProtocol.OnSend_R_TEAMNAME_CHECK(teamName);
	}
	private void OnRecv_A_TEAMNAME_CHECK(PacketRead reader)
	{
		Net.Result result = Net.GProtocol.OnRecv_A_TEAMNAME_CHECK(reader);
		// On success, the scene advances only if the current sub-scene is the name-select one.
		if (result.isOK)
		{
			TeamNameSelectScene currentScene = sceneMgr.currentObject as TeamNameSelectScene;
			if (currentScene != null)
			{
				currentScene.OnNext();
			}
		}
		int szResult = 0;
		// Maps server codes 0–3 to message ids 920015–920018, for example code 2 gives 920017. Any
		// other code gives 920019. The UI is told success only when the code is 0.
		switch (result.server)
		{
		case 0:
		case 1:
		case 2:
		case 3:
			szResult = 920015 + (int)result.server;
			break;
		default:
			szResult = 920019;
			break;
		}
		((TeamNameSelectScene)scene.sceneMgr.Find(TeamCreateSubScene.Type.TeamName)).ReciveNameCheck(szResult, result.server == 0);
	}
}
