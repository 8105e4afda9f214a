extern alias server;

using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Net;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	public class NetTests
	{
		// Runs frames, with short sleeps for the socket threads, until done or 10 s have passed.
		static void StepUntil(Func<bool> done)
		{
			Stopwatch watch = Stopwatch.StartNew();
			// The loop continues while either the frame budget or the ten-second clock remains, so
			// a wait that never succeeds runs until both are used up.
			for (int frame = 0; done() == false && (frame < 10 * EngineLoop.FramesPerSecond || watch.Elapsed.TotalSeconds < 10); ++frame)
			{
				EngineLoop.Step();
				Thread.Sleep(5);
			}
			Assert.True(done());
		}

		// Points the game server at the stand-in and connects the way LoginStateServerConnect does.
		static void Connect(int port, NetworkCallBack.OnRecvMessage onRecv)
		{
			NetworkResult? connected = null;
			NetworkManager netMgr = Singleton<NetworkManager>.Inst;
			// The port is cast to ushort, the type UpdateAddress takes.
			netMgr.UpdateAddress(SERVER_TYPE.GSERVER, "127.0.0.1", (ushort)port);
			netMgr.ConnectToServerEx(result => connected = result, SERVER_TYPE.GSERVER);
			// The handler is set before any frame runs, so the answers handled during the wait
			// below reach it.
			netMgr.CallBackRecv(onRecv);
			StepUntil(() => connected != null);
			// A failed connection fails the test with the client's own error message.
			Assert.True(connected.Value.bResult, connected.Value.strErrorMessage);
		}

		static Result SendLogin(string userID)
		{
			// Only the user ID varies; the return value reports the send, not the server's answer.
			return GProtocol.OnSend_R_GAMEACCOUNT_LOGIN(userID, "token", "uid", "1.0.0", 0, "did", "device", 0, 1, false, 9.0);
		}

		[Fact]
		public void LoginOfNewAccountHandsOverWithNoTeam()
		{
			EngineLoop.Reset();
			AppConfig.Setting();
			// With port 0 the system picks a free port; server.Port gives the one in use.
			server::GameServer.Server server = server::GameServer.Server.Start(0);
			try
			{
				Result? answer = null;
				string securityToken = null;
				Connect(server.Port, (type, reader) =>
				{
					if (type == PROTOCOL_TYPE.A_GAMEACCOUNT_LOGIN)
						answer = GProtocol.OnRecv_A_GAMEACCOUNT_LOGIN(reader, ref securityToken);
				});

				Assert.True(SendLogin("net-test-new").isOK);
				StepUntil(() => answer != null);

				// A login that creates the account answers with NO_TEAM, yet it still hands over a
				// token and marks the client as logged in.
				Assert.Equal(server::GameServer.Login.NO_TEAM, answer.Value.server);
				Assert.False(string.IsNullOrEmpty(securityToken));
				Assert.True(GServer.isLogin);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void RefusedLoginEndsLoginSceneInErrorAndDisconnects()
		{
			EngineLoop.Reset();
			AppConfig.Setting();
			server::GameServer.Server server = server::GameServer.Server.Start(0);
			try
			{
				SceneManager.LoadScene("LoginScene");
				LoginScene login = null;
				// The LoginScene component is captured inside the condition; the wait also needs
				// its state machine in ServerConnect before the connection is replaced.
				StepUntil(() => (login = EngineLoop.AllObjects.Select(go => go.GetComponent<LoginScene>()).FirstOrDefault(c => c != null)) != null
					&& login.stateMgr != null && login.stateMgr.currentState == LoginSceneSeq.ServerConnect);

				// The scene's connection is taken over by one to the stand-in, answering to the scene's protocol.
				Connect(server.Port, login.sceneProtocol.OnRecvMessage);
				// The server refuses an empty user ID.
				Assert.True(SendLogin(string.Empty).isOK);
				StepUntil(() => login.stateMgr.currentState == LoginSceneSeq.Error);

				// The reload dialog is up and GProtocol dropped the game server: nothing more is sent.
				Assert.Contains(EngineLoop.AllObjects, go => go.GetComponent<MessageBoxUI>() != null);
				// Any send after the refusal returns Result.Failed's code.
				Assert.Equal(Result.Failed.code, GProtocol.OnSend_N_GAMEACCOUNT_VERIFY("cert").code);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}
	}
}
