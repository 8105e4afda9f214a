extern alias server;

using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Versus mode, from a login with a team, against the stand-in server.
	public class VersusTests
	{
		static T Live<T>() where T : Component
		{
			return EngineLoop.AllObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).FirstOrDefault();
		}

		static void StepUntil(Func<bool> done)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (done() == false && watch.Elapsed.TotalSeconds < 10)
			{
				EngineLoop.Step();
				Thread.Sleep(5);
			}
			Assert.True(done());
		}

		static VersusSubScene SubScene()
		{
			VersusScene scene = AppScene.scene as VersusScene;
			return scene != null && scene.sceneMgr != null ? scene.sceneMgr.currentScene : null;
		}

		[Fact]
		public void VersusFromTheModeHubOpensTheSimulationScreen()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				EngineLoop.Reset();
				PlayerPrefs.DeleteAll();
				PlayerPrefs.SetString("hive.localPlayerId", "versus-test-team");
				server.accounts.FindOrCreate("versus-test-team").teamName = "Versus Team";
				Net.GServer.OnDefault();
				AppScene.Load(SceneType.LogoScene, true);
				StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
				Live<LoginSceneUI>().OnClick_EnterGame();
				StepUntil(() => AppScene.scene is MainMenuScene);

				Live<MainMenuSceneUI>().OnPlayMode();
				StepUntil(() => AppScene.scene is GameModeScene);
				((GameModeScene)AppScene.scene).sceneUI.OnVersus();

				StepUntil(() => SubScene() is VersusMainScene);

				// The simulation mode's screen opens over the main screen's slot.
				VersusScene scene = (VersusScene)AppScene.scene;
				scene.sceneMgr.ChangeState(VersusSubScene.Type.VersusSimul);
				StepUntil(() => SubScene() is VersusModeScene);
				Assert.NotNull(((VersusModeScene)SubScene()).versusModeUI);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}
	}
}
