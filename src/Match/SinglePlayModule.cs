using UnityEngine;

namespace Match
{
	/// <summary>
	/// The local play module: every game state has an enter, update and exit hook that a mode
	/// overrides. The defaults walk a plain match from the line-ups to the end, timing each
	/// screen with the shared timer that restarts on every state.
	/// </summary>
	public class SinglePlayModule : Module
	{
		protected const float infoTime = 2.0f;
		protected const float admissionTime = 1.0f;
		/// <summary> The windup and the release each take this long; the ball's flight twice it. </summary>
		protected const float throwTime = 0.5f;

		/// <summary>
		/// The relay's at-bat rules taken one pitch at a time: where the pitch goes and whether the
		/// batter swings come from the side's player (the user's screens, or the AI's choice for an
		/// AI side); contact, fouls and the ball in play from the simulation's tables.
		/// </summary>
		protected class PitchJudge : RelayMatchSimulator
		{
			/// <summary> What the last pitch ended in, for the screens. </summary>
			public HitResult hitResult { get; private set; }
			/// <summary> Set by a mode that forces the swing's outcome: a swing at the pitch is a home run (true) or a single (false). </summary>
			public bool? forcedHomerun;
			/// <summary> Set by a mode that forces the steals: safe (true) or out (false). </summary>
			public bool? forcedSteal;
			/// <summary> A runner was thrown out on the ball in play (ThrowOut). </summary>
			private bool thrownOut;

			/// <summary> One pitch; true when it ended the at-bat, with the turn's result. </summary>
			public bool Pitch(bool inZone, bool swing, out SimulationTurnResult result)
			{
				result = SimulationTurnResult._NONE;
				Player batter = attackTeam.curBatter;
				Player pitcher = defenseTeam.pitcher;
				runnerMgr.Begin();

				bool leftPitcher = pitcher.playerBase.IsLeftThrowHand(true);
				float movement = Stat(pitcher, PlayerAddStat.P_Movement);
				float pitchPower = Stat(pitcher, PlayerAddStat.P_Power);
				float pitchSpeed = Stat(pitcher, PlayerAddStat.P_Speed);
				float contact = Stat(batter, leftPitcher ? PlayerAddStat.B_LContact : PlayerAddStat.B_RContact);
				float tired = pitcher.StaminaValue < Rate(AISimulationDataType.Tired_Stamina) ? Rate(AISimulationDataType.Tired_Penalty) : 0f;

				++pitcher.playerBase.pitchCount;
				pitcher.StaminaValue = Mathf.Max(0f, pitcher.StaminaValue - Chance(Rate(AISimulationDataType.Stamina_Pitch_Max) - Stat(pitcher, PlayerAddStat.P_Stamina) * Rate(AISimulationDataType.Stamina_Pitch_Slope), Rate(AISimulationDataType.Stamina_Pitch_Min), Rate(AISimulationDataType.Stamina_Pitch_Max)));

				AtBatResult atBat = AtBatResult.Walk;
				bool done = false;
				hitResult = inZone ? HitResult.Strike : HitResult.Ball;
				if (swing == false)
				{
					if (inZone)
						gameInfo.IncStrikeCount();
					else
						gameInfo.IncBallCount();
				}
				else if (forcedHomerun.HasValue)
				{
					atBat = forcedHomerun.Value ? AtBatResult.Homerun : AtBatResult.Single;
					done = true;
				}
				else
				{
					hitResult = HitResult.Strike;
					float contactRate = Chance(AISimulationDataType.Contact_Base, AISimulationDataType.Contact_Slope, contact - (movement + pitchSpeed) * 0.5f + tired, AISimulationDataType.Contact_Min, AISimulationDataType.Contact_Max) * (inZone ? 1f : Rate(AISimulationDataType.Contact_OutZone_Rate));
					if (Random.value >= contactRate)
						gameInfo.IncStrikeCount();
					else if (Random.value < Rate(AISimulationDataType.Foul_Rate))
					{
						hitResult = HitResult.Foul;
						if (gameInfo.strikeCount < 2)
							gameInfo.IncStrikeCount();
					}
					else
					{
						atBat = BallInPlay(contact, Stat(batter, PlayerAddStat.B_Power), Stat(batter, PlayerAddStat.B_Speed), pitchPower - tired, inZone);
						done = true;
					}
				}

				if (done == false && gameInfo.ballCount >= 4)
				{
					atBat = AtBatResult.Walk;
					done = true;
				}
				else if (done == false && gameInfo.strikeCount >= 3)
				{
					atBat = AtBatResult.StrikeOut;
					done = true;
				}
				if (done == false)
					return false;

				switch (atBat)
				{
				case AtBatResult.Walk:		hitResult = HitResult.Balls; break;
				case AtBatResult.StrikeOut:	hitResult = HitResult.StrikeOut; break;
				case AtBatResult.Homerun:	hitResult = HitResult.Homerun; break;
				case AtBatResult.FlyOut:	hitResult = HitResult.FlyOut; break;
				default:					hitResult = HitResult.GroundBall; break;
				}
				result = ApplyAtBat(batter, pitcher, atBat);
				return true;
			}

			/// <summary>
			/// The runners sent at the pitch (the steals that PlayerManager.ActiveSteal let stand) run, the lead
			/// runner first, each judged as the simulated steal and called by the game manager's runner
			/// judgement (which counts the out and takes the hold); a run stolen home counts. True when one ran.
			/// </summary>
			public bool Steal()
			{
				StealInfo steal = gameInfo.stealInfo;
				bool[] sent = { steal.steal1Bto2B, steal.steal2Bto3B, steal.steal3BtoHome };
				bool ran = false;
				runnerMgr.Begin();
				for (int from = 2; from >= 0; --from)
				{
					Player runner = runnerMgr.GetRunner(from);
					if (sent[from] == false || runner == null || gameInfo.outCount >= 3)
						continue;
					ran = true;
					gameInfo.isSteal = true;
					bool safe = forcedSteal ?? IsStealSafe(runner);
					if (safe)
						runnerMgr.Move(from, 1);
					else
					{
						runnerMgr.Out(from);
						GameRecorder.OnPitcherOut(defenseTeam.pitcher);
					}
					GameRecorder.OnSituation(safe ? GameSituationType.SB : GameSituationType.CS, runner, 0);
					gameMgr.OnJudgeRunnerOut(E_PLAYER_POSITION.ePP_RUNNER_1B + from, !safe);
				}
				runnerMgr.TurnEnd(true);
				if (runnerMgr.scoreCount > 0)
					gameInfo.AddScore(runnerMgr.scoreCount);
				for (int i = 0; i < runnerMgr.scoreCount; ++i)
					GameRecorder.OnRunScored(runnerMgr.GetScored(i));
				runnerMgr.RunEnd();
				return ran;
			}

			/// <summary> A runner put on base (0 first .. 2 third) by a mode's setup. </summary>
			public void PutRunner(Player runner, int onBase)
			{
				runnerMgr.Begin();
				runnerMgr.PutBatter(runner, onBase + 1);
				runnerMgr.TurnEnd(true);
			}

			/// <summary>
			/// A ball in play thrown to a base (BaseType: 0 first .. 3 home) puts out the runner forced there; at
			/// first it puts out the batter and ends his at-bat (a double play when a runner was put out before
			/// him). True when the throw put the batter out.
			/// </summary>
			public bool ThrowOut(BaseType toBase)
			{
				int from = (int)toBase - 1;
				if (from >= 0 && (from > 2 || runnerMgr.GetRunner(from) == null))
					return false;
				runnerMgr.Begin();
				if (from >= 0)
					runnerMgr.Out(from);
				runnerMgr.TurnEnd(true);
				gameInfo.IncOutCount();
				GameRecorder.OnPitcherOut(defenseTeam.pitcher);
				bool doublePlay = thrownOut;
				thrownOut = from >= 0;
				if (from >= 0)
					return false;
				GameRecorder.OnSituation(doublePlay ? GameSituationType.GDP : GameSituationType.GO, attackTeam.curBatter, 0);
				return true;
			}

			/// <summary> The half inning is over: its score is kept and the bases are cleared. </summary>
			public void ChangeInning()
			{
				gameMgr.gameRecorder.ChangeScore();
				runnerMgr.Clear();
				GameRecorder.InningPitcherRecord().Reset();
				bSteal = false;
			}
		}

		/// <summary> The pitch by pitch judge of a played match (a mode that plays otherwise has none). </summary>
		protected PitchJudge judge { get; private set; }

		protected static CustomTimer timer { get; } = new CustomTimer();

		protected GameManager gameMgr { get { return Instance.gameMgr; } }
		protected GameInfo gameInfo { get { return gameMgr.gameInfo; } }
		protected GameInterface gameInterface { get { return gameMgr.gameInterface; } }
		protected GameCamera gameCamera { get { return gameMgr.gameCamera; } }
		protected GameSound gameSound { get { return gameMgr.gameSound; } }
		protected PlayerManager playerMgr { get { return gameMgr.playerMgr; } }
		protected AttackAIManager runnerMgr { get { return gameMgr.playerMgr.runnerMgr; } }
		protected DefenseAIManager defenseAIMgr { get { return gameMgr.defenseAIMgr; } }
		protected BallManager ballMgr { get { return gameMgr.ballMgr; } }
		protected AIPlayerFunction aiFunc { get { return gameMgr.aiPlayerFunc; } }
		protected Team attackTeam { get { return gameMgr.attackTeam; } }
		protected Team defenseTeam { get { return gameMgr.defenseTeam; } }

		public override bool Initialize()
		{
			timer.Active = false;
			timer.Time = 0f;
			judge = new PitchJudge();
			// The runners stay on their bases when another module of the match takes over.
			Instance.Create_RelaySimulator();
			judge.ShareRunners(Instance.relaySimulator);

			// A match not yet under way starts from its match info.
			if (gameMgr.GetGameState() == StateType.None)
				gameMgr.SetGameState(StateType.MatchInfo);
			return true;
		}

		public override PlayModuleType GetModuleType() { return PlayModuleType.Single; }

		/// <summary> A played match runs at the manual play speed; handed to the AI on both sides, at the auto play speed. </summary>
		public override float CalcTimeScale(StateType state)
		{
			if (judge == null)
				return base.CalcTimeScale(state);
			return GameSpeedTBL.GetData(gameMgr.homeTeam.isAI && gameMgr.awayTeam.isAI ? GameSpeedType.AutoPlay_Speed : GameSpeedType.ManualPlay_Speed);
		}

		public override void OnEnter(StateType state)
		{
			timer.Active = true;
			timer.Time = 0f;
			switch (state)
			{
				case StateType.StartWait: OnEnterStartWait(); break;
				case StateType.Wait: OnEnterWait(); break;
				case StateType.MatchInfo: OnEnterMatchInfo(); break;
				case StateType.AttackLineupInfo: OnEnterAttackLineupInfo(); break;
				case StateType.DefenseLineupInfo: OnEnterDefenseLineupInfo(); break;
				case StateType.PitcherAdmission: OnEnterPitcherAdmission(); break;
				case StateType.BatterAdmission: OnEnterBatterAdmission(); break;
				case StateType.PlayerStatusView: OnEnterPlayerStatusView(); break;
				case StateType.PitchAndSteal: OnEnterPitchAndSteal(); break;
				case StateType.ThrowWait: OnEnterThrowWait(); break;
				case StateType.ThrowStart: OnEnterThrowStart(); break;
				case StateType.Throw: OnEnterThrow(); break;
				case StateType.Hit: OnEnterHit(); break;
				case StateType.ThrowEnd: OnEnterThrowEnd(); break;
				case StateType.Hold: OnEnterHold(); break;
				case StateType.Control: OnEnterControl(); break;
				case StateType.ControlEnd: OnEnterControlEnd(); break;
				case StateType.TurnEnd: OnEnterTurnEnd(); break;
				case StateType.HomeRun: OnEnterHomeRun(); break;
				case StateType.Score: OnEnterScore(); break;
				case StateType.ChangeInning: OnEnterChangeInning(); break;
				case StateType.ChangeInningEnd: OnEnterChangeInningEnd(); break;
				case StateType.ChangePlayer: OnEnterChangePlayer(); break;
				case StateType.Pause: OnEnterPause(); break;
				case StateType.GameEnd: OnEnterGameEnd(); break;
				case StateType.GameExit: OnEnterGameExit(); break;
				case StateType.WalkOff: OnEnterWalkOff(); break;
			}
		}

		public override void OnUpdate(StateType state)
		{
			timer.AddDeltaTime();
			switch (state)
			{
				case StateType.StartWait: OnUpdateStartWait(); break;
				case StateType.Wait: OnUpdateWait(); break;
				case StateType.MatchInfo: OnUpdateMatchInfo(); break;
				case StateType.AttackLineupInfo: OnUpdateAttackLineupInfo(); break;
				case StateType.DefenseLineupInfo: OnUpdateDefenseLineupInfo(); break;
				case StateType.PitcherAdmission: OnUpdatePitcherAdmission(); break;
				case StateType.BatterAdmission: OnUpdateBatterAdmission(); break;
				case StateType.PlayerStatusView: OnUpdatePlayerStatusView(); break;
				case StateType.PitchAndSteal: OnUpdatePitchAndSteal(); break;
				case StateType.ThrowWait: OnUpdateThrowWait(); break;
				case StateType.ThrowStart: OnUpdateThrowStart(); break;
				case StateType.Throw: OnUpdateThrow(); break;
				case StateType.Hit: OnUpdateHit(); break;
				case StateType.ThrowEnd: OnUpdateThrowEnd(); break;
				case StateType.Hold: OnUpdateHold(); break;
				case StateType.Control: OnUpdateControl(); break;
				case StateType.ControlEnd: OnUpdateControlEnd(); break;
				case StateType.TurnEnd: OnUpdateTurnEnd(); break;
				case StateType.HomeRun: OnUpdateHomeRun(); break;
				case StateType.Score: OnUpdateScore(); break;
				case StateType.ChangeInning: OnUpdateChangeInning(); break;
				case StateType.ChangeInningEnd: OnUpdateChangeInningEnd(); break;
				case StateType.ChangePlayer: OnUpdateChangePlayer(); break;
				case StateType.Pause: OnUpdatePause(); break;
				case StateType.GameEnd: OnUpdateGameEnd(); break;
				case StateType.GameExit: OnUpdateGameExit(); break;
				case StateType.WalkOff: OnUpdateWalkOff(); break;
			}
		}

		public override void OnExit(StateType state)
		{
			switch (state)
			{
				case StateType.StartWait: OnExitStartWait(); break;
				case StateType.Wait: OnExitWait(); break;
				case StateType.MatchInfo: OnExitMatchInfo(); break;
				case StateType.AttackLineupInfo: OnExitAttackLineupInfo(); break;
				case StateType.DefenseLineupInfo: OnExitDefenseLineupInfo(); break;
				case StateType.PitcherAdmission: OnExitPitcherAdmission(); break;
				case StateType.BatterAdmission: OnExitBatterAdmission(); break;
				case StateType.PlayerStatusView: OnExitPlayerStatusView(); break;
				case StateType.PitchAndSteal: OnExitPitchAndSteal(); break;
				case StateType.ThrowWait: OnExitThrowWait(); break;
				case StateType.ThrowStart: OnExitThrowStart(); break;
				case StateType.Throw: OnExitThrow(); break;
				case StateType.Hit: OnExitHit(); break;
				case StateType.ThrowEnd: OnExitThrowEnd(); break;
				case StateType.Hold: OnExitHold(); break;
				case StateType.Control: OnExitControl(); break;
				case StateType.ControlEnd: OnExitControlEnd(); break;
				case StateType.TurnEnd: OnExitTurnEnd(); break;
				case StateType.HomeRun: OnExitHomeRun(); break;
				case StateType.Score: OnExitScore(); break;
				case StateType.ChangeInning: OnExitChangeInning(); break;
				case StateType.ChangeInningEnd: OnExitChangeInningEnd(); break;
				case StateType.ChangePlayer: OnExitChangePlayer(); break;
				case StateType.Pause: OnExitPause(); break;
				case StateType.GameEnd: OnExitGameEnd(); break;
				case StateType.GameExit: OnExitGameExit(); break;
				case StateType.WalkOff: OnExitWalkOff(); break;
			}
		}

		/// <summary> The field's runners (the base items, the score board's bases) are the judge's. </summary>
		protected void SyncRunners()
		{
			playerMgr.ClearRunner();
			for (int i = 0; i < 3; ++i)
			{
				if (judge.GetRunner(i) != null)
					playerMgr.CreateRunner(E_PLAYER_POSITION.ePP_RUNNER_1B + i, judge.GetRunner(i).playerID);
			}
		}

		/// <summary> A home run was hit; a mode that scores it overrides this. </summary>
		protected virtual void OnHomerun() { }

		/// <summary> The turn-end direction is over once the timer has passed a second. </summary>
		protected virtual bool IsEnabledTurnEnd() { return timer.Time > admissionTime; }

		protected virtual void OnEnterStartWait() { }
		protected virtual void OnUpdateStartWait() { }
		protected virtual void OnExitStartWait() { }
		protected virtual void OnEnterWait() { }
		protected virtual void OnUpdateWait() { }
		protected virtual void OnExitWait() { }
		protected virtual void OnEnterMatchInfo() {
			if (judge != null)
				judge.GameStart();
		}
		protected virtual void OnUpdateMatchInfo() {
			if (timer.Time > infoTime)
				gameMgr.SetGameState(StateType.AttackLineupInfo);
		}
		protected virtual void OnExitMatchInfo() { }
		protected virtual void OnEnterAttackLineupInfo() { }
		protected virtual void OnUpdateAttackLineupInfo() {
			if (timer.Time > infoTime)
				gameMgr.SetGameState(StateType.DefenseLineupInfo);
		}
		protected virtual void OnExitAttackLineupInfo() { }
		protected virtual void OnEnterDefenseLineupInfo() { }
		protected virtual void OnUpdateDefenseLineupInfo() {
			if (timer.Time > infoTime)
				gameMgr.SetGameState(StateType.PitcherAdmission);
		}
		protected virtual void OnExitDefenseLineupInfo() { }
		protected virtual void OnEnterPitcherAdmission() { }
		protected virtual void OnUpdatePitcherAdmission() {
			if (timer.Time > admissionTime)
				gameMgr.SetGameState(StateType.BatterAdmission);
		}
		protected virtual void OnExitPitcherAdmission() { }
		protected virtual void OnEnterBatterAdmission() {
			if (judge == null)
				return;
			judge.InitBatter();
			SyncRunners();
			GameRecorder.OnEnterAtBat(attackTeam.curBatter, defenseTeam.pitcher);
			gameInterface.OnReset();
			gameInterface.RefreshPlayerStatus();
			gameInterface.RefreshPlayerRecord();
		}
		protected virtual void OnUpdateBatterAdmission() {
			if (timer.Time > admissionTime)
				gameMgr.SetGameState(StateType.PitchAndSteal);
		}
		protected virtual void OnExitBatterAdmission() { }
		protected virtual void OnEnterPlayerStatusView() { }
		protected virtual void OnUpdatePlayerStatusView() { }
		protected virtual void OnExitPlayerStatusView() { }
		/// <summary> An AI pitcher picks his pitch and spot, AI runners their steals; the user's pitch comes from the pitcher screen. </summary>
		protected virtual void OnEnterPitchAndSteal() {
			// The pitch is awaited in the view of the user's player, the pitcher's or the batter's; the camera that a
			// watched match handed over had locked is freed for it.
			gameCamera.SetLock(false);
			if (defenseTeam.isMyTeam)
				gameCamera.ActivePitcherCamera();
			else
				gameCamera.ActiveBatterCamera(attackTeam.curBatter.isLeftHand);
			if (judge == null)
				return;
			gameInfo.ResetResult();
			ballMgr.CatchTheBall(defenseTeam.pitcher.playerThrowHand);
			if (defenseTeam.isAI || attackTeam.isAI)
				gameMgr.CalcAIPitchAndSteal();
		}
		protected virtual void OnUpdatePitchAndSteal() {
			if (judge != null && defenseTeam.isAI && timer.Time > admissionTime)
				gameMgr.SetGameState(StateType.ThrowWait);
		}
		protected virtual void OnExitPitchAndSteal() { }
		/// <summary> The ball is in the pitcher's hand; an AI batter reads where it is going. </summary>
		protected virtual void OnEnterThrowWait() {
			if (judge == null)
				return;
			ballMgr.SetBallType(BallType.PitchBall);
			if (attackTeam.isAI)
				aiFunc.CalcBatting(attackTeam.curBatter, gameInfo);
		}
		protected virtual void OnUpdateThrowWait() {
			if (judge != null && timer.Time > throwTime)
				gameMgr.SetGameState(StateType.ThrowStart);
		}
		protected virtual void OnExitThrowWait() { }
		/// <summary> At the pitch the runners sent steal, the defence's hold passed to them; a third out ends the turn. </summary>
		protected virtual void OnEnterThrowStart() {
			if (judge == null)
				return;
			gameMgr.CheckStealToggle();
			playerMgr.ActiveSteal(gameInfo.holdBase != BaseType.Max);
			if (judge.Steal() == false)
				return;
			SyncRunners();
			gameInterface.OnRefreshScoreBoard();
			if (gameInfo.outCount >= 3 || gameInfo.IsGameEnd())
			{
				ballMgr.DestroyBall();
				gameMgr.SetGameState(StateType.TurnEnd);
			}
		}
		/// <summary> The pitcher's release event moves on to Throw; without it the windup's time does. </summary>
		protected virtual void OnUpdateThrowStart() {
			if (judge != null && timer.Time > throwTime)
				gameMgr.SetGameState(StateType.Throw);
		}
		protected virtual void OnExitThrowStart() { }
		/// <summary> The pitch leaves from where the ball is on its spline to the spot it was aimed at. </summary>
		protected virtual void OnEnterThrow() {
			if (judge != null)
				ballMgr.BuildSplinePoint(BallDataTBL.GetBallData(gameInfo.pitchID, defenseTeam.isAI), gameInfo.ballMovement, ballMgr.GetBallPos(), gameInfo.pitchPos);
		}
		/// <summary>
		/// An AI batter swings halfway through the ball's flight; when it reaches the plate the pitch
		/// is judged: the count moves on, or the at-bat ends (runs score, or the turn ends).
		/// </summary>
		protected virtual void OnUpdateThrow() {
			JudgeThrow();
		}
		protected void JudgeThrow() {
			if (judge == null)
				return;
			if (gameInfo.aiSwing && timer.Time > throwTime)
			{
				gameInfo.aiSwing = false;
				gameInterface.OnSwing(true);
			}
			if (timer.Time <= throwTime * 2f)
				return;

			bool inZone = Mathf.Abs(gameInfo.pitchPos.x) <= 1f && Mathf.Abs(gameInfo.pitchPos.y) <= 1f;
			SimulationTurnResult result;
			bool atBatEnd = judge.Pitch(inZone, gameInfo.isSwing, out result);
			gameInfo.hitResult = judge.hitResult;
			ballMgr.DestroyBall();
			gameInterface.OnRefreshScoreBoard();

			if (atBatEnd == false)
				gameMgr.SetGameState(StateType.ThrowEnd);
			else
			{
				attackTeam.IncBattingOrder();
				gameMgr.SetGameState(result == SimulationTurnResult._SCORE ? StateType.Score : StateType.TurnEnd);
			}
		}
		protected virtual void OnExitThrow() { }
		protected virtual void OnEnterHit() { }
		protected virtual void OnUpdateHit() { }
		protected virtual void OnExitHit() { }
		protected virtual void OnEnterThrowEnd() { }
		protected virtual void OnUpdateThrowEnd() {
			if (judge != null && timer.Time > admissionTime)
				gameMgr.SetGameState(StateType.PitchAndSteal);
		}
		protected virtual void OnExitThrowEnd() { }
		protected virtual void OnEnterHold() { }
		protected virtual void OnUpdateHold() { }
		protected virtual void OnExitHold() { }
		protected virtual void OnEnterControl() { }
		protected virtual void OnUpdateControl() { }
		protected virtual void OnExitControl() { }
		protected virtual void OnEnterControlEnd() { }
		protected virtual void OnUpdateControlEnd() { }
		protected virtual void OnExitControlEnd() { }
		protected virtual void OnEnterTurnEnd() {
			if (judge != null)
				GameKeeper.OnSend_INGAME_TURNEND();
		}
		protected virtual void OnUpdateTurnEnd() {
			if (timer.Time <= admissionTime)
				return;
			// A finished game ends; three outs change sides; otherwise the next batter comes up.
			if (gameInfo.IsGameEnd())
				gameMgr.SetGameState(StateType.GameEnd);
			else if (gameInfo.outCount >= 3)
				gameMgr.SetGameState(StateType.ChangeInning);
			else
				gameMgr.SetGameState(StateType.BatterAdmission);
		}
		protected virtual void OnExitTurnEnd() { }
		protected virtual void OnEnterHomeRun() { }
		protected virtual void OnUpdateHomeRun() { }
		protected virtual void OnExitHomeRun() { }
		protected virtual void OnEnterScore() { }
		protected virtual void OnUpdateScore() {
			if (timer.Time > admissionTime)
				gameMgr.SetGameState(StateType.TurnEnd);
		}
		protected virtual void OnExitScore() { }
		protected virtual void OnEnterChangeInning() {
			if (judge != null)
			{
				judge.ChangeInning();
				playerMgr.ClearRunner();
			}
			gameInfo.ChangeInning();
		}
		protected virtual void OnUpdateChangeInning() {
			if (timer.Time > admissionTime)
				gameMgr.SetGameState(StateType.ChangeInningEnd);
		}
		protected virtual void OnExitChangeInning() { }
		protected virtual void OnEnterChangeInningEnd() { }
		protected virtual void OnUpdateChangeInningEnd() {
			if (timer.Time > admissionTime)
				gameMgr.SetGameState(StateType.PitcherAdmission);
		}
		protected virtual void OnExitChangeInningEnd() {
			if (judge != null)
				judge.InitDefender();
		}
		protected virtual void OnEnterChangePlayer() { }
		protected virtual void OnUpdateChangePlayer() {
			if (timer.Time > admissionTime)
				gameMgr.SetGameState(StateType.PitchAndSteal);
		}
		protected virtual void OnExitChangePlayer() { }
		protected virtual void OnEnterPause() { }
		protected virtual void OnUpdatePause() { }
		protected virtual void OnExitPause() { }
		protected virtual void OnEnterGameEnd() {
			if (judge == null)
				return;
			judge.GameFinish();
			GameKeeper.OnSend_INGAME_GAMEEND();
		}
		protected virtual void OnUpdateGameEnd() {
			if (timer.Time > infoTime)
				gameMgr.SetGameState(StateType.GameExit);
		}
		protected virtual void OnExitGameEnd() { }
		protected virtual void OnEnterGameExit() { }
		protected virtual void OnUpdateGameExit() { }
		protected virtual void OnExitGameExit() { }
		protected virtual void OnEnterWalkOff() { }
		protected virtual void OnUpdateWalkOff() { }
		protected virtual void OnExitWalkOff() { }
	}
}
