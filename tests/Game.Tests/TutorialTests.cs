extern alias server;

using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The tutorial after a team creation, as the lobby offers it, against the stand-in server.
	public class TutorialTests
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

		// A test before may have left the lobby before its requests were answered: their locks go, as in a fresh start.
		static void FreeLobbyRequests()
		{
			Packet.Unlock(PROTOCOL_TYPE.R_HOTTIME_INFO);
			Packet.Unlock(PROTOCOL_TYPE.R_ATTENDANCE_INFO);
			Packet.Unlock(PROTOCOL_TYPE.R_DAILY_UPDATE_ATTENDANCE);
		}

		[Fact]
		public void NewTeamIsOfferedTheTutorialOnceTheFirstDailyCheckBoxIsGone()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				EngineLoop.Reset();
				FreeLobbyRequests();
				PlayerPrefs.DeleteAll();
				Net.GServer.OnDefault();
				Singleton<TutorialManager>.Inst.bForceTutorialTry = false;
				AppScene.Load(SceneType.LogoScene, true);
				StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
				Live<LoginSceneUI>().OnClick_EnterGame();
				StepUntil(() => Live<TeamCreateScene>() != null && Live<TeamCreateScene>().sceneMgr != null);
				Assert.True(Singleton<TutorialManager>.Inst.bCreate);

				Singleton<TeamCreateManager>.Inst.teamNo = 2;
				Singleton<TeamCreateManager>.Inst.nation = 3;
				Singleton<TeamCreateManager>.Inst.teamName = "Tutorial Team";
				((TeamCreateFinalScene)Live<TeamCreateScene>().sceneMgr.Find(TeamCreateSubScene.Type.Final)).OnCreate();
				StepUntil(() => AppScene.scene is MainMenuScene && Singleton<UserBase>.Inst.dailyData.GetLoginCount() == 1 && Live<EffectAniCheck>() != null);
				Assert.Null(Live<MessageBoxUI>());

				// The first daily check box, once its check has played and it is closed, is gone: the
				// lobby offers the tutorial, once.
				Live<EffectAniCheck>().End_Animation();
				Live<DailyCheckBoxUI>().OnClickClose();
				StepUntil(() => Live<MessageBoxUI>() != null);
				Assert.Equal("992005", Live<MessageBoxUI>().message);
				Assert.False(Singleton<TutorialManager>.Inst.bCreate);
				Assert.False(Singleton<TutorialManager>.Inst.bForceTutorialTry);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}
	}
}
