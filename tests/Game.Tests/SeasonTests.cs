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
			for (int frame = 0; done() == false && (frame < seconds * EngineLoop.FramesPerSecond || watch.Elapsed.TotalSeconds < seconds); ++frame)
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

		/// <summary>Logs in with a team and enters the season from the mode hub; the settings saved on the
		/// device are kept when asked (a player who starts again), else cleared.</summary>
		static void EnterSeason(server::GameServer.Server server, string player, bool keepSettings = false)
		{
			EngineLoop.Reset();
			if (keepSettings == false)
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
		public void TheCreateScreensArrowsStepOneLevelAtATimeAndTheRightOneHidesAtTheLast()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				EnterSeason(server, "season-arrows-team");
				StepUntil(() => SubScene() is SeasonCreateScene && ((SeasonCreateScene)SubScene()).seasonSetInfo.seasonLevel == 4);
				SeasonCreateScene create = (SeasonCreateScene)SubScene();
				SeasonLevelSelectUI select = Live<SeasonLevelSelectUI>();
				foreach (int level in new[] { 3, 2, 3, 4, 5 })
				{
					if (level < create.seasonSetInfo.seasonLevel)
						select.OnClickPrev();
					else
						select.OnClickNext();
					StepUntil(() => create.seasonSetInfo.seasonLevel == level);
				}
				Assert.False(select.gameObject.FindChildComponentByName<UIButton>("button_Right").gameObject.activeSelf);
				Assert.True(select.gameObject.FindChildComponentByName<UIButton>("button_Left").gameObject.activeSelf);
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

				// The action point box shows the level's steps, those the game's points reached in Color_20, each
				// with its reward, and a row for each way points are earned.
				Live<SeasonMainInfoUI>().OnSeasonActionPoint();
				StepUntil(() => Live<SeasonActionPointInfoUI>() != null);
				UILabel[] labels = Live<SeasonActionPointInfoUI>().GetComponentsInChildren<UILabel>();
				UILabel[] steps = labels.Where(l => l.name == "label_point").Skip(1).ToArray();		// the first is the total
				SeasonActionPointRewardData level = SeasonActionPointRewardTBL.GetData(seasonMgr.seasonInfo.seasonLevel);
				Assert.Equal(Enumerable.Range(0, 3).Select(i => level.GetRewardStep(i).actionPoint.ToString()), steps.Select(l => l.text));
				Assert.Equal(Enumerable.Range(0, 3).Select(i => level.GetRewardStep(i).actionPoint <= seasonMgr.seasonInfo.actionPoint ? CustomColor.Color_20 : CustomColor.Color_12), steps.Select(l => l.color));
				int reached = Enumerable.Range(0, 3).Count(i => level.GetRewardStep(i).actionPoint <= seasonMgr.seasonInfo.actionPoint);
				Assert.Equal(3 + reached, labels.Count(l => l.name == "label_Count" && l.text == "x1"));		// the steps' rewards, and the reached ones' in the box's own slots
				Assert.Equal(SeasonActionPointTBL.GetDataList().Select(d => Manage.Utility.GetString(d.actionStringID)), labels.Where(l => l.name == "label_type").Select(l => l.text));
			}
			finally
			{
				SeasonAutoTool.isTest = false;
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		/// <summary>The account holds quick tickets (TBL_ItemTBL's 75000015) from its next login on.</summary>
		static void GiveQuickTickets(server::GameServer.Server server, string player, int count)
		{
			server::GameServer.Account account = server.accounts.FindOrCreate(player);
			account.teamName = "Season Team";
			server::GameServer.Upgrade.ItemsOf(account).Add(new server::GameServer.Upgrade.Item { uid = server::GameServer.Mail.NewInvenUID(), itemID = QUICK_TICKET, count = count });
		}

		const int QUICK_TICKET = 75000015;

		/// <summary>Chooses in the play select box of the season's main screen: relayed or not, quick or
		/// not, and the games a relayed start plays in a row.</summary>
		static void ChoosePlay(bool relay, bool quick, string count)
		{
			((SeasonMainScene)SubScene()).OnSeasonProgressInfo();
			StepUntil(() => Live<SeasonMatchPlaySelectBoxUI>() != null);
			SeasonMatchPlaySelectBoxUI box = Live<SeasonMatchPlaySelectBoxUI>();
			box.GetComponentsInChildren<UIToggle>(true).First(c => c.name == "toggle_Relay").value = relay;
			box.GetComponentsInChildren<UIToggle>(true).First(c => c.name == "toggle_Quick").value = quick;
			box.GetComponentsInChildren<UIInput>(true).First(c => c.name == "input_Count").value = count;
			box.OnClickOk();
		}

		/// <summary>The result's pages lead back to the season's main screen.</summary>
		static void LeaveResult()
		{
			// The reward page's club-war tooltip faults (see above); the page is still the current one.
			for (int page = 0; page < 3 && SubScene() is SeasonMatchResultScene; page++)
			{
				try { ((SeasonMatchResultScene)SubScene()).OnNextPage(); } catch (NullReferenceException) { }
			}
			StepUntil(() => SubScene() is SeasonMainScene);
		}

		[Fact]
		public void AQuickGameTakesItsTicketAndTheStandingsShowEachTeamsRecord()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			float delay = SystemDefine.SeasonAutoStartDelay;
			try
			{
				GiveQuickTickets(server, "season-quick-team", 1);
				CreateSeason(server, "season-quick-team");
				SeasonManager seasonMgr = SeasonManager.Inst;
				SystemDefine.SeasonAutoStartDelay = 0.1f;
				ChoosePlay(false, true, "");
				Assert.True(seasonMgr.playQuick);

				// The quick game spends the ticket, on the device and at the server.
				((SeasonMainScene)SubScene()).OnMatchStart();
				StepUntil(() => SubScene() is SeasonMatchResultScene);
				Assert.Empty(Manage.Utility.GetMyItemList(ITEM_EFFECT_CATEGORY.QuickTicket));
				Assert.DoesNotContain(server::GameServer.Upgrade.ItemsOf(server.accounts.FindOrCreate("season-quick-team")), i => i.itemID == QUICK_TICKET);
				LeaveResult();

				// The record tab's standings: a row a team of the user's league and division, its wins and losses.
				Live<SeasonMainTabUI>().OnClickSeasonRecordTab();
				StepUntil(() => Live<SeasonMainTeamRankUI>() != null);
				SeasonTeamRankListItem[] rows = Live<SeasonMainTeamRankUI>().GetComponentsInChildren<SeasonTeamRankListItem>();
				Season.TeamRanking ranking = seasonMgr.teamRanking.GetRanking(seasonMgr.userTeam.league, seasonMgr.userTeam.division);
				Assert.True(rows.Length > 1);
				Assert.Equal(ranking.teamRanks.Count, rows.Length);
				Assert.Equal(ranking.teamRanks.Select(t => t.winCount + "-" + t.loseCount),
					rows.Select(r => r.GetComponentsInChildren<UILabel>(true).First(l => l.name == "label_win").text + "-" + r.GetComponentsInChildren<UILabel>(true).First(l => l.name == "label_lose").text));
			}
			finally
			{
				SystemDefine.SeasonAutoStartDelay = delay;
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void TheStandingsShowTheUsersTeamAndTheOthersEachInTheirColour()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				CreateSeason(server, "season-colour-team", 1);
				SeasonManager seasonMgr = SeasonManager.Inst;
				Live<SeasonMainTabUI>().OnClickSeasonRecordTab();
				StepUntil(() => Live<SeasonMainTeamRankUI>() != null);
				Season.TeamRanking ranking = seasonMgr.teamRanking.GetRanking(seasonMgr.userTeam.league, seasonMgr.userTeam.division);
				Assert.Contains(ranking.teamRanks, t => t.teamID == UserBase.Inst.TeamID);
				SeasonTeamRankListItem[] rows = Live<SeasonMainTeamRankUI>().GetComponentsInChildren<SeasonTeamRankListItem>();
				Func<SeasonTeamRankListItem, string, Color> colour = (row, name) => row.GetComponentsInChildren<UILabel>(true).First(l => l.name == name).color;
				var expected = ranking.teamRanks.Select(t => t.teamID == UserBase.Inst.TeamID ? CustomColor.Color_07 : CustomColor.Color_04);
				Assert.Equal(expected, rows.Select(r => colour(r, "label_teamname")));
				Assert.Equal(expected, rows.Select(r => colour(r, "label_win")));
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		/// <summary>The achievers the season's mission tab shows for its team mission.</summary>
		static string TeamMissionAchievers()
		{
			Live<SeasonMainTabUI>().OnClickSeasonMissionTab();
			StepUntil(() => Answered(PROTOCOL_TYPE.R_SEASON_MISSION_LIST) && Live<SeasonMissionListItem>() != null);
			SeasonMissionListItem row = Live<SeasonMainMissionListUI>().GetComponentsInChildren<SeasonMissionListItem>().Single();
			Assert.Equal(1, row.SEASON_MISSON_UID);
			string achievers = row.GetComponentsInChildren<UILabel>(true).First(l => l.name == "label_AchieveCount").text;
			Live<SeasonMainTabUI>().OnClickSeasonInfoTab();
			return achievers;
		}

		[Fact]
		public void TheTeamMissionReachedInAGameIsListedAndItsRewardIsTakenFromTheMailbox()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				CreateSeason(server, "season-mission-team");
				server::GameServer.Account account = server.accounts.FindOrCreate("season-mission-team");
				SeasonManager seasonMgr = SeasonManager.Inst;

				// The mission tab lists the season's missions (the team's first); none is reached yet.
				Assert.Equal("0", TeamMissionAchievers());

				// A game (quick, in the season's test mode) reaches the team mission of one game played; its
				// reward goes by mail.
				seasonMgr.ApplyPlayType(Match.PlayType.View, Match.PlayPart.All, true);
				SeasonAutoTool.isTest = true;
				((SeasonMainScene)SubScene()).OnMatchStart();
				StepUntil(() => SubScene() is SeasonMatchResultScene);
				SeasonAutoTool.isTest = false;
				Assert.Single(seasonMgr.missionMgr.lstClear, c => c.uID == 1);
				Assert.Single(server::GameServer.Mail.Of(account), m => m.itemUID == QUICK_TICKET && m.itemCount == 4);
				LeaveResult();
				Assert.Equal("1", TeamMissionAchievers());

				// The reward is taken from the lobby's mailbox into the items (the new account's one-minute
				// notice kept, however long the game took).
				server::GameServer.Mail.Of(account).ForEach(m => m.expires = DateTime.Now.AddDays(1));
				Assert.True(AppMaster.OnBack());
				StepUntil(() => Live<MainMenuSceneUI>() != null);
				Live<MainMenuSceneUI>().OnMail();
				StepUntil(() => Live<MailGroupUI>() != null && ((MailGroupScene)Live<MailBoxScene>().sceneMgr.Find(MailBoxSubScene.Type.Mail)).recvCount == server::GameServer.Mail.Of(account).Count);
				Live<MailGroupUI>().OnRecvAll();
				StepUntil(() => Manage.Utility.GetMyItemList(ITEM_EFFECT_CATEGORY.QuickTicket).Sum(i => i.nStackCount) == 4);
				Assert.Empty(server::GameServer.Mail.Of(account));

				// At the next login the server lists the season's achiever.
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				EnterSeason(server, "season-mission-team");
				StepUntil(() => SubScene() is SeasonMainScene);
				Assert.Equal("1", TeamMissionAchievers());
			}
			finally
			{
				SeasonAutoTool.isTest = false;
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void AGivenUpSeasonIsGoneAndANewOneIsCreated()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				CreateSeason(server, "season-exit-team");
				SeasonManager seasonMgr = SeasonManager.Inst;
				seasonMgr.ApplyPlayType(Match.PlayType.View, Match.PlayPart.All, true);
				SeasonAutoTool.isTest = true;
				((SeasonMainScene)SubScene()).OnMatchStart();
				StepUntil(() => SubScene() is SeasonMatchResultScene);
				LeaveResult();
				Assert.Equal(2, seasonMgr.roundNumber);

				// Given up through the info page's season box: the season is loaded again, and none is left.
				Live<SeasonMainInfoUI>().OnSeasonInit();
				StepUntil(() => Live<SeasonInitUI>() != null);
				Live<SeasonInitUI>().OnOk();
				StepUntil(() => SubScene() is SeasonCreateScene);
				Assert.False(seasonMgr.isValid);
				Assert.Null(Live<SeasonInitUI>());

				// A new season starts from its first round with no games played.
				SeasonCreateScene create = (SeasonCreateScene)SubScene();
				create.OnSelectSeasonLevel(1);
				create.OnCreateSeason();
				StepUntil(() => Live<SeasonCreateConfirmBoxUI>() != null);
				Live<SeasonCreateConfirmBoxUI>().OnClick1stBtn();
				StepUntil(() => SubScene() is SeasonMainScene);
				Assert.Equal(1, seasonMgr.roundNumber);
				Assert.Equal(1, seasonMgr.seasonLevel);
				Assert.Equal(0, seasonMgr.teamMgr.teams.Sum(t => t.rankInfo.winCount + t.rankInfo.loseCount + t.rankInfo.drawCount));
			}
			finally
			{
				SeasonAutoTool.isTest = false;
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void ASeasonStartLostWithTheConnectionIsSentAgainAfterLoggingInAgain()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				EnterSeason(server, "season-start-lost-team");
				StepUntil(() => SubScene() is SeasonCreateScene);

				// The connection is gone when the start is asked: nothing is sent and the waiting overlay goes.
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				((SeasonCreateScene)SubScene()).OnSelectSeasonLevel(2);
				((SeasonCreateScene)SubScene()).OnCreateSeason();
				StepUntil(() => Live<SeasonCreateConfirmBoxUI>() != null);
				Live<SeasonCreateConfirmBoxUI>().OnClick1stBtn();
				StepUntil(() => Live<WaitingUI>() == null);

				// Logged in again, the start goes out and the season is created.
				CreateSeason(server, "season-start-lost-team");
				Assert.Equal(SeasonStatus.Playing, SeasonManager.Inst.status);
			}
			finally
			{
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
				Live<SeasonMainRecordTabUI>().OnClickPitcherRecordTab();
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
		public void AnAwardRankingsLeaderAsksForHisOwnDetail()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				CreateSeason(server, "season-award-rank-team", 1);
				SeasonManager.Inst.ApplyPlayType(Match.PlayType.View, Match.PlayPart.All, true);
				SeasonAutoTool.isTest = true;
				((SeasonMainScene)SubScene()).OnMatchStart();
				StepUntil(() => SubScene() is SeasonMatchResultScene);
				LeaveResult();

				// The hits ranking's panel, after a game: a tap on it asks for the detail of its leader.
				var hitters = SeasonManager.Inst.playerRecRanking.GetTopPlayers(UnitEnum.PlayerRecord.B_HIT, true, 5);
				Assert.NotEmpty(hitters);
				SeasonAwardRankItemUI panel = UIBase.MakeUI<SeasonAwardRankItemUI>(null, new UIResc("SeasonAwardRankItemUI"));
				int asked = 0;
				panel.onClickPlayerDetail = id => asked = id;
				panel.Apply(UnitEnum.PlayerRecord.B_HIT, hitters);
				panel.OnClickValueListItem();
				Assert.Equal(Season.Utility.GetPlayerBase(hitters[0].record).playerID, asked);
			}
			finally
			{
				SeasonAutoTool.isTest = false;
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void AutoPlayChosenInThePlayBoxPlaysSeveralSeasonGamesInARow()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			float delay = SystemDefine.SeasonAutoStartDelay;
			try
			{
				GiveQuickTickets(server, "season-auto-team", 2);
				CreateSeason(server, "season-auto-team");
				SystemDefine.SeasonAutoStartDelay = 0.1f;

				// Relayed quick games, three in a row: the choice is kept on the device and comes back at the next login.
				ChoosePlay(true, true, "3");
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				EnterSeason(server, "season-auto-team", true);
				StepUntil(() => SubScene() is SeasonMainScene);
				SeasonManager seasonMgr = SeasonManager.Inst;
				Assert.Equal(Match.PlayType.Relay, seasonMgr.playType);
				Assert.Equal(3, seasonMgr.autoPlayCount);

				// The start hands the games to the auto player, whose screen stays while it plays them (a ticket
				// each); the third start finds no ticket left: a box says so and nothing is sent.
				((SeasonMainScene)SubScene()).OnMatchStart();
				StepUntil(() => Singleton<Season.AutoPlayer>.Inst.isPlaying && Live<SeasonAutoPlayUI>() != null);
				StepUntil(() => Live<MessageBoxUI>() != null, 30);
				Assert.Equal(3, Singleton<Season.AutoPlayer>.Inst.curPlayCount);
				Assert.Equal(3, seasonMgr.roundNumber);
				Assert.Equal(8, seasonMgr.teamMgr.teams.Sum(t => t.rankInfo.winCount + t.rankInfo.loseCount + t.rankInfo.drawCount));
				Assert.DoesNotContain(server::GameServer.Upgrade.ItemsOf(server.accounts.FindOrCreate("season-auto-team")), i => i.itemID == QUICK_TICKET);

				// The auto play screen's break stops the run and closes the screen.
				Live<MessageBoxUI>().OnClickOk();
				Assert.True(Singleton<Season.AutoPlayer>.Inst.isPlaying);
				Live<SeasonAutoPlayUI>().OnBreak();
				StepUntil(() => Singleton<Season.AutoPlayer>.Inst.isPlaying == false && Live<SeasonAutoPlayUI>() == null);
				Assert.False(GameSetting.IsAutoPlaying);
			}
			finally
			{
				SystemDefine.SeasonAutoStartDelay = delay;
				Singleton<Season.AutoPlayer>.Inst.Stop();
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
				// The first page's next is its own button's.
				Live<SeasonResultGoldenGlovePageUI>().OnNextPage();
				Assert.Equal(SeasonResultScene.Page.BestCP, ((SeasonResultScene)SubScene()).currPage);
				while (((SeasonResultScene)SubScene()).currPage != SeasonResultScene.Page.PennantRace)
					((SeasonResultScene)SubScene()).OnNextPage();

				// The pennant page's rank (in the user's league and division) is the one the server rewards: the
				// items of its SeasonPennantRaceReward row by mail, and the season trophy for the first.
				server::GameServer.Account account = server.accounts.FindOrCreate("season-finish-team");
				int rank = seasonMgr.rewardInfo.providedRewardInfo.seasonRank;
				Assert.Equal(rank.ToString(), Live<SeasonResultPennantRacePageUI>().gameObject.FindChildComponentByName<UILabel>("label_UserRank").text);
				ItemUnit reward = Season.Utility.GetTeamRankReward(rank, 1)[0];
				Assert.Equal(reward.itemID + " x" + reward.itemCount, server::GameServer.Mail.Of(account).Last().itemUID + " x" + server::GameServer.Mail.Of(account).Last().itemCount);
				var seasonTrophy = Singleton<TrophyRoomManager>.Inst.GetTrophyData(server::GameServer.Season.SEASON_TROPHY);
				Assert.Equal(rank == 1 ? 1 : 0, seasonTrophy == null ? 0 : seasonTrophy.totalCount);

				// The final page shows the action points of the three games (each its SeasonActionPoint row's);
				// the steps of the level's SeasonActionPointReward row they reached come by mail at the season's end.
				((SeasonResultScene)SubScene()).OnNextPage();
				int actionPoint = seasonMgr.seasonInfo.actionPoint;
				Assert.True(actionPoint >= 3 * SeasonActionPointTBL.GetDataList().Min(d => d.actionPoint));
				Assert.Equal(Manage.Utility.GetMoneyText(actionPoint), Live<SeasonResultFinalPageUI>().gameObject.FindChildComponentByName<UILabel>("label_UserActionPointValue").text);
				SeasonActionPointRewardData steps = SeasonActionPointRewardTBL.GetData(1);
				string[] reached = Enumerable.Range(0, 3).Select(i => steps.GetRewardStep(i, actionPoint).rewardItem).Where(r => r.isValid).Select(r => r.itemID + " x" + r.itemCount).ToArray();
				int mails = server::GameServer.Mail.Of(account).Count;
				for (int page = 0; page < 8 && SubScene() is SeasonResultScene; page++)
					((SeasonResultScene)SubScene()).OnNextPage();
				StepUntil(() => AppScene.scene is MainMenuScene);
				Assert.NotEmpty(reached);
				Assert.Equal(reached, server::GameServer.Mail.Of(account).Skip(mails).Select(m => m.itemUID + " x" + m.itemCount));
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

		[Fact]
		public void ASeasonQuitOnItsResultPagesIsFinishedSoTheNextEntryCreatesOne()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				CreateSeason(server, "season-quit-team", 1);
				SeasonManager.Inst.ApplyPlayType(Match.PlayType.View, Match.PlayPart.All, true);
				SeasonAutoTool.isTest = true;
				Assert.True(SeasonAutoTool.AutoPlaying(3));
				StepUntil(() => Singleton<Season.AutoPlayer>.Inst.isPlaying == false && SubScene() is SeasonMainScene, 30);
				((SeasonMainScene)SubScene()).OnMatchStart();
				StepUntil(() => SubScene() is SeasonResultScene);

				// The game quits on the result pages; at the next login the season's entry opens its creation.
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				EnterSeason(server, "season-quit-team");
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
				SeasonManager seasonMgr = SeasonManager.Inst;
				seasonMgr.ApplyPlayType(Match.PlayType.View, Match.PlayPart.All, true);
				SeasonAutoTool.isTest = true;
				SystemDefine.SeasonAutoStartDelay = 0.1f;
				PlayUntil(seasonMgr, () => seasonMgr.seriesType == SeasonSeries.PennantResult && SubScene() is SeasonMainScene);
				Assert.True(seasonMgr.seasonInfo.isHasPostSeason);
				// The mails so far (the team mission's reward among them).
				int mails = server::GameServer.Mail.Of(account).Count;

				// The pennant's awards bring their items (by mail) and the playoffs: every team is seeded by its rank.
				var seasonTrophy = Singleton<TrophyRoomManager>.Inst.GetTrophyData(server::GameServer.Season.SEASON_TROPHY);
				int trophies = seasonTrophy == null ? 0 : seasonTrophy.totalCount;
				int shownRank = seasonMgr.teamRanking.GetRanking(seasonMgr.userTeam.league, seasonMgr.userTeam.division).teamRanks.Single(t => t.teamID == seasonMgr.userTeamID).ranking;
				((SeasonMainScene)SubScene()).OnMatchStart();
				StepUntil(() => seasonMgr.seriesType == SeasonSeries.PostSeason_A && seasonMgr.status == SeasonStatus.Playing && SubScene() is SeasonMainScene);
				Assert.Equal(mails + 1, server::GameServer.Mail.Of(account).Count);
				Assert.NotEmpty(seasonMgr.rewardInfo.providedRewardInfo.rewardItems);
				Assert.Equal(new[] { 1, 2, 3, 4 }, seasonMgr.teamMgr.teams.Select(t => t.seedNo).OrderBy(n => n));
				Assert.NotNull(seasonMgr.GetUserMatchPlay());

				// The pennant won (first, ties too) brings the season trophy to the account and the client's trophy room; another rank none.
				// The rank is the user's in his league and division, as the pennant's standings showed it.
				Assert.Equal(shownRank, seasonMgr.rewardInfo.providedRewardInfo.seasonRank);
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
