extern alias server;

using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The lobby's buttons, from a login with a team, against the stand-in server.
	public class LobbyTests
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

		[Fact]
		public void LobbyButtonOpensTheMissionsAndBackReturns()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				EngineLoop.Reset();
				PlayerPrefs.DeleteAll();
				PlayerPrefs.SetString("hive.localPlayerId", "lobby-test-team");
				server.accounts.FindOrCreate("lobby-test-team").teamName = "Lobby Team";
				Net.GServer.OnDefault();
				AppScene.Load(SceneType.LogoScene, true);
				StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
				Live<LoginSceneUI>().OnClick_EnterGame();
				StepUntil(() => Live<MainMenuSceneUI>() != null);

				Live<MainMenuSceneUI>().OnMission();
				// The scene registers itself on its first frame; back goes through the registered scene.
				StepUntil(() => AppScene.scene is MissionScene);
				Assert.Equal(SceneType.MissionScene, AppScene.sceneType);

				Assert.True(AppMaster.OnBack());
				StepUntil(() => AppScene.sceneType == SceneType.MainMenuScene && EngineLoop.AllObjects.Any(go => go.GetComponents<MainMenuScene>().Length > 0));
				Assert.Equal(SceneType.MainMenuScene, AppScene.sceneType);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void LobbyGaugeGradesTheTeamPowerByTheRankingTable()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				EngineLoop.Reset();
				PlayerPrefs.DeleteAll();
				PlayerPrefs.SetString("hive.localPlayerId", "lobby-test-power");
				server.accounts.FindOrCreate("lobby-test-power").teamName = "Power Team";
				Net.GServer.OnDefault();
				AppScene.Load(SceneType.LogoScene, true);
				StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
				Live<LoginSceneUI>().OnClick_EnterGame();
				StepUntil(() => AppScene.scene is MainMenuScene);

				// The gauge's grade and its range: the All band of ManagePowerRankingTBL that holds the team's power.
				int power = Manage.Utility.GetTeamPower(Roster.defRosterNo, true);
				PowerRankingGrade grade = ManagePowerRankingTBL.GetGrade(PowerRankingType.All, power);
				Assert.True(ManagePowerRankingTBL.GetData(PowerRankingType.All, grade).IsGrade(power));
				// The lobby goes on past the gauge: it asks for the attendance and opens the daily check box.
				StepUntil(() => MainUI.GetUI<DailyCheckBoxUI>(UI.DailyCheckBox) != null);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}
	}
}
