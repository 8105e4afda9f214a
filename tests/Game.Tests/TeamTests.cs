/*
 * Drives the client's team-management screens by calling their click handlers directly and
 * stepping the engine loop, while a game server from the `server` assembly runs in the same
 * process. Each test starts that server on the configured port and may seed account data first. It
 * then logs in through StartInLobby, reaches a screen through OpenRoster, Move or OpenUniform, and
 * checks both the client's managers and the server's kept team data through Kept. StepUntil is the
 * only wait: it pumps frames until the server's answers have reached the UI. The engine loop,
 * PlayerPrefs and the client singletons are shared by all tests and are reset at each login, and
 * every test stops its server in a finally block.
 */
extern alias server;

using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The roster and lineup of team management, from the lobby's team button, against the stand-in server.
	public class TeamTests
	{
		/// <summary>
		/// Returns the first component of type T on any active object, or null when there is none,
		/// so it works as a polling probe inside StepUntil conditions; when several exist, the
		/// order of EngineLoop.AllObjects decides which one is returned.
		/// </summary>
		static T Live<T>() where T : Component
		{
			return EngineLoop.AllObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).FirstOrDefault();
		}

		static void StepUntil(Func<bool> done)
		{
			Stopwatch watch = Stopwatch.StartNew();
			// The loop ends early only when done() holds; otherwise it keeps going while either
			// budget remains, so it stops after both ten seconds' worth of frames and ten
			// wall-clock seconds have passed (at 30 frames per second, at least 300 frames and at
			// least 10 s).
			for (int frame = 0; done() == false && (frame < 10 * EngineLoop.FramesPerSecond || watch.Elapsed.TotalSeconds < 10); ++frame)
			{
				EngineLoop.Step();
				// The sleep gives the server's threads time to answer between frames.
				Thread.Sleep(5);
			}
			// A timeout fails the test here rather than letting the caller go on with a condition
			// that never became true.
			Assert.True(done());
		}

		// A user with a team logs in on the server of the settings and reaches the lobby.
		static server::GameServer.Server StartInLobby(string userID)
		{
			return StartInLobby(server::GameServer.Server.Start(server::GameServer.Program.ConfigPort()), userID);
		}

		/// <summary>
		/// Takes an already started server so that tests can seed its accounts before login, or log
		/// in again to the same server and find the data it kept.
		/// </summary>
		static server::GameServer.Server StartInLobby(server::GameServer.Server server, string userID)
		{
			// Clears the engine objects and stored preferences a previous test left behind, so
			// every login starts from the logo scene.
			EngineLoop.Reset();
			PlayerPrefs.DeleteAll();
			// This preference selects the account the client logs in as.
			PlayerPrefs.SetString("hive.localPlayerId", userID);
			// FindOrCreate keeps any cards, items or points seeded before this call; only the team
			// name is set.
			server.accounts.FindOrCreate(userID).teamName = "Team " + userID;
			Net.GServer.OnDefault();
			AppScene.Load(SceneType.LogoScene, true);
			// Both conditions are needed, because the login scene's UI can exist before the server
			// login has finished, and the reverse.
			StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
			Live<LoginSceneUI>().OnClick_EnterGame();
			StepUntil(() => Live<MainMenuScene>() != null);
			return server;
		}

		// The team button of the lobby, then the roster A screen.
		static TeamManageRosterScene OpenRoster()
		{
			// MainMenuScene can exist before its sceneUI is set, and the team button needs that
			// UI.
			StepUntil(() => Live<MainMenuScene>() != null && Live<MainMenuScene>().sceneUI != null);
			Live<MainMenuScene>().sceneUI.OnTeamManageMent();
			StepUntil(() => Live<TeamManageScene>() != null && Live<TeamManageScene>().sceneMgr != null);
			TeamManageScene scene = Live<TeamManageScene>();
			scene.OnMove((int)TeamManageSubScene.Type.Roster_A);
			// The cast relies on OnMove having set currentObject to the roster screen
			// synchronously.
			return (TeamManageRosterScene)scene.sceneMgr.currentObject;
		}

		/// <summary>
		/// Called from every test's finally block, so the server on the configured port is stopped
		/// even when an assertion fails, and the next test can start its own.
		/// </summary>
		static void Stop(server::GameServer.Server server)
		{
			Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
			server.Stop();
		}

		// Players the user recruited earlier sit on the bench (outside the lineup).
		static void Bench(server::GameServer.Server server, string userID, params int[] playerIDs)
		{
			server::GameServer.Account account = server.accounts.FindOrCreate(userID);
			account.teamName = "Team " + userID;
			server::GameServer.Team.Data team = server::GameServer.Team.Of(account);
			foreach (int playerID in playerIDs)
				team.cards.Add(new server::GameServer.Team.Card { uid = team.cards.Count + 1, playerID = playerID });
		}

		/// <summary>
		/// Reads the team straight from the server's account store, so asserts on it check what was
		/// saved rather than what the client shows.
		/// </summary>
		static server::GameServer.Team.Data Kept(server::GameServer.Server server, string userID)
		{
			return server::GameServer.Team.Of(server.accounts.FindOrCreate(userID));
		}

		/// <summary>
		/// Same path as OpenRoster, but to any sub-screen; callers cast the result to the screen
		/// they expect.
		/// </summary>
		static TeamManageSubScene Move(TeamManageSubScene.Type type)
		{
			StepUntil(() => Live<MainMenuScene>() != null && Live<MainMenuScene>().sceneUI != null);
			Live<MainMenuScene>().sceneUI.OnTeamManageMent();
			StepUntil(() => Live<TeamManageScene>() != null && Live<TeamManageScene>().sceneMgr != null);
			Live<TeamManageScene>().OnMove((int)type);
			return (TeamManageSubScene)Live<TeamManageScene>().sceneMgr.currentObject;
		}

		[Fact]
		public void SwappedStarterAndBattingOrderAreKeptAfterReEntry()
		{
			server::GameServer.Server server = StartInLobby("team-test-swap");
			try
			{
				TeamManageRosterScene roster = OpenRoster();
				roster.ChangeLineupType(TeamManage.Roster.LineupType.Pitcher, true);
				// The starting pitchers are cards 1 to 4 in that order.
				Assert.Equal(new[] { 1, 2, 3, 4 }, roster.lineupList.Select(p => p.uniqueID));
				roster.OnClickDetail(1);

				// The starter and the reliever trade places.
				roster.OnClickLineupCard(roster.lineupList[0]);
				// Two picked cards make a swap; ApplyChangeStep sends it, and the list changes
				// only after the server answers, hence the wait.
				roster.OnClickLineupCard(roster.lineupList[2]);
				roster.ApplyChangeStep();
				StepUntil(() => roster.lineupList[0].uniqueID == 3);

				// The first two batters trade their order.
				roster.ChangeLineupType(TeamManage.Roster.LineupType.Batter, true);
				// With DH on, the lineup shown is the one with DH, which the server keeps in
				// `lineup`.
				roster.ChangeDH(true);
				roster.Apply();
				Assert.Equal(5, roster.lineupList[0].uniqueID);
				roster.OnClickLineupCard(roster.lineupList[0]);
				roster.OnClickLineupCard(roster.lineupList[1]);
				roster.ApplyChangeStep();
				StepUntil(() => roster.lineupList[0].uniqueID == 6);

				// Out to the lobby and back: the server and the screen show the new order.
				AppScene.Load(SceneType.MainMenuScene);
				StepUntil(() => Live<MainMenuScene>() != null);
				roster = OpenRoster();
				roster.ChangeLineupType(TeamManage.Roster.LineupType.Pitcher, true);
				// Cards 1 and 3 have traded places and the other two have not moved.
				Assert.Equal(new[] { 3, 2, 1, 4 }, roster.lineupList.Select(p => p.uniqueID));
				server::GameServer.Team.Data kept = server::GameServer.Team.Of(server.accounts.FindOrCreate("team-test-swap"));
				// Index 0 for both the new starter and the new first batter shows the server saved
				// both swaps in the DH lineup.
				Assert.Equal(0, kept.lineup.Find(s => s.uid == 3).index);
				Assert.Equal(0, kept.lineup.Find(s => s.uid == 6).index);
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void BatterTabShowsTheLineupWithoutDHAndTheDHButtonsSwitchIt()
		{
			server::GameServer.Server server = StartInLobby("team-test-dh");
			try
			{
				TeamManageRosterScene roster = OpenRoster();
				TeamManageRosterSceneUI ui = Live<TeamManageRosterSceneUI>();
				ui.OnClickBatter();
				ui.OnClick_DHx();
				// The eight fielders; the pitcher bats in the DH's place.
				Assert.Equal(new[] { 5, 6, 7, 8, 9, 10, 11, 12, 1 }, roster.lineupList.Select(p => p.uniqueID));
				Assert.Equal(9, Live<TeamManageLineupGroupUI>().GetComponentsInChildren<TeamManageCardItem>().Length);

				// Two batters trade their order in the lineup without DH only.
				roster.OnClickLineupCard(roster.lineupList[0]);
				roster.OnClickLineupCard(roster.lineupList[1]);
				roster.ApplyChangeStep();
				StepUntil(() => roster.lineupList[0].uniqueID == 6);
				// The swap went only into lineupWithoutDH: card 5 is second there but still first
				// in the DH lineup.
				Assert.Equal(1, Kept(server, "team-test-dh").lineupWithoutDH.Find(s => s.uid == 5).index);
				Assert.Equal(0, Kept(server, "team-test-dh").lineup.Find(s => s.uid == 5).index);

				ui.OnClick_DHo();
				// With DH on, card 13 takes the ninth spot the pitcher held.
				Assert.Equal(new[] { 5, 6, 7, 8, 9, 10, 11, 12, 13 }, roster.lineupList.Select(p => p.uniqueID));
				Assert.Equal(9, Live<TeamManageLineupGroupUI>().GetComponentsInChildren<TeamManageCardItem>().Length);
				// Each batter's position, its name by playerdefineposition.tbl.
				Assert.Equal(new[] { "C", "1B", "2B", "3B", "SS", "LF", "CF", "RF", "DH" }, Live<TeamManageLineupGroupUI>().GetComponentsInChildren<TeamManageCardItem>().Select(c => c.gameObject.FindChildComponentByName<UILabel>("label_LineupPosition").text));
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void LineupWithoutDHBatsTheNewStarterAlsoAfterANewLogin()
		{
			server::GameServer.Server server = StartInLobby("team-test-dh-starter");
			try
			{
				TeamManageRosterScene roster = OpenRoster();
				roster.ChangeLineupType(TeamManage.Roster.LineupType.Pitcher, true);
				roster.OnClickLineupCard(roster.lineupList[0]);
				roster.OnClickLineupCard(roster.lineupList[2]);
				roster.ApplyChangeStep();
				StepUntil(() => roster.lineupList[0].uniqueID == 3);
				Live<TeamManageRosterSceneUI>().OnClickBatter();
				Live<TeamManageRosterSceneUI>().OnClick_DHx();
				// The lineup without DH now ends with card 3, the new starter, not card 1.
				Assert.Equal(new[] { 5, 6, 7, 8, 9, 10, 11, 12, 3 }, roster.lineupList.Select(p => p.uniqueID));

				// Only the client disconnects; the same server and its accounts stay up for the
				// second login.
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				StartInLobby(server, "team-test-dh-starter");
				roster = OpenRoster();
				Live<TeamManageRosterSceneUI>().OnClickBatter();
				Live<TeamManageRosterSceneUI>().OnClick_DHx();
				Assert.Equal(new[] { 5, 6, 7, 8, 9, 10, 11, 12, 3 }, roster.lineupList.Select(p => p.uniqueID));
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void SwapWithOneCardPickedIsRefusedAndNothingChanges()
		{
			server::GameServer.Server server = StartInLobby("team-test-refuse");
			try
			{
				TeamManageRosterScene roster = OpenRoster();
				roster.ChangeLineupType(TeamManage.Roster.LineupType.Pitcher, true);
				roster.OnClickLineupCard(roster.lineupList[0]);
				roster.ApplyChangeStep();
				// A fixed number of frames rather than StepUntil, because the expected result is
				// that nothing changes, so there is no condition to wait for.
				for (int i = 0; i < 20; ++i)
				{
					EngineLoop.Step();
					Thread.Sleep(5);
				}

				Assert.True(roster.setInfo.isDestCard);
				Assert.Equal(new[] { 1, 2, 3, 4 }, roster.lineupList.Select(p => p.uniqueID));
				server::GameServer.Team.Data kept = server::GameServer.Team.Of(server.accounts.FindOrCreate("team-test-refuse"));
				// The server still holds card 1 as the starter.
				Assert.Equal(0, kept.lineup.Find(s => s.uid == 1).index);
			}
			finally
			{
				Stop(server);
			}
		}
			[Fact]
		public void PlayerDetailOpensFromTheRoster()
		{
			server::GameServer.Server server = StartInLobby("team-test-detail");
			try
			{
				TeamManageRosterScene roster = OpenRoster();
				roster.OnClickDetail(roster.lineupList[0].uniqueID);
				StepUntil(() => Live<PlayerDetailBoxUI>() != null);

				// Assert.Same checks that the box got the very object in the lineup list.
				Assert.Same(roster.lineupList[0], Live<PlayerDetailBoxUI>().setInfo.mainPlayer);
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void BenchPitcherBecomesTheStarter()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			// With the 13 starting cards, this bench card gets uid 14.
			Bench(server, "team-test-starter", 100302);		// a starter of another team
			StartInLobby(server, "team-test-starter");
			try
			{
				TeamManageRosterScene roster = OpenRoster();
				roster.ChangeLineupType(TeamManage.Roster.LineupType.Pitcher, true);
				roster.OnClickLineupCard(roster.lineupList[0]);
				// A lineup card and a bench card make the swap, instead of two lineup cards.
				roster.OnClickInvenCard(roster.invenList.Find(p => p.uniqueID == 14));
				roster.ApplyChangeStep();
				StepUntil(() => roster.lineupList[0].uniqueID == 14);

				// The old starter goes back to the bench, and the server's lineup drops it.
				Assert.Contains(roster.invenList, p => p.uniqueID == 1);
				Assert.Equal(0, Kept(server, "team-test-starter").lineup.Find(s => s.uid == 14).index);
				Assert.DoesNotContain(Kept(server, "team-test-starter").lineup, s => s.uid == 1);
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void BenchPlayerIsReleasedAndALineupPlayerIsRefused()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			// The new bench card gets uid 14; card 1 is in the lineup.
			Bench(server, "team-test-release", 100005);
			StartInLobby(server, "team-test-release");
			try
			{
				PlayerInvenScene inven = (PlayerInvenScene)Move(TeamManageSubScene.Type.PlayerInven);
				inven.OnClickCard(1);
				inven.OnClickRelease();
				inven.OnClickCard(1);
				inven.OnClickCard(14);
				inven.OnClickRelease();
				// Card 14 is gone only after the server's answer, so the wait is on the client's
				// card manager.
				StepUntil(() => Singleton<CardManager>.Inst.FindCard(14) == null);

				Assert.NotNull(Singleton<CardManager>.Inst.FindCard(1));
				// 14 cards before, one released, 13 kept.
				Assert.Equal(13, Kept(server, "team-test-release").cards.Count);
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void BenchStaffIsAssignedAndReleasedAndALeadingOneIsRefused()
		{
			server::GameServer.Server server = StartInLobby("team-test-staff");
			try
			{
				TeamManageRosterScene roster = OpenRoster();
				Roster team = Singleton<RosterManager>.Inst.FindRoster(1);
				// Staffs 1 to 3 fill the slots; 4 and 5 are on the bench.
				Assert.Equal(new[] { 1, 2, 3 }, team.GetLineupStaffs().Select(s => s.uniqueID));

				// The bench pitching coach takes the slot of the leading one.
				roster.OnClickStaffInvenCard(4);
				roster.ApplyStaffChange();
				StepUntil(() => team.GetLineupStaffs().Exists(s => s.uniqueID == 4));
				Assert.DoesNotContain(team.GetLineupStaffs(), s => s.uniqueID == 2);

				// The manager leads the team and stays; the replaced coach goes.
				roster.OnClickStaffInvenCard(1);
				roster.ReleaseStaff();
				roster.OnClickStaffInvenCard(2);
				roster.ReleaseStaff();
				StepUntil(() => Singleton<StaffManager>.Inst.FindCard(2) == null);

				Assert.NotNull(Singleton<StaffManager>.Inst.FindCard(1));
				// Staff 2 is gone and the manager, 1, stays; 4 and 5 remain in the list.
				Assert.Equal(new[] { 1, 3, 4, 5 }, Kept(server, "team-test-staff").staffs.Select(s => s.uid));
				// Staff 4 now fills the second slot, the one staff 2 held.
				Assert.Equal(4, Kept(server, "team-test-staff").staffSlots[1].uid);
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void ThreeBenchPlayersAreTradedForAnOfferAndALockedOneIsRefused()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			// These four bench cards get uids 14 to 17, and card 17 is locked on the server before
			// the client ever loads it.
			Bench(server, "team-test-trade", 100002, 100005, 100006, 100007);
			Kept(server, "team-test-trade").cards.Find(c => c.uid == 17).isLock = true;
			StartInLobby(server, "team-test-trade");
			try
			{
				TradeScene trade = (TradeScene)Move(TeamManageSubScene.Type.PlayerTrade);
				PlayerTradeUI ui = Live<PlayerTradeUI>();
				ui.OnClickCard(17);
				// Clicking a locked card selects nothing.
				Assert.Empty(ui.m_nTradeSelectInven);

				ui.OnClickCard(14);
				ui.OnClickCard(15);
				ui.OnClickCard(16);
				ui.OnClick_TradeBtn();
				Live<PlayerTradePopupUI>().OnClick_OK();
				StepUntil(() => trade.lstPlayerSuggest != null && trade.lstPlayerSuggest.Count == 1);
				// The traded cards leave the client as soon as the offer arrives, before one is
				// chosen.
				Assert.Null(Singleton<CardManager>.Inst.FindCard(14));

				int offered = trade.lstPlayerSuggest[0].nplayerUID;
				Live<TradeSceneUI>().OnClick_Trade_Select(0);
				// The chosen card gets uid 18: the numbering goes on past 17 and does not reuse
				// the freed 14 to 16.
				StepUntil(() => Singleton<CardManager>.Inst.FindCard(18) != null);

				Assert.Equal(offered, Singleton<CardManager>.Inst.FindCard(18).playerID);
				Assert.Empty(Kept(server, "team-test-trade").offers);
				// 17 cards, three traded away, one received: 15.
				Assert.Equal(15, Kept(server, "team-test-trade").cards.Count);
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void TheTradesOverallUpAddsItsCostToTheGoldShown()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			Bench(server, "team-test-trade-up", 100002, 100005, 100006, 100007);
			StartInLobby(server, "team-test-trade-up");
			try
			{
				Move(TeamManageSubScene.Type.PlayerTrade);
				StepUntil(() => Live<WaitingUI>() == null);		// the answers of the offer checks
				PlayerTradeUI ui = Live<PlayerTradeUI>();
				ui.OnClickCard(14);
				ui.OnClickCard(15);
				ui.OnClickCard(16);
				ui.OnClick_TradeBtn();
				StepUntil(() => Live<PlayerTradePopupUI>() != null);
				PlayerTradePopupUI popup = Live<PlayerTradePopupUI>();
				UILabel gold = popup.gameObject.FindChildComponentByName<UILabel>("label_GoldCost");
				// The expected total is computed from the popup's current gold before the toggle
				// changes it.
				int cost = int.Parse(gold.text) + GameCommonTBL.GetData(GameCommonData.TradeOverallUpPoint);

				popup.gameObject.FindChildComponentByName<UIToggle>("toggle_overallUp").value = true;
				popup.OnClick_OverallUp();
				// Compares the label text, so the gold must be shown as a plain integer.
				StepUntil(() => gold.text == cost.ToString());
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void TwoBenchCoachesAreTradedForAChosenOfferAndALockedOneIsRefused()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			server::GameServer.Account account = server.accounts.FindOrCreate("team-test-stafftrade");
			account.teamName = "Team team-test-stafftrade";
			account.point = 1000;
			// Staff 5 is locked on the server only, so the client sends the trade and the refusal
			// comes back from the server.
			Kept(server, "team-test-stafftrade").staffs.Find(s => s.uid == 5).isLock = true;
			StartInLobby(server, "team-test-stafftrade");
			try
			{
				// The two coaches off the slots (grade 1), with one step of the trade box bought.
				TradeScene trade = (TradeScene)Move(TeamManageSubScene.Type.PlayerTrade);
				StepUntil(() => Live<WaitingUI>() == null);		// the answers of the offer checks
				Live<TradeSceneUI>().OnClick_Coach();
				Live<StaffTradeUI>().OnClick_RosterCard(4, false);
				Live<StaffTradeUI>().OnClick_RosterCard(5, false);
				Live<StaffTradeInfoUI>().OnClick_OpenTradeBox();
				Live<StaffTradeBoxUI>().OnClick_FirstButton();
				Live<StaffTradeBoxUI>().OnClickOK();

				// The server holds the batting coach locked: nothing goes.
				StepUntil(() => Live<MessageBoxUI>() != null);
				Live<MessageBoxUI>().OnClickOk();
				Assert.NotNull(Singleton<StaffManager>.Inst.FindCard(4));
				// The refused trade costs no points.
				Assert.Equal(1000, account.point);

				Kept(server, "team-test-stafftrade").staffs.Find(s => s.uid == 5).isLock = false;
				Live<StaffTradeInfoUI>().OnClick_OpenTradeBox();
				Live<StaffTradeBoxUI>().OnClick_FirstButton();
				Live<StaffTradeBoxUI>().OnClickOK();
				StepUntil(() => trade.lstStaffSuggest != null && trade.lstStaffSuggest.Count == 2);
				Assert.Null(Singleton<StaffManager>.Inst.FindCard(4));
				Assert.Null(Singleton<StaffManager>.Inst.FindCard(5));
				// One step of the trade box cost 100 points, from 1000 to 900.
				Assert.Equal(900, account.point);

				// Out and back: the offers wait for a choice; the first is taken.
				AppScene.Load(SceneType.MainMenuScene);
				StepUntil(() => Live<MainMenuScene>() != null);
				trade = (TradeScene)Move(TeamManageSubScene.Type.PlayerTrade);
				// The offers come back from the server after re-entry, so they outlive the screen
				// that asked for them.
				StepUntil(() => trade.lstStaffSuggest != null && trade.lstStaffSuggest.Count == 2);
				int offered = trade.lstStaffSuggest[0].staff.staffID;
				Live<PlayerTradeSuggestUI>().OnClick_OK();
				StepUntil(() => Singleton<StaffManager>.Inst.FindCard(4) != null);		// the new card takes the free number

				Assert.Equal(offered, Singleton<StaffManager>.Inst.FindCard(4).staffID);
				// Unlike player cards, the new staff takes the lowest free uid: 4 and 5 left, and
				// the new one is 4.
				Assert.Equal(new[] { 1, 2, 3, 4 }, Kept(server, "team-test-stafftrade").staffs.Select(s => s.uid));
				Assert.Equal(offered, Kept(server, "team-test-stafftrade").staffs.Find(s => s.uid == 4).staffID);
				// Choosing an offer clears the server's pending staff offers.
				Assert.Empty(Kept(server, "team-test-stafftrade").staffOffers);
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void AutoSelectAfterAPickCountsEachSpareCoachOnceAndTooFewAreDropped()
		{
			server::GameServer.Server server = StartInLobby("team-test-staffauto");
			try
			{
				// The two coaches off the slots, one picked by hand: two are fewer than auto-select takes.
				Move(TeamManageSubScene.Type.PlayerTrade);
				StepUntil(() => Live<WaitingUI>() == null);
				Live<TradeSceneUI>().OnClick_Coach();
				Live<StaffTradeUI>().OnClick_RosterCard(4, false);
				Live<StaffTradeUI>().OnClick_AutoSelect();

				StepUntil(() => Live<MessageUI>() != null);
				// The message text is the string of ID 941022 from Manage.Utility.GetString,
				// compared as shown.
				Assert.Equal(Manage.Utility.GetString(941022), Live<MessageUI>().gameObject.FindChildComponentByName<UILabel>("label_Message").text);
				// Every small staff card is checked, so the hand-picked coach is unselected too.
				Assert.DoesNotContain(EngineLoop.AllObjects.SelectMany(go => go.GetComponents<StaffSmallCardUI>()), c => c.isSelected);
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void TwoBattersTradeFieldPositionsByThePickedCardsButton()
		{
			server::GameServer.Server server = StartInLobby("team-test-position");
			try
			{
				TeamManageRosterScene roster = OpenRoster();
				roster.ChangeLineupType(TeamManage.Roster.LineupType.Batter, true);
				roster.ChangeDH(true);
				roster.Apply();
				roster.OnClickLineupCard(roster.lineupList[0]);
				roster.OnClickLineupCard(roster.lineupList[1]);
				int[] uids = { roster.lineupList[0].uniqueID, roster.lineupList[1].uniqueID };
				// The two batters' field positions as the server holds them before the change.
				byte[] positions = uids.Select(uid => Kept(server, "team-test-position").lineup.Find(s => s.uid == uid).position).ToArray();
				EngineLoop.AllObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<TeamManageCardItem>()).First(c => c.uniqueID == uids[0]).OnClickPositionChange();
				// Waits both for the waiting overlay to close and for the server to hold the first
				// batter at the second one's position.
				StepUntil(() => Live<WaitingUI>() == null && Kept(server, "team-test-position").lineup.Find(s => s.uid == uids[0]).position == positions[1]);

				Assert.Equal(positions[0], Kept(server, "team-test-position").lineup.Find(s => s.uid == uids[1]).position);
				// Only the positions change; the two batters keep their batting order.
				Assert.Equal(uids, roster.lineupList.Take(2).Select(p => p.uniqueID));
			}
			finally
			{
				Stop(server);
			}
		}

		// The team button, the uniform button of the team lobby (it opens the equipment screen), then its uniform tab.
		static void OpenUniform()
		{
			EquipManageScene equip = (EquipManageScene)Move(TeamManageSubScene.Type.TeamUniform);
			// The equipment screen opens on its own tab, and onChange switches it to the uniform
			// list.
			equip.uiEquipManage.onChange((int)TeamManageSubScene.Type.TeamUniform);
			StepUntil(() => Live<TeamUniformListInfoUI>() != null);
		}

		// A uniform row of the uniform screen is picked and put on the selected roster (after the OK).
		static void PickUniform(int uid)
		{
			// First throws when no active row has this uid, so the uniform list must already be
			// shown.
			TeamUniformListItemUI row = EngineLoop.AllObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<TeamUniformListItemUI>()).First(r => r.uID == uid);
			row.OnClickUniform();
			// This only opens the confirmation; callers press OK on the message box that follows.
			Live<TeamUniformListInfoUI>().OnClickChange();
		}

		[Fact]
		public void UniformBoughtFromTheUniformScreensShopIsPutOn()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			server::GameServer.Account account = server.accounts.FindOrCreate("team-test-uniform-shop");
			// Exactly the product's price here: the purchase leaves 0 points.
			account.point = 500;
			StartInLobby(server, "team-test-uniform-shop");
			try
			{
				// The trade screen left first takes no refresh of the shop's close with it.
				Move(TeamManageSubScene.Type.PlayerTrade);
				StepUntil(() => Live<WaitingUI>() == null);		// its offer checks answered before it is left (their locks would stay)
				AppScene.Load(SceneType.MainMenuScene);

				// The screen's shop button opens the uniforms' tab: a uniform's row, bought for points.
				OpenUniform();
				Live<TeamUniformListInfoUI>().OnClickShop();
				StepUntil(() => ShopPopUp.Inst != null && ShopPopUp.Inst.productList.Exists(goods => goods.goodsID == 3002));
				// Single also proves that only one active product object carries this name.
				EngineLoop.AllObjects.Single(go => go.activeInHierarchy && go.name == "Goods_3002").GetComponent<ElementShop>().OnClick();
				Live<ShopProductUI>().OnClickBuy();
				StepUntil(() => Singleton<ItemManager>.Inst.GetItemByItemID(73000001) != null);
				Assert.Equal(0, account.point);

				// The shop closed, the uniform screen lists the uniform: it is put on.
				ShopPopUp.CloseBox();
				// The client's own inventory uid of the bought item is used to find its row.
				PickUniform(Singleton<ItemManager>.Inst.GetItemByItemID(73000001).nUniqueID);
				Live<MessageBoxUI>().OnClickOk();
				StepUntil(() => Singleton<RosterManager>.Inst.FindRoster(1).uniformItemID == 73000001);
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void UniformIsChangedAndKeptAfterReEntryAndTheWornOneIsNotPutOnAgain()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			server::GameServer.Account account = server.accounts.FindOrCreate("team-test-uniform");
			account.teamName = "Team team-test-uniform";
			// Two calls give the two items different inventory uids.
			int[] uids = { server::GameServer.Mail.NewInvenUID(), server::GameServer.Mail.NewInvenUID() };
			// The items are added before login, so the client gets them in its first inventory
			// load.
			server::GameServer.Upgrade.ItemsOf(account).Add(new server::GameServer.Upgrade.Item { uid = uids[0], itemID = 73000001, count = 1 });
			server::GameServer.Upgrade.ItemsOf(account).Add(new server::GameServer.Upgrade.Item { uid = uids[1], itemID = 73000002, count = 1 });
			StartInLobby(server, "team-test-uniform");
			try
			{
				OpenUniform();
				Roster team = Singleton<RosterManager>.Inst.FindRoster(1);

				PickUniform(uids[0]);
				Live<MessageBoxUI>().OnClickOk();
				StepUntil(() => team.uniformItemID == 73000001);

				// The uniform the roster wears already: a notice, and nothing is asked.
				PickUniform(uids[0]);
				// Picking the worn uniform again still brings up a message box; its OK only closes
				// it.
				Assert.NotNull(Live<MessageBoxUI>());
				Live<MessageBoxUI>().OnClickOk();

				PickUniform(uids[1]);
				Live<MessageBoxUI>().OnClickOk();
				StepUntil(() => team.uniformItemID == 73000002);

				// Out to the lobby and back: the roster wears the second uniform.
				AppScene.Load(SceneType.MainMenuScene);
				StepUntil(() => Live<MainMenuScene>() != null);
				OpenUniform();
				Assert.Equal(uids[1], Live<EquipmentUniformRosterUI>().invenID);
				// The server kept the second uniform's uid at uniforms[1].
				Assert.Equal(uids[1], Kept(server, "team-test-uniform").uniforms[1]);
			}
			finally
			{
				Stop(server);
			}
		}
	}
}
