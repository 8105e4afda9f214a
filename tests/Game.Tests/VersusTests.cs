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

		static void StepUntil(Func<bool> done, double seconds = 10)
		{
			Stopwatch watch = Stopwatch.StartNew();
			for (int frame = 0; done() == false && (frame < seconds * EngineLoop.FramesPerSecond || watch.Elapsed.TotalSeconds < seconds); ++frame)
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

		/// <summary>Logs in with a team, opens versus from the mode hub and then the simulation
		/// mode's screen (its tab), which asks for the mode's info.</summary>
		static VersusModeScene EnterSimulation(server::GameServer.Server server, string userID)
		{
			EnterVersusMain(server, userID);
			((VersusScene)AppScene.scene).sceneMgr.ChangeState(VersusSubScene.Type.VersusSimul);
			StepUntil(() => SubScene() is VersusModeScene && Singleton<VersusManager>.Inst.vsSimulation.vsHistory.loadYearMonthDay != 0);
			return (VersusModeScene)SubScene();
		}

		/// <summary>Logs in with a team and opens versus from the mode hub: its list of modes.</summary>
		static void EnterVersusMain(server::GameServer.Server server, string userID)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_INFO);
			EngineLoop.Reset();
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetString("hive.localPlayerId", userID);
			server.accounts.FindOrCreate(userID).teamName = "Versus Team";
			Net.GServer.OnDefault();
			AppScene.Load(SceneType.LogoScene, true);
			StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
			Live<LoginSceneUI>().OnClick_EnterGame();
			StepUntil(() => AppScene.scene is MainMenuScene);

			Live<MainMenuSceneUI>().OnPlayMode();
			StepUntil(() => AppScene.scene is GameModeScene);
			((GameModeScene)AppScene.scene).sceneUI.OnVersus();
			StepUntil(() => SubScene() is VersusMainScene);
		}

		/// <summary>Logs in with a team to the lobby, for turn versus.</summary>
		static void EnterLobby(server::GameServer.Server server, string userID, string teamName)
		{
			EngineLoop.Reset();
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetString("hive.localPlayerId", userID);
			server.accounts.FindOrCreate(userID).teamName = teamName;
			server.accounts.FindOrCreate(userID).teamNo = 2;
			Net.GServer.OnDefault();
			AppScene.Load(SceneType.LogoScene, true);
			StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
			Live<LoginSceneUI>().OnClick_EnterGame();
			StepUntil(() => AppScene.scene is MainMenuScene && Live<MainMenuSceneUI>() != null);
		}

		static server::GameServer.Versus.Data ServerData(server::GameServer.Server server, string userID)
		{
			return server::GameServer.Versus.Of(server.accounts.FindOrCreate(userID));
		}

		[Fact]
		public void SimulationShowsHistoryAndFindsTheKeptTeam()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				VersusModeScene mode = EnterSimulation(server, "versus-test-team");
				VersusManager versusMgr = Singleton<VersusManager>.Inst;

				// A week with no game has no reward to show.
				Assert.False(versusMgr.vsSimulation.isPrevResultValid);

				// Start: the kept team is found and the match start screen takes over; the match
				// server loads both teams and the countdown runs.
				mode.versusModeUI.OnClickInGameStart();
				StepUntil(() => SubScene() is VersusMatchStartScene);
				Assert.Equal(server::GameServer.Versus.MAX_TICKET - 1, versusMgr.vsDescInfo.ticketCount);
				StepUntil(() => versusMgr.matchDataMgr.teamMgr.homeTeam != null && versusMgr.matchStatus == Match.MatchStatus.Start);
				Assert.Equal("Versus Team", versusMgr.matchDataMgr.teamMgr.homeTeam.teamName);
				Assert.Equal(server::GameServer.Versus.OPPONENT_NAME, versusMgr.matchDataMgr.teamMgr.awayTeam.teamName);

				// The countdown's end: the match server plays the game out into the account's
				// history and its result, points and reward take the screen.
				StepUntil(() => SubScene() is VersusMatchResultScene);
				server::GameServer.Versus.Game game = Assert.Single(ServerData(server, "versus-test-team").games);
				Assert.Equal(Versus.eStatus.MatchResult, versusMgr.status);
				Assert.Equal(game.home, versusMgr.matchDataMgr.gameResult.gameScore.homeScore);
				Assert.Equal(game.away, versusMgr.matchDataMgr.gameResult.gameScore.awayScore);
				Assert.Equal(game.rankPoint, versusMgr.vsSimulation.rateInfo.currSeasonCurrPoint);
				Assert.True(versusMgr.matchDataMgr.gameReward.matchPoint > 0);
				Assert.NotEqual(0, versusMgr.matchDataMgr.gameReward.pickItem.itemID);
				// The result page's score board shows the game's runs: away on top, home below.
				Assert.Contains(Live<VersusMatchResultViewUI>().GetComponentsInChildren<MatchScoreBoardItemUI>(), item => item.name == "R_Item"
					&& item.transform.Find("label_TopValue").GetComponent<UILabel>().text == game.away.ToString() && item.transform.Find("label_BotValue").GetComponent<UILabel>().text == game.home.ToString());

				// Its pages (result, the reward's pick, the reward) lead back to the mode's screen; the
				// result's game record opens on both teams' records.
				VersusMatchResultScene result = (VersusMatchResultScene)SubScene();
				result.OnClickGameRecord();
				Assert.NotNull(Live<VersusMatchRecordBoxUI>());
				VersusMatchRecordBoxUI.Close();
				result.OnNextPage();
				result.OnPickItem();
				result.OnNextPage();
				Assert.Equal(VersusMatchResultScene.Page.RewardView, result.resultPage);
				result.OnNextPage();
				StepUntil(() => SubScene() is VersusModeScene);

				// The mode's info asked again holds the game and its points.
				((VersusScene)AppScene.scene).sceneProtocol.OnSend_R_VERSUS_INFO(Versus.eModeType.Simulation);
				StepUntil(() => versusMgr.vsSimulation.vsHistory.matchResultPoints.Count == 1);
				Assert.Equal(ServerData(server, "versus-test-team").rankPoint, versusMgr.vsSimulation.vsHistory.dayPoints[0].rankPoint);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		/// <summary>Joins from the simulation item of VersusMain's list and goes through the result's
		/// pages back to the mode's screen, which asks for the mode's info again.</summary>
		static void PlayFromTheList()
		{
			VersusMainListItem item = null;
			StepUntil(() => (item = EngineLoop.AllObjects.Where(go => go.activeInHierarchy && go.name == "List_Tutorial_ModeTypeItem.0")
				.Select(go => go.GetComponent<VersusMainListItem>()).FirstOrDefault()) != null);
			Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_INFO);
			item.OnClick_MatchJoin();
			StepUntil(() => SubScene() is VersusMatchStartScene);
			StepUntil(() => SubScene() is VersusMatchResultScene);
			VersusMatchResultScene result = (VersusMatchResultScene)SubScene();
			result.OnNextPage();
			result.OnPickItem();
			result.OnNextPage();
			result.OnNextPage();
			StepUntil(() => SubScene() is VersusModeScene);
		}

		[Fact]
		public void MatchesFromTheListShowTheirResultsAndPointsAndTheWeeksRewardAndMoneyFollow()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				server::GameServer.Account account = server.accounts.FindOrCreate("versus-list-team");
				account.teamNo = 2;
				EnterVersusMain(server, "versus-list-team");
				VersusManager versusMgr = Singleton<VersusManager>.Inst;

				// Two matches, each joined from the list.
				PlayFromTheList();
				((VersusScene)AppScene.scene).sceneMgr.ChangeState(VersusSubScene.Type.VersusMain);
				PlayFromTheList();
				((VersusScene)AppScene.scene).sceneMgr.ChangeState(VersusSubScene.Type.VersusMain);
				Versus.History history = versusMgr.vsSimulation.vsHistory;
				StepUntil(() => history.matchResultPoints.Count == 2 && versusMgr.vsSimulation.resultInfo.playCount == 2);

				// Each shows its result as eMatchResult reads it (the user plays home) and the points
				// it gave or took.
				System.Collections.Generic.List<server::GameServer.Versus.Game> games = ServerData(server, "versus-list-team").games;
				for (int i = 0; i < 2; i++)
				{
					Versus.MatchPoint point = history.matchResultPoints[i];
					server::GameServer.Versus.Game game = games[1 - i];
					Assert.Equal(game.home, point.homeScore);
					Versus.eMatchResult expected = game.home > game.away ? Versus.eMatchResult.HomeWin : game.home < game.away ? Versus.eMatchResult.AwayWin : Versus.eMatchResult.Draw;
					Assert.Equal(expected, (Versus.eMatchResult)point.result);
					Assert.Equal(expected == Versus.eMatchResult.HomeWin ? 20 : expected == Versus.eMatchResult.AwayWin ? -20 : 0, point.rankPoint);
				}

				// The week's reward is the week's two games and the points after them; the money
				// follows the matches' rewards into the lobby.
				Assert.Equal(ServerData(server, "versus-list-team").rankPoint, versusMgr.vsSimulation.resultInfo.rankPoint);
				Assert.False(versusMgr.vsSimulation.isPrevResultValid);
				Assert.Empty(versusMgr.vsSimulation.rewardInfo.rewardItems);

				// Five games this week (VersusDefine's count) earn the items of the rank's row.
				lock (ServerData(server, "versus-list-team"))
				{
					for (int i = 0; i < 3; i++)
						games.Add(new server::GameServer.Versus.Game());
				}
				// (The history that followed the results may have come before the list's own request was answered.)
				Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_INFO);
				((VersusScene)AppScene.scene).sceneProtocol.OnSend_R_VERSUS_INFO(Versus.eModeType.Simulation);
				StepUntil(() => versusMgr.vsSimulation.resultInfo.playCount == 5 && versusMgr.vsSimulation.isPrevResultValid);
				int rank = versusMgr.vsSimulation.resultInfo.rank_Point;
				VersusNewResultRewardData row = VersusNewWeeklyResultRewardTBL.GetData(Versus.eModeType.Simulation, Versus.eRankKind.UserRank, rank);
				Assert.Equal(row.rewardItemId1, versusMgr.vsSimulation.rewardInfo.rewardItems[0].item.itemID);
				Assert.Equal(row.rewardItemValue1, versusMgr.vsSimulation.rewardInfo.rewardItems[0].item.itemCount);
				// The simulation item's previous result opens the week's reward with the rank's money and items.
				EngineLoop.AllObjects.First(go => go.activeInHierarchy && go.name == "List_Tutorial_ModeTypeItem.0").GetComponent<VersusMainListItem>().OnClick_PrevResult();
				StepUntil(() => Live<VersusWeeklyRewardBoxUI>() != null);
				VersusWeeklyRewardBoxUI.Close();
				Assert.True(AppMaster.OnBack());
				StepUntil(() => AppScene.scene is GameModeScene);
				Assert.True(AppMaster.OnBack());
				StepUntil(() => Live<MainMenuSceneUI>() != null && Live<MainMenuSceneUI>().label_Gold.text == Manage.Utility.GetMoneyText(account.point));
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.ASERVER);
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void EachMatchWonBringsTheVersusTrophy()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				// Matches against the kept team until one is won (the server's draw), each through its result pages.
				EnterSimulation(server, "versus-trophy-team");
				server::GameServer.Versus.Data data = ServerData(server, "versus-trophy-team");
				Func<int> won = () => { lock (data) return data.games.Count(g => g.result == server::GameServer.Versus.WIN); };
				for (int match = 0; match < 20 && won() == 0; match++)
				{
					lock (data)
						data.tickets = server::GameServer.Versus.MAX_TICKET;
					((VersusModeScene)SubScene()).versusModeUI.OnClickInGameStart();
					StepUntil(() => SubScene() is VersusMatchResultScene);
					VersusMatchResultScene result = (VersusMatchResultScene)SubScene();
					result.OnNextPage();
					result.OnPickItem();
					result.OnNextPage();
					result.OnNextPage();
					StepUntil(() => SubScene() is VersusModeScene);
				}

				// The account holds a versus trophy (the TrophyTBL row of type 2) for each match won, none for the others.
				int held;
				server::GameServer.Mission.TrophiesOf(server.accounts.FindOrCreate("versus-trophy-team")).TryGetValue(server::GameServer.Versus.VERSUS_TROPHY, out held);
				Assert.Equal(1, won());
				Assert.Equal(won(), held);

				// The mode screen shows the rank the ranking list gives (first from the kept team's points on) and the win in a row.
				string rank = data.rankPoint >= server::GameServer.Versus.OPPONENT_POINT ? "1" : "2";
				Assert.Contains(EngineLoop.AllObjects.Where(go => go.activeInHierarchy && go.name == "label_NowRank"), go => go.GetComponent<UILabel>().text == rank);
				Assert.Equal(1, Singleton<VersusManager>.Inst.vsSimulation.rateInfo.nNowSuccessiveCount);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void TwoMatchesInARowAreInTheRecordTabAndTheMoneyFollowsWithoutLeavingVersus()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				EnterSimulation(server, "versus-row-team");
				// The first entry shows the tickets the server keeps.
				Assert.Equal(server::GameServer.Versus.MAX_TICKET, Singleton<VersusManager>.Inst.vsDescInfo.ticketCount);
				for (int match = 0; match < 2; match++)
				{
					((VersusModeScene)SubScene()).versusModeUI.OnClickInGameStart();
					StepUntil(() => SubScene() is VersusMatchResultScene);
					VersusMatchResultScene result = (VersusMatchResultScene)SubScene();
					result.OnNextPage();
					result.OnPickItem();
					result.OnNextPage();
					result.OnNextPage();
					StepUntil(() => SubScene() is VersusModeScene);
				}

				// Each result brought the history and the money: the record tab lists both games, the top bar the server's money.
				long money = server.accounts.FindOrCreate("versus-row-team").point;
				StepUntil(() => Live<MainTopUI>().GetComponentsInChildren<UILabel>().First(l => l.name == "label_Point").text == money.ToString("N0"));
				((VersusModeScene)SubScene()).versusModeUI.OnClickRecordHistory();
				StepUntil(() => Live<VersusHistoryBoxUI>() != null);
				Assert.Equal(2, Live<VersusHistoryBoxUI>().GetComponentsInChildren<VersusLatesMatchListItemUI>().Count(item => item.gameObject.activeInHierarchy));
				// Its counts and the week's games toward the reward are the server's kept games.
				System.Collections.Generic.List<server::GameServer.Versus.Game> games = ServerData(server, "versus-row-team").games;
				Func<string, string> label = name => Live<VersusHistoryBoxUI>().GetComponentsInChildren<UILabel>().First(l => l.name == name).text;
				Assert.Equal(games.Count(g => g.result == server::GameServer.Versus.WIN).ToString(), label("label_Win"));
				Assert.Equal(games.Count(g => g.result == server::GameServer.Versus.LOSE).ToString(), label("label_Lose"));
				Assert.Equal(games.Count(g => g.result == server::GameServer.Versus.DRAW).ToString(), label("label_Draw"));
				Assert.Equal("2/5", label("label_MinCount"));
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.ASERVER);
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void RankHistoryListsTheUserAndTheKeptTeamByPoints()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				VersusModeScene mode = EnterSimulation(server, "versus-rank-team");
				ServerData(server, "versus-rank-team").rankPoint = 1100;

				mode.versusModeUI.onRankHistory();
				StepUntil(() => Live<VersusHistoryBoxUI>() != null);
				Assert.Equal(VersusHistoryBoxUI.eTabType.RankTab, Live<VersusHistoryBoxUI>().selectTab);
				Assert.Contains(EngineLoop.AllObjects.SelectMany(go => go.GetComponents<UILabel>()), label => label.text == "Versus Team");
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void AModesRecordWithoutGamesShowsNoRowOfTheRecordShownBefore()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				ServerData(server, "versus-norow-team").games.Add(new server::GameServer.Versus.Game { home = 2, away = 1, result = server::GameServer.Versus.WIN });
				EnterVersusMain(server, "versus-norow-team");
				Func<string, VersusMainListItem> item = name => EngineLoop.AllObjects.Where(go => go.activeInHierarchy && go.name == "List_Tutorial_ModeTypeItem." + name)
					.Select(go => go.GetComponent<VersusMainListItem>()).FirstOrDefault();
				StepUntil(() => item("1") != null && Singleton<VersusManager>.Inst.vsSimulation.vsHistory.matchResultPoints.Count == 1);

				// The simulation's record lists its game; the action mode's, with none, lists no row.
				item("0").OnClick_History();
				StepUntil(() => Live<VersusHistoryBoxUI>() != null);
				VersusHistoryBoxUI box = Live<VersusHistoryBoxUI>();
				Func<int> rows = () => box.GetComponentsInChildren<VersusLatesMatchListItemUI>().Count(row => row.gameObject.activeInHierarchy);
				Assert.Equal(1, rows());
				box.OnClose();
				item("1").OnClick_History();
				StepUntil(() => box.isActive && box.modeType == Versus.eModeType.Action);
				Assert.Equal(0, rows());
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void AVersusTicketBoughtFromTheModeScreensShopIsCountedAtTheClose()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				server.accounts.FindOrCreate("versus-ticket-shop").point = 100;
				VersusModeScene mode = EnterSimulation(server, "versus-ticket-shop");

				// The ticket button opens the items' tab: the versus ticket, bought for points, is counted at the close.
				mode.versusModeUI.OnClickVerusTicket();
				StepUntil(() => ShopPopUp.Inst != null && ShopPopUp.Inst.productList.Exists(goods => goods.goodsID == 5006));
				EngineLoop.AllObjects.Single(go => go.activeInHierarchy && go.name == "Goods_5006").GetComponent<ElementShop>().OnClick();
				Live<ShopProductUI>().OnClickBuy();
				StepUntil(() => Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT) == 0);
				ShopPopUp.CloseBox();
				StepUntil(() => Singleton<VersusManager>.Inst.vsDescInfo.ticketCount == server::GameServer.Versus.MAX_TICKET + 1);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void AJoinWithoutTicketsIsRefusedAndTheScreenStays()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				VersusModeScene mode = EnterSimulation(server, "versus-noticket-team");
				ServerData(server, "versus-noticket-team").tickets = 0;

				mode.versusModeUI.OnClickInGameStart();
				StepUntil(() => Live<MessageBoxUI>() != null);
				Assert.IsType<VersusModeScene>(SubScene());
				Assert.Empty(ServerData(server, "versus-noticket-team").games);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void TheModeListsPreviousResultOpensTheWeeksReward()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				EngineLoop.Reset();
				PlayerPrefs.DeleteAll();
				PlayerPrefs.SetString("hive.localPlayerId", "versus-list-team");
				server.accounts.FindOrCreate("versus-list-team").teamName = "Versus Team";
				Net.GServer.OnDefault();
				AppScene.Load(SceneType.LogoScene, true);
				StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
				Live<LoginSceneUI>().OnClick_EnterGame();
				StepUntil(() => AppScene.scene is MainMenuScene);
				Live<MainMenuSceneUI>().OnPlayMode();
				StepUntil(() => AppScene.scene is GameModeScene);
				((GameModeScene)AppScene.scene).sceneUI.OnVersus();
				StepUntil(() => SubScene() is VersusMainScene && Live<VersusMainSceneUI>() != null);

				// The list's item of each mode; its previous result opens the week's reward.
				Live<VersusMainSceneUI>().Refresh();
				Live<VersusMainListItem>().OnClick_PrevResult();
				StepUntil(() => Live<VersusWeeklyRewardBoxUI>() != null);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void TheSimulationItemsLineupShowsItsModesRecords()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				EnterVersusMain(server, "versus-lineup-team");
				VersusManager versusMgr = Singleton<VersusManager>.Inst;
				((VersusScene)AppScene.scene).sceneProtocol.OnSend_R_VERSUS_PLAYER_RECORD();
				StepUntil(() => versusMgr.vsSimulation.userRecords.batterRecords.Count > 0);

				// The server keeps the batters' records in simulation only: its item's lineup shows them.
				VersusMainListItem item = null;
				StepUntil(() => (item = EngineLoop.AllObjects.Where(go => go.activeInHierarchy && go.name == "List_Tutorial_ModeTypeItem.0")
					.Select(go => go.GetComponent<VersusMainListItem>()).FirstOrDefault()) != null);
				item.OnClick_LineupView();
				StepUntil(() => Live<VersusLineupViewBoxUI>() != null);
				Live<VersusLineupViewBoxUI>().OnClickBatter();
				Assert.Contains(Live<VersusLineupViewBoxUI>().GetComponentsInChildren<LineupViewCardItemUI>(), card => card.transform.Find("label_Record").GetComponent<UILabel>().text == ".000");
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void TurnVersusShowsTheWeekAndTheRunningMatchAgainstTheKeptTeam()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				EnterLobby(server, "turnversus-test-team", "Turn Team");

				AppScene.Load(SceneType.TurnVersusScene);
				StepUntil(() => Singleton<TurnVersusManager>.Inst.matchInfos.Count == 1);
				Assert.Equal(server::GameServer.Versus.OPPONENT_NAME, Singleton<TurnVersusManager>.Inst.matchInfos[0].otherTeamName);
				Assert.Equal(1, Singleton<TurnVersusManager>.Inst.weeklyInfo.weeklyNo);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void ATurnIsPlayedInTheGameSceneAndTheFinishedMatchShowsItsResult()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				EnterLobby(server, "turnversus-play-team", "Turn Team");
				AppScene.Load(SceneType.TurnVersusScene);
				TurnVersusManager turnVsMgr = Singleton<TurnVersusManager>.Inst;
				StepUntil(() => turnVsMgr.matchInfos.Count == 1 && AppScene.scene is TurnVersusScene);
				uint matchIDx = turnVsMgr.matchInfos[0].matchIDx;

				// A match id that is not running is refused: the scene stays and says so.
				((TurnVersusScene)AppScene.scene).sceneUI.OnClickPlay(matchIDx + 50);
				StepUntil(() => Live<MessageBoxUI>() != null);
				Assert.IsType<TurnVersusScene>(AppScene.scene);

				// The last inning's turn: the match loads into the game scene, the user's half ends
				// and the inning's end answers the turn's points and the match's end.
				server::GameServer.Versus.Of(server.accounts.FindOrCreate("turnversus-play-team")).turnMatches[0].inning = server::GameServer.Versus.TURN_INNINGS;
				((TurnVersusScene)AppScene.scene).sceneUI.OnClickPlay(matchIDx);
				StepUntil(() => AppScene.scene is GamePlayScene && ((GamePlayScene)AppScene.scene).sceneMgr.currentState == GamePlayScene.State.GamePlay);
				Assert.Equal("Turn Team", turnVsMgr.matchDataMgr.teamMgr.awayTeam.teamName);
				Match.GameKeeper.OnSend_INGAME_TURNEND();
				Match.GameKeeper.OnSend_INGAME_INNINGCHANGE();
				Assert.True(Match.GameKeeper.isPauseInningChange);
				StepUntil(() => Match.GameKeeper.isPauseInningChange == false);
				Assert.True(turnVsMgr.curInningPoint > 0);
				// The match's end: its result shows, then the game goes back to the turn-versus screen.
				StepUntil(() => Live<GameTurnVersusResultUI>() != null);
				StepUntil(() => AppScene.scene is TurnVersusScene);

				// Back on the turn-versus screen the match is a finished one; its record shows the result.
				AppScene.Load(SceneType.TurnVersusScene);
				StepUntil(() => AppScene.scene is TurnVersusScene && turnVsMgr.historyMatchInfos.Count == 1);
				((TurnVersusScene)AppScene.scene).sceneUI.OnClickMatch(matchIDx);
				StepUntil(() => Live<TurnVersusHistoryBoxUI>() != null);
				Assert.True(turnVsMgr.GetMatchInfoEx(matchIDx).isMatchEnd);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void TurnVersusOpensFromTheModeHubAndTheTurnEndsAtItsThirdOutWithItsResult()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				Packet.Unlock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INNING_END);
				EnterLobby(server, "turnversus-hub-team", "Hub Team");

				// The mode hub opens turn versus as it opens the other modes.
				Live<MainMenuSceneUI>().OnPlayMode();
				StepUntil(() => AppScene.scene is GameModeScene);
				((GameModeScene)AppScene.scene).sceneUI.OnTurnVersus();
				TurnVersusManager turnVsMgr = Singleton<TurnVersusManager>.Inst;
				StepUntil(() => AppScene.scene is TurnVersusScene && turnVsMgr.matchInfos.Count == 1);
				uint matchIDx = turnVsMgr.matchInfos[0].matchIDx;
				((TurnVersusScene)AppScene.scene).sceneUI.OnClickPlay(matchIDx);
				StepUntil(() => AppScene.scene is GamePlayScene && ((GamePlayScene)AppScene.scene).sceneMgr.currentState == GamePlayScene.State.GamePlay);
				Match.GameManager gameMgr = Match.Instance.gameMgr;

				// The user bats its half, swinging at every pitch, to the third out: the turn goes to
				// the server and its result shows; the other half is not played.
				bool thirdOut = false, resultShown = false, otherHalf = false, laidOnSpline = false;
				int runs = 0;
				StepUntil(() =>
				{
					Match.StateType state = AppScene.scene is GamePlayScene ? gameMgr.GetGameState() : Match.StateType.None;
					// Each pitch is laid on its spline from the ball to the spot it was aimed at.
					laidOnSpline |= state == Match.StateType.Throw && gameMgr.ballMgr.splineBall != null && gameMgr.ballMgr.splineZeroPos.x == gameMgr.gameInfo.pitchPos.x;
					if (state == Match.StateType.Throw && gameMgr.gameInfo.isSwing == false)
						Live<MatchBatterUI>().OnSwing();
					if (state == Match.StateType.TurnEnd && gameMgr.gameInfo.outCount == 3)
					{
						thirdOut = true;
						runs = gameMgr.gameInfo.awayScore;
					}
					resultShown |= state == Match.StateType.ChangeInning && Live<GameTurnVersusTurnResultUI>() != null;
					otherHalf |= state == Match.StateType.PitchAndSteal && gameMgr.gameInfo.inningType == Match.InningType.Bottom;
					return AppScene.scene is TurnVersusScene;
				}, 120);
				Assert.True(thirdOut && resultShown && laidOnSpline);
				Assert.False(otherHalf);

				// Back on the turn-versus screen the match shows the new score and the next turn, as
				// the server keeps them.
				server::GameServer.Versus.TurnMatch match = server::GameServer.Versus.Of(server.accounts.FindOrCreate("turnversus-hub-team")).turnMatches[0];
				StepUntil(() => turnVsMgr.matchInfos.Count == 1 && turnVsMgr.matchInfos[0].inning == 2);
				Assert.Equal(runs, match.userScore);
				Assert.Equal(match.userScore, turnVsMgr.matchInfos[0].userScore);
				Assert.Equal(match.otherScore, turnVsMgr.matchInfos[0].otherScore);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void TheTurnsRecordsAndPlaysShowInTheMatchsHistoryBoxAlsoAfterANewLogin()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				Packet.Unlock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INNING_END);
				EnterLobby(server, "turnversus-record-team", "Record Team");
				AppScene.Load(SceneType.TurnVersusScene);
				TurnVersusManager turnVsMgr = Singleton<TurnVersusManager>.Inst;
				StepUntil(() => turnVsMgr.matchInfos.Count == 1 && AppScene.scene is TurnVersusScene);
				uint matchIDx = turnVsMgr.matchInfos[0].matchIDx;
				((TurnVersusScene)AppScene.scene).sceneUI.OnClickPlay(matchIDx);
				StepUntil(() => AppScene.scene is GamePlayScene && ((GamePlayScene)AppScene.scene).sceneMgr.currentState == GamePlayScene.State.GamePlay);
				Match.GameManager gameMgr = Match.Instance.gameMgr;

				// The user's batters bat, swinging at every pitch, to the third out.
				Func<BatterRecord, string> line = r => r.subID + ":" + string.Join(",", r.record);
				string batted = null;
				int plays = 0;
				StepUntil(() =>
				{
					Match.StateType state = AppScene.scene is GamePlayScene ? gameMgr.GetGameState() : Match.StateType.None;
					if (state == Match.StateType.Throw && gameMgr.gameInfo.isSwing == false)
						Live<MatchBatterUI>().OnSwing();
					if (batted == null && state == Match.StateType.TurnEnd && gameMgr.gameInfo.outCount == 3)
					{
						batted = string.Join(" ", gameMgr.gameRecorder.awayTeam.GetTeamRecord().batterRecords.Select(line));
						plays = gameMgr.gameSituation.count;
					}
					return AppScene.scene is TurnVersusScene;
				}, 120);
				Assert.True(plays > 0);

				for (int login = 0; login < 2; login++)
				{
					// The match's history box holds the turn's records and plays, as the server kept them.
					if (login == 1)
					{
						EnterLobby(server, "turnversus-record-team", "Record Team");
						AppScene.Load(SceneType.TurnVersusScene);
					}
					StepUntil(() => AppScene.scene is TurnVersusScene && turnVsMgr.matchInfos.Count == 1 && turnVsMgr.matchInfos[0].inning == 2);
					((TurnVersusScene)AppScene.scene).sceneUI.OnClickMatch(matchIDx);
					StepUntil(() => Live<TurnVersusHistoryBoxUI>() != null);
					TurnVersusHistoryBoxUI box = Live<TurnVersusHistoryBoxUI>();
					Func<MatchPlayerRecordListItemUI[]> rows = () => box.GetComponentsInChildren<MatchPlayerRecordListItemUI>().Where(i => i.gameObject.activeInHierarchy).ToArray();
					Match.GameResult result = turnVsMgr.GetMatchInfoEx(matchIDx).matchResult;
					box.OnToggle_BatterRecord();
					Assert.Equal(batted, string.Join(" ", result.awayTeamRecord.batterRecords.Select(line)));
					Assert.Equal(batted.Split(' ').Length, rows().Length);
					// The nine of the DH line-up, no pitcher among them.
					Assert.Equal(Match.Team.BATTER_COUNT, rows().Length);
					Assert.All(rows(), r => Assert.Contains(r.GetComponentsInChildren<UILabel>(), l => !string.IsNullOrEmpty(l.text)));
					// Each batter's row has his order and position as his plays have them, and the runs each scored add up to the user's.
					Assert.All(Enumerable.Range(0, plays).Select(i => result.gameSituation[i]).Where(s => s.position < PlayerPosition.SP), s => Assert.Contains(result.awayTeamRecord.batterRecords, r => r.subID == s.playerID && r.position == (int)s.position && r.lineup == s.index && r.order == 1));
					Assert.Equal(ServerData(server, "turnversus-record-team").turnMatches[0].userScore, result.awayTeamRecord.batterRecords.Sum(r => r.GetRecord(BatterRecord.Type.Runs)));
					// The kept team's half: its runs against the user's starter, who got its three outs.
					box.OnToggle_PitcherRecord();
					PitcherRecord starter = result.awayTeamRecord.pitcherRecords.Single();
					Assert.Equal(new[] { 3, ServerData(server, "turnversus-record-team").turnMatches[0].otherScore, (int)PlayerPosition.SP },
						new[] { starter.GetRecord(PitcherRecord.Type.Outs), starter.GetRecord(PitcherRecord.Type.PRuns), starter.position });
					Assert.Single(rows());
					box.OnToggle_MatchRecord();
					Assert.Equal(plays, result.gameSituation.count);
					box.OnClose();
				}
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}
	}
}
