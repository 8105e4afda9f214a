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

		[Fact]
		public void TheInGameTutorialReplayedFromTheOptionsIsPlayedToItsEndAndItsReward()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			// The tutorial's opening step turns the play options it teaches off; other tests play with them as they were.
			bool autoTracking = GameSetting.IsPlayOptionAutoTracking, catcherLead = GameSetting.IsPlayOptionCatcherLead;
			try
			{
				// A team's player logs in and replays the in-game tutorial from the options' tutorial tab.
				EngineLoop.Reset();
				FreeLobbyRequests();
				Packet.Unlock(PROTOCOL_TYPE.R_TUTORIAL_COMPLETE);
				PlayerPrefs.DeleteAll();
				PlayerPrefs.SetString("hive.localPlayerId", "tutorial-replay-team");
				server::GameServer.Account account = server.accounts.FindOrCreate("tutorial-replay-team");
				account.teamName = "Replay Team";
				account.teamNo = 1;
				Net.GServer.OnDefault();
				Singleton<TutorialManager>.Inst.Clear();
				AppScene.Load(SceneType.LogoScene, true);
				StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
				Live<LoginSceneUI>().OnClick_EnterGame();
				StepUntil(() => AppScene.scene is MainMenuScene);
				AppScene.Load(SceneType.OptionScene, (int)OptionSubScene.Type.tutorial, true);
				StepUntil(() => Live<OptionTutorialUI>() != null);
				Live<OptionTutorialUI>().GetComponentsInChildren<OptionTutorialItemUI>()[0].OnTutorialPlay();
				Live<MessageBoxUI>().OnClickOk();

				// The tutorial match: the team at home against the setup's opponent, both line-ups complete, the
				// setup's pitcher on the mound; its steps come up with the first batter.
				StepUntil(() => AppScene.scene is GamePlayScene && Live<TutorialItemUI>() != null);
				Match.GameManager gameMgr = Match.Instance.gameMgr;
				Assert.Equal(Match.PlayModuleType.Tutorial, gameMgr.curModuleType);
				Assert.True(gameMgr.homeTeam.isMyTeam && gameMgr.homeTeam.IsValidLineup() && gameMgr.awayTeam.IsValidLineup());
				Assert.Equal(100001, gameMgr.homeTeam.pitcher.playerID);
				Assert.Equal(100105, gameMgr.awayTeam.curBatter.playerID);
				TutorialUI tutorial = Live<TutorialUI>();
				Func<int> shown = () => tutorial.ItemList.FindIndex(item => item.gameObject.activeSelf);

				// Tapped, the opening step readies the pitch and the pick comes up; the stick let go upward picks it.
				Assert.Equal(0, shown());
				Live<TutorialItemUI>().OnNext();
				StepUntil(() => shown() == 1 && gameMgr.GetGameState() == Match.StateType.PitchAndSteal);
				Live<TutorialItemUI>().OnNext();
				MatchPitcherUI pitcherUI = Live<MatchPitcherUI>();
				pitcherUI.joystickUI.onEndEvent(new Joystick_N.Result { deltaPosition = new Vector2(0f, 1f) });
				Assert.Equal(2, shown());

				// The throw: its button let go, the pitch goes; judged, the tutorial is over.
				Live<TutorialItemUI>().OnNext();
				StepUntil(() => shown() == 3);
				Live<TutorialItemUI>().OnNext();
				pitcherUI.button_Pitch.onRelease();
				Assert.Equal(Match.StateType.ThrowWait, gameMgr.GetGameState());

				// The server records it and mails its reward; the lobby comes back.
				StepUntil(() => AppScene.scene is MainMenuScene);
				Assert.True(Singleton<TutorialManager>.Inst.IsComplete(TutorialInfoTBL.TYPE.InGame));
				Assert.Equal(TutorialInfoTBL.TYPE.NONE, Singleton<TutorialManager>.Inst.CurrentTutorial);
				Assert.Contains(1, server::GameServer.Tutorial.Of(account).completed);
				Assert.Contains(server::GameServer.Mail.Of(account), m => m.itemUID == TutorialInfoTBL.GetData(TutorialInfoTBL.TYPE.InGame).RewardItem);
			}
			finally
			{
				GameSetting.UpdateSetting(SettingType.PlayOptionAutoTracking, autoTracking);
				GameSetting.UpdateSetting(SettingType.PlayOptionCatcherLead, catcherLead);
				Singleton<TutorialManager>.Inst.Clear();
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}
	}
}
