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

		static void StepFrames(int frames)
		{
			for (int i = 0; i < frames; ++i)
				EngineLoop.Step();
		}

		static server::GameServer.Account EnterLobby(server::GameServer.Server server, string userID, long point)
		{
			EngineLoop.Reset();
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetString("hive.localPlayerId", userID);
			server::GameServer.Account account = server.accounts.FindOrCreate(userID);
			account.teamName = "Recruit Team";
			account.point = point;
			Net.GServer.OnDefault();
			AppScene.Load(SceneType.LogoScene, true);
			StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
			Live<LoginSceneUI>().OnClick_EnterGame();
			StepUntil(() => Live<MainMenuSceneUI>() != null && AppScene.scene is MainMenuScene);
			return account;
		}

		[Fact]
		public void ScoutFromTheLobbyReportsPlayersAndOneIsRecruited()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				server::GameServer.Account account = EnterLobby(server, "recruit-test-scout", 3000);
				Live<MainMenuSceneUI>().OnScout();
				StepUntil(() => AppScene.scene is PlayerRecruitScene && Live<PlayerRecruitLobbySceneUI>() != null);
				Live<PlayerRecruitLobbySceneUI>().OnClickScene(PlayerRecruitLobbySceneUI.ButtonType.Scout);
				StepUntil(() => Live<PlayerRecruitScoutSceneUI>() != null && Singleton<ScoutManager>.Inst.isLoaded_ScoutPacket);
				PlayerRecruitScoutSceneUI scoutUI = Live<PlayerRecruitScoutSceneUI>();

				// The legendary scouter costs 50000 points: the dispatch is refused before anything is sent.
				scoutUI.OnClickScout((byte)SCOUTER_KIND.LEGENDARY);
				StepUntil(() => Live<ScouterSendPopupUI>() != null);
				Live<ScouterSendPopupUI>().OnClickOk();
				StepFrames(10);
				Assert.Empty(server::GameServer.Recruit.Of(account).scouts);
				Assert.Equal(3000, account.point);

				// The amateur scouter (1000 points) reports three players the server chose.
				scoutUI.OnClickScout((byte)SCOUTER_KIND.AMATEUR);
				StepUntil(() => Live<ScouterSendPopupUI>() != null);
				Live<ScouterSendPopupUI>().OnClickOk();
				StepUntil(() => Singleton<ScoutManager>.Inst.GetScouterByKind((byte)SCOUTER_KIND.AMATEUR) != null);
				Scouter scouter = Singleton<ScoutManager>.Inst.GetScouterByKind((byte)SCOUTER_KIND.AMATEUR);
				server::GameServer.Recruit.Scout kept = server::GameServer.Recruit.Of(account).scouts.Single();
				Assert.True(DateTime.Now < kept.end);
				Assert.Equal(kept.players.Select(p => p.playerID), scouter.lstPlayerData.Select(p => p.nPlayerID));
				Assert.Equal(2000, account.point);

				ScouterPlayer cheapest = scouter.lstPlayerData.OrderBy(p => p.nScoutCost).First();
				int cards = Singleton<CardManager>.Inst.cardCount;
				scoutUI.OnClickRecruit(cheapest.btPlayerIndex);
				StepUntil(() => Live<PlayerRecruitCommonPopupUI>() != null);
				Live<PlayerRecruitCommonPopupUI>().OnClick1stBtn();
				StepUntil(() => Singleton<CardManager>.Inst.cardCount == cards + 1);
				Assert.Equal(2000 - cheapest.nScoutCost, account.point);
				Assert.Contains(server::GameServer.Team.Of(account).cards, c => c.playerID == cheapest.nPlayerID);
				Assert.Empty(server::GameServer.Recruit.Of(account).scouts);
			}
			finally
			{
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
				server::GameServer.Account account = EnterLobby(server, "recruit-test-roulette", 0);
				Live<MainMenuSceneUI>().OnRoulette();
				StepUntil(() => AppScene.scene is RouletteScene && Live<RouletteSelectSlotUI>() != null);
				Assert.Equal(1, Singleton<RouletteManager>.Inst.freeRouletteCount);
				Live<RouletteSelectSlotUI>().OnClickRouletteItem();
				StepUntil(() => Live<RouletteGambleUI>() != null);

				Live<RouletteGambleUI>().OnClickOnce();
				StepUntil(() => Singleton<RouletteManager>.Inst.freeRouletteCount == 0);
				Assert.Equal(0, server::GameServer.Recruit.Of(account).freeRoulette);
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
				data.pieces = 5;
				Live<MainMenuSceneUI>().OnScout();
				StepUntil(() => AppScene.scene is PlayerRecruitScene && Live<PlayerRecruitLobbySceneUI>() != null);
				Live<PlayerRecruitLobbySceneUI>().OnClickScene(PlayerRecruitLobbySceneUI.ButtonType.PlayerPiece);
				StepUntil(() => Live<PlayerRecruitPlayerPieceSceneUI>() != null);
				PlayerPiece.PlayerPieceData pieceData = Singleton<PlayerPieceManager>.Inst.playerPieceData;
				Assert.Equal(data.pieceOffers.Select(o => o.playerID), pieceData.lstPiecePlayer.Select(p => p.playerUID));
				PlayerPiece.PiecePlayerInfo offer = pieceData.lstPiecePlayer[0];
				int cards = server::GameServer.Team.Of(account).cards.Count;

				// Five pieces buy no offer (each needs ten or more): the server refuses and nothing changes.
				Live<PlayerRecruitPlayerPieceSceneUI>().OnClickExchange(offer.slotNo);
				StepUntil(() => Live<PlayerRecruitCommonPopupUI>() != null);
				Live<PlayerRecruitCommonPopupUI>().OnClick1stBtn();
				StepUntil(() => Live<MessageBoxUI>() != null);
				Assert.Equal(cards, server::GameServer.Team.Of(account).cards.Count);
				Assert.Equal(5, data.pieces);

				data.pieces = 100;
				Live<PlayerRecruitPlayerPieceSceneUI>().OnClickExchange(offer.slotNo);
				StepUntil(() => Live<PlayerRecruitCommonPopupUI>() != null);
				Live<PlayerRecruitCommonPopupUI>().OnClick1stBtn();
				StepUntil(() => Singleton<PlayerPieceManager>.Inst.playerPieceData.lstPiecePlayer.Count == 2);
				Assert.Equal(100 - offer.needPiece, data.pieces);
				Assert.Equal(10000 - offer.needGold, account.point);
				Assert.Equal(account.point, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));
				Assert.Contains(server::GameServer.Team.Of(account).cards, c => c.playerID == offer.playerUID);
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
				server::GameServer.Team.Of(account).cards.Add(new server::GameServer.Team.Card { uid = 100, playerID = 100005 });
				EnterLobby(server, account.userID, 100000);
				Live<MainMenuSceneUI>().OnScout();
				StepUntil(() => AppScene.scene is PlayerRecruitScene && Live<PlayerRecruitLobbySceneUI>() != null);
				Live<PlayerRecruitLobbySceneUI>().OnClickScene(PlayerRecruitLobbySceneUI.ButtonType.Auction);
				AuctionManager auctionMgr = Singleton<AuctionManager>.Inst;
				StepUntil(() => Live<PlayerRecruitAuctionSceneUI>() != null && auctionMgr.recruitInfo.lstDefInfo.Count == 52 && auctionMgr.registCountMax == 5);

				// The detail search for pitchers lists the table's pitchers, four of each team.
				Live<AuctionRecruitUI>().OnClickDetailSearch();
				StepUntil(() => Live<AuctionDetailSearchBoxUI>() != null);
				auctionMgr.searchInfo.lstPosition.Clear();
				auctionMgr.searchInfo.lstPosition.AddRange(new[] { 10, 11, 12 });
				Live<AuctionDetailSearchBoxUI>().OnClickSearch();
				StepUntil(() => auctionMgr.recruitInfo.lstDefInfo.Count == 16);
				Assert.All(auctionMgr.recruitInfo.lstDefInfo, d => Assert.InRange(d.playerID % 100, 1, 4));
				Auction.WeeklyPrice shown = Live<AuctionGraphUI>().curData;
				StepUntil(() => Live<AuctionGraphUI>().curData != shown);	// the first row's graph comes by itself

				// A player's offers and price graph: the cheapest offer is selected.
				PlayerRecruitAuctionSceneUI sceneUI = Live<PlayerRecruitAuctionSceneUI>();
				sceneUI.onClickRecruitValueListItem(100002);
				StepUntil(() => auctionMgr.recruitInfo.selectInfo.playerID == 100002);
				long cheapest;
				lock (server::GameServer.Recruit.market)
					cheapest = server::GameServer.Recruit.market.listings.Where(l => l.playerID == 100002 && l.stat == 0).Min(l => l.price);
				Assert.Equal(cheapest, auctionMgr.recruitInfo.selectInfo.price);
				Assert.Equal(server::GameServer.Recruit.GRAPH_DAYS, Live<AuctionGraphUI>().curData.lst.Count);

				// Buy it.
				int cards = server::GameServer.Team.Of(account).cards.Count;
				sceneUI.onClickRecruit(auctionMgr.recruitInfo.selectInfo);
				StepUntil(() => Live<MessageBoxUI>() != null);
				Live<MessageBoxUI>().OnClickOk();
				StepUntil(() => Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT) == 100000 - cheapest);
				Assert.Equal(100000 - cheapest, account.point);
				Assert.Equal(cards + 1, server::GameServer.Team.Of(account).cards.Count);

				// A lineup card may not be sold: the server refuses it.
				sceneUI.OnClickPage(PlayerRecruit.AuctionState.Regist);
				Live<AuctionRegistUI>().OnClickRegist(1);
				StepUntil(() => Live<MessageBoxUI>() != null);
				Live<MessageBoxUI>().OnClickOk();
				Assert.Null(Live<AuctionRegistBoxUI>());

				// The bench card goes on sale at its average price, then is taken back.
				Live<AuctionRegistUI>().OnClickRegist(100);
				StepUntil(() => Live<AuctionRegistBoxUI>() != null);
				Live<AuctionRegistBoxUI>().OnClickRegist();
				StepUntil(() => Live<PlayerRecruitCommonPopupUI>() != null);
				Live<PlayerRecruitCommonPopupUI>().OnClick1stBtn();
				StepUntil(() => Singleton<CardManager>.Inst.FindCard(100) == null && Live<AuctionRecruitRegistListItem>() != null);
				server::GameServer.Recruit.Listing listing;
				lock (server::GameServer.Recruit.market)
					listing = server::GameServer.Recruit.market.listings.Single(l => l.seller == account);
				Assert.DoesNotContain(server::GameServer.Team.Of(account).cards, c => c.uid == 100);
				Assert.Equal(100000 - cheapest - 100, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));	// the listing fee

				Live<AuctionRecruitRegistListItem>().OnClickFail();
				StepUntil(() => Live<MessageBoxUI>() != null);
				Live<MessageBoxUI>().OnClickOk();
				StepUntil(() => Singleton<CardManager>.Inst.FindCard(100) != null);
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
				StepUntil(() => AppScene.scene is CapsuleScene && Singleton<Capsule.CapsuleManager>.Inst.uid != 0);
				CapsuleScene scene = (CapsuleScene)AppScene.scene;
				Assert.Equal(3, scene.remainCoin);

				scene.sceneUI.OnClickTriggerTen();
				StepUntil(() => Live<MessageBoxUI>() != null);
				Assert.Equal(0, scene.triggerCount);
				Assert.Equal(0, scene.remainCoin);
				Assert.Equal(3, data.capsuleDraws.Count);
				Assert.Equal(0, data.capsuleCoins);

				// The last card drawn is on the screen: its item and count.
				server::GameServer.Recruit.Capsule machine = server::GameServer.Recruit.capsule;
				byte last = data.capsuleDraws[2];
				UILabel itemDesc = scene.sceneUI.effectUI.effResult.gameObject.FindChildComponentByName<UILabel>("ItemDesc");
				Assert.Equal(Manage.Utility.GetString(ItemTBL.GetData(machine.items[last]).itemName) + " x" + machine.counts[last], itemDesc.text);
			}
			finally
			{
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
				server::GameServer.Upgrade.ItemsOf(account).Add(new server::GameServer.Upgrade.Item { uid = server::GameServer.Mail.NewInvenUID(), itemID = 72000001, count = 1 });
				server::GameServer.Recruit.Data data = server::GameServer.Recruit.Of(account);
				EnterLobby(server, account.userID, 0);
				LegendManager legendMgr = Singleton<LegendManager>.Inst;
				Live<MainMenuSceneUI>().OnLegend();
				StepUntil(() => AppScene.scene is LegendScene && Live<LegendMainSceneUI>() != null && legendMgr.FindCard(2) != null && Live<LegendPlayerCardItemUI>() != null);
				Assert.Equal(new[] { 1, 2 }, EngineLoop.AllObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<LegendPlayerCardItemUI>()).Select(c => c.legendUID).Where(uid => uid != 0).OrderBy(uid => uid));

				Live<LegendMainSceneUI>().OnClickLegendCard(1);
				StepUntil(() => Live<ManufactureMaterialUI>() != null);
				Assert.False(legendMgr.FindMaterial(1).bCanRegister);

				// Two of the trophies are missing: the server refuses and takes nothing.
				Live<ManufactureMaterialUI>().OnClickManufacture();
				StepUntil(() => Live<MessageBoxUI>() != null);
				Live<MessageBoxUI>().OnClickOk();
				Assert.Equal(Legend.CardState.None, legendMgr.FindCard(1).cardState);
				Assert.Single(server::GameServer.Upgrade.ItemsOf(account), i => i.itemID == 72000001);

				// Trophies 2 and 3 won (as a match would): the legend is made, and it takes no hours.
				server::GameServer.Mission.AwardTrophy(account, 2);
				server::GameServer.Mission.AwardTrophy(account, 3);
				Live<ManufactureMaterialUI>().OnClickManufacture();
				StepUntil(() => legendMgr.FindCard(1).cardState == Legend.CardState.Manufacture);
				Assert.DoesNotContain(server::GameServer.Upgrade.ItemsOf(account), i => i.itemID == 72000001);

				// Back to the list, it is complete; its player joins the team.
				((LegendScene)AppScene.scene).OnBack();
				StepUntil(() => Live<LegendMainSceneUI>() != null && legendMgr.FindCard(1).cardState == Legend.CardState.Complete);
				Live<LegendMainSceneUI>().OnClickLegendCard(1);
				StepUntil(() => Live<ManufactureMaterialUI>() != null);
				Live<ManufactureMaterialUI>().OnClickComplete();
				StepUntil(() => data.legends[1].state == server::GameServer.Recruit.LEGEND_FINAL && legendMgr.FindCard(1).cardState == Legend.CardState.None);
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
				account.cash = 15;
				RefreshUI.Clear();		// earlier tests' lobby screens left their refreshes registered (their keys are hidden strings)
				EnterLobby(server, account.userID, 0);
				Live<MainMenuSceneUI>().OnScout();
				StepUntil(() => AppScene.scene is PlayerRecruitScene && Live<TodayPlayerCardUI>() != null);
				Live<TodayPlayerCardUI>().OnClickGoods();
				StepUntil(() => Live<TodayPlayerBoxUI>() != null);
				TodayPlayerBoxUI box = Live<TodayPlayerBoxUI>();
				System.Collections.Generic.List<TodayPlayerInfo> offer = Singleton<GoodsManager>.Inst.todayPlayerList;
				int[] offered = server::GameServer.Shop.TodayPlayersOf(account).ToArray();
				Assert.Equal(offered, offer.OrderBy(p => p.slotIndex).Select(p => p.playerID));

				box.OnClickChangeRefreshUI();
				TodayPlayerItemUI[] items = box.GetComponentsInChildren<TodayPlayerItemUI>();		// the offered players' cards, in offer order
				items[0].OnClickToggle();
				items[1].OnClickToggle();
				box.OnClickRefresh();
				StepUntil(() => Live<MessageBoxUI>() != null);
				Live<MessageBoxUI>().OnClickCancel();
				StepFrames(10);
				Assert.Equal(offered, server::GameServer.Shop.TodayPlayersOf(account));
				Assert.Equal(15, account.cash);

				box.OnSubInfo(offer[1]);
				int slot = offer[0].slotIndex;
				box.OnClickRefresh();
				StepUntil(() => account.cash == 5 && Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH) == 5);
				int swapped = server::GameServer.Shop.TodayPlayersOf(account)[slot];
				Assert.DoesNotContain(swapped, offered);
				StepUntil(() => Singleton<GoodsManager>.Inst.GetTodayPlayerInfoBySlotIdx(slot).playerID == swapped);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

	}
}
