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
			for (int frame = 0; done() == false && (frame < 10 * EngineLoop.FramesPerSecond || watch.Elapsed.TotalSeconds < 10); ++frame)
			{
				EngineLoop.Step();
				Thread.Sleep(5);
			}
			Assert.True(done());
		}

		// A touch pressed at one screen point, moved to another and let go, a frame each.
		static void Drag(Vector2 from, Vector2 to)
		{
			Input.Press(from);
			EngineLoop.Step();
			Input.Move(to);
			EngineLoop.Step();
			Input.Release();
			EngineLoop.Step();
		}

		// A touch on the button and its release.
		static void Press(GameObject button)
		{
			button.SendMessage("OnPress", true);
			EngineLoop.Step();
			button.SendMessage("OnPress", false);
			EngineLoop.Step();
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

				// Accepted, the in-game tutorial's match opens with its steps.
				Live<MessageBoxUI>().OnClickOk();
				StepUntil(() => AppScene.scene is GamePlayScene && Live<TutorialItemUI>() != null);
				Assert.Equal(TutorialInfoTBL.TYPE.InGame, Singleton<TutorialManager>.Inst.CurrentTutorial);
			}
			finally
			{
				Singleton<TutorialManager>.Inst.Clear();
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

				// Each step tapped on; an action step that waits on the play goes on once the play is made.
				Action<int> tapTo = next => { Live<TutorialItemUI>().OnNext(); StepUntil(() => shown() == next); };
				// The opening step readies the pitch; the stick let go without a push picks the default pitch.
				Assert.Equal(0, shown());
				tapTo(1);
				MatchPitcherUI pitcherUI = Live<MatchPitcherUI>();
				Live<TutorialItemUI>().OnNext();
				Drag(new Vector2(640f, 360f), new Vector2(640f, 360f));
				StepUntil(() => shown() == 2);
				Assert.True(pitcherUI.pitchSelecterUI.isLock);
				Assert.Equal(PitchType.Pitch1, pitcherUI.pitchSelecterUI.selectType);

				// The throw: the pitch button held and let go, the pitch goes; judged a strike, the tutorial goes on.
				tapTo(3);
				Live<TutorialItemUI>().OnNext();
				Press(pitcherUI.button_Pitch.gameObject);
				StepUntil(() => shown() == 5);
				Assert.Equal(2, gameMgr.gameInfo.strikeCount);

				// The hold at first, on the setup's runner there, then the catcher's lead: its pitch is hit on the ground.
				Match.Player runner = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
				Assert.NotNull(runner);
				tapTo(6);
				tapTo(7);
				Assert.Equal(Match.BaseType.Base_1, gameMgr.gameInfo.holdBase);
				Live<TutorialItemUI>().OnNext();
				Press(pitcherUI.button_Pitch.gameObject);
				StepUntil(() => shown() == 9);
				Assert.Equal(Match.StateType.Control, gameMgr.GetGameState());

				// The throws to second and first: the runner, then the batter out, the third out; the user's team bats.
				tapTo(10);
				Assert.Equal(2, gameMgr.gameInfo.outCount);
				Assert.Null(gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B));
				tapTo(11);
				Assert.Equal(3, gameMgr.gameInfo.outCount);
				tapTo(12);
				Assert.True(gameMgr.attackTeam.isMyTeam);
				tapTo(13);

				// The pitch stops in flight, low and away; the stick at rest leaves the step waiting, moved onto the
				// ball it goes on; then the swing: a single.
				Live<TutorialItemUI>().OnNext();
				StepUntil(() => gameMgr.GetGameState() == Match.StateType.Throw);
				MatchBatterUI batterUI = Live<MatchBatterUI>();
				Input.Press(new Vector2(640f, 360f));
				for (int i = 0; i < 5; i++)
					EngineLoop.Step();
				Assert.Equal(13, shown());
				Input.Move(new Vector2(673f, 327f));
				StepUntil(() => shown() == 14);
				Input.Release();
				tapTo(15);
				// The steal toggled on the single's runner: at the pitch he steals second.
				tapTo(16);
				runner = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
				tapTo(17);
				Assert.Same(runner, gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B));
				Assert.Equal(1, runner.recorder.batterRecord.GetRecord(BatterRecord.Type.StealSuccess));
				tapTo(18);

				// The zone swing's button: a hit, the runners run.
				Live<TutorialItemUI>().OnNext();
				Press(batterUI.button_Swing.gameObject);
				StepUntil(() => shown() == 21);
				tapTo(22);
				tapTo(23);
				tapTo(24);

				// The home run swing with the two runners on: three runs; then the end.
				tapTo(25);
				Assert.Equal(3, gameMgr.gameInfo.homeScore);
				Live<TutorialItemUI>().OnNext();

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
