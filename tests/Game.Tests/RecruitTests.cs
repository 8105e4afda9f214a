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
	}
}
