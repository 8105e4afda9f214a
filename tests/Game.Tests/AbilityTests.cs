extern alias server;

using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// A card's new skill and play style, and the team ability deck of the team screen's badge entry,
	// against the stand-in server.
	public class AbilityTests
	{
		/// <summary>
		/// Returns the first T on any object in EngineLoop.AllObjects that is active in the
		/// hierarchy, or null when there is none. Each call searches again, so a call made after a
		/// step sees objects that step created.
		/// </summary>
		static T Live<T>() where T : Component
		{
			return EngineLoop.AllObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).FirstOrDefault();
		}

		static void StepUntil(Func<bool> done)
		{
			Stopwatch watch = Stopwatch.StartNew();
			// The loop goes on while done() is false and either budget remains: 10 seconds' worth
			// of frames, or 10 seconds of wall time. Both must run out before it gives up, and the
			// assert below then fails.
			for (int frame = 0; done() == false && (frame < 10 * EngineLoop.FramesPerSecond || watch.Elapsed.TotalSeconds < 10); ++frame)
			{
				EngineLoop.Step();
				// Yields real time between frames, which the wall-clock budget above counts.
				Thread.Sleep(5);
			}
			Assert.True(done());
		}

		/// <summary>
		/// Runs a fixed number of frames with no condition. It is used where a test checks that
		/// something did not happen.
		/// </summary>
		static void Steps(int count)
		{
			for (int i = 0; i < count; ++i)
			{
				EngineLoop.Step();
				Thread.Sleep(5);
			}
		}

		// A user with a team logs in, enters the lobby and then the team screen.
		static TeamManageScene EnterTeamScreen(server::GameServer.Server server, string userID)
		{
			// Clears the engine, the prefs and the item list, so one test's login state does not
			// leak into the next.
			EngineLoop.Reset();
			PlayerPrefs.DeleteAll();
			Singleton<ItemManager>.Inst.Clear();		// the items of an earlier test's login
			PlayerPrefs.SetString("hive.localPlayerId", userID);
			// The server account gets its team name before the client logs in.
			server.accounts.FindOrCreate(userID).teamName = "Team " + userID;
			Net.GServer.OnDefault();
			AppScene.Load(SceneType.LogoScene, true);
			// Waits until the client is logged in and the login screen is live before pressing its
			// enter button.
			StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
			Live<LoginSceneUI>().OnClick_EnterGame();
			StepUntil(() => Live<MainMenuScene>() != null && Live<MainMenuScene>().sceneUI != null);
			Live<MainMenuScene>().sceneUI.OnTeamManageMent();
			StepUntil(() => Live<TeamManageScene>() != null && Live<TeamManageScene>().sceneMgr != null);
			return Live<TeamManageScene>();
		}

		// The team screen's badge entry: the deck screen, with the server's ability info asked.
		static TeamAbilityDeckInfoUI OpenDeck(server::GameServer.Server server, string userID)
		{
			TeamManageScene scene = EnterTeamScreen(server, userID);
			scene.OnMove((int)TeamManageSubScene.Type.Badge);
			StepUntil(() => Live<TeamAbilityDeckInfoUI>() != null);
			return Live<TeamAbilityDeckInfoUI>();
		}

		static void Stop(server::GameServer.Server server)
		{
			Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
			server.Stop();
		}

		[Fact]
		public void SkillChangeTakesTheServersSkillForItsCash()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				server::GameServer.Account account = server.accounts.FindOrCreate("ability-test-skill");
				// With the change's 50 cash taken, the checks below expect 80 - 50 = 30 on the
				// server, in the client's money and on the top bar's label.
				account.cash = 80;
				EnterTeamScreen(server, "ability-test-skill");
				TeamManage.Utility.PlayerSkillChange(13);
				// Confirms the change's message box, which sends the request.
				Live<MessageBoxUI>().OnClickOk();
				StepUntil(() => Singleton<CardManager>.Inst.FindCard(13).skillUID != 0);

				int skill = server::GameServer.Ability.SkillOf(server::GameServer.Team.Of(account).cards.Find(c => c.uid == 13));
				Assert.Equal(skill, Singleton<CardManager>.Inst.FindCard(13).skillUID);
				Assert.NotNull(SkillListTBL.GetData(skill));
				// SkillChangeCostTBL's row of the card's kind: 50 cash.
				Assert.Equal(30, account.cash);
				Assert.Equal(30, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH));
				Assert.Equal("30", Live<MainTopUI>().gameObject.FindChildComponentByName<UILabel>("label_Cash").text);
				Assert.True(MainUI.IsActiveUI(UI.SkillChangeMessageBoxUI));
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void SkillChangeWithTooLittleCashIsNotSent()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				// Cash stays as the account is created; the test expects that to be below the
				// change's cost.
				server::GameServer.Account account = server.accounts.FindOrCreate("ability-test-poor");
				EnterTeamScreen(server, "ability-test-poor");
				TeamManage.Utility.PlayerSkillChange(13);
				Live<MessageBoxUI>().OnClickOk();
				// Twenty frames give any request time to go out. Both sides must still show no
				// skill on card 13.
				Steps(20);

				Assert.Equal(0, Singleton<CardManager>.Inst.FindCard(13).skillUID);
				Assert.Equal(0, server::GameServer.Ability.SkillOf(server::GameServer.Team.Of(account).cards.Find(c => c.uid == 13)));
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void PlayStyleChangeUsesTheItemAndTakesTheServersStyle()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				server::GameServer.Account account = server.accounts.FindOrCreate("ability-test-style");
				account.teamName = "Team ability-test-style";
				// The account gets exactly one of the item the change uses; afterwards it must be
				// gone on both the client and the server.
				server::GameServer.Upgrade.ItemsOf(account).Add(new server::GameServer.Upgrade.Item { uid = server::GameServer.Mail.NewInvenUID(), itemID = 76000001, count = 1 });
				EnterTeamScreen(server, "ability-test-style");
				// The play style change of Manage.App, as a card's button calls it.
				typeof(MessageItemUseBoxUI).Assembly.GetType("Manage.App.PlayStyle").GetMethod("OnPlayStyleChange").Invoke(null, new object[] { 13 });
				Live<MessageItemUseBoxUI>().OnOk();
				StepUntil(() => Singleton<CardManager>.Inst.FindCard(13).playStyle != PlayStyle.None);

				byte style = server::GameServer.Ability.StyleOf(server::GameServer.Team.Of(account).cards.Find(c => c.uid == 13));
				Assert.Equal((PlayStyle)style, Singleton<CardManager>.Inst.FindCard(13).playStyle);
				Assert.Null(Singleton<ItemManager>.Inst.GetItemByItemID(76000001));
				Assert.DoesNotContain(server::GameServer.Upgrade.ItemsOf(account), i => i.itemID == 76000001);
				Assert.True(MainUI.IsActiveUI(UI.PlayStyleChangeMessageBoxUI));
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void TeamDeckIsRegisteredAndTheRosterShowsItsStats()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				TeamAbilityDeckInfoUI deck = OpenDeck(server, "ability-test-deck");
				deck.OnRegisterInfo(Singleton<TeamAbilityManager>.Inst.GetTeamAbilityInfo(7001));
				server::GameServer.Account account = server.accounts.FindOrCreate("ability-test-deck");
				// Waits until slot 3 of deck 1 holds 7001 both on the server and in the client's
				// roster 1.
				StepUntil(() => server::GameServer.Ability.DeckOf(account, 1)[3] == 7001 && Singleton<RosterManager>.Inst.FindRoster(1).teamAbilityIDs[3] == 7001);
				// Extra frames before the roster screen's labels and icons are read.
				Steps(20);

				Assert.Equal(7001, Singleton<RosterManager>.Inst.FindRoster(1).teamAbilityIDs[3]);
				// The roster's card shows the deck's bonuses.
				string stats = Manage.Utility.GetStatDescByRow(TeamAbility.Utility.GetResultAddStat(TeamAbilityTBL.GetData(7001).addStat, null), 2);
				Assert.Contains(Live<TeamAbilityDeckRosterUI>().GetComponentsInChildren<UILabel>(true), label => label.text == stats);
				// The deck team's logo shows over its back.
				Assert.True(Live<TeamAbilityDeckRosterUI>().GetComponentInChildren<Unit.TeamAbilityUnitUI>(true).abilityInfo.sprite_IconBG.gameObject.activeSelf);
				// The team deck of the lineup's team is earned; one of another team is not.
				Assert.True(Singleton<TeamAbilityManager>.Inst.GetTeamAbilityInfo(7001).isTeamDeckActive);
				// 7004 is not earned by this user's lineup, so its team deck stays inactive.
				Assert.False(Singleton<TeamAbilityManager>.Inst.GetTeamAbilityInfo(7004).isTeamDeckActive);
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void EnchantDeckTheLineupDoesNotEarnIsRefused()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				TeamAbilityDeckInfoUI deck = OpenDeck(server, "ability-test-deck-refused");
				// No card of the new team is enchanted: the enchant deck asks three at enchant 1.
				Assert.False(Singleton<TeamAbilityManager>.Inst.GetTeamAbilityInfo(8001).GetEnchantDeckActive(1));
				// Registering 8001 is refused with a message box, and the server's slot 4 stays 0.
				deck.OnRegisterInfo(Singleton<TeamAbilityManager>.Inst.GetTeamAbilityInfo(8001));
				StepUntil(() => MainUI.IsActiveUI(UI.MessageBox));

				server::GameServer.Account account = server.accounts.FindOrCreate("ability-test-deck-refused");
				Assert.Equal(0, server::GameServer.Ability.DeckOf(account, 1)[4]);
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void SynergyListOfNineEntriesBuildsEightRows()
		{
			EngineLoop.Reset();
			System.Collections.Generic.List<SynergyData> table = PlayerSynergyTBL.GetDataList();
			SynergyData[] nine = Enumerable.Range(1, 9).Select(i => new SynergyData { uID = i, orderNo = i }).ToArray();
			// Appends nine rows to the table's shared list. The finally block removes them so
			// other tests see the table unchanged.
			table.AddRange(nine);
			try
			{
				// The list's vertical scroll view holds its wrap content, as on the team screen.
				SynergyListUI list = new GameObject("synergy").AddComponent<SynergyListUI>();
				UIScrollView scroll = list.gameObject.FindChildComponentByName<UIScrollView>("uiScrollView");
				UIWrapContent wrap = list.gameObject.FindChildComponentByName<UIWrapContent>("uiWrapContent");
				// Vertical movement, with the wrap content parented under the scroll view, as the
				// layout Init expects.
				scroll.movement = UIScrollView.Movement.Vertical;
				wrap.transform.SetParent(scroll.transform);
				list.Init();

				list.Apply(1, (int)CharYearType.ALL);
				// Nine entries give eight child rows under the wrap content, and eight items in
				// the list.
				Assert.Equal(8, wrap.transform.childCount);
				Assert.Equal(8, list.lstSynergyItems.Count);
			}
			finally
			{
				foreach (SynergyData data in nine)
					table.Remove(data);
			}
		}
	}
}
