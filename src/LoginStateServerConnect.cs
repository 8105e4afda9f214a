/*
 * Shows a status message, then starts the game-server connection and registers the protocol
 * receive handler. The connect callback moves to HiveLogin on success or forces Error on failure.
 */
using Net;
using Manage;
using UnityEngine;

public class LoginStateServerConnect : LoginState
{
	public LoginStateServerConnect(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager) : base(stateManager, sceneManager)
	{
	}

	public override void Enter()
	{
		base.Enter();
		sceneUI.UpdateStateMsg(Manage.Utility.GetString(999030));

		ConnectServer();
	}

	// server connect
	public void ConnectServer()
	{
		Singleton<NetworkManager>.Inst.ConnectToServerEx(OnConnectResult, SERVER_TYPE.GSERVER);

		// The receive handler is registered right after the connect request, before its result is
		// known.
		Singleton<NetworkManager>.Inst.CallBackRecv(protocol.OnRecvMessage);
	}

	public void OnConnectResult(NetworkResult result)
	{
		if (result.bResult)
		{
			Debug.LogWarning(Module1.kh<string>(2266624995u));
			sceneUI.UpdateStateMsg(Manage.Utility.GetString(999031));
            // This transition is not forced, unlike the failure path below.
            ChangeState(LoginSceneSeq.HiveLogin, false);
		}
		else
		{
			Debug.LogError(Module1.ki<string>(2958489260u));
			ChangeState(LoginSceneSeq.Error, true);
		}
	}
}
