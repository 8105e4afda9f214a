extern alias server;

using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The season's events, the homerun derby before round 2 and the all-star break of round 3 of the
	// fifth level's schedule (SeasonEventSchedule), from a login with a team against the stand-in server.
	public class SeasonEventsTests
	{
		const int EVENT_LEVEL = 5;

		static T Live<T>() where T : Component
		{
			return EngineLoop.AllObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).FirstOrDefault();
		}

		static void StepUntil(Func<bool> done, int seconds = 10)
		{
			Stopwatch watch = Stopwatch.StartNew();
			for (int frame = 0; done() == false && (frame < seconds * EngineLoop.FramesPerSecond || watch.Elapsed.TotalSeconds < seconds); ++frame)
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

		static SeasonMainScene Main()
		{
			return SubScene() as SeasonMainScene;
		}

		/// <summary>Logs in with a team and enters the season from the mode hub.</summary>
		static void EnterSeason(server::GameServer.Server server, string player)
		{
			EngineLoop.Reset();
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetString("hive.localPlayerId", player);
			server.accounts.FindOrCreate(player).teamName = "Events Team";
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

		/// <summary>Logs in with a team, enters the season from the mode hub and creates one of the events' level.</summary>
		static void CreateSeason(server::GameServer.Server server, string player)
		{
			EnterSeason(server, player);
			StepUntil(() => SubScene() is SeasonCreateScene);
			((SeasonCreateScene)SubScene()).OnSelectSeasonLevel(EVENT_LEVEL);
			((SeasonCreateScene)SubScene()).OnCreateSeason();
			StepUntil(() => Live<SeasonCreateConfirmBoxUI>() != null);
			Live<SeasonCreateConfirmBoxUI>().OnClick1stBtn();
			StepUntil(() => Main() != null);
			SeasonManager.Inst.ApplyPlayType(Match.PlayType.View, Match.PlayPart.All, true);
		}

		/// <summary>Plays the round's game as a quick one (the season's test mode needs no ticket) and
		/// pages through its result back to the main screen.</summary>
		static void PlayRound()
		{
			SeasonAutoTool.isTest = true;
			try
			{
				int round = SeasonManager.Inst.roundNumber;
				Main().OnMatchStart();
				StepUntil(() => SubScene() is SeasonMatchResultScene);
				// The reward page's club-war tooltip faults (see SeasonTests); the page is still the current one.
				for (int page = 0; page < 3 && SubScene() is SeasonMatchResultScene; page++)
				{
					try { ((SeasonMatchResultScene)SubScene()).OnNextPage(); } catch (NullReferenceException) { }
				}
				StepUntil(() => Main() != null && SeasonManager.Inst.roundNumber == round + 1);
			}
			finally
			{
				SeasonAutoTool.isTest = false;
			}
		}

		/// <summary>Asks for the derby of round 2 and plays it as the season's auto player does (quick):
		/// its result screen leads back to the main screen.</summary>
		static void PlayDerbyQuick()
		{
			Main().OnMatchStart();
			StepUntil(() => Live<SeasonHRDerbyStartBoxUI>() != null);
			SeasonManager.Inst.SetQuickHRDerby(true);
			Live<SeasonHRDerbyStartBoxUI>().OnOk();
			StepUntil(() => SubScene() is SeasonHRDerbyResultScene);
			Live<SeasonHRDerbyResultSceneUI>().OnAction();
			StepUntil(() => Main() != null);
			SeasonManager.Inst.SetQuickHRDerby(false);
		}

		static void Finish(server::GameServer.Server server)
		{
			SeasonAutoTool.isTest = false;
			Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
			server.Stop();
		}

		[Fact]
		public void TheHomerunDerbyChoosesItsBattersAndPlaysToItsResult()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				CreateSeason(server, "events-derby-team");
				PlayRound();
				Assert.Equal(SeasonMainScene.Mode.HomerunDerby, Main().mode);
				long point = UserBase.Inst.GetMoney(E_GAME_MONEY.eGM_POINT);

				// The derby panel offers the winner's reward: the one the champion's result pays.
				ItemUnit winner = SeasonHomerunResultRewardTBL.GetData(EVENT_LEVEL).GetRoundReward((int)SeasonHomerunResult.Cmp);
				Assert.Equal(Manage.Utility.GetItemName(74000002, 3), Manage.Utility.GetItemName(winner));
				Assert.Equal(Manage.Utility.GetItemName(winner), Live<SeasonHomerunDerbyStateUI>().gameObject.FindChildComponentByName<UILabel>("label_Value").text);

				// The derby's eight batters, one of them the user's, seated in its first round.
				Main().OnMatchStart();
				StepUntil(() => Live<SeasonHRDerbyStartBoxUI>() != null);
				Season.HRDerbyManager derby = SeasonManager.Inst.hrDerbyMgr;
				Assert.Equal(8, derby.players.Count);
				Assert.Single(derby.players, p => p.isUser);
				Assert.Equal(4, derby.rounds.GetRounds(1).Count(r => r.isValid));
				Assert.NotNull(derby.GetUserPlayRound());

				// Played quick (as the auto player does) through its three rounds to the result.
				SeasonManager.Inst.SetQuickHRDerby(true);
				Live<SeasonHRDerbyStartBoxUI>().OnOk();
				StepUntil(() => SubScene() is SeasonHRDerbyResultScene);
				Assert.True(derby.rounds.GetRounds(3).Single().isResult);
				Assert.Equal(1, SeasonManager.Inst.seasonInfo.hrDerbyIndex);
				Assert.True(UserBase.Inst.GetMoney(E_GAME_MONEY.eGM_POINT) > point);

				// The result leads back to the round's game.
				Live<SeasonHRDerbyResultSceneUI>().OnAction();
				StepUntil(() => Main() != null);
				Assert.Equal(SeasonMainScene.Mode.Match, Main().mode);
				Assert.Equal(2, SeasonManager.Inst.roundNumber);
			}
			finally
			{
				SeasonManager.Inst.SetQuickHRDerby(false);
				Finish(server);
			}
		}

		[Fact]
		public void TheDerbyAskedForWithTheConnectionLostLeavesNoWaitingOverlay()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				CreateSeason(server, "events-derby-lost");
				PlayRound();
				Assert.Equal(SeasonMainScene.Mode.HomerunDerby, Main().mode);

				// The connection is gone when the derby is asked for: nothing is sent and the waiting overlay goes.
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				Main().OnMatchStart();
				StepUntil(() => Live<WaitingUI>() == null);

				// Logged in again, the derby is asked for and its box opens.
				EnterSeason(server, "events-derby-lost");
				StepUntil(() => Main() != null);
				Main().OnMatchStart();
				StepUntil(() => Live<SeasonHRDerbyStartBoxUI>() != null);
			}
			finally
			{
				SeasonManager.Inst.ClearHomerunDerby();
				Finish(server);
			}
		}

		static string Label(HRDerbyRoundUI ui, string name)
		{
			return ui.gameObject.FindChildComponentByName<UILabel>(name).text;
		}

		[Fact]
		public void TheDerbysBracketShowsItsPairingsAndAfterItEachMatchsHomerunsAndWinner()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				CreateSeason(server, "events-derby-bracket");
				PlayRound();
				Main().OnMatchStart();
				StepUntil(() => Live<SeasonHRDerbyStartBoxUI>() != null);
				Match.HRDerbyRounds rounds = SeasonManager.Inst.hrDerbyMgr.rounds;
				HRDerbyRoundUI[] start = Live<SeasonHRDerbyStartBoxUI>().GetComponentsInChildren<HRDerbyRoundUI>();
				Assert.Equal(7, start.Length);
				foreach (Match.HRDerbyRound round in rounds.GetRounds(1))
				{
					HRDerbyRoundUI ui = start.Single(u => u.noRound == 1 && u.noMatch == round.playIndex);
					Assert.Equal(round.awayPlayer.player.name, Label(ui, "label_AwayName"));
					Assert.Equal(round.homePlayer.player.name, Label(ui, "label_HomeName"));
				}

				SeasonManager.Inst.SetQuickHRDerby(true);
				Live<SeasonHRDerbyStartBoxUI>().OnOk();
				StepUntil(() => Live<SeasonHRDerbyResultBoxUI>() != null);
				HRDerbyRoundUI[] result = Live<SeasonHRDerbyResultBoxUI>().GetComponentsInChildren<HRDerbyRoundUI>();
				Func<HRDerbyRoundUI, bool> shown = ui => ui.gameObject.FindChildComponentByName<Transform>("go_Result").gameObject.activeSelf;

				// The rounds' results play in turn: the first round's at once, the final's after them.
				Assert.All(result.Where(u => u.noRound == 1), u => Assert.True(u.isAnim));
				Assert.False(shown(result.Single(u => u.noRound == 3)));
				StepUntil(() => result.All(u => shown(u) && u.isAnim == false));
				foreach (Match.HRDerbyRound round in rounds.rounds)
				{
					HRDerbyRoundUI ui = result.Single(u => u.noRound == round.noRound && u.noMatch == round.playIndex);
					Assert.Equal(round.homePlayer.totalCount.ToString(), Label(ui, "label_HomeCount"));
					Assert.Equal(round.awayPlayer.totalCount.ToString(), Label(ui, "label_AwayCount"));
					Assert.Equal(round.GetWinner() == round.homePlayer, ui.gameObject.FindChildComponentByName<Transform>("go_HomeWin").gameObject.activeSelf);
				}
			}
			finally
			{
				SeasonManager.Inst.SetQuickHRDerby(false);
				Finish(server);
			}
		}

		/// <summary>A season of the events' level at its derby (round 2), logged into again (no season match
		/// has been loaded in this run), the derby started in the match scene and its first pitch thrown.</summary>
		static Match.HRDerby StartDerbyInTheMatchScene(server::GameServer.Server server, string player)
		{
			// An earlier test's stopped server may have left the derby's requests unanswered.
			foreach (PROTOCOL_TYPE type in new[] { PROTOCOL_TYPE.R_SEASON_HRDERBY_INFO, PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHSTART, PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHEND, PROTOCOL_TYPE.R_SEASON_HRDERBY_END })
				Packet.Unlock(type);
			CreateSeason(server, player);
			PlayRound();
			Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
			EnterSeason(server, player);
			StepUntil(() => Main() != null);
			Assert.Equal(SeasonMainScene.Mode.HomerunDerby, Main().mode);
			Main().OnMatchStart();
			StepUntil(() => Live<SeasonHRDerbyStartBoxUI>() != null);
			Live<SeasonHRDerbyStartBoxUI>().OnOk();
			StepUntil(() => AppScene.scene is GamePlayScene);
			StepUntil(() => Match.Instance.gameMgr != null && Match.Instance.gameMgr.GetGameState() == Match.StateType.Throw);
			return SeasonManager.Inst.hrDerbyMgr.hrDerby;
		}

		[Fact]
		public void TheHomerunDerbyPlayedInTheMatchSceneIsBattedByTheUsersBatterToItsEndAndTheSeasonGoesOn()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				// After its match info the round is asked to start; the server's answer sets the pitching going
				// from the mound to the user's derby batter, and the pitch is thrown.
				Match.HRDerby hrDerby = StartDerbyInTheMatchScene(server, "events-derby-play");
				var mailbox = server::GameServer.Mail.Of(server.accounts.FindOrCreate("events-derby-play"));
				int mails = mailbox.Count;
				Match.GameManager gameMgr = Match.Instance.gameMgr;
				Assert.True(hrDerby.GetPlayerRound().isPlaying);
				Assert.Equal(Match.HRDerbyStatus.Playing, hrDerby.info.status);
				Assert.Equal(hrDerby.GetPlayerRound().GetUserPlayer().player.playerID, gameMgr.attackTeam.curBatter.playerID);
				Assert.Equal(18.44, gameMgr.defenseTeam.pitcher.playerObject.transform.position.z, 2);

				// The computer's batter is ahead when the round's time runs out: its result goes to the server,
				// whose answer (a loss) ends the user's derby and the match; the season plays the derby's other
				// games to its result.
				Match.HRDerbyRound round = hrDerby.GetPlayerRound();
				round.GetUserPlayer().AddHomerun(1, 110f, 0, 0);
				round.GetAIPlayer().AddHomerun(2, 120f, 0, 0);
				hrDerby.info.playTime = 0f;
				StepUntil(() => SubScene() is SeasonHRDerbyResultScene, 20);
				Assert.Equal((int)SeasonHomerunResult.NG, hrDerby.info.resultRound);
				Assert.True(round.GetAIPlayer().totalCount > round.GetUserPlayer().totalCount);
				Assert.True(hrDerby.rounds.GetRounds(3).Single().isResult);

				// The level's reward of the loss and that of the one homerun hit show, and come by mail.
				string reward = Manage.Utility.GetItemName(74000002, 1);
				Assert.Equal(new[] { reward, reward }, Live<SeasonHRDerbyResultSceneUI>().GetComponentsInChildren<MatchRewardViewFrameUI>().Select(f => f.gameObject.FindChildComponentByName<UILabel>("label_Value").text));
				Assert.Equal(new[] { 74000002, 74000002 }, mailbox.Skip(mails).Select(m => m.itemUID));

				// The result leads back to the round's game.
				Live<SeasonHRDerbyResultSceneUI>().OnAction();
				StepUntil(() => Main() != null);
				Assert.Equal(SeasonMainScene.Mode.Match, Main().mode);
				Assert.Equal(2, SeasonManager.Inst.roundNumber);
			}
			finally
			{
				// The derby may be left mid-way: the next season asks for its own.
				SeasonManager.Inst.ClearHomerunDerby();
				Finish(server);
			}
		}

		[Fact]
		public void ARoundTheUserWinsInTheMatchSceneGoesOnToHisNextRoundThere()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				Match.HRDerby hrDerby = StartDerbyInTheMatchScene(server, "events-derby-next");
				Match.HRDerbyPlayer user = hrDerby.GetPlayerRound().GetUserPlayer().derbyPlayer;

				// The user's batter is ahead when the time runs out: the server moves him on, the round's
				// winners are seated in the next round, and his game there starts in the match scene.
				hrDerby.GetPlayerRound().GetUserPlayer().AddHomerun(2, 130f, 0, 0);
				hrDerby.info.playTime = 0f;
				StepUntil(() => hrDerby.info.roundNo == 2 && hrDerby.GetPlayerRound() != null && hrDerby.GetPlayerRound().isPlaying, 20);
				Assert.Equal((int)SeasonHomerunResult.Ongoing, hrDerby.info.resultRound);
				Assert.True(hrDerby.rounds.GetRounds(1).TrueForAll(r => r.isResult));
				Assert.True(hrDerby.rounds.GetRounds(2).TrueForAll(r => r.isValid));
				Assert.Same(user, hrDerby.GetPlayerRound().GetUserPlayer().derbyPlayer);
				Assert.True(AppScene.scene is GamePlayScene);
			}
			finally
			{
				SeasonManager.Inst.ClearHomerunDerby();
				Finish(server);
			}
		}

		[Fact]
		public void TheDerbysScheduleInTheMatchSceneShowsAFinishedRoundsResultsAtOnceOrPlaysThemWhenAnimated()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				Match.HRDerby hrDerby = StartDerbyInTheMatchScene(server, "events-derby-schedule");
				hrDerby.GetPlayerRound().GetUserPlayer().AddHomerun(2, 130f, 0, 0);
				hrDerby.info.playTime = 0f;
				StepUntil(() => hrDerby.info.roundNo == 2 && hrDerby.GetPlayerRound() != null && hrDerby.GetPlayerRound().isPlaying, 20);

				// Shown still, the first round's results are up at once; animated, they play.
				HRDerbyScheduleUI schedule = UIBase.MakeUI<HRDerbyScheduleUI>(null, new UIResc("HRDerbyScheduleUI"));
				HRDerbyRoundUI[] first = schedule.GetComponentsInChildren<HRDerbyRoundUI>().Where(u => u.noRound == 1).ToArray();
				Assert.Equal(4, first.Length);
				schedule.Apply(false);
				Assert.All(first, u => Assert.True(u.gameObject.FindChildComponentByName<Transform>("go_Result").gameObject.activeSelf && u.isAnim == false));
				schedule.Apply(true);
				Assert.All(first, u => Assert.True(u.isAnim));
			}
			finally
			{
				SeasonManager.Inst.ClearHomerunDerby();
				Finish(server);
			}
		}

		/// <summary>A season of the events' level played to its all-star break (round 3).</summary>
		static void PlayToTheAllStarBreak(server::GameServer.Server server, string player)
		{
			CreateSeason(server, player);
			PlayRound();
			PlayDerbyQuick();
			PlayRound();
			Assert.Equal(3, SeasonManager.Inst.roundNumber);
			Assert.Equal(SeasonMainScene.Mode.AllStar, Main().mode);
		}

		[Fact]
		public void TheAllStarGameIsPlayedByTheAllStarTeamsAndTheSeasonGoesOn()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				PlayToTheAllStarBreak(server, "events-allstar-team");
				long point = UserBase.Inst.GetMoney(E_GAME_MONEY.eGM_POINT);
				var mailbox = server::GameServer.Mail.Of(server.accounts.FindOrCreate("events-allstar-team"));
				int mails = mailbox.Count;

				// The all-star panel offers the level's bonus.
				string bonus = Manage.Utility.GetItemName(74000002, 1);
				Assert.Equal(bonus, Live<SeasonAllStarGameStateUI>().gameObject.FindChildComponentByName<UILabel>("label_Value").text);

				// The all-star screen shows the two teams picked from the position rankings.
				Main().OnMatchStart();
				StepUntil(() => SubScene() is SeasonAllStarGameScene);
				Assert.True(SeasonManager.Inst.asFactory.isValid);

				// Among them the user's own players; his team plays away.
				Assert.Contains(SeasonManager.Inst.asFactory.userTeam.players, p => Manage.Utility.FindPlayerCard(p.uniqueID) != null);
				Assert.Equal(SeasonAllStarDefine.aTeamID, SeasonManager.Inst.userAllStarTeamID);
				Assert.True(SeasonManager.Inst.isPlayAllStar);

				// Started as a simulated game: the two all-star teams play it in the match scene to its end.
				SeasonManager.Inst.ApplyPlayType(Match.PlayType.Simul, Match.PlayPart.All, false);
				Live<SeasonAllStarGameSceneUI>().OnStartGame();
				StepUntil(() => Live<SeasonMatchPlaySelectBoxUI>() != null);
				Live<SeasonMatchPlaySelectBoxUI>().OnClickOk();
				StepUntil(() => AppScene.scene is GamePlayScene && ((GamePlayScene)AppScene.scene).sceneMgr.currentState == GamePlayScene.State.GamePlay);
				Match.GameManager gameMgr = Match.Instance.gameMgr;
				StepUntil(() => gameMgr.GetGameState() == Match.StateType.GameEnd, 900);
				Assert.Equal(SeasonAllStarDefine.aTeamID, gameMgr.awayTeam.teamInfo.teamID);
				Assert.Equal(SeasonAllStarDefine.bTeamID, gameMgr.homeTeam.teamInfo.teamID);

				// Its score goes to the server, which pays the bonus by mail; the result leads on to the next round's games.
				StepUntil(() => SubScene() is SeasonMatchResultScene, 20);
				Assert.Equal(bonus, Manage.Utility.GetItemName(SeasonManager.Inst.GetUserMatchPlay().matchReward.pickItem));
				Assert.Equal(new[] { 74000002 }, mailbox.Skip(mails).Select(m => m.itemUID));
				for (int page = 0; page < 3 && SubScene() is SeasonMatchResultScene; page++)
				{
					try { ((SeasonMatchResultScene)SubScene()).OnNextPage(); } catch (NullReferenceException) { }
				}
				StepUntil(() => Main() != null);
				Assert.Equal(4, SeasonManager.Inst.roundNumber);
				Assert.Equal(SeasonMainScene.Mode.Match, Main().mode);
				Assert.True(UserBase.Inst.GetMoney(E_GAME_MONEY.eGM_POINT) > point);
			}
			finally
			{
				Finish(server);
			}
		}

		[Fact]
		public void TheAllStarScreenShowsEachTeamsTitleAndRosterAndItsArrowsSwitchThem()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				PlayToTheAllStarBreak(server, "events-allstar-screen");
				Main().OnMatchStart();
				StepUntil(() => SubScene() is SeasonAllStarGameScene && Live<SeasonAllStarTeamSelectUI>() != null);
				EngineLoop.Step();	// the screen's scripts start before the first tap
				Season.AllStarFactory asFactory = SeasonManager.Inst.asFactory;
				UILabel[] labels = Live<SeasonAllStarGameSceneUI>().transform.Find("goRoot").GetComponentInChildren<MatchTopTitleUI>(true).GetComponentsInChildren<UILabel>(true);
				Func<string, string> label = name => labels.First(l => l.name == name).text;
				Func<Season.AllStarTeam, bool> showsRoster = team => Live<SeasonAllStarTeamRosterUI>().GetComponentsInChildren<SeasonAllStarPlayerItemUI>(true).Select(p => p.playerID).OrderBy(id => id)
					.SequenceEqual(team.players.Where(p => p.position != PlayerPosition.P || p.lineup == 0).Select(p => p.playerID).OrderBy(id => id));

				// The user's team first: its name and the season's level in the title, its all-star players below.
				string level = Manage.Utility.GetStringFormat(911813, Manage.Utility.GetString(Season.Utility.GetSeasonDifficultData(EVENT_LEVEL).nameStringID));
				Assert.Equal(Manage.Utility.GetString(911810), label("label_Title"));
				Assert.Equal(Manage.Utility.GetString(911811), label("label_left"));
				Assert.Equal(level, label("label_right"));
				Assert.True(showsRoster(asFactory.aTeam));

				// The arrows centre the other team's emblem and show that team, then the user's again.
				Live<SeasonAllStarTeamSelectUI>().OnChangeNextTeam();
				StepUntil(() => label("label_left") == Manage.Utility.GetString(911812));
				Assert.Equal(level, label("label_right"));
				Assert.True(showsRoster(asFactory.bTeam));
				Assert.False(showsRoster(asFactory.aTeam));
				Live<SeasonAllStarTeamSelectUI>().OnChangePrevTeam();
				StepUntil(() => label("label_left") == Manage.Utility.GetString(911811));
				Assert.True(showsRoster(asFactory.aTeam));
			}
			finally
			{
				Finish(server);
			}
		}

		[Fact]
		public void SkippingTheAllStarGameGoesOnToTheNextRound()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				PlayToTheAllStarBreak(server, "events-allstar-skip");

				// Passed over from the season's scene: the next round's game is up, the user's team in it.
				((SeasonScene)AppScene.scene).OnAllStarBreak();
				StepUntil(() => Main() != null);
				Assert.Equal(4, SeasonManager.Inst.roundNumber);
				Assert.Equal(1, SeasonManager.Inst.seasonInfo.allStarIndex);
				Assert.Equal(SeasonMainScene.Mode.Match, Main().mode);
				Assert.False(SeasonManager.Inst.GetUserMatchPlay().isAllStar);

				// The server has moved on too: the game is played to its result.
				SeasonAutoTool.isTest = true;
				Main().OnMatchStart();
				StepUntil(() => SubScene() is SeasonMatchResultScene);
			}
			finally
			{
				Finish(server);
			}
		}
	}
}
