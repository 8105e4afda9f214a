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

		static void StepUntil(Func<bool> done, int seconds = 10)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (done() == false && watch.Elapsed.TotalSeconds < seconds)
			{
				EngineLoop.Step();
				Thread.Sleep(5);
			}
			Assert.True(done());
		}

		/// <summary>The request's answer has come back (its lock is free).</summary>
		static bool Answered(PROTOCOL_TYPE request)
		{
			if (Packet.Lock(request) == false)
				return false;
			Packet.Unlock(request);
			return true;
		}

		static SeasonSubScene SubScene()
		{
			SeasonScene scene = AppScene.scene as SeasonScene;
			return scene != null && scene.sceneMgr != null ? scene.sceneMgr.currentObject as SeasonSubScene : null;
		}

		/// <summary>Logs in with a team and enters the season from the mode hub.</summary>
		static void EnterSeason(server::GameServer.Server server, string player)
		{
			EngineLoop.Reset();
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetString("hive.localPlayerId", player);
			server.accounts.FindOrCreate(player).teamName = "Season Team";
			server.accounts.FindOrCreate(player).teamNo = 1;
			Net.GServer.OnDefault();
			AppScene.Load(SceneType.LogoScene, true);
			StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
			Live<LoginSceneUI>().OnClick_EnterGame();
			StepUntil(() => AppScene.scene is MainMenuScene);

			Live<MainMenuSceneUI>().OnPlayMode();
			StepUntil(() => AppScene.scene is GameModeScene);
			((GameModeScene)AppScene.scene).sceneUI.OnSeason();
		}

		/// <summary>Logs in with a team, enters the season from the mode hub and creates one of the level.</summary>
		static void CreateSeason(server::GameServer.Server server, string player, int level = 2)
		{
			EnterSeason(server, player);
			StepUntil(() => SubScene() is SeasonCreateScene);
			SeasonCreateScene create = (SeasonCreateScene)SubScene();
			create.OnSelectSeasonLevel(level);
			Assert.Equal(level, create.seasonSetInfo.seasonLevel);
			create.OnCreateSeason();
			StepUntil(() => Live<SeasonCreateConfirmBoxUI>() != null);
			Live<SeasonCreateConfirmBoxUI>().OnClick1stBtn();
			StepUntil(() => SubScene() != null && SubScene().sceneType == SeasonSubScene.Type.SeasonMain);
		}

		[Fact]
		public void CreatingASeasonFromTheModeHubShowsItsScheduleAndStandings()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				CreateSeason(server, "season-test-team");
				Assert.Equal(SeasonStatus.Playing, SeasonManager.Inst.status);
				Assert.True(SeasonManager.Inst.isValid);
				Assert.True(SeasonManager.Inst.pennantRace.isValid);
				Assert.Equal(4, SeasonManager.Inst.teamRanking.rankings.Sum(r => r.teamRanks.Count));
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void ASimulatedSeasonGameUpdatesTheStandings()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				CreateSeason(server, "season-simul-team");
				SeasonManager seasonMgr = SeasonManager.Inst;
				Assert.Equal(1, seasonMgr.roundNumber);
				seasonMgr.ApplyPlayType(Match.PlayType.View, Match.PlayPart.All, true);

				// A quick game needs a quick ticket: without one a box says so and nothing is sent.
				((SeasonMainScene)SubScene()).OnMatchStart();
				StepUntil(() => Live<MessageBoxUI>() != null);
				Assert.True(seasonMgr.seasonInfo.isMatchWaiting);
				Live<MessageBoxUI>().OnClickOk();

				// The season's test mode plays it without the ticket.
				SeasonAutoTool.isTest = true;
				((SeasonMainScene)SubScene()).OnMatchStart();
				StepUntil(() => SubScene() != null && SubScene().sceneType == SeasonSubScene.Type.MatchResult);
				Assert.Equal(SeasonStatus.MatchResult, seasonMgr.status);
				Assert.Equal(4, seasonMgr.teamMgr.teams.Sum(t => t.rankInfo.winCount + t.rankInfo.loseCount + t.rankInfo.drawCount));

				// The result's pages lead back to the season's main screen at the next round.
				// The reward page's club-war tooltip faults: its Unit.StringUIs field is not made by the engine
				// (no parameterless constructor); the page is still the current one.
				for (int page = 0; page < 3 && SubScene() is SeasonMatchResultScene; page++)
				{
					try { ((SeasonMatchResultScene)SubScene()).OnNextPage(); } catch (NullReferenceException) { }
				}
				StepUntil(() => SubScene() is SeasonMainScene);
				Assert.Equal(2, seasonMgr.roundNumber);
				Assert.True(seasonMgr.seasonInfo.isMatchWaiting);
			}
			finally
			{
				SeasonAutoTool.isTest = false;
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void LoggingInAgainBringsTheRunningSeasonBack()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			float delay = SystemDefine.SeasonAutoStartDelay;
			try
			{
				CreateSeason(server, "season-resume-team");
				SeasonManager.Inst.ApplyPlayType(Match.PlayType.View, Match.PlayPart.All, true);
				SeasonAutoTool.isTest = true;
				SystemDefine.SeasonAutoStartDelay = 0.1f;
				PlayUntil(SeasonManager.Inst, () => SeasonManager.Inst.roundNumber == 2 && SubScene() is SeasonMainScene);
				int[] wins = SeasonManager.Inst.teamMgr.teams.OrderBy(t => t.teamID).Select(t => t.rankInfo.winCount).ToArray();
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);

				// A new login starts the season's data afresh: the season comes back from the server at its next round.
				EnterSeason(server, "season-resume-team");
				StepUntil(() => SubScene() is SeasonMainScene);
				SeasonManager seasonMgr = SeasonManager.Inst;
				Assert.Equal(SeasonStatus.Playing, seasonMgr.status);
				Assert.Equal(SeasonSeries.PennantRace, seasonMgr.seriesType);
				Assert.Equal(2, seasonMgr.roundNumber);
				Assert.Equal(wins, seasonMgr.teamMgr.teams.OrderBy(t => t.teamID).Select(t => t.rankInfo.winCount).ToArray());
				Assert.Equal(4, seasonMgr.teamMgr.teams.Sum(t => t.rankInfo.winCount + t.rankInfo.loseCount + t.rankInfo.drawCount));
				Assert.NotNull(seasonMgr.GetUserMatchPlay());
			}
			finally
			{
				SystemDefine.SeasonAutoStartDelay = delay;
				SeasonAutoTool.isTest = false;
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void TheRecordTabOpensOnThePlayersRecordsAndItsTabsSwitchThem()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				CreateSeason(server, "season-record-team", 1);
				Live<SeasonMainTabUI>().OnClickSeasonRecordTab();
				Assert.NotNull(Live<SeasonMainPitcherRecordUI>());
				Live<SeasonMainRecordTabUI>().OnClickBatterRecordTab();
				Assert.NotNull(Live<SeasonMainBatterRecordUI>());
				Assert.Null(Live<SeasonMainPitcherRecordUI>());
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void AutoPlayPlaysSeveralSeasonGames()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				CreateSeason(server, "season-auto-team");
				SeasonManager seasonMgr = SeasonManager.Inst;
				seasonMgr.ApplyPlayType(Match.PlayType.View, Match.PlayPart.All, true);
				SeasonAutoTool.isTest = true;

				Assert.True(SeasonAutoTool.AutoPlaying(2));
				StepUntil(() => Singleton<Season.AutoPlayer>.Inst.isPlaying == false, 30);
				Assert.Equal(2, Singleton<Season.AutoPlayer>.Inst.curPlayCount);
				Assert.Equal(3, seasonMgr.roundNumber);
				Assert.Equal(8, seasonMgr.teamMgr.teams.Sum(t => t.rankInfo.winCount + t.rankInfo.loseCount + t.rankInfo.drawCount));
			}
			finally
			{
				SeasonAutoTool.isTest = false;
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void ThePennantsEndGivesItsAwardsAndEndsTheSeason()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				// The first level has no post-season: after the pennant the season's result follows.
				CreateSeason(server, "season-finish-team", 1);
				SeasonManager seasonMgr = SeasonManager.Inst;
				seasonMgr.ApplyPlayType(Match.PlayType.View, Match.PlayPart.All, true);
				SeasonAutoTool.isTest = true;
				Assert.True(SeasonAutoTool.AutoPlaying(3));
				StepUntil(() => Singleton<Season.AutoPlayer>.Inst.isPlaying == false && SubScene() is SeasonMainScene, 30);
				Assert.Equal(SeasonSeries.PennantResult, seasonMgr.seriesType);
				Assert.False(seasonMgr.seasonInfo.isHasPostSeason);

				// A second tap while the awards are asked for is held back by the request's lock.
				((SeasonMainScene)SubScene()).OnMatchStart();
				((SeasonMainScene)SubScene()).OnMatchStart();
				StepUntil(() => SubScene() is SeasonResultScene);
				Assert.Equal(SeasonSeries.SeasonResult, seasonMgr.seriesType);
				Assert.Equal(SeasonStatus.Result, seasonMgr.status);

				// The award pages lead to the season's end and the main menu; the next visit offers a new season.
				for (int page = 0; page < 8 && SubScene() is SeasonResultScene; page++)
					((SeasonResultScene)SubScene()).OnNextPage();
				StepUntil(() => AppScene.scene is MainMenuScene);
				Assert.False(seasonMgr.isValid);
				Live<MainMenuSceneUI>().OnPlayMode();
				StepUntil(() => AppScene.scene is GameModeScene);
				((GameModeScene)AppScene.scene).sceneUI.OnSeason();
				StepUntil(() => SubScene() is SeasonCreateScene);
			}
			finally
			{
				SeasonAutoTool.isTest = false;
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		/// <summary>Plays the season from its main screen on until done: the user's games (quick, in the
		/// season's test mode) and the result pages.</summary>
		static void PlayUntil(SeasonManager seasonMgr, Func<bool> done)
		{
			for (int step = 0; step < 20 && done() == false; step++)
			{
				StepUntil(() => done() || SubScene() is SeasonMatchResultScene
					|| (SubScene() is SeasonMainScene && seasonMgr.status == SeasonStatus.Playing && seasonMgr.seasonInfo.isMatchWaiting), 20);
				if (done())
					break;
				if (SubScene() is SeasonMatchResultScene)
				{
					// The reward page's club-war tooltip faults (see above); the page is still the current one.
					for (int page = 0; page < 3 && SubScene() is SeasonMatchResultScene; page++)
					{
						try { ((SeasonMatchResultScene)SubScene()).OnNextPage(); } catch (NullReferenceException) { }
					}
					StepUntil(() => !(SubScene() is SeasonMatchResultScene));
				}
				else
				{
					((SeasonMainScene)SubScene()).OnMatchStart();
					StepUntil(() => !(SubScene() is SeasonMainScene) || seasonMgr.seasonInfo.isMatchWaiting == false, 20);
				}
			}
			Assert.True(done());
		}

		[Fact]
		public void ThePennantLeadsIntoThePostSeasonWhoseSeriesArePlayedToTheAwards()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			// The quick game's notice stays up as short as the SystemDefine table allows.
			float delay = SystemDefine.SeasonAutoStartDelay;
			try
			{
				CreateSeason(server, "season-postseason-team", 2);
				server::GameServer.Account account = server.accounts.FindOrCreate("season-postseason-team");
				int mails = server::GameServer.Mail.Of(account).Count;
				SeasonManager seasonMgr = SeasonManager.Inst;
				seasonMgr.ApplyPlayType(Match.PlayType.View, Match.PlayPart.All, true);
				SeasonAutoTool.isTest = true;
				SystemDefine.SeasonAutoStartDelay = 0.1f;
				PlayUntil(seasonMgr, () => seasonMgr.seriesType == SeasonSeries.PennantResult && SubScene() is SeasonMainScene);
				Assert.True(seasonMgr.seasonInfo.isHasPostSeason);

				// The pennant's awards bring their items (by mail) and the playoffs: every team is seeded by its rank.
				var seasonTrophy = Singleton<TrophyRoomManager>.Inst.GetTrophyData(server::GameServer.Season.SEASON_TROPHY);
				int trophies = seasonTrophy == null ? 0 : seasonTrophy.totalCount;
				((SeasonMainScene)SubScene()).OnMatchStart();
				StepUntil(() => seasonMgr.seriesType == SeasonSeries.PostSeason_A && seasonMgr.status == SeasonStatus.Playing && SubScene() is SeasonMainScene);
				Assert.Equal(mails + 1, server::GameServer.Mail.Of(account).Count);
				Assert.NotEmpty(seasonMgr.rewardInfo.providedRewardInfo.rewardItems);
				Assert.Equal(new[] { 1, 2, 3, 4 }, seasonMgr.teamMgr.teams.Select(t => t.seedNo).OrderBy(n => n));
				Assert.NotNull(seasonMgr.GetUserMatchPlay());

				// The pennant won (first, ties too) brings the season trophy to the account and the client's trophy room; another rank none.
				int won = seasonMgr.rewardInfo.providedRewardInfo.seasonRank == 1 ? 1 : 0;
				int held;
				server::GameServer.Mission.TrophiesOf(account).TryGetValue(server::GameServer.Season.SEASON_TROPHY, out held);
				Assert.Equal(won, held);
				seasonTrophy = Singleton<TrophyRoomManager>.Inst.GetTrophyData(server::GameServer.Season.SEASON_TROPHY);
				Assert.Equal(trophies + won, seasonTrophy == null ? 0 : seasonTrophy.totalCount);

				// The post-season's reward asked for before its series are played is refused: nothing changes.
				((SeasonScene)AppScene.scene).sceneProtocol.OnSend_R_SEASON_POSTSEASON_REWARD();
				StepUntil(() => Answered(PROTOCOL_TYPE.R_SEASON_POSTSEASON_REWARD));
				Assert.Equal(SeasonSeries.PostSeason_A, seasonMgr.seriesType);
				Assert.True(SubScene() is SeasonMainScene);
				Assert.Equal(mails + 1, server::GameServer.Mail.Of(account).Count);

				// The series are played (the user's) or simulated (the others') to the final and the post-season's reward.
				PlayUntil(seasonMgr, () => SubScene() is SeasonResultScene);
				Assert.True(seasonMgr.postSeason.IsSeriesEnding(SeasonSeries.PostSeason_S));
				Assert.Contains(seasonMgr.seasonInfo.seriesRank, new[] { (int)SeasonSeries.PostSeason_A, (int)SeasonSeries.PostSeason_S, (int)SeasonSeries.SeriesResult });
				Assert.Equal(mails + 2, server::GameServer.Mail.Of(account).Count);
				Assert.Equal(74000002, server::GameServer.Mail.Of(account).Last().itemUID);
			}
			finally
			{
				SystemDefine.SeasonAutoStartDelay = delay;
				SeasonAutoTool.isTest = false;
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}
	}
}
