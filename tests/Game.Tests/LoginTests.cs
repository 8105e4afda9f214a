extern alias server;

using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The login, the team creation and the lobby, from the login scene on, against the stand-in server.
	public class LoginTests
	{
		static T Live<T>() where T : Component
		{
			// GetComponents: a placeholder's GetComponent would add the component it is asked for.
			return EngineLoop.AllObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).FirstOrDefault();
		}

		// Runs frames, with short sleeps for the socket threads, until done or 10 s have passed.
		static void StepUntil(Func<bool> done)
		{
			Stopwatch watch = Stopwatch.StartNew();
			for (int frame = 0; done() == false && (frame < 10 * EngineLoop.FramesPerSecond || watch.Elapsed.TotalSeconds < 10); ++frame)
			{
				EngineLoop.Step();
				Thread.Sleep(5);
			}
			Assert.True(done());
		}

		// Starts from the logos as the player does; the login connects to the server of the settings.
		static LoginScene StartLogin(bool newPlayer = true)
		{
			EngineLoop.Reset();
			if (newPlayer)
				PlayerPrefs.DeleteAll();
			Net.GServer.OnDefault();
			Singleton<UserBase>.Inst.TeamName = string.Empty;
			AppScene.Load(SceneType.LogoScene, true);
			LoginScene login = null;
			StepUntil(() => (login = Live<LoginScene>()) != null && login.stateMgr != null);
			return login;
		}

		// The stand-in server on the port of the settings (src/Resources/LocalData/serverConfig.json).
		static server::GameServer.Server StartServer()
		{
			return server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
		}

		static void Stop(server::GameServer.Server server)
		{
			Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
			server.Stop();
		}

		[Fact]
		public void NewUserCreatesATeamAndReachesTheLobby()
		{
			server::GameServer.Server server = StartServer();
			try
			{
				StartLogin();
				StepUntil(() => Net.GServer.isLogin);
				Live<LoginSceneUI>().OnClick_EnterGame();
				StepUntil(() => Live<TeamCreateScene>() != null && Live<TeamCreateScene>().sceneMgr != null);

				// What the team, name and nation steps leave in TeamCreateManager, then the final step's create.
				TeamCreateScene scene = Live<TeamCreateScene>();
				Singleton<TeamCreateManager>.Inst.teamNo = 2;
				Singleton<TeamCreateManager>.Inst.nation = 3;
				Singleton<TeamCreateManager>.Inst.teamName = "Login Test";
				((TeamCreateFinalScene)scene.sceneMgr.Find(TeamCreateSubScene.Type.Final)).OnCreate();

				StepUntil(() => Live<MainMenuScene>() != null);
				Assert.Equal(SceneType.MainMenuScene, AppScene.sceneType);
				Assert.Equal("Login Test", Singleton<UserBase>.Inst.TeamName);
				Assert.Equal(2, Singleton<UserBase>.Inst.TeamNo);
				// The chosen team's players (Player.txt's team 2).
				Assert.Equal(100101, Singleton<CardManager>.Inst.FindCard(1).playerID);
				Assert.Equal(100113, Singleton<CardManager>.Inst.FindCard(13).playerID);
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void UserWithATeamGoesToTheLobby()
		{
			server::GameServer.Server server = StartServer();
			try
			{
				PlayerPrefs.DeleteAll();
				PlayerPrefs.SetString("hive.localPlayerId", "login-test-team");
				server.accounts.FindOrCreate("login-test-team").teamName = "Old Team";
				StartLogin(false);

				StepUntil(() => Net.GServer.isLogin);
				Assert.Equal("Old Team", Singleton<UserBase>.Inst.TeamName);
				Live<LoginSceneUI>().OnClick_EnterGame();
				StepUntil(() => Live<MainMenuScene>() != null);
				Assert.Equal(SceneType.MainMenuScene, AppScene.sceneType);
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void NoServerEndsInErrorWithARetryBox()
		{
			// Nothing listens on the port of the settings.
			LoginScene login = StartLogin();
			StepUntil(() => login.stateMgr.currentState == LoginSceneSeq.Error);
			Assert.Equal(LoginSceneSeq.ServerConnect, login.stateMgr.previousState);
			Assert.NotNull(Live<MessageBoxUI>());
			Assert.False(Net.GServer.isLogin);
		}
	}
}
