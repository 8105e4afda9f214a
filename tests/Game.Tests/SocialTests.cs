extern alias server;

using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The lobby's mailbox and shop, against the stand-in server, from a user with a team in the lobby.
	public class SocialTests
	{
		static T Live<T>() where T : Component
		{
			return EngineLoop.AllObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).FirstOrDefault();
		}

		static void StepUntil(Func<bool> done)
		{
			Stopwatch watch = Stopwatch.StartNew();
			for (int frame = 0; done() == false && (frame < 10 * EngineLoop.FramesPerSecond || watch.Elapsed.TotalSeconds < 10); ++frame)
			{
				EngineLoop.Step();
				Thread.Sleep(5);
			}
			Assert.True(done());
		}

		// As LoginTests' UserWithATeamGoesToTheLobby: the server of the settings, a user with a team.
		static server::GameServer.Account ToLobby(server::GameServer.Server server, string userID, long point, bool giftTaken = true)
		{
			EngineLoop.Reset();
			Packet.Unlock(PROTOCOL_TYPE.R_ATTENDANCE_INFO);			// an earlier test's stopped server may have left them unanswered
			Packet.Unlock(PROTOCOL_TYPE.R_DAILY_UPDATE_ATTENDANCE);
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetString("hive.localPlayerId", userID);
			server::GameServer.Account account = server.accounts.FindOrCreate(userID);
			account.teamName = "Social Team";
			account.point = point;
			if (giftTaken)
				account.lastAttendance = DateTime.Today;		// the day's gift taken before: the lobby gives none
			Singleton<ItemManager>.Inst.Clear();
			Net.GServer.OnDefault();
			AppScene.Load(SceneType.LogoScene, true);
			StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
			Live<LoginSceneUI>().OnClick_EnterGame();
			StepUntil(() => Live<MainMenuSceneUI>() != null);
			return account;
		}

		static void Stop(server::GameServer.Server server)
		{
			Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
			server.Stop();
		}

		static int ItemCount(int itemID)
		{
			ItemData item = Singleton<ItemManager>.Inst.GetItemByItemID(itemID);
			return item != null ? item.nStackCount : 0;
		}

		[Fact]
		public void MailIsTakenOneAndAllAndAnExpiredMailGoes()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				server::GameServer.Account account = ToLobby(server, "social-mail", 0);
				var mails = server::GameServer.Mail.Of(account);
				// The notice is kept until the test lets its minute run out, however long the login took.
				mails.Last().expires = DateTime.Now.AddDays(1);
				Live<MainMenuSceneUI>().OnMail();
				MailGroupScene group = null;
				StepUntil(() => Live<MailBoxScene>() != null && Live<MailBoxScene>().sceneMgr != null
					&& (group = (MailGroupScene)Live<MailBoxScene>().sceneMgr.Find(MailBoxSubScene.Type.Mail)).recvCount == 3);

				// Take one: the first mail's two items.
				Live<MailGroupUI>().OnRecv(0);
				StepUntil(() => group.recvCount == 2);
				Assert.Equal(2, ItemCount(72000001));

				// The one-minute notice runs out: taking all is refused as expired and nothing is taken.
				mails.Last().expires = DateTime.Now.AddSeconds(-1);
				Live<MailGroupUI>().OnRecvAll();
				StepUntil(() => Live<MessageUI>() != null && Live<MessageUI>().gameObject.FindChildComponentByName<UILabel>("label_Message").text == Manage.Utility.GetString(981066));
				Assert.Single(mails);
				Assert.Equal(2, group.recvCount);
				Assert.Equal(0, ItemCount(71000001));

				// The tab again: the expired mail is gone, and taking all takes the rest.
				Live<MailBoxScene>().StateChange(MailBoxSubScene.Type.Mail, true);
				StepUntil(() => group.recvCount == 1);
				Live<MailGroupUI>().OnRecvAll();
				StepUntil(() => group.recvCount == 0);
				Assert.Equal(1, ItemCount(71000001));
				Assert.Empty(mails);
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void GoodsBuyIsPaidFromTheAccountAndRefusedWhenShort()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				server::GameServer.Account account = ToLobby(server, "social-shop", 800);
				Live<MainMenuSceneUI>().OnShop();
				StepUntil(() => ShopPopUp.Inst != null && ShopPopUp.Inst.productList.Count == 3);
				GoodsData goods = ShopPopUp.Inst.productList.First(x => x.buyMethod == GoodsBuyMethod.Gold);

				PurchaseManager.Purchase(goods);
				StepUntil(() => ItemCount(goods.itemUID) == 1);
				Assert.Equal(300, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));

				// 300 left of a 500 price: the server refuses and nothing changes.
				PurchaseManager.Purchase(goods);
				StepUntil(() => { bool answered = Packet.Lock(PROTOCOL_TYPE.R_SHOP_BUY); if (answered) Packet.Unlock(PROTOCOL_TYPE.R_SHOP_BUY); return answered; });
				Assert.Equal(1, ItemCount(goods.itemUID));
				Assert.Equal(300, account.point);
				Assert.Equal(300, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void RealMoneyProductIsRefusedAsUnpaid()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				ToLobby(server, "social-iap", 0);
				Live<MainMenuSceneUI>().OnShop();
				StepUntil(() => ShopPopUp.Inst != null && ShopPopUp.Inst.productList.Count == 3);
				GoodsData goods = ShopPopUp.Inst.productList.First(x => x.buyMethod == GoodsBuyMethod.Directly);

				PurchaseManager.Purchase(goods);
				StepUntil(() => Live<MessageBoxUI>() != null);
				Assert.Equal(0, ItemCount(goods.itemUID));
				Assert.Contains(EngineLoop.AllObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<UILabel>()), l => l.text != null && l.text.Contains("not paid"));
			}
			finally
			{
				Stop(server);
			}
		}

		static void StepUntilListed()
		{
			StepUntil(() => { bool listed = Packet.Lock(PROTOCOL_TYPE.R_SHOP_LIST); if (listed) Packet.Unlock(PROTOCOL_TYPE.R_SHOP_LIST); return listed; });
		}

		[Fact]
		public void MileageAndStarShopTabsListTheirGoodsAndAShortBuyIsRefused()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				server.accounts.FindOrCreate("social-tabs").mileage = 60;
				server::GameServer.Account account = ToLobby(server, "social-tabs", 0);

				// The lobby's mileage shop: the items' tab, two items and the roulette, homerun and versus tickets (for points) on its first sub tab.
				Live<MainMenuSceneUI>().OnMileageShop();
				StepUntil(() => ShopPopUp.Inst != null && ShopPopUp.Inst.productList.Count == 5);
				GoodsData first = ShopPopUp.Inst.productList[0];
				int firstItem = first.itemUID, firstCount = first.slotData[0].saleCount;
				int secondID = ShopPopUp.Inst.productList[1].goodsID, secondItem = ShopPopUp.Inst.productList[1].itemUID;
				PurchaseManager.Purchase(first);
				StepUntil(() => ItemCount(firstItem) == firstCount);
				Assert.Equal(30, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_MILEAGE));

				// 30 mileage left of a 50 price: refused, nothing given.
				StepUntilListed();
				PurchaseManager.Purchase(ShopPopUp.Inst.productList.First(x => x.goodsID == secondID));
				StepUntil(() => { bool answered = Packet.Lock(PROTOCOL_TYPE.R_SHOP_BUY); if (answered) Packet.Unlock(PROTOCOL_TYPE.R_SHOP_BUY); return answered; });
				Assert.Equal(0, ItemCount(secondItem));
				Assert.Equal(30, account.mileage);

				// Its second sub tab, the equipment; then the star shop's gold tab and its second sub tab.
				StepUntilListed();
				ShopPopUp.Open((int)ShopPopUp.MAIN_ITEMS.ETC, 1);
				StepUntil(() => ShopPopUp.Inst.productList.Count == 1 && ShopPopUp.Inst.productList[0].subCategory == 1);
				StepUntilListed();
				Live<MainMenuSceneUI>().OnStarShop();
				StepUntil(() => ShopPopUp.Inst.productList.Count == 1 && ShopPopUp.Inst.productList[0].buyMethod == GoodsBuyMethod.Diamond);
				StepUntilListed();
				ShopPopUp.Open((int)ShopPopUp.MAIN_ITEMS.GOLD, 1);
				StepUntil(() => ShopPopUp.Inst.productList.Count == 1 && ShopPopUp.Inst.productList[0].subCategory == 1);
			}
			finally
			{
				Stop(server);
			}
		}

		// A tap on a tab of the open shop, as the player's click sends it.
		static void TapTab(GoodsCategory tab)
		{
			EngineLoop.AllObjects.First(go => go.activeInHierarchy && go.name == "toggle_MainTabs" + (int)tab).SendMessage("OnClick");
		}

		[Fact]
		public void LobbyShopButtonsOpenTheTabsTheyNameAndATappedTabShowsItsGoods()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				ToLobby(server, "social-shop-tabs", 0);
				Live<MainMenuSceneUI>().OnMonthly();
				StepUntil(() => ShopPopUp.Inst != null && ShopPopUp.Inst.selectMainTabIdx == (int)GoodsCategory.Monthly && ShopPopUp.Inst.productList.Count == 3);
				Assert.Equal(3001, ShopPopUp.Inst.productList[0].goodsID);

				// The packages' tab tapped: its two goods.
				StepUntilListed();
				TapTab(GoodsCategory.Special);
				StepUntil(() => ShopPopUp.Inst.selectMainTabIdx == (int)GoodsCategory.Special && ShopPopUp.Inst.productList.Count == 2);

				StepUntilListed();
				Live<MainMenuSceneUI>().OnChainShop();
				StepUntil(() => ShopPopUp.Inst.selectMainTabIdx == (int)GoodsCategory.Chain && ShopPopUp.Inst.productList.Count == 1);
				StepUntilListed();
				Live<MainMenuSceneUI>().OnPremiumService();
				StepUntil(() => ShopPopUp.Inst.selectMainTabIdx == (int)GoodsCategory.Special && ShopPopUp.Inst.selectSubTabIdx == 1 && ShopPopUp.Inst.productList.Count == 1);
				Assert.Equal(2003, ShopPopUp.Inst.productList[0].goodsID);
				StepUntilListed();
				Live<MainMenuSceneUI>().OnMissionPackage();
				StepUntil(() => ShopPopUp.Inst.selectMainTabIdx == (int)GoodsCategory.Special && ShopPopUp.Inst.productList.Count == 2);
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void ABoughtItemTheDaysGiftAndTakenMailsStayTheAccountsAfterLoggingInAgain()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				// The lobby takes the day's gift (item 72000001 x1 and 1000 points) as it opens.
				server::GameServer.Account account = ToLobby(server, "social-kept", 800, false);
				StepUntil(() => account.attendanceCount == 1 && Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT) == 1800);

				// Bought over the lobby: the lobby's label shows what is left.
				Live<MainMenuSceneUI>().OnShop();
				StepUntil(() => ShopPopUp.Inst != null && ShopPopUp.Inst.productList.Count == 3);
				PurchaseManager.Purchase(ShopPopUp.Inst.productList.First(x => x.goodsID == 1001));
				StepUntil(() => account.point == 1300 && Live<MainMenuSceneUI>().label_Gold.text == Manage.Utility.GetMoneyText(1300));

				// The mails taken, one of them cash: the cash joins the account's goods, not its items.
				ShopPopUp.CloseBox();
				server::GameServer.Mail.Give(account, 49900002, 40);
				// The new account's one-minute notice is kept, however long the steps before took.
				server::GameServer.Mail.Of(account).ForEach(m => m.expires = DateTime.Now.AddDays(1));
				Live<MainMenuSceneUI>().OnMail();
				StepUntil(() => Live<MailGroupUI>() != null && server::GameServer.Mail.Of(account).Count == 4 && Live<MailBoxScene>().sceneMgr != null
					&& ((MailGroupScene)Live<MailBoxScene>().sceneMgr.Find(MailBoxSubScene.Type.Mail)).recvCount == 4);
				Live<MailGroupUI>().OnRecvAll();
				StepUntil(() => account.cash == 40 && Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH) == 40);
				Assert.Equal(0, ItemCount(49900002));

				// Logged in again: the gift, the bought item and the mails' (2 + 1) are held, the cash kept.
				ToLobby(server, account.userID, account.point);
				Assert.Equal(5, ItemCount(72000001));
				Assert.Equal(1, ItemCount(71000001));
				Assert.Equal(40, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH));
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void PackagesAndTheMonthlyPassAreShown()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				server::GameServer.Account account = ToLobby(server, "social-package", 1500);
				Live<MainMenuSceneUI>().OnShop();
				StepUntil(() => ShopPopUp.Inst != null && ShopPopUp.Inst.productList.Count == 3);

				// The packages' tab: one for points, one for real money; the points one brings its bonus by mail.
				ShopPopUp.Open((int)GoodsCategory.Special);
				StepUntil(() => ShopPopUp.Inst.productList.Count == 2);
				GoodsData package = ShopPopUp.Inst.productList.First(x => x.buyMethod == GoodsBuyMethod.Gold);
				PurchaseManager.Purchase(package);
				StepUntil(() => ItemCount(package.itemUID) == 1);
				Assert.Equal(500, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));
				Assert.Contains(server::GameServer.Mail.Of(account), x => x.itemUID == package.slotData[0].bonusItemUID && x.itemCount == package.slotData[0].bonusCount);

				// The monthly pass's tab (once the bought tab is listed again): a real-money goods whose charge is a monthly pass.
				StepUntil(() => { bool listed = Packet.Lock(PROTOCOL_TYPE.R_SHOP_LIST); if (listed) Packet.Unlock(PROTOCOL_TYPE.R_SHOP_LIST); return listed; });
				ShopPopUp.Open((int)GoodsCategory.Monthly);
				StepUntil(() => ShopPopUp.Inst.productList.Count == 3);
				GoodsData pass = ShopPopUp.Inst.productList[0];
				Assert.Equal(GoodsBuyMethod.Directly, pass.buyMethod);
				Assert.Equal((byte)ChargeType.MontylyPass, ChargeTBL.GetData(pass.chargeID, AppConfig.goodsMarket).chargeType);
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void ABoughtMissionPackageGivesAReachedStepsRewardButNotALockedOnes()
		{
			EngineLoop.Reset();
			// A bought package of three steps of five missions each, five done: the first step is reached, the third locked.
			MissionPackageData package = new MissionPackageData();
			package.defineTBLData = new ShopDirectDefineData { packageUID = 9001, packageImageName = "package" };
			for (byte step = 1; step <= 3; ++step)
				package.lstTBLData.Add(new ShopDirectListData { packageUID = 9001, missionStep = step, missionClearCondition = 5, missionAddClearCondition = 5 * step, missionRewardItemID = 72000001, missionRewardItemCount = 1 });
			package.purchaseData.isPurchased = true;
			package.purchaseData.nCurrentAchievementCount = 5;
			Singleton<MissionPackageManager>.Inst.Initialize();
			Singleton<MissionPackageManager>.Inst.packageList.Add(package);
			UIScrollView view = new GameObject("packages").AddComponent<UIScrollView>();
			ShopDirectListData claimed = null;

			MissionPackageListItemUI locked = new GameObject("03").AddComponent<MissionPackageListItemUI>();
			locked.ApplyMission(package, 3, view);
			locked.onComplete = data => claimed = data;
			locked.OnClickPackage();
			Assert.Null(claimed);

			MissionPackageListItemUI reached = new GameObject("01").AddComponent<MissionPackageListItemUI>();
			reached.ApplyMission(package, 1, view);
			reached.onComplete = data => claimed = data;
			reached.OnClickPackage();
			Assert.Same(package.lstTBLData[0], claimed);
			Singleton<MissionPackageManager>.Inst.Initialize();
		}
	}
}
