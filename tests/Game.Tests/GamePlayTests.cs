extern alias server;

using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The season's match from the start (login, mode hub, season, match start) against the stand-in
	// server, played in GamePlayScene through the match screens.
	public class GamePlayTests
	{
		static T Live<T>() where T : Component
		{
			return EngineLoop.AllObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).FirstOrDefault();
		}

		static void StepUntil(Func<bool> done, double seconds = 10)
		{
			Stopwatch watch = Stopwatch.StartNew();
			for (int frame = 0; done() == false && (frame < seconds * EngineLoop.FramesPerSecond || watch.Elapsed.TotalSeconds < seconds); ++frame)
				EngineLoop.Step();
			Assert.True(done());
		}

		static SeasonSubScene SeasonSub()
		{
			SeasonScene scene = AppScene.scene as SeasonScene;
			return scene != null && scene.sceneMgr != null ? scene.sceneMgr.currentObject as SeasonSubScene : null;
		}

		/// <summary>From the start: log in with a team, create a season from the mode hub, start its first match.</summary>
		static void StartSeasonMatch(server::GameServer.Server server, string player, Match.PlayType? playType)
		{
			EngineLoop.Reset();
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetString("hive.localPlayerId", player);
			server.accounts.FindOrCreate(player).teamName = "Match Team";
			server.accounts.FindOrCreate(player).teamNo = 1;
			Net.GServer.OnDefault();
			AppScene.Load(SceneType.LogoScene, true);
			StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
			Live<LoginSceneUI>().OnClick_EnterGame();
			StepUntil(() => AppScene.scene is MainMenuScene);
			Live<MainMenuSceneUI>().OnPlayMode();
			StepUntil(() => AppScene.scene is GameModeScene);
			((GameModeScene)AppScene.scene).sceneUI.OnSeason();
			StepUntil(() => SeasonSub() is SeasonCreateScene);
			((SeasonCreateScene)SeasonSub()).OnSelectSeasonLevel(2);
			((SeasonCreateScene)SeasonSub()).OnCreateSeason();
			StepUntil(() => Live<SeasonCreateConfirmBoxUI>() != null);
			Live<SeasonCreateConfirmBoxUI>().OnClick1stBtn();
			StepUntil(() => SeasonSub() is SeasonMainScene);

			if (playType.HasValue)
				SeasonManager.Inst.ApplyPlayType(playType.Value, Match.PlayPart.All, false);
			// One game: a relayed start of more than one is an auto play of that many in a row.
			SeasonManager.Inst.ApplySimulCount(1);
			((SeasonMainScene)SeasonSub()).OnMatchStart();
			StepUntil(() => AppScene.scene is GamePlayScene && ((GamePlayScene)AppScene.scene).sceneMgr.currentState == GamePlayScene.State.GamePlay);
		}

		[Fact]
		public void AutoPlayedSeasonMatchPlaysToItsEndAndItsResultComesBack()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				StartSeasonMatch(server, "match-auto-team", Match.PlayType.Simul);
				Match.GameManager gameMgr = Match.Instance.gameMgr;
				Assert.Equal(Match.PlayModuleType.SingleAI, gameMgr.curModuleType);

				// The simulated play runs to the end, batter after batter: in each half inning the batter who comes up
				// follows the last in his team's order (a turn ends when its effects have played); the result screen
				// shows the final score.
				int batters = 0, order = -1;
				string half = null;
				Match.StateType last = Match.StateType.None;
				StepUntil(() =>
				{
					Match.StateType state = gameMgr.GetGameState();
					if (state == Match.StateType.BatterAdmission && last != state)
					{
						string cur = gameMgr.gameInfo.inning + " " + gameMgr.gameInfo.inningType;
						if (cur == half)
						{
							Assert.Equal((order + 1) % Match.Team.BATTER_COUNT, gameMgr.attackTeam.curBattingOrder);
							batters++;
						}
						half = cur;
						order = gameMgr.attackTeam.curBattingOrder;
					}
					last = state;
					return state == Match.StateType.GameEnd;
				}, 900);
				Assert.True(gameMgr.gameInfo.IsGameEnd());
				Assert.True(batters > 18);
				Assert.NotNull(Live<GameResultUI>());
				// A match won on a walk-off homerun shows its result too.
				gameMgr.gameInfo.hitResult = Match.HitResult.Homerun;
				gameMgr.gameModuleUI.Enter(Match.StateType.GameEnd);
				Assert.NotNull(Live<GameResultUI>());

				// Back in the season, the match end goes to the server and the result comes back.
				StepUntil(() => SeasonSub() != null && SeasonSub().sceneType == SeasonSubScene.Type.MatchResult, 20);
				Assert.Equal(4, SeasonManager.Inst.teamMgr.teams.Sum(t => t.rankInfo.winCount + t.rankInfo.loseCount + t.rankInfo.drawCount));
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void PausingThroughTheMatchMenuAndGivingUpGoesBackToTheSeason()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				StartSeasonMatch(server, "match-giveup-team", Match.PlayType.Simul);
				Match.GameManager gameMgr = Match.Instance.gameMgr;
				StepUntil(() => gameMgr.GetGameState() == Match.StateType.BatterAdmission && Live<MatchGameMenuUI>() != null);

				// The menu's time-out stops the play and shows the pause popup.
				Live<MatchGameMenuUI>().OnTime();
				Assert.True(gameMgr.isGameStop);
				Assert.NotNull(Live<MatchPausePopupUI>());

				// Giving up leaves the match unfinished: the season's main screen, its match still in play.
				Live<MatchPausePopupUI>().OnClickExit();
				StepUntil(() => SeasonSub() is SeasonMainScene);
				Assert.Equal(SeasonStatus.Playing, SeasonManager.Inst.status);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void SeasonMatchStartedWithTheSeasonsOwnPlayTypeIsWatchedToItsResult()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				// The season's own play type (a new season watches its matches): the AI plays both sides pitch by pitch.
				StartSeasonMatch(server, "match-view-team", null);
				Match.GameManager gameMgr = Match.Instance.gameMgr;
				Assert.Equal(Match.PlayModuleType.SingleView, gameMgr.curModuleType);

				StepUntil(() => gameMgr.GetGameState() == Match.StateType.GameEnd, 900);
				Assert.True(gameMgr.gameInfo.IsGameEnd());
				StepUntil(() => SeasonSub() != null && SeasonSub().sceneType == SeasonSubScene.Type.MatchResult, 20);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		/// <summary>Balls, strikes, outs, runs and the batter up: what a pitch moves on.</summary>
		static string Situation(Match.GameManager gameMgr)
		{
			Match.GameInfo info = gameMgr.gameInfo;
			return string.Format("{0}-{1} {2} out {3}:{4} #{5}", info.ballCount, info.strikeCount, info.outCount, info.awayScore, info.homeScore, gameMgr.attackTeam.curBatter.playerID);
		}

		/// <summary>The stick pressed at its centre, pushed to a screen point and let go, a frame each.</summary>
		static void Stick(Vector2 to)
		{
			Input.Press(new Vector2(640f, 360f));
			EngineLoop.Step();
			Input.Move(to);
			EngineLoop.Step();
			Input.Release();
			EngineLoop.Step();
		}

		/// <summary>
		/// The user's pitches through MatchPitcherUI and swings through MatchBatterUI until he has done both: each
		/// pitch moves the count, the outs, the score or the batter on, and the score board follows.
		/// </summary>
		static void PitchAndBatByHand(Match.GameManager gameMgr)
		{
			bool pitched = false, batted = false;
			for (int turn = 0; turn < 200 && (pitched == false || batted == false); turn++)
			{
				StepUntil(() => gameMgr.GetGameState() == Match.StateType.PitchAndSteal, 20);
				string before = Situation(gameMgr);
				bool pitching = gameMgr.defenseTeam.isMyTeam;
				if (pitching)
				{
					// The user's pitch: the stick let go leftward, where the pitcher has no pitch, picks none; let go rightward it
					// picks the third; then it aims low inside the zone, and the pitch button pressed and let go throws.
					MatchPitcherUI pitcherUI = Live<MatchPitcherUI>();
					Stick(new Vector2(560f, 360f));
					Assert.False(pitcherUI.pitchSelecterUI.isLock);
					Stick(new Vector2(720f, 360f));
					Assert.True(pitcherUI.pitchSelecterUI.isLock);
					Assert.Equal(PitchType.Pitch3, pitcherUI.pitchSelecterUI.selectType);
					Stick(new Vector2(650f, 350f));
					Assert.True(gameMgr.gameInfo.pitchPos.x > 0f && gameMgr.gameInfo.pitchPos.y < 0f);
					pitcherUI.button_Pitch.gameObject.SendMessage("OnPress", true);
					pitcherUI.button_Pitch.gameObject.SendMessage("OnPress", false);
					Assert.Equal(Match.StateType.ThrowWait, gameMgr.GetGameState());
				}
				else
				{
					// At bat: the first pitch is taken, the next ones swung at when the ball is on its way.
					StepUntil(() => gameMgr.GetGameState() == Match.StateType.Throw, 10);
					if (batted || gameMgr.gameInfo.ballCount + gameMgr.gameInfo.strikeCount > 0)
					{
						Live<MatchBatterUI>().OnSwing();
						Assert.True(gameMgr.gameInfo.isSwing);
						batted = true;
					}
				}
				StepUntil(() => gameMgr.GetGameState() == Match.StateType.ThrowEnd || gameMgr.GetGameState() == Match.StateType.TurnEnd || gameMgr.GetGameState() == Match.StateType.Score, 10);
				// Each pitch (or an AI runner's steal at it) moves the count, the outs, the score or the batter on; only a
				// foul with two strikes leaves them.
				Assert.True(gameMgr.gameInfo.hitResult != Match.HitResult.None || gameMgr.gameInfo.isSteal);
				Assert.True(before != Situation(gameMgr) || gameMgr.gameInfo.hitResult == Match.HitResult.Foul);
				// Aimed off the centre inside the drawn zone, the user's pitch is a strike when the batter takes it.
				if (pitching && !gameMgr.gameInfo.isSwing && !gameMgr.gameInfo.isSteal)
				{
					Assert.Contains(gameMgr.gameInfo.hitResult, new[] { Match.HitResult.Strike, Match.HitResult.StrikeOut });
					pitched = true;
				}
				if (gameMgr.GetGameState() == Match.StateType.ThrowEnd)
				{
					// The match's score board shows both scores, the inning and the pitcher's pitch count.
					UILabel[] labels = Live<MatchActionScoreBoardUI>().GetComponentsInChildren<UILabel>();
					Assert.Equal(new[] { gameMgr.gameInfo.awayScore.ToString(), gameMgr.gameInfo.homeScore.ToString() }, labels.Where(l => l.name == "label_Score").Select(l => l.text));
					Assert.Equal(gameMgr.gameInfo.inning.ToString(), labels.Single(l => l.name == "label_Inning").text);
					Assert.Equal(gameMgr.defenseTeam.pitcher.playerBase.pitchCount.ToString(), labels.Single(l => l.name == "label_BallCount").text);
				}
			}
			Assert.True(pitched && batted);
		}

		[Fact]
		public void WatchedSeasonMatchIsTakenByHandFromTheMenuAtTheNextBatterAndHandedBackToTheSimulation()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				StartSeasonMatch(server, "match-reserve-team", null);
				Match.GameManager gameMgr = Match.Instance.gameMgr;
				Assert.Equal(Match.PlayModuleType.SingleView, gameMgr.curModuleType);
				int changes = 0;
				gameMgr.gameInterface.AddDelegate("onChangeSimulModule", args => changes++);

				// The manual reservation, made from the menu while a pitch is on its way, waits for the next batter:
				// then the played module takes over and the user's side is his.
				StepUntil(() => gameMgr.GetGameState() == Match.StateType.Throw && Live<MatchGameMenuUI>() != null, 20);
				Match.Player batter = gameMgr.attackTeam.curBatter;
				Live<MatchGameMenuUI>().OnReserve_Manual();
				Assert.Equal(Match.PlayModuleType.SingleView, gameMgr.curModuleType);
				StepUntil(() => gameMgr.curModuleType == Match.PlayModuleType.Single, 20);
				Assert.Equal(Match.StateType.BatterAdmission, gameMgr.GetGameState());
				Assert.NotSame(batter, gameMgr.attackTeam.curBatter);
				Assert.Equal(1, changes);
				Assert.False((gameMgr.homeTeam.isMyTeam ? gameMgr.homeTeam : gameMgr.awayTeam).isAI);

				PitchAndBatByHand(gameMgr);

				// The simulation reservation, made while the user's pitch or swing is awaited, hands his side to the AI
				// and, at the next batter, the match to the simulated module, which plays on.
				StepUntil(() => gameMgr.GetGameState() == Match.StateType.PitchAndSteal, 20);
				batter = gameMgr.attackTeam.curBatter;
				Live<MatchGameMenuUI>().OnReserve_Simul();
				StepUntil(() => gameMgr.curModuleType == Match.PlayModuleType.SingleAI, 20);
				Assert.Equal(Match.StateType.BatterAdmission, gameMgr.GetGameState());
				Assert.NotSame(batter, gameMgr.attackTeam.curBatter);
				Assert.Equal(2, changes);
				Assert.True(gameMgr.homeTeam.isAI && gameMgr.awayTeam.isAI);
				string before = Situation(gameMgr);
				StepUntil(() => Situation(gameMgr) != before, 20);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void AWatchReservedDuringAPitchTakesOverAtOnceAndAReservationTakenBackLeavesTheModule()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				StartSeasonMatch(server, "match-cancel-team", Match.PlayType.Relay);
				Match.GameManager gameMgr = Match.Instance.gameMgr;
				Assert.Equal(Match.PlayModuleType.Single, gameMgr.curModuleType);
				int changes = 0;
				gameMgr.gameInterface.AddDelegate("onChangeSimulModule", args => changes++);

				// Reserved while a pitch is being chosen in a local game, the watch takes over at once.
				StepUntil(() => gameMgr.GetGameState() == Match.StateType.PitchAndSteal, 20);
				Live<MatchGameMenuUI>().OnReserve_View();
				Assert.Equal(Match.PlayModuleType.SingleView, gameMgr.curModuleType);
				Assert.Equal(Match.StateType.PitchAndSteal, gameMgr.GetGameState());
				Assert.Equal(1, changes);

				// A manual reservation tapped again is taken back: the next batter is still watched, both sides the AI's.
				StepUntil(() => gameMgr.GetGameState() == Match.StateType.Throw && Live<MatchGameMenuUI>() != null, 20);
				Match.Player batter = gameMgr.attackTeam.curBatter;
				Live<MatchGameMenuUI>().OnReserve_Manual();
				Live<MatchGameMenuUI>().OnReserve_Manual();
				StepUntil(() => gameMgr.GetGameState() == Match.StateType.BatterAdmission && gameMgr.attackTeam.curBatter != batter, 20);
				Assert.Equal(Match.PlayModuleType.SingleView, gameMgr.curModuleType);
				Assert.True(gameMgr.homeTeam.isAI && gameMgr.awayTeam.isAI);
				Assert.Equal(1, changes);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void InAMatchPlayedByHandAIRunnersStealAndTheUsersHoldIsTakenOnThem()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				StartSeasonMatch(server, "match-steal-team", Match.PlayType.Relay);
				Match.GameManager gameMgr = Match.Instance.gameMgr;

				// The user pitches (balls while second is open, so that batters walk to first) and takes his pitches at
				// bat; before a pitch an AI runner is sent now and then, and the user holds on his base: the runner
				// runs at the pitch and is called safe on the next base or out.
				Match.Player runner = null;
				int tries = 0, onBase = 0;
				for (int pitch = 0; pitch < 300 && (runner == null || gameMgr.gameInfo.isSteal == false); pitch++)
				{
					StepUntil(() => gameMgr.GetGameState() == Match.StateType.PitchAndSteal, 20);
					if (gameMgr.defenseTeam.isMyTeam)
					{
						Match.StealInfo steal = gameMgr.gameInfo.stealInfo;
						E_PLAYER_POSITION pos = steal.steal2Bto3B ? E_PLAYER_POSITION.ePP_RUNNER_2B : E_PLAYER_POSITION.ePP_RUNNER_1B;
						runner = steal.steal1Bto2B || steal.steal2Bto3B ? gameMgr.playerMgr.GetPlayer(pos) : null;
						if (runner != null)
						{
							tries = runner.recorder.batterRecord.GetRecord(BatterRecord.Type.StealTry);
							onBase = (int)pos - (int)E_PLAYER_POSITION.ePP_RUNNER_1B;
							Live<MatchBaseControlUI>().OnHoldBase(pos);
						}
						MatchPitcherUI pitcherUI = Live<MatchPitcherUI>();
						pitcherUI.OnReleseStick(new Joystick_N.Result { deltaPosition = new Vector2(0f, 1f) });
						pitcherUI.joystickUI.onMoveEvent(new Joystick_N.Result { deltaPosition = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B) == null ? new Vector2(30f, 30f) : Vector2.zero });
						pitcherUI.OnReleasePitching();
					}
					StepUntil(() => gameMgr.GetGameState() == Match.StateType.ThrowEnd || gameMgr.GetGameState() == Match.StateType.TurnEnd || gameMgr.GetGameState() == Match.StateType.Score, 20);
				}
				Assert.True(gameMgr.gameInfo.isSteal);
				Assert.Equal(Match.BaseType.Base_1 + onBase, gameMgr.gameInfo.holdBase);
				Assert.Equal(tries + 1, runner.recorder.batterRecord.GetRecord(BatterRecord.Type.StealTry));
				Assert.NotSame(runner, gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B + onBase));
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void RelaySeasonMatchIsPitchedAndBattedByTheUserThenPlaysOnToItsResult()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				StartSeasonMatch(server, "match-relay-team", Match.PlayType.Relay);
				Match.GameManager gameMgr = Match.Instance.gameMgr;
				Assert.Equal(Match.PlayModuleType.Single, gameMgr.curModuleType);

				PitchAndBatByHand(gameMgr);

				// The menu hands the user's side to the AI: the match plays on to its end and the season's result.
				StepUntil(() => gameMgr.GetGameState() == Match.StateType.PitchAndSteal, 20);
				Live<MatchGameMenuUI>().OnReserve_Simul();
				StepUntil(() => gameMgr.GetGameState() == Match.StateType.GameEnd, 900);
				Assert.True(gameMgr.gameInfo.IsGameEnd());
				StepUntil(() => SeasonSub() != null && SeasonSub().sceneType == SeasonSubScene.Type.MatchResult, 20);

				// The record page: each side's starting nine in their line-up's slots and positions (no pitcher beside the
				// DH, no one from the bench who did not come in), its pitchers at theirs, and the runs each scored add up to the side's.
				Live<SeasonMatchResultViewUI>().OnClickGameRecord();
				StepUntil(() => Live<SeasonMatchRecordBoxUI>() != null);
				Match.GameResult result = SeasonManager.Inst.GetUserMatchPlay().matchResult;
				foreach (Match.Team team in new[] { gameMgr.awayTeam, gameMgr.homeTeam })
				{
					TeamRecord record = team == gameMgr.homeTeam ? result.homeTeamRecord : result.awayTeamRecord;
					Assert.Equal(string.Join(" ", team.teamInfo.players.Where(p => p.batterIndex < 9 && p.batterPosition < PlayerPosition.SP).OrderBy(p => p.batterIndex).Select(p => p.batterIndex + ":" + p.playerID + ":" + (int)p.batterPosition)),
						string.Join(" ", record.batterRecords.Where(r => r.order == 1).OrderBy(r => r.lineup).Select(r => r.lineup + ":" + r.subID + ":" + r.position)));
					Assert.All(record.batterRecords, r => Assert.True(r.order == 1 || team.changeList.Exists(c => c.inPlayer.playerID == r.subID)));
					Assert.All(record.pitcherRecords, r => Assert.Equal((int)team.FindPlayer(r.subID).pitcherPos, r.position));
					Assert.Equal(team == gameMgr.homeTeam ? result.homeScore : result.awayScore, record.batterRecords.Sum(r => r.GetRecord(BatterRecord.Type.Runs)));
				}
				Live<MatchRecordTapUI>().OnClickBatterRecord();
				Assert.Equal((gameMgr.homeTeam.isMyTeam ? result.homeTeamRecord : result.awayTeamRecord).batterRecords.Count, Live<SeasonMatchRecordBoxUI>().GetComponentsInChildren<MatchPlayerRecordListItemUI>().Count(i => i.gameObject.activeInHierarchy));
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}
	}
}
