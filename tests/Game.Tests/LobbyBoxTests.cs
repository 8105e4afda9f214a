extern alias server;

using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The lobby's boxes, from a login with a team, against the stand-in server.
	public class LobbyBoxTests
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

		static void Steps(int count)
		{
			for (int i = 0; i < count; ++i)
			{
				EngineLoop.Step();
				Thread.Sleep(5);
			}
		}

		static server::GameServer.Account EnterLobby(server::GameServer.Server server, string userID)
		{
			EngineLoop.Reset();
			// A test before may have left the lobby before its requests were answered: their locks go, as in a fresh start.
			Packet.Unlock(PROTOCOL_TYPE.R_HOTTIME_INFO);
			Packet.Unlock(PROTOCOL_TYPE.R_ATTENDANCE_INFO);
			Packet.Unlock(PROTOCOL_TYPE.R_DAILY_UPDATE_ATTENDANCE);
			Packet.Unlock(PROTOCOL_TYPE.R_DAILY_UPDATE_ATTENDANCE_EVENT_7DAY);
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetString("hive.localPlayerId", userID);
			server::GameServer.Account account = server.accounts.FindOrCreate(userID);
			account.teamName = "Box Team";
			Net.GServer.OnDefault();
			AppScene.Load(SceneType.LogoScene, true);
			StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
			Live<LoginSceneUI>().OnClick_EnterGame();
			StepUntil(() => AppScene.scene is MainMenuScene && account.attendanceCount == 1 && Live<EffectAniCheck>() != null);
			return account;
		}

		[Fact]
		public void TheServersBannerOpensInTheLobbyAndMovesToItsLink()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				EnterLobby(server, "lobby-box-banner");

				// The day's data opens the banner the server drew from the lobby's banner rows; buy moves to its link.
				StepUntil(() => Live<DirectChargeEventBoxUI>() != null);
				Live<DirectChargeEventBoxUI>().OnClickBuy();
				StepUntil(() => AppScene.scene is MissionScene || AppScene.scene is RouletteScene);
				// The scene's own requests are answered before it is left, and the lobby's on return.
				StepUntil(() => Live<WaitingUI>() == null);
				Assert.True(AppMaster.OnBack());
				StepUntil(() => AppScene.scene is MainMenuScene && MainUI.IsActiveUI(UI.DailyCheckBox));

				// The lobby's banner strip: a row of the banner table goes to its link too.
				CommonMainBannerData roulette = CommonMainBannerTBL.GetDataList(1, (int)GameSetting.Language).First(data => data.linkCode == (int)SceneType.RouletteScene);
				Live<MainMenuSceneUI>().OnBanner(roulette);
				StepUntil(() => AppScene.scene is RouletteScene);
				StepUntil(() => Live<WaitingUI>() == null);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void TheWeeklyEventsDayIsTakenOnceFromItsTab()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				server::GameServer.Account account = EnterLobby(server, "lobby-box-weekly");
				Assert.True(Singleton<UserBase>.Inst.eventDailyData.weeklyData.bActive);
				Assert.True(Singleton<NoticeMarkManager>.Inst.GetActiveNoticeState(NoticeType.Attendance_EventWeekly));

				// The 7-day tab takes the week's day while its mark is on; the day's data then clears the mark.
				Live<EffectAniCheck>().End_Animation();
				Live<DailyCheckBoxUI>().OnClickTap((int)DailyCheckBoxTapType.Event_1);
				StepUntil(() => account.weeklyCount == 1 && Singleton<NoticeMarkManager>.Inst.GetActiveNoticeState(NoticeType.Attendance_EventWeekly) == false);
				Assert.Equal(1, Singleton<UserBase>.Inst.eventDailyData.weeklyData.attendanceCount);

				// Opened again the same day, the tab does not ask again.
				Live<DailyCheckBoxUI>().OnClickTap((int)DailyCheckBoxTapType.DailyCheck);
				Live<DailyCheckBoxUI>().OnClickTap((int)DailyCheckBoxTapType.Event_1);
				Steps(30);
				Assert.Equal(1, account.weeklyCount);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}
	}
}
