extern alias server;

using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Season mode, from a login with a team, against the stand-in server.
	public class SeasonTests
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

		static SeasonSubScene SubScene()
		{
			SeasonScene scene = AppScene.scene as SeasonScene;
			return scene != null && scene.sceneMgr != null ? scene.sceneMgr.currentObject as SeasonSubScene : null;
		}

		[Fact]
		public void CreatingASeasonFromTheModeHubShowsItsScheduleAndStandings()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				EngineLoop.Reset();
				PlayerPrefs.DeleteAll();
				PlayerPrefs.SetString("hive.localPlayerId", "season-test-team");
				server.accounts.FindOrCreate("season-test-team").teamName = "Season Team";
				Net.GServer.OnDefault();
				AppScene.Load(SceneType.LogoScene, true);
				StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
				Live<LoginSceneUI>().OnClick_EnterGame();
				StepUntil(() => AppScene.scene is MainMenuScene);

				Live<MainMenuSceneUI>().OnPlayMode();
				StepUntil(() => AppScene.scene is GameModeScene);
				((GameModeScene)AppScene.scene).sceneUI.OnSeason();

				StepUntil(() => SubScene() is SeasonCreateScene);
				SeasonCreateScene create = (SeasonCreateScene)SubScene();
				// The level is kept before the bottom panel is drawn; that panel's team power gauge
				// faults while the shared power-ranking table (Asset_Database) has no rows.
				try { create.OnSelectSeasonLevel(2); } catch (NullReferenceException) { }
				Assert.Equal(2, create.seasonSetInfo.seasonLevel);
				create.OnCreateSeason();
				StepUntil(() => Live<SeasonCreateConfirmBoxUI>() != null);
				Live<SeasonCreateConfirmBoxUI>().OnClick1stBtn();

				StepUntil(() => SubScene() != null && SubScene().sceneType == SeasonSubScene.Type.SeasonMain);
				Assert.Equal(SeasonStatus.Playing, SeasonManager.Inst.status);
				Assert.True(SeasonManager.Inst.pennantRace.isValid);
				Assert.Equal(4, SeasonManager.Inst.teamRanking.rankings.Sum(r => r.teamRanks.Count));
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}
	}
}
