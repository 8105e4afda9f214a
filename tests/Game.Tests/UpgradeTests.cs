/*
 * Drives the client's upgrade, inventory, item-exchange and equipment-combine screens end to end
 * against an in-process game server, reached through the server alias and started on the
 * configured port. A test starts the server, sets up the account on it, then logs a fresh user in
 * through EnterLobby and the Open helpers built on it. It presses screen handlers and advances the
 * engine with StepUntil until the server's answer shows on the client. It then compares the client
 * singletons with the server's account data. Stop runs in finally, so a failed assertion still
 * closes the connection and the server.
 */
extern alias server;

using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using TeamManage.Upgrade.Enchant;
using TeamManage.Upgrade.RankUp;
using TeamManage.Upgrade.Training;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The player enchant of the upgrade screen, from the team screen's enchant entry, against the stand-in server.
	public class UpgradeTests
	{
		/// <summary>
		/// Returns the first T on any object active in the hierarchy, in the order of
		/// EngineLoop.AllObjects, or null when none is live; a hidden screen is never returned.
		/// </summary>
		static T Live<T>() where T : Component
		{
			return EngineLoop.AllObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).FirstOrDefault();
		}

		/// <summary>
		/// Steps one frame at a time until done holds, stopping early only when both 10 seconds'
		/// worth of frames and 10 seconds of wall time have passed, so a fast loop still waits real
		/// time for server replies and a slow one still gets enough frames.
		/// </summary>
		static void StepUntil(Func<bool> done)
		{
			Stopwatch watch = Stopwatch.StartNew();
			// The loop continues while either budget remains, not until the first one runs out.
			for (int frame = 0; done() == false && (frame < 10 * EngineLoop.FramesPerSecond || watch.Elapsed.TotalSeconds < 10); ++frame)
			{
				EngineLoop.Step();
				// Gives the server threads time to answer between frames.
				Thread.Sleep(5);
			}
			// Checked once more so that a timeout fails the test here instead of letting it go on
			// with stale state.
			Assert.True(done());
		}

		// A user with a team logs in and enters the lobby.
		static void EnterLobby(server::GameServer.Server server, string userID)
		{
			// Objects, prefs and held items are all cleared so that nothing from an earlier test's
			// login carries into this user's session.
			EngineLoop.Reset();
			PlayerPrefs.DeleteAll();
			Singleton<ItemManager>.Inst.Clear();		// the items of an earlier test's login
			// Written after DeleteAll; written before it, the ID would be wiped.
			PlayerPrefs.SetString("hive.localPlayerId", userID);
			// FindOrCreate makes the account if it does not exist; the team name is set before the
			// login so that the login's answer carries it.
			server.accounts.FindOrCreate(userID).teamName = "Team " + userID;
			Net.GServer.OnDefault();
			AppScene.Load(SceneType.LogoScene, true);
			// Waits for both the finished login and the live login screen, because the enter
			// handler lives on that screen.
			StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
			Live<LoginSceneUI>().OnClick_EnterGame();
			// Waits for the scene's UI as well as the scene, because callers go through sceneUI at
			// once.
			StepUntil(() => Live<MainMenuScene>() != null && Live<MainMenuScene>().sceneUI != null);
		}

		// The same, then the team screen from the lobby and its enchant entry.
		static PlayerEnchantUI OpenEnchant(server::GameServer.Server server, string userID)
		{
			EnterLobby(server, userID);
			// Goes from the lobby's team-management entry to the team screen, then moves to the
			// enchant sub-scene.
			Live<MainMenuScene>().sceneUI.OnTeamManageMent();
			StepUntil(() => Live<TeamManageScene>() != null && Live<TeamManageScene>().sceneMgr != null);
			Live<TeamManageScene>().OnMove((int)TeamManageSubScene.Type.PlayerEnchant);
			// The cast throws InvalidCastException if the scene manager's current object is
			// anything other than the upgrade scene.
			PlayerUpgradeScene upgrade = (PlayerUpgradeScene)Live<TeamManageScene>().sceneMgr.currentObject;
			return upgrade.uiScene.uiPlayerEnchant;
		}

		// The lobby, the team screen and one of its lobby's upgrade buttons: the upgrade screen on that button's tab.
		static PlayerUpgradeSceneUI OpenUpgrade(server::GameServer.Server server, string userID, Action<TeamManageLobbySceneUI> button)
		{
			EnterLobby(server, userID);
			Live<MainMenuScene>().sceneUI.OnTeamManageMent();
			// The lobby UI must be live before the button action is run on it.
			StepUntil(() => Live<TeamManageLobbySceneUI>() != null);
			button(Live<TeamManageLobbySceneUI>());
			// Returns the whole upgrade UI so that callers can check which tab the button made
			// active.
			return ((PlayerUpgradeScene)Live<TeamManageScene>().sceneMgr.currentObject).uiScene;
		}

		// The training button: the training tab.
		static PlayerTrainingUI OpenTraining(server::GameServer.Server server, string userID)
		{
			PlayerUpgradeSceneUI upgrade = OpenUpgrade(server, userID, lobby => lobby.OnClickTraining());
			// Checks that the training button opened its own tab and did not leave the enchant tab
			// showing.
			Assert.True(upgrade.uiPlayerTraining.gameObject.activeSelf);
			Assert.False(upgrade.uiPlayerEnchant.gameObject.activeSelf);
			return upgrade.uiPlayerTraining;
		}

		// The rank-up button: the rank-up tab.
		static PlayerRankUpUI OpenRankUp(server::GameServer.Server server, string userID)
		{
			PlayerUpgradeSceneUI upgrade = OpenUpgrade(server, userID, lobby => lobby.OnClickRankUp());
			// The same check for the rank-up tab.
			Assert.True(upgrade.uiPlayerRankUp.gameObject.activeSelf);
			Assert.False(upgrade.uiPlayerEnchant.gameObject.activeSelf);
			return upgrade.uiPlayerRankUp;
		}

		/// <summary>
		/// Closes the client's game-server connection, then stops the server.
		/// </summary>
		static void Stop(server::GameServer.Server server)
		{
			Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
			server.Stop();
		}

		[Fact]
		public void EnchantUsesUpTheMaterialsAndAppliesTheServersRoll()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				PlayerEnchantUI enchant = OpenEnchant(server, "upgrade-test-enchant");
				// Card 13 is the target; its base price comes back from the server, and the wait
				// confirms that the target registered before materials are chosen.
				enchant.OnClickCardItem(13);
				StepUntil(() => enchant.targetBasePrice > 0);
				// Cards 12 and 11 become the materials the enchant uses up.
				enchant.OnClickCardItem(12);
				enchant.OnClickCardItem(11);
				enchant.OnClickEnchant();
				// Card 12 leaving the client's card manager marks the answer as applied.
				StepUntil(() => Singleton<CardManager>.Inst.FindCard(12) == null);

				Assert.Null(Singleton<CardManager>.Inst.FindCard(11));
				server::GameServer.Team.Data kept = server::GameServer.Team.Of(server.accounts.FindOrCreate("upgrade-test-enchant"));
				// The account starts with 13 cards, as the refusal test checks; two materials used
				// leave 13 - 2 = 11.
				Assert.Equal(11, kept.cards.Count);
				// The server rolls the level, so the test reads it back instead of expecting a
				// fixed value. The price awaited below is then 1000 × (level + 1), for example
				// 3000 after a roll to 2.
				byte level = server::GameServer.Upgrade.EnchantOf(kept.cards.Find(c => c.uid == 13));
				Assert.Equal(level, Singleton<CardManager>.Inst.FindCard(13).playerEnchant);
				// The material list empties once the enchant is done.
				Assert.Empty(enchant.lstMatPlayers);
				// The screen asks the price of the next enchant again.
				StepUntil(() => enchant.targetBasePrice == 1000 * (level + 1));
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void EnchantWithoutMaterialsIsRefusedOnTheScreen()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				PlayerEnchantUI enchant = OpenEnchant(server, "upgrade-test-refuse");
				enchant.OnClickCardItem(13);
				StepUntil(() => enchant.targetBasePrice > 0);
				// With no materials chosen, the enchant should not change anything.
				enchant.OnClickEnchant();
				// There is no state to wait for when nothing should happen, so a fixed 20 frames
				// gives any reply time to arrive.
				for (int i = 0; i < 20; ++i)
				{
					EngineLoop.Step();
					Thread.Sleep(5);
				}

				// The enchant stays at 0 on the client, and the server keeps all 13 cards.
				Assert.Equal(0, Singleton<CardManager>.Inst.FindCard(13).playerEnchant);
				Assert.Equal(13, server::GameServer.Team.Of(server.accounts.FindOrCreate("upgrade-test-refuse")).cards.Count);
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void TrainingAPhaseTheEnchantOpensTakesTheServersGrade()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				server::GameServer.Account account = server.accounts.FindOrCreate("upgrade-test-training");
				account.teamName = "Team upgrade-test-training";
				// Set before the login so that its game info carries the 5000 training points;
				// card 13 is set to enchant 1 so that phase 1 is open.
				account.trainingPoint = 5000;
				server::GameServer.Upgrade.SetEnchant(server::GameServer.Team.Of(account).cards.Find(c => c.uid == 13), 1);
				PlayerTrainingUI training = OpenTraining(server, "upgrade-test-training");
				Assert.Equal(5000, Singleton<UserBase>.Inst.trainingPoint.value);	// the login's game info carries them
				training.OnClickCardItem(13);
				// The phase-1 cost is 3000 training points, leaving 5000 - 3000 = 2000.
				Assert.Equal(3000, training.GetCost());
				training.OnClickTraining();
				StepUntil(() => Singleton<CardManager>.Inst.FindCard(13).IsTrainingComplete(TrainingPhase.Phase_1));

				// Paid in training points: the answer's points left.
				Assert.Equal(2000, account.trainingPoint);
				Assert.Equal(2000, Singleton<UserBase>.Inst.trainingPoint.value);
				// The grade the server drew for the phase lies between 1 and 4.
				Assert.InRange((int)Singleton<CardManager>.Inst.FindCard(13).training.GetGrade(TrainingPhase.Phase_1), 1, 4);
				// The card keeps the stats the server drew for the phase.
				byte[] added = server::GameServer.Upgrade.TrainedStatsOf(server::GameServer.Team.Of(account).cards.Find(c => c.uid == 13), 1);
				// Each byte of the server's drawn stats is compared with the client stat of the
				// same index, cast to PlayerAddStat.
				for (int i = 0; i < added.Length; ++i)
					Assert.Equal(added[i], Singleton<CardManager>.Inst.FindCard(13).training.GetStat(TrainingPhase.Phase_1, (PlayerAddStat)i));
				// The phase is done once; the next needs a higher enchant.
				Assert.False(Singleton<CardManager>.Inst.FindCard(13).IsTrainingPossible(TrainingPhase.Phase_2));
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void TrainingWithTooFewPointsIsNotSent()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				server::GameServer.Account account = server.accounts.FindOrCreate("upgrade-test-poor");
				account.teamName = "Team upgrade-test-poor";
				// Only game points are given, so the training points keep whatever FindOrCreate
				// gave.
				account.point = 5000;					// game points do not pay for training
				server::GameServer.Upgrade.SetEnchant(server::GameServer.Team.Of(account).cards.Find(c => c.uid == 13), 1);
				PlayerTrainingUI training = OpenTraining(server, "upgrade-test-poor");
				training.OnClickCardItem(13);
				training.OnClickTraining();
				// The client is expected to refuse before sending anything, so there is no reply
				// to wait on.
				for (int i = 0; i < 20; ++i)
				{
					EngineLoop.Step();
					Thread.Sleep(5);
				}

				// Phase 1 stays incomplete on the client.
				Assert.False(Singleton<CardManager>.Inst.FindCard(13).IsTrainingComplete(TrainingPhase.Phase_1));
				// The screen says that the training points are too few.
				Assert.StartsWith(Manage.Utility.GetString(UIString.ID.SEASON_LABEL_TRAININGPOINT), Live<MessageUI>().gameObject.FindChildComponentByName<UILabel>("label_Message").text);
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void AVersusMatchsTrainingPointsAreOnItsRewardPageAndPayForATraining()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				server::GameServer.Account account = server.accounts.FindOrCreate("upgrade-test-earned");
				account.teamName = "Team upgrade-test-earned";
				// The account starts at 2000 training points, so earned is the change the match
				// brought.
				account.trainingPoint = 2000;
				server::GameServer.Upgrade.SetEnchant(server::GameServer.Team.Of(account).cards.Find(c => c.uid == 13), 1);
				EnterLobby(server, "upgrade-test-earned");
				Live<MainMenuSceneUI>().OnPlayMode();
				StepUntil(() => Live<GameModeSceneUI>() != null);
				Live<GameModeSceneUI>().OnVersus();
				StepUntil(() => Live<VersusMainListItem>() != null);
				// Joins a match from VersusMain's list, then goes through the result page, the
				// reward pick and the reward page.
				Live<VersusMainListItem>().OnClick_MatchJoin();
				StepUntil(() => Live<VersusMatchResultViewUI>() != null);
				Live<VersusMatchResultViewUI>().OnClickNext();
				Live<MatchRewardPickUI>().OnPick(0);
				Live<VersusMatchRewardPickUI>().OnClickNext();

				// The reward page shows what the result earned: 1,000 or, for a win, 2,000.
				int earned = account.trainingPoint - 2000;
				// A loss or draw gives 1000 and a win 2000, according to the test's own
				// expectation.
				Assert.Contains(earned, new[] { 1000, 2000 });
				MatchRewardViewFrameUI row = Live<VersusMatchRewardViewUI>().GetComponentsInChildren<MatchRewardViewFrameUI>()
					.First(f => f.gameObject.FindChildComponentByName<UILabel>("label_Title").text == Manage.Utility.GetString(925642));
				Assert.Equal(earned.ToString(), row.gameObject.FindChildComponentByName<UILabel>("label_Value").text);

				// Returns to the lobby to spend the points on a training.
				AppScene.Load(SceneType.MainMenuScene);
				StepUntil(() => Live<MainMenuScene>() != null && Live<MainMenuScene>().sceneUI != null);
				Live<MainMenuScene>().sceneUI.OnTeamManageMent();
				StepUntil(() => Live<TeamManageLobbySceneUI>() != null);
				Live<TeamManageLobbySceneUI>().OnClickTraining();
				Live<PlayerTrainingUI>().OnClickCardItem(13);
				Live<PlayerTrainingUI>().OnClickTraining();
				StepUntil(() => Singleton<CardManager>.Inst.FindCard(13).IsTrainingComplete(TrainingPhase.Phase_1));
				// The training costs 3000: for example, 2000 + 2000 earned - 3000 = 1000, which is
				// earned - 1000.
				Assert.Equal(earned - 1000, account.trainingPoint);
			}
			finally
			{
				// Also disconnects ASERVER, beside the GSERVER connection that Stop closes.
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.ASERVER);
				Stop(server);
			}
		}

		[Fact]
		public void RankUpUsesUpTheMaterialAndTakesTheServersRank()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				server::GameServer.Account account = server.accounts.FindOrCreate("upgrade-test-rankup");
				account.teamName = "Team upgrade-test-rankup";
				server::GameServer.Team.Data team = server::GameServer.Team.Of(account);
				// Adds card 14 as the material for target card 5.
				team.cards.Add(new server::GameServer.Team.Card { uid = 14, playerID = 100005 });
				PlayerRankUpUI rankUp = OpenRankUp(server, "upgrade-test-rankup");
				// The overall is read before the rank-up so that the stat change can be checked
				// afterwards.
				int overall = Singleton<CardManager>.Inst.FindCard(5).overall;
				rankUp.OnSelectTargetPlayer(5);
				rankUp.OnRegisterTargetPlayer();
				// The view turns active once the target is registered; the true argument also
				// finds it while inactive.
				StepUntil(() => rankUp.GetComponentsInChildren<RankUpViewUI>(true)[0].gameObject.activeSelf);
				// The material list shows its one row: the bench card.
				Assert.Equal(new[] { 14 }, rankUp.GetComponentsInChildren<RankUpMaterialCardItem>().Where(row => row.name.StartsWith("Card_Item_")).Select(row => row.uniqueID));
				rankUp.OnSelectMaterialPlayer(14);
				// Staff 5 is the coach material.
				rankUp.OnSelectMaterialStaff(5);		// a batting coach off the slots
				rankUp.OnDoingRankUp();
				// Waits until card 14 is gone from the client, which shows the answer has been
				// applied.
				StepUntil(() => Singleton<CardManager>.Inst.FindCard(14) == null);

				// The server drops the card and the staff, and the client drops the staff too.
				Assert.DoesNotContain(team.cards, c => c.uid == 14);
				Assert.Null(Singleton<StaffManager>.Inst.FindCard(5));
				Assert.DoesNotContain(team.staffs, s => s.uid == 5);
				// The rank comes from the server's roll and is compared with the client's.
				byte rank = server::GameServer.Upgrade.RankOf(team.cards.Find(c => c.uid == 5));
				Assert.Equal(rank, Singleton<CardManager>.Inst.FindCard(5).rank);
				// The rank's row adds to the stats only when the roll won.
				Assert.Equal(rank == 1, Singleton<CardManager>.Inst.FindCard(5).overall > overall);
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void RankUpWithoutAMaterialIsRefusedByTheServer()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				PlayerRankUpUI rankUp = OpenRankUp(server, "upgrade-test-rankup-refuse");
				rankUp.OnSelectTargetPlayer(5);
				rankUp.OnRegisterTargetPlayer();
				StepUntil(() => rankUp.GetComponentsInChildren<RankUpViewUI>(true)[0].gameObject.activeSelf);
				// The next rank's success rate from its table row.
				Assert.Equal(0.70m, rankUp.GetComponentsInChildren<DecimalNumber>().Single(rate => rate.name == "totalRate").value);
				rankUp.OnDoingRankUp();
				// A refusal resets the target to uid 0, which is what this waits on.
				StepUntil(() => rankUp.targetPlayerUid == 0);

				// The rank stays 0, and the server keeps 13 cards.
				Assert.Equal(0, Singleton<CardManager>.Inst.FindCard(5).rank);
				Assert.Equal(13, server::GameServer.Team.Of(server.accounts.FindOrCreate("upgrade-test-rankup-refuse")).cards.Count);
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void TheMaterialPlayersConditionIsTheNextRanksMinimumEnchant()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				PlayerRankUpUI rankUp = OpenRankUp(server, "upgrade-test-rankup-condition");
				rankUp.OnSelectTargetPlayer(5);
				rankUp.OnRegisterTargetPlayer();
				StepUntil(() => rankUp.GetComponentsInChildren<RankUpViewUI>(true)[0].gameObject.activeSelf);

				// The player material slot's condition (the first; the coach's follows): the target's overall and
				// rank 1's minimum enchant, 0, not its minimum coach rank, 1.
				UILabel condition = rankUp.GetComponentsInChildren<UILabel>(true).First(label => label.name == "conditionDesc");
				// Expected text: the target's overall, a space, then rank 1's minimum enchant, 0.
				Assert.Equal(rankUp.targetBaseOverall + " 0", condition.text);
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void InventoryShowsEachFilterAndDeletesAStack()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				InventoryGroupUI inventory = OpenInventory(server, "upgrade-test-inventory");
				// Waits for label0 to show the expected text, so the item data has arrived before
				// the filters are read.
				StepUntil(() => inventory.GetComponentsInChildren<UILabel>().Any(label => label.name == "label0" && label.text == "981009"));

				// The package tab first, then the items and the money packs.
				Assert.Equal(new[] { 74000003 }, inventory.itemListDatas.Select(i => i.nItemID));
				inventory.OnItem();
				Assert.Equal(new[] { 75000003, 75000004 }, inventory.itemListDatas.Select(i => i.nItemID).OrderBy(id => id));
				inventory.OnMoneyPack();
				Assert.Equal(new[] { 74000004 }, inventory.itemListDatas.Select(i => i.nItemID));

				// The money packs go; a second delete has nothing chosen and sends nothing.
				inventory.OnSelect(inventory.itemListDatas[0]);
				inventory.OnDelete();
				// Confirms the delete dialog with Ok, which sends the delete.
				inventory.OnInvenDelete_Ok(MsgID.Ok);
				StepUntil(() => Singleton<ItemManager>.Inst.GetItemByItemID(74000004) == null);
				// After the delete nothing is selected, so this second delete must send nothing.
				inventory.OnDelete();
				for (int i = 0; i < 20; ++i)
				{
					EngineLoop.Step();
					Thread.Sleep(5);
				}
				// The server keeps the package and both item stacks; only the money packs are
				// gone.
				Assert.Equal(new[] { 74000003, 75000003, 75000004 }, server::GameServer.Upgrade.ItemsOf(server.accounts.FindOrCreate("upgrade-test-inventory")).Select(i => i.itemID).OrderBy(id => id));
			}
			finally
			{
				Stop(server);
			}
		}

		// The lobby's mailbox, its inventory tab.
		static InventoryGroupUI OpenInventory(server::GameServer.Server server, string userID)
		{
			// Goes from the lobby's mail entry to the mailbox, then its inventory tab.
			EnterLobby(server, userID);
			Live<MainMenuSceneUI>().OnMail();
			StepUntil(() => Live<MailBoxSceneUI>() != null);
			Live<MailBoxSceneUI>().OnInven();
			StepUntil(() => Live<InventoryGroupUI>() != null);
			return Live<InventoryGroupUI>();
		}

		[Fact]
		public void MoneyPacksUsedFromTheInventoryAddPoints()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				server::GameServer.Account account = server.accounts.FindOrCreate("upgrade-test-moneypack");
				account.teamName = "Team upgrade-test-moneypack";
				// The account starts at 1000 points, so the top bar's figure comes from the
				// server's total.
				account.point = 1000;
				InventoryGroupUI inventory = OpenInventory(server, "upgrade-test-moneypack");
				inventory.OnMoneyPack();
				// Uses the money-pack stack shown under this filter.
				inventory.OnUse();
				// The stack leaving the client marks the use as applied.
				StepUntil(() => Singleton<ItemManager>.Inst.GetItemByItemID(74000004) == null);

				// Two packs of TBL_ItemTBL's 1,000 points: the server's points, on the top bar.
				Assert.Equal(3000, account.point);
				Assert.DoesNotContain(server::GameServer.Upgrade.ItemsOf(account), i => i.itemID == 74000004);
				// The top bar formats the total with a group separator: 3000 shows as "3,000".
				Assert.Equal("3,000", Live<MainTopUI>().gameObject.FindChildComponentByName<UILabel>("label_Point").text);
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void APackageUsedFromTheInventoryGivesItsRow()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				// The package (TBL_ItemTBL's 74000003), row 1 of TBL_RulePackage: 1,000 points, a bat, a quick ticket.
				server::GameServer.Account account = server.accounts.FindOrCreate("upgrade-test-package");
				InventoryGroupUI inventory = OpenInventory(server, "upgrade-test-package");
				// Uses the package on the inventory's default tab.
				inventory.OnUse();
				StepUntil(() => Singleton<ItemManager>.Inst.GetItemByItemID(74000003) == null);
				Assert.Equal(1000, account.point);
				Assert.Equal("1,000", Live<MainTopUI>().gameObject.FindChildComponentByName<UILabel>("label_Point").text);
				// The bat from the package is taken to be the last equipment on the server.
				server::GameServer.Upgrade.Equip bat = server::GameServer.Upgrade.EquipsOf(account).Last();
				Assert.Equal(71000001, bat.itemID);
				// The client must also hold the bat under the uid the server gave it.
				Assert.NotNull(Singleton<EquipManager>.Inst.FindEquip(bat.uid));
				// One quick ticket on both sides, and the package itself is gone from the server.
				Assert.Equal(1, Singleton<ItemManager>.Inst.GetItemByItemID(75000015).nStackCount);
				Assert.Equal(1, server::GameServer.Upgrade.ItemsOf(account).Find(i => i.itemID == 75000015).count);
				Assert.DoesNotContain(server::GameServer.Upgrade.ItemsOf(account), i => i.itemID == 74000003);
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void ItemsAreExchangedAndTooFewMaterialsAreRefused()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				EnterLobby(server, "upgrade-test-exchange");
				Live<MainMenuSceneUI>().OnMail();
				StepUntil(() => Live<MailBoxSceneUI>() != null);
				Live<MailBoxSceneUI>().OnExchange();
				// Both exchange rows must be drawn before the row array is taken.
				StepUntil(() => Live<ItemExchangeUI>() != null && Live<ItemExchangeUI>().GetComponentsInChildren<ItemExchangeItemUI>().Length == 2);
				// The rows, in the order of the list: the package (exchange 1), then the exp items (2).
				Assert.Equal(new[] { 1, 2 }, Singleton<ItemExchangeManager>.Inst.Get(ItemExchangeManager.ItemExchangeFilterType.All).Select(d => d.ExchangeUID));
				ItemExchangeItemUI[] rows = Live<ItemExchangeUI>().GetComponentsInChildren<ItemExchangeItemUI>();

				// Stamina items for exp items: the box opens at the most the three allow; one less is taken.
				rows[1].OnClickExchangeBtn();
				// The box opens at the most the three stamina items allow; Minus takes one off.
				ItemExchangeBoxUI box = Live<ItemExchangeBoxUI>();
				box.OnClickMinus();
				box.OnClickExchange();
				// The stamina items fall from 3 to 1.
				StepUntil(() => Singleton<ItemManager>.Inst.GetItemByItemID(75000003).nStackCount == 1);
				// Exchange 2 counts the two exchanges made.
				Assert.Equal(2, Singleton<ItemExchangeManager>.Inst.Get(2).CurrentCount);

				// The package takes three stamina items: one is too few.
				rows[0].OnClickExchangeBtn();
				box = Live<ItemExchangeBoxUI>();
				// The package needs three stamina items and only one is held, so the server's
				// counts stay as the earlier exchange left them.
				box.OnClickExchange();
				for (int i = 0; i < 20; ++i)
				{
					EngineLoop.Step();
					Thread.Sleep(5);
				}
				var items = server::GameServer.Upgrade.ItemsOf(server.accounts.FindOrCreate("upgrade-test-exchange"));
				Assert.Equal(1, items.Find(i => i.itemID == 75000003).count);
				Assert.Equal(4, items.Find(i => i.itemID == 75000004).count);
				Assert.Equal(1, items.Find(i => i.itemID == 74000003).count);
				// Exchange 1 was never completed, so its count stays 0.
				Assert.Equal(0, Singleton<ItemExchangeManager>.Inst.Get(1).CurrentCount);
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void AnExchangeWhoseMaterialIsAllUsedShowsNoneOwned()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				EnterLobby(server, "upgrade-test-exchange-none");
				Live<MainMenuSceneUI>().OnMail();
				StepUntil(() => Live<MailBoxSceneUI>() != null);
				Live<MailBoxSceneUI>().OnExchange();
				StepUntil(() => Live<ItemExchangeUI>() != null && Live<ItemExchangeUI>().GetComponentsInChildren<ItemExchangeItemUI>().Length == 2);
				ItemExchangeItemUI[] rows = Live<ItemExchangeUI>().GetComponentsInChildren<ItemExchangeItemUI>();

				// All three stamina items go for exp items; the package, of the same material, then shows none owned.
				rows[1].OnClickExchangeBtn();
				// The box opens at its maximum, so all three stamina items go and the stack leaves
				// the client.
				Live<ItemExchangeBoxUI>().OnClickExchange();
				StepUntil(() => Singleton<ItemManager>.Inst.GetItemByItemID(75000003) == null);
				rows[0].OnClickExchangeBtn();
				ItemExchangeBoxUI box = Live<ItemExchangeBoxUI>();
				// The owned count refreshes to 0, and the input starts at 0 as well.
				StepUntil(() => box.transform.Find("label_OwnItemCount").GetComponent<UILabel>().text == "0");
				Assert.Equal("0", box.transform.Find("input_ExchangeItemCount").GetComponent<UIInput>().value);
			}
			finally
			{
				Stop(server);
			}
		}
	
		[Fact]
		public void CombineTakesThreePiecesAndIsNotSentWithTwo()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				server::GameServer.Account account = server.accounts.FindOrCreate("upgrade-test-combine");
				EnterLobby(server, "upgrade-test-combine");
				// This is the server's list itself, so its Count and entries below follow the
				// server's changes.
				var held = server::GameServer.Upgrade.EquipsOf(account);
				// The first three pieces on the server are the ones picked.
				int[] picked = held.Take(3).Select(e => e.uid).ToArray();

				// The team lobby's equipment button, then the upgrade tab.
				Live<MainMenuScene>().sceneUI.OnTeamManageMent();
				StepUntil(() => Live<TeamManageLobbySceneUI>() != null);
				Live<TeamManageLobbySceneUI>().OnClickEquip();
				((EquipManageScene)Live<TeamManageScene>().sceneMgr.currentObject).uiEquipManage.onChange(10);
				EquipCombineUI combine = Live<EquipCombineUI>();
				// The waiting screen closes once the event info has come and redrawn the list, so
				// the list is read only after that.
				StepUntil(() => Live<WaitingUI>() == null);		// the screen's event info has come (it redraws the list)

				// The list's one row holds the four pieces; a tap on it picks one. Two pieces are too few: the screen sends nothing.
				Assert.Equal(held.Select(e => e.uid).OrderBy(uid => uid), combine.lstGroupDatas.Single().Select(e => e.uniqueID).OrderBy(uid => uid));
				combine.wrapItems[0].OnClickItem(Singleton<EquipManager>.Inst.FindEquip(picked[0]));
				combine.wrapItems[0].OnClickItem(Singleton<EquipManager>.Inst.FindEquip(picked[1]));
				// With two pieces picked, the combine sends nothing; the third is picked
				// afterwards.
				combine.OnClickCombine();
				combine.wrapItems[0].OnClickItem(Singleton<EquipManager>.Inst.FindEquip(picked[2]));

				// The pieces' grades 1, 2, 1 sum to the mix value 40 (ItemCostsTBL), whose ItemMixTBL row costs
				// 1000 gold: one short, the server refuses and keeps the pieces; with it, they are combined.
				account.point = 999;
				// At 999 points the server refuses; Ok closes its message box, and the four pieces
				// remain.
				combine.OnClickCombine();
				StepUntil(() => Live<MessageBoxUI>() != null);
				Live<MessageBoxUI>().OnClickOk();
				Assert.Equal(4, held.Count);
				account.point = 1000;
				combine.OnClickCombine();
				// With 1000 points the combine goes through; the first picked piece leaving the
				// client marks it as applied.
				StepUntil(() => Singleton<EquipManager>.Inst.FindEquip(picked[0]) == null);
				// 1000 - 1000 = 0 points, on both the server and the client.
				Assert.Equal(0, account.point);
				Assert.Equal(0, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));

				Assert.True(picked.All(uid => Singleton<EquipManager>.Inst.FindEquip(uid) == null));
				// The three pieces leave and one result piece comes: 4 - 3 + 1 = 2.
				Assert.Equal(2, held.Count);
				Assert.Equal(held.Select(e => e.uid).OrderBy(uid => uid), combine.lstGroupDatas.Single().Select(e => e.uniqueID).OrderBy(uid => uid));
				// The client holds the remaining piece with the server's item ID.
				Assert.Equal(held[1].itemID, Singleton<EquipManager>.Inst.FindEquip(held[1].uid).itemID);
				// The selection is cleared after the combine.
				Assert.Equal(0, combine.setInfo.selItemCount);
			}
			finally
			{
				Stop(server);
			}
		}
	}
}
