/*
 * Runs a baseball match in which both teams are AI-controlled and each turn's outcome comes from a
 * relay match simulator instead of played-out pitches. The base module calls the OnEnter, OnUpdate
 * and OnExit handlers for each StateType, and handlers move on by calling gameMgr.SetGameState
 * once their timer passes a threshold. The static turnResult is the shared state: PitchAndSteal
 * and ChangeInning store the simulator's result, and PitchAndSteal's update, TurnEnd's entry and
 * the static OnEffectCompleteTurnEnd read it to choose the next state. Initialize hides judges and
 * runners and clears players; Destroy rebuilds field players and re-creates base runners.
 */
using UnityEngine;
using DG.Tweening;

namespace Match {
	public class RelayPlayModule : SingleAIPlayModule {
		/// <summary>
		/// Seconds the Score state waits, measured on timer.Time, before moving to TurnEnd.
		/// </summary>
		protected const float	scoreTime		= 4.0f;
		/// <summary>
		/// Seconds PitchAndSteal shows the simulated result before branching on turnResult.
		/// </summary>
		protected const float	pitchAndStealTime	= 1.0f;

		public RelayPlayModule() : base() {
		}
		/// <summary>
		/// Resolved through Instance on every access, so it is only usable after
		/// Create_RelaySimulator has run in Initialize.
		/// </summary>
		protected RelayMatchSimulator	relaySimulator				{ get { return Instance.relaySimulator; } }
		/// <summary>
		/// Static so the static OnEffectCompleteTurnEnd can read it without an instance; Initialize
		/// resets it to _NONE, and it keeps its last value whenever GameUpdate returns false.
		/// </summary>
		protected static SimulationTurnResult	turnResult { get; set; }

		public override bool	Initialize() {
			// The simulator must exist before ResetTurnCount, since relaySimulator reads it back
			// from Instance.
			Instance.Create_RelaySimulator();
			relaySimulator.ResetTurnCount();

			gameMgr.awayTeam.controlType		= ControlType.AI;
			gameMgr.homeTeam.controlType		= ControlType.AI;
			turnResult							= SimulationTurnResult._NONE;

			// Only a game state whose numeric value is zero, the enum's default, is moved to
			// MatchInfo; any state already set is left as it is.
			if ((int)gameMgr.GetGameState() == 0)
				gameMgr.SetGameState(StateType.MatchInfo);

			gameCamera.SetLock(false);
			gameCamera.ActiveCamera(CameraType.SingleAIPlayCamera);
			gameInfo.simulaionSpeed			= GameSetting.simulGameSpeed;

			// PlayType와 관련된 각종 컨트롤러설정
			if (GetModuleType() == PlayModuleType.SingleAI) {
				// The play type is sent only when playStyle holds the enum's zero value.
				if ((int)gameInfo.playStyle == 0)
					GameKeeper.OnSend_INGAME_PLAYTYPE(PlayType.Relay);

				GlobalConstTBL.SetLevel(GlobalConstLevel.VeryEasy);
				AISimulationDataTBL.SetSimulType(AISimulationType.Season);
			}

			SetActive_Judge(false);
			SetActive_Runner(false);
			gameMgr.attackTeam.ClearPlayer();
			gameMgr.defenseTeam.ClearPlayer();
			// A match handed over from a played module leaves its batter on the field's runner AI.
			runnerMgr.Destroy();
			gameInterface.RefreshPlayerStatus();
			return true;
		}
		/// <summary>
		/// Rebuilds pitcher, batter and defenders and reassigns the defense AI, then shows judges
		/// and zeroes the count before replacing the base runners.
		/// </summary>
		public override void	Destroy() {
			gameMgr.playerMgr.CreatePitcher();
			gameMgr.playerMgr.CreateBatter();
			gameMgr.playerMgr.CreateDefender();
			gameMgr.defenseAIMgr.SetDefensePlayer();

			SetActive_Judge(true);

			gameInfo.SetStrikeCount(0);
			gameInfo.SetBallCount(0);

			// The runners are read before they are destroyed so their playerID survives; an empty
			// base passes 0 to CreateRunner.
			Player	_1st	= gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
			Player	_2nd	= gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
			Player	_3rd	= gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);

			playerMgr.DestoyPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
			playerMgr.DestoyPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
			playerMgr.DestoyPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);

			playerMgr.CreateRunner(E_PLAYER_POSITION.ePP_RUNNER_1B, _1st != null ? _1st.playerID : 0);
			playerMgr.CreateRunner(E_PLAYER_POSITION.ePP_RUNNER_2B, _2nd != null ? _2nd.playerID : 0);
			playerMgr.CreateRunner(E_PLAYER_POSITION.ePP_RUNNER_3B, _3rd != null ? _3rd.playerID : 0);
		}

		public override PlayModuleType	GetModuleType() {
			return PlayModuleType.SingleAI;
		}

		/// <summary>
		/// The three info screens always run at a fixed 1.25; every other state offsets from x1_00
		/// by simulaionSpeed, so a speed of 2 looks up the entry two past x1_00.
		/// </summary>
		public override float	CalcTimeScale(StateType state) {
			switch(state) {
			case StateType.MatchInfo:
			case StateType.AttackLineupInfo:
			case StateType.DefenseLineupInfo:
				return 1.25f;
			}

			return GameSpeedTBL.GetData(GameSpeedType.x1_00 + gameInfo.simulaionSpeed);
		}

		/// <summary>
		/// Each of the four judges is toggled independently; a judge or a playerObject that is null
		/// is skipped.
		/// </summary>
		protected void SetActive_Judge(bool active) {
			Judge						judge		= null;

			judge							= playerMgr.GetJudge(E_PLAYER_POSITION.ePP_JUDGE_H);
			if (judge != null && judge.playerObject != null)
				judge.playerObject.SetActive(active);

			judge							= playerMgr.GetJudge(E_PLAYER_POSITION.ePP_JUDGE_1B);
			if (judge != null && judge.playerObject != null)
				judge.playerObject.SetActive(active);

			judge							= playerMgr.GetJudge(E_PLAYER_POSITION.ePP_JUDGE_2B);
			if (judge != null && judge.playerObject != null)
				judge.playerObject.SetActive(active);

			judge							= playerMgr.GetJudge(E_PLAYER_POSITION.ePP_JUDGE_3B);
			if (judge != null && judge.playerObject != null)
				judge.playerObject.SetActive(active);
		}
		/// <summary>
		/// Runners on all three bases are toggled; a base with no runner AI is skipped.
		/// </summary>
		protected void SetActive_Runner(bool active) {
			PlayerAIAttack		attacker	= null;
			attacker						= runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B);
			if (attacker != null)
				attacker.m_Player.SetActive(active);

			attacker						= runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B);
			if (attacker != null)
				attacker.m_Player.SetActive(active);

			attacker						= runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B);
			if (attacker != null)
				attacker.m_Player.SetActive(active);
		}

		// StateType.MatchInfo
		protected override void	OnEnterMatchInfo() {
			GameSound.PlayBGMSound(BGMSoundType.InGameStart);

			// The simulator starts its game here, before any GameUpdate call in PitchAndSteal or
			// ChangeInning.
			relaySimulator.GameStart();
			gameMgr.teamAbilityCasting.RefreshGamePlayers();
		}

		// StateType.BatterAdmission
		protected override void	OnEnterBatterAdmission() {
			gameSound.PlaySound(EffectSoundType.CrowdIdle);

			gameCamera.ActiveCamera(CameraType.SingleAIPlayCamera);
			gameCamera.SetLock(true);

			// Every new batter hides judges and runners again and clears players and the count, so
			// nothing from the previous turn stays on the field.
			SetActive_Judge(false);
			SetActive_Runner(false);

			gameMgr.attackTeam.ClearPlayer();
			gameMgr.defenseTeam.ClearPlayer();

			gameInfo.SetStrikeCount(0);
			gameInfo.SetBallCount(0);

			gameInterface.RefreshPlayerRecord();
			gameMgr.teamAbilityCasting.RefreshGamePlayers();

			gameMgr.skillCasting.ResetGamePlayers();
		}
		/// <summary>
		/// Nothing happens while the timer is inactive; once it runs past one second, the turn goes
		/// to PitchAndSteal.
		/// </summary>
		protected override void	OnUpdateBatterAdmission() {
			if (timer.Active == false) {
			}
			else if (timer.Time > 1.0f) {
				gameMgr.SetGameState(StateType.PitchAndSteal);
			}
		}
		protected override void	OnExitBatterAdmission() {
			GameSound.StopBGMSound(BGMSoundType.InGameStart, 0.2f);
		}

		// StateType.PitchAndSteal
		protected override void	OnEnterPitchAndSteal() {
			// Cleared first so that if GameUpdate returns false, hitResult stays None while
			// turnResult keeps its previous value.
			gameMgr.gameInfo.hitResult		= HitResult.None;

			SimulationTurnResult	result	= SimulationTurnResult._NONE;

			// Only a successful step stores the result; the displayed hitResult comes from the
			// simulator's simulationResult, not from the turn result.
			if (relaySimulator.GameUpdate(out result)) {
				turnResult					= result;
				gameInfo.hitResult			= GetHitResultBySimuResult(relaySimulator.simulationResult);

				gameMgr.skillCasting.ResetGamePlayers();
			}
		}
		/// <summary>
		/// After pitchAndStealTime, _SCORE goes to Score and every result other than _SCORE and
		/// _CHANGE_PITCHER goes to TurnEnd.
		/// </summary>
		protected override void	OnUpdatePitchAndSteal() {
			if (timer.Active == false) {
			}
			else if (timer.Time > pitchAndStealTime) {
				// The local shadows the static property and copies it.
				SimulationTurnResult	turnResult		= RelayPlayModule.turnResult;
				if (turnResult == SimulationTurnResult._CHANGE_PITCHER) {
				}
				else if (turnResult == SimulationTurnResult._SCORE) {
					gameMgr.SetGameState(StateType.Score);
				}
				else {
					gameMgr.SetGameState(StateType.TurnEnd);
				}
			}
		}
		protected override void	OnExitPitchAndSteal() {
		}

		// StateType.ChangeInning
		protected override void	OnEnterChangeInning() {
			GameSound.PlayBGMSound(BGMSoundType.InGameInning);

			SimulationTurnResult	result	= SimulationTurnResult._NONE;
			// ChangeInning also advances the simulator one step and stores its result for the
			// update below.
			if (relaySimulator.GameUpdate(out result)) {
				turnResult					= result;
			}
		}
		protected override void	OnUpdateChangeInning() {
			if (timer.Active == false) {
			}
			else if (timer.Time > 3.0f) {
				// Turning the timer off makes the three-second branch run only once per entry.
				timer.Active				= false;

				SimulationTurnResult	turnResult	= RelayPlayModule.turnResult;
				if (turnResult == SimulationTurnResult._INNING_CHANGE) {
					gameMgr.SetGameState(StateType.ChangeInningEnd);
				}
			}
		}
		protected override void	OnExitChangeInning() {
			GameSound.StopBGMSound(BGMSoundType.InGameInning, 1.0f);

			// Stadium lighting follows the new inning; a missing stadiumMgr is skipped.
			if (gameMgr.stadiumMgr != null)
				gameMgr.stadiumMgr.SetInningDayNight(gameInfo.inning);
		}
		protected override void	OnExitChangeInningEnd() {
			// Defenders are reinitialized in the simulator once the inning change has finished.
			relaySimulator.InitDefender();
		}

		// StateType.Score
		protected override void	OnEnterScore() {
			// The scoring runners counted by runnerMgr are credited as runs batted in to the
			// current batter and added to the score, and each runner flagged isScore is recorded
			// as a run scored.
			int	runCount		= runnerMgr.GetScoreRunner();

			GameRecorder.OnRunsBattedIn(attackTeam.curBatter, runCount);
			gameInfo.AddScore(runCount);
			foreach (PlayerAIAttack runner in runnerMgr.m_PlayerRunner)
				if (runner != null && runner.isScore)
					GameRecorder.OnRunScored(runner.m_Player);

			// With two or more outs recorded on the runners, the module moves to TurnEnd right
			// away. Otherwise OnUpdateScore moves on to TurnEnd once scoreTime has passed.
			if (playerMgr.GetOutRunnerCount() >= 2)
				gameMgr.SetGameState(StateType.TurnEnd);
		}
		protected override void	OnUpdateScore() {
			if (timer.Active == false) {
			}
			else if (timer.Time > scoreTime) {
				gameMgr.SetGameState(StateType.TurnEnd);
			}
		}

		// StateType.ChangePlayer
		protected override void	OnEnterChangePlayer() {
			GameSound.PlayBGMSound(BGMSoundType.InGamePlayerChange);

			// Only the first entry of each change list sets the role shown for the change.
			if (attackTeam.changeList.Count > 0)
				attackTeam.changePlayerRole		= attackTeam.changeList[0].inPlayer.playerRole;
			if (defenseTeam.changeList.Count > 0)
				defenseTeam.changePlayerRole	= defenseTeam.changeList[0].inPlayer.playerRole;
		}
		protected override void	OnUpdateChangePlayer() {
			if (timer.Time > 3.0f)
				gameMgr.SetGameState(StateType.PitchAndSteal);
		}
		protected override void	OnExitChangePlayer() {
			GameSound.StopBGMSound(BGMSoundType.InGamePlayerChange);

			// Roles reset and lists clear so the next ChangePlayer starts with no pending changes.
			defenseTeam.changePlayerRole	= E_PLAYER_POSITION.ePP_NONE;
			attackTeam.changePlayerRole		= E_PLAYER_POSITION.ePP_NONE;

			attackTeam.changeList.Clear();
			defenseTeam.changeList.Clear();
		}

		// StateType.TurnEnd
		public static void	OnEffectCompleteTurnEnd() {
			GameManager	gameMgr				= Instance.gameMgr;
			GameInfo	gameInfo			= gameMgr.gameInfo;
			GameInterface	gameInterface	= gameMgr.gameInterface;

			Team		defenseTeam			= gameMgr.defenseTeam;
			Team		attackTeam			= gameMgr.attackTeam;

			SimulationTurnResult	result	= turnResult;

			if (result == SimulationTurnResult._GAME_END) {
				gameMgr.SetGameState(StateType.GameEnd);
			}
			else if (result == SimulationTurnResult._STEAL_BASE) {
				if (gameInfo.outCount >= 3) {
					Check_ChangeMode(gameInfo, gameInterface, attackTeam, defenseTeam);
					gameMgr.SetGameState(StateType.ChangeInning);
				}
				else {
					gameMgr.SetGameState(StateType.PitchAndSteal);
				}
			}
			else if (gameInfo.IsGameEnd()) {
				gameMgr.SetGameState(StateType.GameEnd);
			}
			else if (gameInfo.outCount >= 3) {
				Check_ChangeMode(gameInfo, gameInterface, attackTeam, defenseTeam);
				gameMgr.SetGameState(StateType.ChangeInning);
			}
			else {
				gameMgr.SetGameState(StateType.BatterAdmission);
			}
		}
		/// <summary>
		/// While inning is below passInning the result is false, except when passInning is the next
		/// inning and the half is Bottom; then a zero-valued playStyle switches to manual mode and
		/// returns false, and any other style goes on. Example: inning 3, passInning 4, Bottom,
		/// Attack with my team attacking gives simulation mode and true. Attack switches to
		/// simulation when my team attacks and to manual when it defends, Defense does the reverse,
		/// and any other style returns false.
		/// </summary>
		private static bool	Check_ChangeMode(GameInfo gameInfo, GameInterface gameInterface, Team attackTeam, Team defenseTeam) {
			bool	result				= true;

			if (gameInfo.inning < gameInfo.passInning) {
				result = false;
				if (gameInfo.passInning == gameInfo.inning + 1 && gameInfo.inningType == InningType.Bottom) {
					if ((int)gameInfo.playStyle == 0) {
						gameInterface.OnManualMode(false);
						return result;
					}
					result = true;
				}
			}

			if (result) {
				if (gameInfo.playStyle == PlayPart.Attack) {
					if (attackTeam.isMyTeam)
						gameInterface.OnSimulataionMode(false);
					else if (defenseTeam.isMyTeam)
						gameInterface.OnManualMode(false);
				}
				else if (gameInfo.playStyle == PlayPart.Defense) {
					if (attackTeam.isMyTeam)
						gameInterface.OnManualMode(false);
					else if (defenseTeam.isMyTeam)
						gameInterface.OnSimulataionMode(false);
				}
				else {
					result = false;
				}
			}
			return result;
		}
		protected override void	OnEnterTurnEnd() {
			SimulationTurnResult	result		= turnResult;

			// The batting order and the simulator's batter advance only on these three results;
			// other results, such as a steal, keep the same batter.
			if (result == SimulationTurnResult._NEXT_BATTER || result == SimulationTurnResult._SCORE || result == SimulationTurnResult._INNING_CHANGE) {
				attackTeam.IncBattingOrder();
				relaySimulator.InitBatter();
			}

			// The TurnEnd event is sent on every entry, whether or not the batter changed.
			GameKeeper.OnSend_INGAME_TURNEND();
		}
		protected override void	OnUpdateTurnEnd() {
		}
		protected override void	OnExitTurnEnd() {
			// Effects from the finished turn are stopped before the next state starts.
			gameMgr.effectMgr.StopEffect();
		}

		// StateType.GameEnd
		protected override void	OnEnterGameEnd() {
			// The simulator finishes its game before the game-end event is sent.
			relaySimulator.GameFinish();

			GameKeeper.OnSend_INGAME_GAMEEND();
		}

		// inner function
		protected virtual HitResult	GetHitResultBySimuResult(SimulationResult result) {
			switch(result) {
			case SimulationResult._BALLS:						return HitResult.Balls;
			case SimulationResult._BALLS_1POINT:				return HitResult.Balls;

			case SimulationResult._STRIKE_OUT:					return HitResult.StrikeOut;

			case SimulationResult._HIT:							return HitResult.GroundBall;
			case SimulationResult._HIT_1POINT:					return HitResult.GroundBall;
			case SimulationResult._HIT_2POINT:					return HitResult.GroundBall;
			case SimulationResult._HIT_2BASE:					return HitResult.GroundBall;
			case SimulationResult._HIT_2BASE_1POINT:			return HitResult.GroundBall;
			case SimulationResult._HIT_2BASE_2POINT:			return HitResult.GroundBall;
			case SimulationResult._HIT_2BASE_3POINT:			return HitResult.GroundBall;
			case SimulationResult._HIT_3BASE:					return HitResult.GroundBall;
			case SimulationResult._HIT_3BASE_1POINT:			return HitResult.GroundBall;
			case SimulationResult._HIT_3BASE_2POINT:			return HitResult.GroundBall;
			case SimulationResult._HIT_3BASE_3POINT:			return HitResult.GroundBall;

			case SimulationResult._OUTFIELD_F_OUT:				return HitResult.FlyOut;
			case SimulationResult._OUTFIELD_F_OUT_2BASE_2_3BASE_OUT:				return HitResult.FlyOut;
			case SimulationResult._OUTFIELD_F_OUT_2BASE_2_3BASE:				return HitResult.FlyOut;
			case SimulationResult._OUTFIELD_F_OUT_3BASE_2_HOME_OUT:				return HitResult.FlyOut;
			case SimulationResult._OUTFIELD_F_OUT_3BASE_2_HOME_1POINT:				return HitResult.SacrificeFly;
			case SimulationResult._OUTFIELD_F_OUT_23BASE_2_3HOME_1POINT:				return HitResult.SacrificeFly;

			case SimulationResult._INFIELD_B_OUT:				return HitResult.BuntOut;
			case SimulationResult._INFIELD_B_2OUT:				return HitResult.BuntOut;
			case SimulationResult._INFIELD_B_1BASE_2_2BASE_OUT:				return HitResult.BuntOut;
			case SimulationResult._INFIELD_B_2BASE_2_3BASE_OUT:				return HitResult.BuntOut;
			case SimulationResult._INFIELD_B_OUT_3BASE_2_HOME_1POINT:				return HitResult.SacrificeBunt;
			case SimulationResult._INFIELD_B_3BASE_2_HOME_OUT:				return HitResult.BuntOut;
			case SimulationResult._INFIELD_B_2OUT_3BASE_2_HOME_1POINT:				return HitResult.SacrificeBunt;
			case SimulationResult._INFIELD_B_2OUT_23BASE_2_3HOME_1POINT:				return HitResult.SacrificeBunt;
			case SimulationResult._INFIELD_B_2OUT_13BASE_2_2HOME_1POINT:				return HitResult.SacrificeBunt;

			case SimulationResult._STEAL_12BASE:				return HitResult.None;
			case SimulationResult._STEAL_12BASE_FAIL:				return HitResult.None;
			case SimulationResult._STEAL_23BASE:				return HitResult.None;
			case SimulationResult._STEAL_23BASE_FAIL:				return HitResult.None;
			case SimulationResult._STEAL_3HBASE:				return HitResult.None;
			case SimulationResult._STEAL_3HBASE_FAIL:				return HitResult.None;

			case SimulationResult._HOMERUN_1RUNNER:				return HitResult.Homerun;
			case SimulationResult._HOMERUN_2RUNNER:				return HitResult.Homerun;
			case SimulationResult._HOMERUN_3RUNNER:				return HitResult.Homerun;
			case SimulationResult._HOMERUN_4RUNNER:				return HitResult.Homerun;
			}

			return HitResult.FlyOut;
		}
	}
}
