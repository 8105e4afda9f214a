extern alias server;

using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The club from the lobby's club button, against the stand-in server.
	public class ClubTests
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

		static void Create(string name)
		{
			ClubCreateBoxUI box = Live<ClubCreateBoxUI>();
			box.GetComponentInChildren<ClubCreateBoxMainUI>(true).input_Name.value = name;
			box.OnClickOK();
		}

		[Fact]
		public void ClubCreatedIsFoundBySearchAndItsNameIsTaken()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				EngineLoop.Reset();
				PlayerPrefs.DeleteAll();
				PlayerPrefs.SetString("hive.localPlayerId", "club-test-master");
				server.accounts.FindOrCreate("club-test-master").teamName = "Club Team";
				Net.GServer.OnDefault();
				AppScene.Load(SceneType.LogoScene, true);
				StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
				Live<LoginSceneUI>().OnClick_EnterGame();
				StepUntil(() => AppScene.scene is MainMenuScene && Live<MainMenuSceneUI>() != null);

				Live<MainMenuSceneUI>().OnClub();
				StepUntil(() => AppScene.scene is ClubScene && Live<ClubSearchSceneUI>() != null);

				string name = "Club " + Guid.NewGuid().ToString("N").Substring(0, 8);
				Live<ClubSearchSceneUI>().uiCreate.OnClick();
				StepUntil(() => Live<ClubCreateBoxUI>() != null);
				Create(name);
				StepUntil(() => Singleton<ClubManager>.Inst.clubBase.clubKey != 0);
				int clubKey = Singleton<ClubManager>.Inst.clubBase.clubKey;
				Assert.Equal(clubKey, server::GameServer.Club.Find(name).clubKey);

				Singleton<ClubManager>.Inst.searchInfo.clubName = name;
				Singleton<ClubManager>.Inst.searchInfo.OnSearch();
				StepUntil(() => Singleton<ClubManager>.Inst.searchInfo.lstResult != null && Singleton<ClubManager>.Inst.searchInfo.lstResult.Any(x => x.clubKey == clubKey));
				Assert.Equal(name, Singleton<ClubManager>.Inst.searchInfo.lstResult.First(x => x.clubKey == clubKey).clubBase.clubName);

				// The same name again is refused: once its answer came (the request is no longer locked), the club is still the first.
				ClubCreateBoxUI.Open(new ClubCreateBoxUI.SetInfo { clubBase = new Club.ClubBase(), state = ClubCreateBoxUI.State.CreateMain });
				Create(name);
				StepUntil(() => { bool answered = Packet.Lock(PROTOCOL_TYPE.R_CLUB_CREATE); if (answered) Packet.Unlock(PROTOCOL_TYPE.R_CLUB_CREATE); return answered; });
				Assert.Equal(clubKey, Singleton<ClubManager>.Inst.clubBase.clubKey);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.CSERVER);
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}
	}
}
