extern alias server;

using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using TeamManage.Upgrade.Enchant;
using TeamManage.Upgrade.Training;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The player enchant of the upgrade screen, from the team screen's enchant entry, against the stand-in server.
	public class UpgradeTests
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

		// A user with a team logs in, opens the team screen from the lobby and its enchant entry.
		static PlayerEnchantUI OpenEnchant(server::GameServer.Server server, string userID)
		{
			EngineLoop.Reset();
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetString("hive.localPlayerId", userID);
			server.accounts.FindOrCreate(userID).teamName = "Team " + userID;
			Net.GServer.OnDefault();
			AppScene.Load(SceneType.LogoScene, true);
			StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
			Live<LoginSceneUI>().OnClick_EnterGame();
			StepUntil(() => Live<MainMenuScene>() != null && Live<MainMenuScene>().sceneUI != null);
			Live<MainMenuScene>().sceneUI.OnTeamManageMent();
			StepUntil(() => Live<TeamManageScene>() != null && Live<TeamManageScene>().sceneMgr != null);
			Live<TeamManageScene>().OnMove((int)TeamManageSubScene.Type.PlayerEnchant);
			PlayerUpgradeScene upgrade = (PlayerUpgradeScene)Live<TeamManageScene>().sceneMgr.currentObject;
			return upgrade.uiScene.uiPlayerEnchant;
		}

		// The same, then the training tab of the upgrade screen.
		static PlayerTrainingUI OpenTraining(server::GameServer.Server server, string userID)
		{
			OpenEnchant(server, userID);
			PlayerUpgradeSceneUI upgrade = ((PlayerUpgradeScene)Live<TeamManageScene>().sceneMgr.currentObject).uiScene;
			upgrade.OnTraining();
			return upgrade.uiPlayerTraining;
		}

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
				enchant.OnClickCardItem(13);
				StepUntil(() => enchant.targetBasePrice > 0);
				enchant.OnClickCardItem(12);
				enchant.OnClickCardItem(11);
				enchant.OnClickEnchant();
				StepUntil(() => Singleton<CardManager>.Inst.FindCard(12) == null);

				Assert.Null(Singleton<CardManager>.Inst.FindCard(11));
				server::GameServer.Team.Data kept = server::GameServer.Team.Of(server.accounts.FindOrCreate("upgrade-test-enchant"));
				Assert.Equal(11, kept.cards.Count);
				byte level = server::GameServer.Upgrade.EnchantOf(kept.cards.Find(c => c.uid == 13));
				Assert.Equal(level, Singleton<CardManager>.Inst.FindCard(13).playerEnchant);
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
				enchant.OnClickEnchant();
				for (int i = 0; i < 20; ++i)
				{
					EngineLoop.Step();
					Thread.Sleep(5);
				}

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
				account.point = 5000;
				server::GameServer.Upgrade.SetEnchant(server::GameServer.Team.Of(account).cards.Find(c => c.uid == 13), 1);
				PlayerTrainingUI training = OpenTraining(server, "upgrade-test-training");
				Singleton<CardManager>.Inst.FindCard(13).SetEnchant(1);
				training.OnClickCardItem(13);
				Assert.Equal(3000, training.GetCost());
				training.OnClickTraining();
				StepUntil(() => Singleton<CardManager>.Inst.FindCard(13).IsTrainingComplete(TrainingPhase.Phase_1));

				Assert.Equal(2000, account.point);
				Assert.InRange((int)Singleton<CardManager>.Inst.FindCard(13).training.GetGrade(TrainingPhase.Phase_1), 1, 4);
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
				server::GameServer.Upgrade.SetEnchant(server::GameServer.Team.Of(account).cards.Find(c => c.uid == 13), 1);
				PlayerTrainingUI training = OpenTraining(server, "upgrade-test-poor");
				Singleton<CardManager>.Inst.FindCard(13).SetEnchant(1);
				training.OnClickCardItem(13);
				training.OnClickTraining();
				for (int i = 0; i < 20; ++i)
				{
					EngineLoop.Step();
					Thread.Sleep(5);
				}

				Assert.False(Singleton<CardManager>.Inst.FindCard(13).IsTrainingComplete(TrainingPhase.Phase_1));
			}
			finally
			{
				Stop(server);
			}
		}
	}
}
