/*
 * Drives the game client's recruit screens from the lobby against a game server run in the same
 * process through the "server" extern alias. After each action it checks that the client and the
 * server's account, team, recruit, mail and item data agree. Most tests start a server on the
 * configured port, log an account into the lobby with EnterLobby, call UI handlers directly, then
 * use StepUntil to advance the engine frame by frame until the client has reacted. Server state is
 * set or read directly through its static helpers, and the shared market, team and capsule objects
 * are locked while read or filled. Each finally block disconnects the client's game-server link
 * before the server is stopped.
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
	// Recruiting from the lobby, against the stand-in server: a scout and the roulette.
	public class RecruitTests
	{
		/// <summary>
		/// Returns the first component of type T on any object active in the hierarchy, or null if
		/// there is none. With several live instances the result follows the order of
		/// EngineLoop.AllObjects. Several waits test for null to see that a screen has closed.
		/// </summary>
		static T Live<T>() where T : Component
		{
			return EngineLoop.AllObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).FirstOrDefault();
		}

		/// <summary>
		/// Steps the engine until done() holds, and gives up only when both budgets are spent: ten
		/// seconds' worth of frames and ten seconds of wall time. For example, at 30 frames per
		/// second it keeps stepping past frame 300 while less than ten seconds have passed, and
		/// past ten seconds while fewer than 300 frames have run. done() is checked once more
		/// afterwards, so a condition that never became true fails the test here.
		/// </summary>
		static void StepUntil(Func<bool> done)
		{
			Stopwatch watch = Stopwatch.StartNew();
			for (int frame = 0; done() == false && (frame < 10 * EngineLoop.FramesPerSecond || watch.Elapsed.TotalSeconds < 10); ++frame)
			{
				EngineLoop.Step();
				// Each frame sleeps 5 ms, so wall-clock time moves on between frames for the
				// server's replies and for anything timed in real seconds.
				Thread.Sleep(5);
			}
			Assert.True(done());
		}

		/// <summary>
		/// Steps a fixed number of frames with nothing to wait for. It is used where the test
		/// expects that nothing happens, then asserts the state is unchanged.
		/// </summary>
		static void StepFrames(int frames)
		{
			for (int i = 0; i < frames; ++i)
				EngineLoop.Step();
		}

		/// <summary>
		/// Prepares an account and takes the client through login to the main menu. It returns the
		/// server's own account object, which the tests then read and change directly.
		/// </summary>
		static server::GameServer.Account EnterLobby(server::GameServer.Server server, string userID, long point)
		{
			EngineLoop.Reset();
			PlayerPrefs.DeleteAll();
			// Set after DeleteAll, because DeleteAll would clear it; the client logs in with this
			// id, which matches the server account found or created below.
			PlayerPrefs.SetString("hive.localPlayerId", userID);
			server::GameServer.Account account = server.accounts.FindOrCreate(userID);
			account.teamName = "Recruit Team";
			// Team name and points are set before the logo scene loads, so the client reads these
			// values at login.
			account.point = point;
			Net.GServer.OnDefault();
			AppScene.Load(SceneType.LogoScene, true);
			// The enter button is pressed only after the client reports a login and the login
			// screen is live.
			StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
			Live<LoginSceneUI>().OnClick_EnterGame();
			// The wait needs both the menu UI and MainMenuScene as the current scene.
			StepUntil(() => Live<MainMenuSceneUI>() != null && AppScene.scene is MainMenuScene);
			return account;
		}

		[Fact]
		public void LobbyWithoutAShopListIsSetUpAndApplied()
		{
			// Runs without a server: only the lobby component is built, on a bare GameObject.
			EngineLoop.Reset();
			PlayerRecruitLobbySceneUI lobby = new GameObject("lobby").AddComponent<PlayerRecruitLobbySceneUI>();
			// Sets the private field uiShopList to null by reflection. If the field were renamed,
			// GetField would return null and SetValue would throw a NullReferenceException.
			typeof(PlayerRecruitLobbySceneUI).GetField("uiShopList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(lobby, null);
			// Record.Exception returns null when the call throws nothing, so each assert means
			// Init and then Apply ran through without the shop list.
			Assert.Null(Record.Exception(() => lobby.Init()));
			Assert.Null(Record.Exception(() => lobby.Apply()));
		}

		[Fact]
		public void ScoutFromTheLobbyReportsPlayersAndOneIsRecruited()
		{
			// Every server test stops this server in its finally block, so the next test can start
			// one on the same port.
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				// 5000 points covers the amateur scouter's 1000 but not the legendary one's 50000.
				server::GameServer.Account account = EnterLobby(server, "recruit-test-scout", 5000);
				Live<MainMenuSceneUI>().OnScout();
				StepUntil(() => AppScene.scene is PlayerRecruitScene && Live<PlayerRecruitLobbySceneUI>() != null);
				Live<PlayerRecruitLobbySceneUI>().OnClickScene(PlayerRecruitLobbySceneUI.ButtonType.Scout);
				StepUntil(() => Live<PlayerRecruitScoutSceneUI>() != null && Singleton<ScoutManager>.Inst.isLoaded_ScoutPacket);
				PlayerRecruitScoutSceneUI scoutUI = Live<PlayerRecruitScoutSceneUI>();

				// The legendary scouter costs 50000 points: the dispatch is refused before anything is sent.
				scoutUI.OnClickScout((byte)SCOUTER_KIND.LEGENDARY);
				StepUntil(() => Live<ScouterSendPopupUI>() != null);
				Live<ScouterSendPopupUI>().OnClickOk();
				// Ten frames give a request that was wrongly sent time to show up on the server
				// before the checks that no scout exists and no point was taken.
				StepFrames(10);
				Assert.Empty(server::GameServer.Recruit.Of(account).scouts);
				Assert.Equal(5000, account.point);

				// The amateur scouter (1000 points) reports three players the server chose; the top bar shows the points left.
				scoutUI.OnClickScout((byte)SCOUTER_KIND.AMATEUR);
				StepUntil(() => Live<ScouterSendPopupUI>() != null);
				Live<ScouterSendPopupUI>().OnClickOk();
				// The client holds the amateur scouter only once the server has answered the
				// dispatch.
				StepUntil(() => Singleton<ScoutManager>.Inst.GetScouterByKind((byte)SCOUTER_KIND.AMATEUR) != null);
				Scouter scouter = Singleton<ScoutManager>.Inst.GetScouterByKind((byte)SCOUTER_KIND.AMATEUR);
				// Single asserts that the server keeps exactly one scout for the account.
				server::GameServer.Recruit.Scout kept = server::GameServer.Recruit.Of(account).scouts.Single();
				// An end time later than now means the scout is still running.
				Assert.True(DateTime.Now < kept.end);
				// Both lists must hold the same player ids in the same order.
				Assert.Equal(kept.players.Select(p => p.playerID), scouter.lstPlayerData.Select(p => p.nPlayerID));
				// 5000 minus the amateur's 1000 leaves 4000.
				Assert.Equal(4000, account.point);
				UILabel topPoint = Live<MainTopUI>().gameObject.FindChildComponentByName<UILabel>("label_Point");
				// "N0" adds group separators for the current culture (4000 becomes "4,000" under
				// en-US). Both sides use the same format, so the check does not depend on the
				// culture.
				Assert.Equal(account.point.ToString("N0"), topPoint.text);

				// The cheapest player is picked so that the signing fits in the 4000 points left.
				ScouterPlayer cheapest = scouter.lstPlayerData.OrderBy(p => p.nScoutCost).First();
				int cards = Singleton<CardManager>.Inst.cardCount;
				scoutUI.OnClickRecruit(cheapest.btPlayerIndex);
				StepUntil(() => Live<PlayerRecruitCommonPopupUI>() != null);
				Live<PlayerRecruitCommonPopupUI>().OnClick1stBtn();
				// The card count is read before the recruit, and the wait ends when the client
				// holds exactly one more card.
				StepUntil(() => Singleton<CardManager>.Inst.cardCount == cards + 1);
				// For example, a cost of 1500 leaves 4000 - 1500 = 2500 points.
				Assert.Equal(4000 - cheapest.nScoutCost, account.point);
				Assert.Equal(account.point.ToString("N0"), topPoint.text);
				Assert.Contains(server::GameServer.Team.Of(account).cards, c => c.playerID == cheapest.nPlayerID);
				// Signing a player closes the scout on the server.
				Assert.Empty(server::GameServer.Recruit.Of(account).scouts);

				// With the roster full, the server refuses a signing: the client's full-roster box, nothing paid.
				scoutUI.OnClickScout((byte)SCOUTER_KIND.AMATEUR);
				StepUntil(() => Live<ScouterSendPopupUI>() != null);
				Live<ScouterSendPopupUI>().OnClickOk();
				// The wait ends only when both sides hold the new scout, so the recruit below
				// refers to a scout the server knows.
				StepUntil(() => server::GameServer.Recruit.Of(account).scouts.Count == 1 && Singleton<ScoutManager>.Inst.GetScouterByKind((byte)SCOUTER_KIND.AMATEUR) != null);
				// roster is the server's live list, so the appends below change the server's team
				// directly.
				System.Collections.Generic.List<server::GameServer.Team.Card> roster = server::GameServer.Team.Of(account).cards;
				// Locked on the team object while it is filled. Each added card gets uid 1000 plus
				// the count at that moment, so the uids differ from each other; all reuse the
				// cheapest player's id.
				lock (server::GameServer.Team.Of(account))
				{
					while (roster.Count < server::GameServer.Recruit.ROSTER_MAX)
						roster.Add(new server::GameServer.Team.Card { uid = 1000 + roster.Count, playerID = cheapest.nPlayerID });
				}
				// Points before the refused signing, compared after it.
				long point = account.point;
				// The cheapest player of the new scout is chosen, as in the first signing.
				scoutUI.OnClickRecruit(Singleton<ScoutManager>.Inst.GetScouterByKind((byte)SCOUTER_KIND.AMATEUR).lstPlayerData.OrderBy(p => p.nScoutCost).First().btPlayerIndex);
				StepUntil(() => Live<PlayerRecruitCommonPopupUI>() != null);
				Live<PlayerRecruitCommonPopupUI>().OnClick1stBtn();
				StepUntil(() => Live<MessageBoxUI>() != null);
				// The client's message must be the text of string 900306.
				Assert.Equal(Manage.Utility.GetString(900306), Live<MessageBoxUI>().message);
				// Nothing was added past ROSTER_MAX, nothing was paid, and the scout is still
				// open.
				Assert.Equal(server::GameServer.Recruit.ROSTER_MAX, roster.Count);
				Assert.Equal(point, account.point);
				Assert.Single(server::GameServer.Recruit.Of(account).scouts);
			}
			finally
			{
				// The client's link is dropped first, then the server stops.
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void RouletteFromTheLobbySpinsOnceForFree()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				// One gold roulette ticket (TBL_ItemTBL's 75000016) for the spin after the free one.
				server::GameServer.Account account = server.accounts.FindOrCreate("recruit-test-roulette");
				account.teamName = "Recruit Team";
				// The ticket gets a fresh inventory uid from the server. The same object is later
				// checked to be gone from the account's items.
				server::GameServer.Upgrade.Item ticket = new server::GameServer.Upgrade.Item { uid = server::GameServer.Mail.NewInvenUID(), itemID = 75000016, count = 1 };
				server::GameServer.Upgrade.ItemsOf(account).Add(ticket);
				// The account already exists, so EnterLobby's FindOrCreate returns it with the
				// ticket, and its points are set to 0.
				EnterLobby(server, account.userID, 0);
				Live<MainMenuSceneUI>().OnRoulette();
				StepUntil(() => AppScene.scene is RouletteScene && Live<RouletteSelectSlotUI>() != null);
				// The client starts with exactly one free spin.
				Assert.Equal(1, Singleton<RouletteManager>.Inst.freeRouletteCount);
				Live<RouletteSelectSlotUI>().OnClickRouletteItem();
				StepUntil(() => Live<RouletteGambleUI>() != null);
				// Mail count before spinning. Prize mails are found by skipping this many.
				int mails = server::GameServer.Mail.Of(account).Count;

				// The slot's prize goes by mail: one of the wheel's prizes.
				Live<RouletteGambleUI>().OnClickOnce();
				// The free count reaches zero on the client, and then on the server as well.
				StepUntil(() => Singleton<RouletteManager>.Inst.freeRouletteCount == 0);
				Assert.Equal(0, server::GameServer.Recruit.Of(account).freeRoulette);
				// Single asserts that the free spin sent exactly one mail.
				server::GameServer.MailEntry prize = server::GameServer.Mail.Of(account).Skip(mails).Single();
				// Slot indices 0 to 7 are checked. The mail's itemUID and itemCount must match one
				// slot's itemID and itemCount.
				Assert.Contains(Enumerable.Range(0, 8).Select(i => Singleton<RouletteManager>.Inst.GetRouletteItemBySlotIndex(Roulette.eType.GOLD, (byte)i)),
					item => item.itemID == prize.itemUID && item.itemCount == prize.itemCount);

				// The next spin takes the ticket, at the server and in the client; with none left the shop is offered, nothing sent.
				StepUntil(() => Live<RouletteCrankUI>().isPlaying == false && Live<RouletteGambleUI>().bEffectPlay == false);
				Live<RouletteGambleUI>().OnClickOnce();
				// Two prize mails in all (the free one and the paid one), and the client no longer
				// holds a ticket.
				StepUntil(() => server::GameServer.Mail.Of(account).Count == mails + 2 && Singleton<ItemManager>.Inst.GetItemByItemID(75000016) == null);
				// The ticket object itself was removed from the server's item list.
				Assert.DoesNotContain(ticket, server::GameServer.Upgrade.ItemsOf(account));
				StepUntil(() => Live<RouletteCrankUI>().isPlaying == false && Live<RouletteGambleUI>().bEffectPlay == false);
				Live<RouletteGambleUI>().OnClickOnce();
				// The third spin only raises a message box; the mail count stays at mails + 2.
				StepUntil(() => Live<MessageBoxUI>() != null);
				Assert.Equal(mails + 2, server::GameServer.Mail.Of(account).Count);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void ARouletteTicketBoughtPaysForASpinThatIsNotFree()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				server::GameServer.Account account = server.accounts.FindOrCreate("recruit-test-ticket");
				// The free spin is used up before login, so the first spin needs a ticket.
				server::GameServer.Recruit.Of(account).freeRoulette = 0;
				// 300 points, all spent on the ticket below: 300 becomes 0.
				EnterLobby(server, account.userID, 300);
				Live<MainMenuSceneUI>().OnRoulette();
				StepUntil(() => AppScene.scene is RouletteScene && Live<RouletteSelectSlotUI>() != null);
				Live<RouletteSelectSlotUI>().OnClickRouletteItem();
				StepUntil(() => Live<RouletteGambleUI>() != null);
				int mails = server::GameServer.Mail.Of(account).Count;

				// No ticket: the box offers the shop, whose items' tab sells the gold roulette ticket for points.
				Live<RouletteGambleUI>().OnClickOnce();
				StepUntil(() => Live<MessageBoxUI>() != null);
				Live<MessageBoxUI>().OnClickOk();
				// Waits until the shop popup exists and its product list holds goods 5004.
				StepUntil(() => ShopPopUp.Inst != null && ShopPopUp.Inst.productList.Exists(goods => goods.goodsID == 5004));
				// Single asserts that exactly one active object is named "Goods_5004", and then
				// clicks its shop element.
				EngineLoop.AllObjects.Single(go => go.activeInHierarchy && go.name == "Goods_5004").GetComponent<ElementShop>().OnClick();
				Live<ShopProductUI>().OnClickBuy();
				// The client holds the ticket once the purchase is answered.
				StepUntil(() => Singleton<ItemManager>.Inst.GetItemByItemID(75000016) != null);
				Assert.Equal(0, account.point);

				// The spin takes the ticket; its prize comes by mail.
				Live<RouletteGambleUI>().OnClickOnce();
				// One prize mail arrives and the client's ticket is gone, both in the same wait.
				StepUntil(() => server::GameServer.Mail.Of(account).Count == mails + 1 && Singleton<ItemManager>.Inst.GetItemByItemID(75000016) == null);
				// No item with the ticket's id is left in the server's list.
				Assert.DoesNotContain(server::GameServer.Upgrade.ItemsOf(account), item => item.itemID == 75000016);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void PiecesFromTheLobbyAreExchangedForAPlayer()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				server::GameServer.Account account = EnterLobby(server, "recruit-test-piece", 10000);
				server::GameServer.Recruit.Data data = server::GameServer.Recruit.Of(account);
				// The piece count is written straight into the server's recruit data. The checks
				// below read the same object.
				data.pieces = 5;
				Live<MainMenuSceneUI>().OnScout();
				StepUntil(() => AppScene.scene is PlayerRecruitScene && Live<PlayerRecruitLobbySceneUI>() != null);
				Live<PlayerRecruitLobbySceneUI>().OnClickScene(PlayerRecruitLobbySceneUI.ButtonType.PlayerPiece);
				StepUntil(() => Live<PlayerRecruitPlayerPieceSceneUI>() != null);
				PlayerPiece.PlayerPieceData pieceData = Singleton<PlayerPieceManager>.Inst.playerPieceData;
				// The server's offers and the client's list must hold the same player ids in the
				// same order.
				Assert.Equal(data.pieceOffers.Select(o => o.playerID), pieceData.lstPiecePlayer.Select(p => p.playerUID));
				// The first offer is used for both exchange attempts.
				PlayerPiece.PiecePlayerInfo offer = pieceData.lstPiecePlayer[0];
				// Server card count before, to show that the refused exchange adds nothing.
				int cards = server::GameServer.Team.Of(account).cards.Count;

				// Five pieces buy no offer (each needs ten or more): the server refuses and nothing changes.
				Live<PlayerRecruitPlayerPieceSceneUI>().OnClickExchange(offer.slotNo);
				StepUntil(() => Live<PlayerRecruitCommonPopupUI>() != null);
				Live<PlayerRecruitCommonPopupUI>().OnClick1stBtn();
				StepUntil(() => Live<MessageBoxUI>() != null);
				Assert.Equal(cards, server::GameServer.Team.Of(account).cards.Count);
				// The server kept all five pieces.
				Assert.Equal(5, data.pieces);

				// Raised to 100 directly on the server before the second attempt.
				data.pieces = 100;
				Live<PlayerRecruitPlayerPieceSceneUI>().OnClickExchange(offer.slotNo);
				StepUntil(() => Live<PlayerRecruitCommonPopupUI>() != null);
				Live<PlayerRecruitCommonPopupUI>().OnClick1stBtn();
				// Waits until the client's offer list holds two entries.
				StepUntil(() => Singleton<PlayerPieceManager>.Inst.playerPieceData.lstPiecePlayer.Count == 2);
				// Pieces drop by the offer's cost, for example 100 - 30 = 70 if needPiece is 30.
				Assert.Equal(100 - offer.needPiece, data.pieces);
				// Points drop by needGold from the 10000 given at login, and the client shows the
				// same amount.
				Assert.Equal(10000 - offer.needGold, account.point);
				Assert.Equal(account.point, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));
				Assert.Contains(server::GameServer.Team.Of(account).cards, c => c.playerID == offer.playerUID);
				// The new card is the client's at once.
				int uid = server::GameServer.Team.Of(account).cards.Last().uid;
				Assert.Equal(offer.playerUID, Singleton<CardManager>.Inst.FindCard(uid).playerID);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void AuctionSearchesShowsAGraphBuysRegistersAndCancels()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				// A bench card (not in the lineup) the account may sell.
				server::GameServer.Account account = server.accounts.FindOrCreate("recruit-test-auction");
				account.teamName = "Recruit Team";
				// The bench card (uid 100) is added before login, so the client loads it with the
				// other cards.
				server::GameServer.Team.Of(account).cards.Add(new server::GameServer.Team.Card { uid = 100, playerID = 100005 });
				EnterLobby(server, account.userID, 100000);
				Live<MainMenuSceneUI>().OnScout();
				StepUntil(() => AppScene.scene is PlayerRecruitScene && Live<PlayerRecruitLobbySceneUI>() != null);
				Live<PlayerRecruitLobbySceneUI>().OnClickScene(PlayerRecruitLobbySceneUI.ButtonType.Auction);
				AuctionManager auctionMgr = Singleton<AuctionManager>.Inst;
				// Waits for the auction screen, 52 rows in the first list and a registration limit
				// of 5.
				StepUntil(() => Live<PlayerRecruitAuctionSceneUI>() != null && auctionMgr.recruitInfo.lstDefInfo.Count == 52 && auctionMgr.registCountMax == 5);

				// The detail search for pitchers lists the table's pitchers, four of each team.
				Live<AuctionRecruitUI>().OnClickDetailSearch();
				StepUntil(() => Live<AuctionDetailSearchBoxUI>() != null);
				// The position filter is cleared and replaced, not added to.
				auctionMgr.searchInfo.lstPosition.Clear();
				auctionMgr.searchInfo.lstPosition.AddRange(new[] { 10, 11, 12 });
				Live<AuctionDetailSearchBoxUI>().OnClickSearch();
				// 16 rows after the search. Each player id modulo 100 must be 1 to 4, for example
				// 100002 gives 2.
				StepUntil(() => auctionMgr.recruitInfo.lstDefInfo.Count == 16);
				Assert.All(auctionMgr.recruitInfo.lstDefInfo, d => Assert.InRange(d.playerID % 100, 1, 4));
				Auction.WeeklyPrice shown = Live<AuctionGraphUI>().curData;
				// Waits until the graph's data differs from the data captured just before.
				StepUntil(() => Live<AuctionGraphUI>().curData != shown);	// the first row's graph comes by itself

				// A player's offers and price graph: the cheapest offer is selected.
				PlayerRecruitAuctionSceneUI sceneUI = Live<PlayerRecruitAuctionSceneUI>();
				// Selects player 100002; the wait below ends when the selection info carries that
				// id.
				sceneUI.onClickRecruitValueListItem(100002);
				StepUntil(() => auctionMgr.recruitInfo.selectInfo.playerID == 100002);
				long cheapest;
				// Locked while reading the market's listings. Min would throw
				// InvalidOperationException if no open listing (stat 0) existed for 100002.
				lock (server::GameServer.Recruit.market)
					cheapest = server::GameServer.Recruit.market.listings.Where(l => l.playerID == 100002 && l.stat == 0).Min(l => l.price);
				Assert.Equal(cheapest, auctionMgr.recruitInfo.selectInfo.price);
				// The graph holds one entry per GRAPH_DAYS.
				Assert.Equal(server::GameServer.Recruit.GRAPH_DAYS, Live<AuctionGraphUI>().curData.lst.Count);

				// Buy it: the card is in the client's cards at once.
				int cards = server::GameServer.Team.Of(account).cards.Count;
				sceneUI.onClickRecruit(auctionMgr.recruitInfo.selectInfo);
				StepUntil(() => Live<MessageBoxUI>() != null);
				Live<MessageBoxUI>().OnClickOk();
				// The client's points drop by the cheapest price, and the server's account shows
				// the same.
				StepUntil(() => Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT) == 100000 - cheapest);
				Assert.Equal(100000 - cheapest, account.point);
				Assert.Equal(cards + 1, server::GameServer.Team.Of(account).cards.Count);
				// The bought card is the last one on the server, and the client has it under the
				// same uid.
				server::GameServer.Team.Card bought = server::GameServer.Team.Of(account).cards.Last();
				Assert.Equal(100002, Singleton<CardManager>.Inst.FindCard(bought.uid).playerID);

				// A lineup card may not be sold: the server refuses it.
				sceneUI.OnClickPage(PlayerRecruit.AuctionState.Regist);
				// Tries to register the card in lineup slot 1. After OK on the message no
				// registration box is open, so the sale went no further.
				Live<AuctionRegistUI>().OnClickRegist(1);
				StepUntil(() => Live<MessageBoxUI>() != null);
				Live<MessageBoxUI>().OnClickOk();
				Assert.Null(Live<AuctionRegistBoxUI>());

				// The page lists the cards in no roster (the bought one too); a tap on the bench card's row puts it
				// on sale at its average price, then it is taken back and the count follows.
				AuctionRegistUI registUI = Live<AuctionRegistUI>();
				// Two rows: the bench card 100 and the card just bought.
				StepUntil(() => registUI.GetComponentsInChildren<AuctionListItemUI>().Length == 2);
				// Both uid lists are sorted, so the order of the rows does not matter.
				Assert.Equal(new[] { 100, bought.uid }.OrderBy(u => u), registUI.GetComponentsInChildren<AuctionListItemUI>().Select(r => r.GetComponentInChildren<Unit.PlayerBaseUI>().player.uniqueID).OrderBy(u => u));
				registUI.GetComponentsInChildren<AuctionListItemUI>().Single(r => r.GetComponentInChildren<Unit.PlayerBaseUI>().player.uniqueID == 100).OnClickRegistItem();
				StepUntil(() => Live<AuctionRegistBoxUI>() != null);
				Live<AuctionRegistBoxUI>().OnClickRegist();
				StepUntil(() => Live<PlayerRecruitCommonPopupUI>() != null);
				Live<PlayerRecruitCommonPopupUI>().OnClick1stBtn();
				// Waits until card 100 has left the client and a registered-listing row is live.
				StepUntil(() => Singleton<CardManager>.Inst.FindCard(100) == null && Live<AuctionRecruitRegistListItem>() != null);
				server::GameServer.Recruit.Listing listing;
				lock (server::GameServer.Recruit.market)
					listing = server::GameServer.Recruit.market.listings.Single(l => l.seller == account);
				Assert.DoesNotContain(server::GameServer.Team.Of(account).cards, c => c.uid == 100);
				// The price paid plus the listing fee of 100, for example 100000 - 2000 - 100 =
				// 97900 if the cheapest price was 2000.
				Assert.Equal(100000 - cheapest - 100, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));	// the listing fee
				UILabel registCount = registUI.gameObject.FindChildComponentByName<UILabel>("label_RegistCount");
				// The label reads listings held over the limit of 5.
				Assert.Equal("1/5", registCount.text);
				// The listed card no longer has a row on the registration page.
				Assert.DoesNotContain(registUI.GetComponentsInChildren<AuctionListItemUI>(), r => r.GetComponentInChildren<Unit.PlayerBaseUI>().player.uniqueID == 100);

				// Takes the listing back. The card returns to the client, the count drops to 0/5
				// and the listing leaves the market.
				Live<AuctionRecruitRegistListItem>().OnClickFail();
				StepUntil(() => Live<MessageBoxUI>() != null);
				Live<MessageBoxUI>().OnClickOk();
				StepUntil(() => Singleton<CardManager>.Inst.FindCard(100) != null && registCount.text == "0/5");
				Assert.Contains(server::GameServer.Team.Of(account).cards, c => c.uid == 100);
				lock (server::GameServer.Recruit.market)
					Assert.DoesNotContain(listing, server::GameServer.Recruit.market.listings);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void CapsuleFromTheLobbyDrawsUntilTheCoinsRunOut()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				// Three capsule coins and no cash: ten draws in a row stop after the third, refused.
				server::GameServer.Account account = EnterLobby(server, "recruit-test-capsule", 0);
				server::GameServer.Recruit.Data data = server::GameServer.Recruit.Of(account);
				Live<MainMenuSceneUI>().OnCapsule();
				// A nonzero capsule uid means the capsule data has arrived.
				StepUntil(() => AppScene.scene is CapsuleScene && Singleton<Capsule.CapsuleManager>.Inst.uid != 0);
				CapsuleScene scene = (CapsuleScene)AppScene.scene;
				Assert.Equal(3, scene.remainCoin);
				int mails = server::GameServer.Mail.Of(account).Count;

				// Ten draws are asked for. Only three coins exist, so the run stops with a message
				// box.
				scene.sceneUI.OnClickTriggerTen();
				StepUntil(() => Live<MessageBoxUI>() != null);
				// Nothing is left queued, no coins are left on either side, and the server
				// recorded three draws.
				Assert.Equal(0, scene.triggerCount);
				Assert.Equal(0, scene.remainCoin);
				Assert.Equal(3, data.capsuleDraws.Count);
				Assert.Equal(0, data.capsuleCoins);

				// The last card drawn is on the screen: its item and count.
				server::GameServer.Recruit.Capsule machine = server::GameServer.Recruit.capsule;
				// capsuleDraws holds slot indices in draw order, so index 2 is the third and last
				// draw.
				byte last = data.capsuleDraws[2];
				UILabel itemDesc = scene.sceneUI.effectUI.effResult.gameObject.FindChildComponentByName<UILabel>("ItemDesc");
				// This label joins the item name and the count with " x", a space before the x.
				Assert.Equal(Manage.Utility.GetString(ItemTBL.GetData(machine.items[last]).itemName) + " x" + machine.counts[last], itemDesc.text);

				// Each prize drawn is in the mail; the screen shows the coins and the prizes left, a row each.
				Assert.Equal(data.capsuleDraws.Select(slot => machine.items[slot] + " x" + machine.counts[slot]),
					server::GameServer.Mail.Of(account).Skip(mails).Select(m => m.itemUID + " x" + m.itemCount));
				Assert.Equal("0", scene.sceneUI.gameObject.FindChildComponentByName<UILabel>("label_Coin").text);
				// Only active rows are compared. They must line up with the machine's slots.
				CapsuleListItem[] rows = scene.sceneUI.capsuleListUI.GetComponentsInChildren<CapsuleListItem>().Where(r => r.gameObject.activeInHierarchy).ToArray();
				int[] left;
				// The remaining counts are copied under the machine's lock before comparing.
				lock (machine)
					left = machine.remain.ToArray();
				// Empty slots show an empty count label: remain [2, 0, 1] gives "2", "", "1".
				Assert.Equal(left.Select(n => n > 0 ? n.ToString() : string.Empty), rows.Select(r => r.gameObject.FindChildComponentByName<UILabel>("label_Count").text));
				// The name label joins the name and count with "x" and no space, unlike ItemDesc.
				Assert.Equal(machine.items.Select((item, slot) => Manage.Utility.GetString(ItemTBL.GetData(item).itemName) + "x" + machine.counts[slot]),
					rows.Select(r => r.gameObject.FindChildComponentByName<UILabel>("label_Name").text));
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void ARecruitTooDearForThePointsShowsItsRefusalForTheTablesTime()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				// The expert scouter takes all 5000 points; its players then cost more than is left.
				EnterLobby(server, "recruit-test-refused", 5000);
				Live<MainMenuSceneUI>().OnScout();
				StepUntil(() => AppScene.scene is PlayerRecruitScene && Live<PlayerRecruitLobbySceneUI>() != null);
				Live<PlayerRecruitLobbySceneUI>().OnClickScene(PlayerRecruitLobbySceneUI.ButtonType.Scout);
				StepUntil(() => Live<PlayerRecruitScoutSceneUI>() != null && Singleton<ScoutManager>.Inst.isLoaded_ScoutPacket);
				Live<PlayerRecruitScoutSceneUI>().OnClickScout((byte)SCOUTER_KIND.EXPERT);
				StepUntil(() => Live<ScouterSendPopupUI>() != null);
				Live<ScouterSendPopupUI>().OnClickOk();
				StepUntil(() => Singleton<ScoutManager>.Inst.GetScouterByKind((byte)SCOUTER_KIND.EXPERT) != null);

				// The refusal shows for GameCommonTable's POPUP_CLOSE_MAX, 3000 ms.
				Live<PlayerRecruitScoutSceneUI>().OnClickRecruit(Singleton<ScoutManager>.Inst.GetScouterByKind((byte)SCOUTER_KIND.EXPERT).lstPlayerData[0].btPlayerIndex);
				// No frame is stepped before the message is read, so the refusal must already be
				// on screen when OnClickRecruit returns; the stopwatch starts at that moment.
				Stopwatch shown = Stopwatch.StartNew();
				// The text must be string 931022.
				Assert.Equal(Manage.Utility.GetString(931022), Live<MessageUI>().gameObject.FindChildComponentByName<UILabel>("label_Message").text);
				StepUntil(() => Live<MessageUI>() == null);
				// 2.9 to 4 seconds leaves a margin around 3000 ms for frame stepping and sleeps.
				Assert.InRange(shown.Elapsed.TotalSeconds, 2.9, 4);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void ScouterShowsItsCostOnTheScoutScreenAndAgainWhenItsScoutHasEnded()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			// Taken before the try, so the finally block can clear the event it sets.
			ScoutManager scoutMgr = Singleton<ScoutManager>.Inst;
			try
			{
				EnterLobby(server, "recruit-test-scout-cost", 5000);
				Live<MainMenuSceneUI>().OnScout();
				StepUntil(() => AppScene.scene is PlayerRecruitScene && Live<PlayerRecruitLobbySceneUI>() != null);
				Live<PlayerRecruitLobbySceneUI>().OnClickScene(PlayerRecruitLobbySceneUI.ButtonType.Scout);
				StepUntil(() => Live<PlayerRecruitScoutSceneUI>() != null && scoutMgr.isLoaded_ScoutPacket);
				// Single asserts that exactly one live scouter row is the amateur's.
				ScouterListItem amateur = EngineLoop.AllObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<ScouterListItem>()).Single(i => i.SCOUT_KIND == (byte)SCOUTER_KIND.AMATEUR);
				UILabel cost = amateur.gameObject.FindChildComponentByName<UILabel>("label_Cost");
				Assert.Equal(Manage.Utility.GetMoneyText(1000), cost.text);

				// A half-price dispatch event starts while a scout runs: once it has ended, the new price shows.
				amateur.Apply(new Scouter { btScoutKind = (byte)SCOUTER_KIND.AMATEUR, nExpireSecond = 600 });
				// lstEvent is indexed by scouter kind minus one.
				scoutMgr.scoutEventInfo.lstEvent[(byte)SCOUTER_KIND.AMATEUR - 1] = new ScouterEvent(50, 0, 0, 0);
				amateur.Apply(new Scouter { btScoutKind = (byte)SCOUTER_KIND.AMATEUR, nExpireSecond = 0 });
				Assert.True(amateur.gameObject.FindChildComponentByName<Transform>("go_CostGroup").gameObject.activeSelf);
				Assert.Equal(Manage.Utility.GetMoneyText(500), cost.text);
			}
			finally
			{
				// Clears the event again so later tests see the normal price. The null check
				// covers a test that failed before the scout data arrived.
				if (scoutMgr.scoutEventInfo != null)
					scoutMgr.scoutEventInfo.lstEvent[(byte)SCOUTER_KIND.AMATEUR - 1] = null;
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void LegendFromTheLobbyIsManufacturedFromItsMaterials()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				// Legend 1 takes the item 72000001 and trophies 1, 2 and 3; the account holds the item and trophy 1.
				server::GameServer.Account account = server.accounts.FindOrCreate("recruit-test-legend");
				account.teamName = "Recruit Team";
				// Only the item is given here; trophy 1 comes from the server's account data.
				server::GameServer.Upgrade.ItemsOf(account).Add(new server::GameServer.Upgrade.Item { uid = server::GameServer.Mail.NewInvenUID(), itemID = 72000001, count = 1 });
				server::GameServer.Recruit.Data data = server::GameServer.Recruit.Of(account);
				EnterLobby(server, account.userID, 0);
				LegendManager legendMgr = Singleton<LegendManager>.Inst;
				Live<MainMenuSceneUI>().OnLegend();
				// Waits for the legend scene, its main UI, legend card 2 in the manager and a live
				// card item.
				StepUntil(() => AppScene.scene is LegendScene && Live<LegendMainSceneUI>() != null && legendMgr.FindCard(2) != null && Live<LegendPlayerCardItemUI>() != null);
				// Card items with uid 0 are dropped; the rest, sorted, must be exactly legends 1
				// and 2.
				Assert.Equal(new[] { 1, 2 }, EngineLoop.AllObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<LegendPlayerCardItemUI>()).Select(c => c.legendUID).Where(uid => uid != 0).OrderBy(uid => uid));

				Live<LegendMainSceneUI>().OnClickLegendCard(1);
				StepUntil(() => Live<ManufactureMaterialUI>() != null);
				// The client marks legend 1's materials as not yet complete.
				Assert.False(legendMgr.FindMaterial(1).bCanRegister);

				// Two of the trophies are missing: the server refuses and takes nothing.
				Live<ManufactureMaterialUI>().OnClickManufacture();
				StepUntil(() => Live<MessageBoxUI>() != null);
				Live<MessageBoxUI>().OnClickOk();
				// The card state stays None and the item is still held once.
				Assert.Equal(Legend.CardState.None, legendMgr.FindCard(1).cardState);
				Assert.Single(server::GameServer.Upgrade.ItemsOf(account), i => i.itemID == 72000001);

				// Trophies 2 and 3 won (as a ranked versus win and a pennant award them): the legend is made, and it takes no hours.
				server::GameServer.Mission.AwardTrophy(account, 2);
				server::GameServer.Mission.AwardTrophy(account, 3);
				Live<ManufactureMaterialUI>().OnClickManufacture();
				// The card enters Manufacture, and the server has taken the item.
				StepUntil(() => legendMgr.FindCard(1).cardState == Legend.CardState.Manufacture);
				Assert.DoesNotContain(server::GameServer.Upgrade.ItemsOf(account), i => i.itemID == 72000001);

				// Back to the list, it is complete; its player joins the team.
				((LegendScene)AppScene.scene).OnBack();
				// On return the list shows legend 1 as Complete.
				StepUntil(() => Live<LegendMainSceneUI>() != null && legendMgr.FindCard(1).cardState == Legend.CardState.Complete);
				Live<LegendMainSceneUI>().OnClickLegendCard(1);
				StepUntil(() => Live<ManufactureMaterialUI>() != null);
				Live<ManufactureMaterialUI>().OnClickComplete();
				// The server records LEGEND_FINAL and the client's card returns to None.
				StepUntil(() => data.legends[1].state == server::GameServer.Recruit.LEGEND_FINAL && legendMgr.FindCard(1).cardState == Legend.CardState.None);
				// Inactive children are searched, so the effect's card is found even when not
				// shown.
				Assert.Equal(100003, Live<EffectLegendManufacture>().GetComponentInChildren<DualCardItem>(true).playerBase.playerID);		// the made card's effect
				Assert.Contains(server::GameServer.Team.Of(account).cards, c => c.playerID == 100003);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void TodayPlayerFromTheLobbyShopIsSwappedForCash()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				// Fifteen cash: one swap (10 cash a player) but not two.
				server::GameServer.Account account = server.accounts.FindOrCreate("recruit-test-today");
				account.teamName = "Recruit Team";
				// 15 cash: one swap at 10 fits, two at 20 do not.
				account.cash = 15;
				RefreshUI.Clear();		// earlier tests' lobby screens left their refreshes registered (their keys are hidden strings)
				EnterLobby(server, account.userID, 0);
				Live<MainMenuSceneUI>().OnScout();
				StepUntil(() => AppScene.scene is PlayerRecruitScene && Live<TodayPlayerCardUI>() != null);
				// No player offered has a discount: the card shows no event tag.
				Assert.False(Live<TodayPlayerCardUI>().gameObject.FindChildComponentByName<Transform>("go_EventGroup").gameObject.activeSelf);
				Live<TodayPlayerCardUI>().OnClickGoods();
				StepUntil(() => Live<TodayPlayerBoxUI>() != null);
				TodayPlayerBoxUI box = Live<TodayPlayerBoxUI>();
				System.Collections.Generic.List<TodayPlayerInfo> offer = Singleton<GoodsManager>.Inst.todayPlayerList;
				int[] offered = server::GameServer.Shop.TodayPlayersOf(account).ToArray();
				// The server's offered players must match the client's list sorted by slot index.
				Assert.Equal(offered, offer.OrderBy(p => p.slotIndex).Select(p => p.playerID));

				box.OnClickChangeRefreshUI();
				TodayPlayerItemUI[] items = box.GetComponentsInChildren<TodayPlayerItemUI>();		// the offered players' cards, in offer order
				// Two offers are selected. The refresh asks for 20 cash, the box is cancelled, and
				// the offers and the 15 cash stay as they were.
				items[0].OnClickToggle();
				items[1].OnClickToggle();
				box.OnClickRefresh();
				StepUntil(() => Live<MessageBoxUI>() != null);
				Live<MessageBoxUI>().OnClickCancel();
				StepFrames(10);
				Assert.Equal(offered, server::GameServer.Shop.TodayPlayersOf(account));
				Assert.Equal(15, account.cash);

				// After OnSubInfo on the second offer, the refresh swaps only the first offer's
				// slot: cash goes from 15 to 5.
				box.OnSubInfo(offer[1]);
				// The slot index is read before the refresh changes the offers.
				int slot = offer[0].slotIndex;
				box.OnClickRefresh();
				StepUntil(() => account.cash == 5 && Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH) == 5);
				int swapped = server::GameServer.Shop.TodayPlayersOf(account)[slot];
				// The new player in that slot is none of the original offers.
				Assert.DoesNotContain(swapped, offered);
				// The client shows the swapped player in the same slot.
				StepUntil(() => Singleton<GoodsManager>.Inst.GetTodayPlayerInfoBySlotIdx(slot).playerID == swapped);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void TodayPlayerIsBoughtWithTheCashADailyMissionEarnedAndRefusedWhenShort()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				server::GameServer.Account account = server.accounts.FindOrCreate("recruit-test-today-buy");
				account.teamName = "Recruit Team";
				// Cleared again, for the same reason as in the swap test.
				RefreshUI.Clear();
				EnterLobby(server, account.userID, 0);

				// No cash yet: refused, nothing given.
				int cards = server::GameServer.Team.Of(account).cards.Count;
				Live<MainMenuSceneUI>().OnScout();
				StepUntil(() => AppScene.scene is PlayerRecruitScene && Live<TodayPlayerCardUI>() != null);
				Live<TodayPlayerCardUI>().OnClickGoods();
				StepUntil(() => Live<TodayPlayerBoxUI>() != null);
				// Three front card faces show in the box.
				Assert.Equal(3, Live<TodayPlayerBoxUI>().GetComponentsInChildren<FrontCardItem>().Length);		// the offered players' faces show
				Live<TodayPlayerBoxUI>().OnClickPurchase();
				StepUntil(() => Live<MessageBoxUI>() != null);
				Live<MessageBoxUI>().OnClickOk();
				// Includes inactive labels of the client's main message and waits for string
				// 936344.
				StepUntil(() => MessageUI.main != null && MessageUI.main.GetComponentsInChildren<UILabel>(true).Any(l => l.text == Manage.Utility.GetString(936344)));
				Assert.Equal(cards, server::GameServer.Team.Of(account).cards.Count);

				// Back closes the box, then the recruit lobby.
				StepFrames(60);
				AppMaster.OnBack();
				StepUntil(() => Live<TodayPlayerBoxUI>() == null);
				AppMaster.OnBack();
				StepUntil(() => Live<MainMenuSceneUI>() != null && AppScene.scene is MainMenuScene);

				// The second daily mission (done) pays 100 cash, the price of today's player.
				Live<MainMenuSceneUI>().OnMission();
				StepUntil(() => AppScene.scene is MissionScene && Singleton<MissionDailyManager>.Inst.GetMissionDailyData(2) != null);
				UnityEngine.Object.FindObjectOfType<DailyMissionUI>().OnReward(2);
				// The reward reaches 100 cash on the server and on the client.
				StepUntil(() => account.cash == 100 && Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH) == 100);

				// Back twice: the reward's box closes, then the missions go back to the lobby.
				AppMaster.OnBack();
				StepFrames(10);
				AppMaster.OnBack();
				StepUntil(() => Live<MainMenuSceneUI>() != null && AppScene.scene is MainMenuScene);
				RefreshUI.Clear();		// the first visit's recruit screens left their refreshes registered (their keys are hidden strings)
				Live<MainMenuSceneUI>().OnScout();
				StepUntil(() => AppScene.scene is PlayerRecruitScene && Live<TodayPlayerCardUI>() != null);
				Live<TodayPlayerCardUI>().OnClickGoods();
				StepUntil(() => Live<TodayPlayerBoxUI>() != null);
				Live<TodayPlayerBoxUI>().OnClickPurchase();
				StepUntil(() => Live<MessageBoxUI>() != null);
				Live<MessageBoxUI>().OnClickOk();
				// Both sides drop from 100 to 0, the full price.
				StepUntil(() => account.cash == 0 && Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH) == 0);

				// One of the players offered joins the team, and the box's completion view shows him.
				server::GameServer.Team.Card bought = server::GameServer.Team.Of(account).cards.Skip(cards).Single();
				// The bought player is one of the server's offered players.
				Assert.Contains(bought.playerID, server::GameServer.Shop.TodayPlayersOf(account));
				StepUntil(() => Singleton<CardManager>.Inst.FindCard(bought.uid) != null);
				Assert.Equal(bought.playerID, Singleton<CardManager>.Inst.FindCard(bought.uid).playerID);
				// The completion item is found by name, with inactive children included.
				TodayPlayerItemUI complete = Live<TodayPlayerBoxUI>().GetComponentsInChildren<TodayPlayerItemUI>(true).Single(i => i.name == "completeItemUI");
				StepUntil(() => complete.GetComponentInChildren<DualCardItem>(true) != null && complete.GetComponentInChildren<DualCardItem>(true).playerID == bought.playerID);
				// The card shows its front, not its back. The box hides its default view and shows
				// its completion view.
				Assert.True(complete.GetComponentInChildren<DualCardItem>(true).GetComponentInChildren<FrontCardItem>(true).gameObject.activeInHierarchy);
				Assert.False(complete.GetComponentInChildren<DualCardItem>(true).GetComponentInChildren<BackCardItem>(true).gameObject.activeSelf);
				Assert.False(Live<TodayPlayerBoxUI>().transform.Find("go_DefaultUI").gameObject.activeSelf);
				Assert.True(Live<TodayPlayerBoxUI>().transform.Find("go_CompleteUI").gameObject.activeSelf);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

	}
}
