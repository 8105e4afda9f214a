extern alias server;

using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The lobby's buttons, from a login with a team, against the stand-in server.
	public class LobbyTests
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

		// A test before may have left the lobby before its requests were answered: their locks go, as in a fresh start.
		static void FreeLobbyRequests()
		{
			Packet.Unlock(PROTOCOL_TYPE.R_HOTTIME_INFO);
			Packet.Unlock(PROTOCOL_TYPE.R_ATTENDANCE_INFO);
			Packet.Unlock(PROTOCOL_TYPE.R_DAILY_UPDATE_ATTENDANCE);
		}

		[Fact]
		public void LobbyButtonOpensTheMissionsAndBackReturns()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				EngineLoop.Reset();
				FreeLobbyRequests();
				PlayerPrefs.DeleteAll();
				PlayerPrefs.SetString("hive.localPlayerId", "lobby-test-team");
				server.accounts.FindOrCreate("lobby-test-team").teamName = "Lobby Team";
				Net.GServer.OnDefault();
				AppScene.Load(SceneType.LogoScene, true);
				StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
				Live<LoginSceneUI>().OnClick_EnterGame();
				StepUntil(() => Live<MainMenuSceneUI>() != null);

				Live<MainMenuSceneUI>().OnMission();
				// The scene registers itself on its first frame; back goes through the registered scene.
				StepUntil(() => AppScene.scene is MissionScene);
				Assert.Equal(SceneType.MissionScene, AppScene.sceneType);
				// The missions' own request is answered before the scene is left (its lock would stay).
				StepUntil(() => Live<WaitingUI>() == null);

				Assert.True(AppMaster.OnBack());
				StepUntil(() => AppScene.sceneType == SceneType.MainMenuScene && EngineLoop.AllObjects.Any(go => go.GetComponents<MainMenuScene>().Length > 0));
				Assert.Equal(SceneType.MainMenuScene, AppScene.sceneType);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void GoogleButtonAnswersNotSignedInOffTheDevice()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				EngineLoop.Reset();
				FreeLobbyRequests();
				PlayerPrefs.DeleteAll();
				PlayerPrefs.SetString("hive.localPlayerId", "lobby-test-google");
				server.accounts.FindOrCreate("lobby-test-google").teamName = "Google Team";
				Net.GServer.OnDefault();
				AppScene.Load(SceneType.LogoScene, true);
				StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
				Live<LoginSceneUI>().OnClick_EnterGame();
				StepUntil(() => Live<MainMenuSceneUI>() != null);

				// The login off the device passes no platform init: no social service is given.
				Live<MainMenuSceneUI>().OnGoogle();
				bool? signedIn = null;
				Singleton<Garlania.Social.Social>.Inst.Authenticate(x => signedIn = x);
				Assert.False(signedIn);
				Assert.False(Singleton<Garlania.Social.Social>.Inst.IsAuthenticated());
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void LobbyGaugeGradesTheTeamPowerByTheRankingTable()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				EngineLoop.Reset();
				FreeLobbyRequests();
				PlayerPrefs.DeleteAll();
				PlayerPrefs.SetString("hive.localPlayerId", "lobby-test-power");
				server.accounts.FindOrCreate("lobby-test-power").teamName = "Power Team";
				Net.GServer.OnDefault();
				AppScene.Load(SceneType.LogoScene, true);
				StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
				Live<LoginSceneUI>().OnClick_EnterGame();
				StepUntil(() => AppScene.scene is MainMenuScene);

				// The gauge's grade and its range: the All band of ManagePowerRankingTBL that holds the team's power.
				int power = Manage.Utility.GetTeamPower(Roster.defRosterNo, true);
				PowerRankingGrade grade = ManagePowerRankingTBL.GetGrade(PowerRankingType.All, power);
				Assert.True(ManagePowerRankingTBL.GetData(PowerRankingType.All, grade).IsGrade(power));
				// The lobby goes on past the gauge: it asks for the attendance and opens the daily check box.
				StepUntil(() => MainUI.GetUI<DailyCheckBoxUI>(UI.DailyCheckBox) != null);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void TheDaysAttendanceIsTakenWhenTheDailyCheckBoxFirstOpens()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				EngineLoop.Reset();
				FreeLobbyRequests();
				PlayerPrefs.DeleteAll();
				PlayerPrefs.SetString("hive.localPlayerId", "lobby-test-attendance");
				server::GameServer.Account account = server.accounts.FindOrCreate("lobby-test-attendance");
				account.teamName = "Attendance Team";
				Net.GServer.OnDefault();
				AppScene.Load(SceneType.LogoScene, true);
				StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
				Live<LoginSceneUI>().OnClick_EnterGame();

				// The day's data marks today's attendance as waiting, so the box takes it on opening:
				// today's day plays its check and, when that ends, the reward box opens.
				StepUntil(() => Singleton<UserBase>.Inst.dailyData.GetLoginCount() == 1 && Live<EffectAniCheck>() != null);
				Assert.Equal(1, account.attendanceCount);
				Assert.Equal(1, Live<EffectAniCheck>().GetComponentInParent<Element_Daily>().day);
				Live<EffectAniCheck>().End_Animation();
				StepUntil(() => Live<MessageItemBoxExtendUI>() != null && Singleton<NoticeMarkManager>.Inst.GetActiveNoticeState(NoticeType.Attendance) == false);

				// Opened again the same day, the box only shows the checks: the day is not taken twice.
				Live<DailyCheckBoxUI>().OnClickClose();
				Live<MainMenuSceneUI>().OnAttendanceCheck();
				for (int i = 0; i < 30; ++i)
					EngineLoop.Step();
				Assert.Equal(1, account.attendanceCount);
				Assert.Null(Live<EffectAniCheck>());
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}
	}
}
