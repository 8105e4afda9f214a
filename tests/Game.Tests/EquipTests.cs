/*
 * Drives the client's equipment screens frame by frame against a game server started in this
 * process, then checks the pieces in both the client's records and the server account's. Each test
 * starts the server on the configured port and logs a fresh user in through the real scenes with
 * EnterTeamManage or OpenEnchant. A finally block always stops the server, so the next test can
 * bind the same port. Live finds the visible UI to click, and StepUntil advances frames until the
 * server's answer shows. Held and Piece read the same piece by uid, from the server's side and
 * from the client's side.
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
	// The equipment screen from the team screen's equipment entry: pieces put on a player and taken
	// off, and a piece upgraded with others, against the stand-in server.
	public class EquipTests
	{
		/// <summary>
		/// Returns the first T on any active-in-hierarchy object, or null; the tests take null to
		/// mean a screen has not opened yet or has closed.
		/// </summary>
		static T Live<T>() where T : Component
		{
			return EngineLoop.AllObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).FirstOrDefault();
		}

		static void StepUntil(Func<bool> done)
		{
			Stopwatch watch = Stopwatch.StartNew();
			// The loop keeps going while either the frame budget (ten seconds' worth of frames) or
			// the ten-second clock remains, so a wait that never succeeds gives up only once both
			// have run out; it stops at once when done holds.
			for (int frame = 0; done() == false && (frame < 10 * EngineLoop.FramesPerSecond || watch.Elapsed.TotalSeconds < 10); ++frame)
			{
				EngineLoop.Step();
				// The 5 ms sleep each frame lets work outside the frame loop, such as the server's
				// answers, arrive between frames.
				Thread.Sleep(5);
			}
			// done is checked once more, so a timed-out wait fails the test here rather than in a
			// later, less telling assert.
			Assert.True(done());
		}

		/// <summary>
		/// Runs a fixed number of frames with no condition, for checks that nothing happened.
		/// </summary>
		static void Steps(int count)
		{
			for (int i = 0; i < count; ++i)
			{
				EngineLoop.Step();
				Thread.Sleep(5);
			}
		}

		// A user with a team logs in, enters the lobby, then the team screen.
		static void EnterTeamManage(server::GameServer.Server server, string userID)
		{
			// Engine objects, saved preferences and the client's item list are cleared first, so
			// nothing from an earlier test carries into this login.
			EngineLoop.Reset();
			PlayerPrefs.DeleteAll();
			Singleton<ItemManager>.Inst.Clear();
			// The player ID is stored before the logo scene loads, so the login that follows is
			// made as this user.
			PlayerPrefs.SetString("hive.localPlayerId", userID);
			// The server account gets its team name before login; the client and FindOrCreate use
			// the same userID, so both reach one account.
			server.accounts.FindOrCreate(userID).teamName = "Team " + userID;
			Net.GServer.OnDefault();
			AppScene.Load(SceneType.LogoScene, true);
			// The enter-game click needs both the server's acceptance and the login screen, so the
			// wait checks for both.
			StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
			Live<LoginSceneUI>().OnClick_EnterGame();
			// sceneUI is awaited as well, because the team-screen call goes through it.
			StepUntil(() => Live<MainMenuScene>() != null && Live<MainMenuScene>().sceneUI != null);
			Live<MainMenuScene>().sceneUI.OnTeamManageMent();
			StepUntil(() => Live<TeamManageLobbySceneUI>() != null);
		}

		// The same, then the equipment entry and its upgrade tab's enchant panel.
		static void OpenEnchant(server::GameServer.Server server, string userID)
		{
			EnterTeamManage(server, userID);
			// No frames run between the equip click and the cast below, so the equip scene must
			// already be current when OnClickEquip returns, or the cast throws.
			Live<TeamManageLobbySceneUI>().OnClickEquip();
			((EquipManageScene)Live<TeamManageScene>().sceneMgr.currentObject).uiEquipManage.onChange(10);	// the upgrade tab
			Live<EquipUpgradeTabUI>().OnClickEnchantTab();
		}

		static server::GameServer.Upgrade.Equip[] Held(server::GameServer.Server server, string userID)
		{
			// A snapshot in the server's order; calling Held again later gives the current count,
			// which the upgrade tests compare after material is used up.
			return server::GameServer.Upgrade.EquipsOf(server.accounts.FindOrCreate(userID)).ToArray();
		}

		static EquipBase Piece(server::GameServer.Upgrade.Equip equip)
		{
			// Looks up the client's copy of the same piece by uid; the tests take a null result to
			// mean the client no longer holds it.
			return Singleton<EquipManager>.Inst.FindEquip(equip.uid);
		}

		static void Stop(server::GameServer.Server server)
		{
			// Called from every test's finally block, so the configured port is freed even after a
			// failed assert.
			Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
			server.Stop();
		}

		[Fact]
		public void PiecesArePutOnAPlayerReplacedAndTakenOff()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				EnterTeamManage(server, "equip-test-wear");
				var held = Held(server, "equip-test-wear");		// bat, glove, bat, glove
				// The first card of the server's team is the player the pieces go on; the client's
				// pieces report this uid once worn.
				int cardUID = server::GameServer.Team.Of(server.accounts.FindOrCreate("equip-test-wear")).cards[0].uid;
				Live<TeamManageLobbySceneUI>().OnClickEquip();
				EquipmentPlayerSelectStepUI playerStep = Live<EquipmentPlayerSelectStepUI>();
				playerStep.OnClickPlayer(cardUID);
				playerStep.OnClickChangeStep();
				EquipmentEquipSelectStepUI equipStep = Live<EquipmentEquipSelectStepUI>();
				PlayerEquipmentSceneUI panel = Live<PlayerEquipmentSceneUI>();

				// No piece picked: the screen sends nothing.
				equipStep.OnEquip();
				panel.OnClickEquip(held[0].uid);
				equipStep.OnEquip();
				// The wait ends when the client's copy of held[0] names the card; the card's equip
				// list must then hold exactly that one piece.
				StepUntil(() => Piece(held[0]).playerUniqueID == cardUID);
				Assert.Equal(held[0].itemID, Manage.Utility.FindPlayerCard(cardUID).GetEquipList().Single().itemID);

				// The other bat takes the first one's place.
				panel.OnClickEquip(held[2].uid);
				equipStep.OnEquip();
				StepUntil(() => Piece(held[2]).playerUniqueID == cardUID);
				// held[0] and held[2] are both bats, so the second equip puts held[2] on and takes
				// held[0] off, both at the client and in the server entry.
				Assert.False(Piece(held[0]).isEquip);
				Assert.Equal(0, held[0].playerUID);

				// After the swap only held[2] sits in a slot, so Single finds that slot; it throws
				// if no slot or more than one slot matches the item ID.
				equipStep.uiPlayerInfo.GetComponentsInChildren<EquipmentEquipInfoItemUI>().Single(slot => slot.item != null && slot.item.itemID == held[2].itemID).OnClick();		// the player's bat slot
				equipStep.UnEquip();
				StepUntil(() => Piece(held[2]).isEquip == false);
				Assert.Empty(Manage.Utility.FindPlayerCard(cardUID).GetEquipList());
				// All four pieces end with playerUID 0, so no piece is left on any player after
				// the unequip.
				Assert.All(held, equip => Assert.Equal(0, equip.playerUID));
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void UpgradeUsesUpTheMaterialAndTakesTheServersExp()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				OpenEnchant(server, "equip-test-expup");
				var held = Held(server, "equip-test-expup");
				// held[0] is picked as the piece to raise, and held[1] as the material it
				// consumes.
				Live<EquipEnchantUI>().wrapItems[0].OnClickItem(Piece(held[0]));
				EquipItemUpgradeBoxUI box = Live<EquipItemUpgradeBoxUI>();
				box.OnSelectMaterial(Piece(held[1]));
				box.OnClickEnchant();
				// The material's disappearance from the client marks the upgrade as done.
				StepUntil(() => Piece(held[1]) == null);

				// The four starting pieces less the one material leave 3 at the server.
				Assert.Equal(3, Held(server, "equip-test-expup").Length);
				// The client's exp must equal the server entry's and must have risen above zero.
				Assert.Equal(held[0].exp, Piece(held[0]).exp);
				Assert.True(Piece(held[0]).exp > 0);
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void UpgradeWithoutMaterialsOrOfAFullPieceIsRefused()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				OpenEnchant(server, "equip-test-full");
				var held = Held(server, "equip-test-full");

				// No material: the box sends nothing.
				Live<EquipEnchantUI>().wrapItems[0].OnClickItem(Piece(held[0]));
				EquipItemUpgradeBoxUI box = Live<EquipItemUpgradeBoxUI>();
				// With no material the click is made and 20 frames run; the server still holding
				// all four pieces shows that nothing was spent.
				box.OnClickEnchant();
				Steps(20);
				Assert.Equal(4, Held(server, "equip-test-full").Length);

				// Two gloves fill the bat past its most exp; then the server refuses a third piece.
				box.OnSelectMaterial(Piece(held[1]));
				box.OnSelectMaterial(Piece(held[3]));
				box.OnClickEnchant();
				// held[3] is the second material, so its disappearance means both gloves were
				// used.
				StepUntil(() => Piece(held[3]) == null);
				int full = Piece(held[0]).maxExpPoint;
				// The exp ends exactly at maxExpPoint, so the surplus from the second glove is not
				// kept past the cap.
				Assert.Equal(full, Piece(held[0]).exp);

				Live<EquipEnchantUI>().wrapItems[0].OnClickItem(Piece(held[0]));
				// The box is looked up again after the piece is reselected, not reused.
				box = Live<EquipItemUpgradeBoxUI>();
				box.OnSelectMaterial(Piece(held[2]));
				box.OnClickEnchant();
				StepUntil(() => Live<MessageBoxUI>() != null);
				// The refused material is still on the client, the server holds 2 pieces (four
				// less the two gloves), and held[0] keeps the capped exp.
				Assert.NotNull(Piece(held[2]));
				Assert.Equal(2, Held(server, "equip-test-full").Length);
				Assert.Equal(full, held[0].exp);
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void TheUniformButtonOpensTheUniformTab()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				server.accounts.FindOrCreate("equip-test-uniform").teamNo = 2;	// the uniform list shows the team's own uniform
				EnterTeamManage(server, "equip-test-uniform");
				Live<TeamManageLobbySceneUI>().OnClickUniform();

				EquipManageScene equip = (EquipManageScene)Live<TeamManageScene>().sceneMgr.currentObject;
				// The check runs with no frames stepped, so the uniform click must switch the
				// scene and its sub-scene in the same call.
				Assert.IsType<TeamUniformEquipmentScene>(equip.subSceneMgr.currentObject);
			}
			finally
			{
				Stop(server);
			}
		}
	}
}
