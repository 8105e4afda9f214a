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
			return true;
		}

		public override PlayModuleType GetModuleType() { return PlayModuleType.Single; }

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
		protected virtual void OnEnterMatchInfo() { }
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
		protected virtual void OnEnterBatterAdmission() { }
		protected virtual void OnUpdateBatterAdmission() {
			if (timer.Time > admissionTime)
				gameMgr.SetGameState(StateType.PitchAndSteal);
		}
		protected virtual void OnExitBatterAdmission() { }
		protected virtual void OnEnterPlayerStatusView() { }
		protected virtual void OnUpdatePlayerStatusView() { }
		protected virtual void OnExitPlayerStatusView() { }
		protected virtual void OnEnterPitchAndSteal() { }
		protected virtual void OnUpdatePitchAndSteal() { }
		protected virtual void OnExitPitchAndSteal() { }
		protected virtual void OnEnterThrowWait() { }
		protected virtual void OnUpdateThrowWait() { }
		protected virtual void OnExitThrowWait() { }
		protected virtual void OnEnterThrowStart() { }
		protected virtual void OnUpdateThrowStart() { }
		protected virtual void OnExitThrowStart() { }
		protected virtual void OnEnterThrow() { }
		protected virtual void OnUpdateThrow() { }
		protected virtual void OnExitThrow() { }
		protected virtual void OnEnterHit() { }
		protected virtual void OnUpdateHit() { }
		protected virtual void OnExitHit() { }
		protected virtual void OnEnterThrowEnd() { }
		protected virtual void OnUpdateThrowEnd() { }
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
		protected virtual void OnEnterTurnEnd() { }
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
		protected virtual void OnExitChangeInningEnd() { }
		protected virtual void OnEnterChangePlayer() { }
		protected virtual void OnUpdateChangePlayer() {
			if (timer.Time > admissionTime)
				gameMgr.SetGameState(StateType.PitchAndSteal);
		}
		protected virtual void OnExitChangePlayer() { }
		protected virtual void OnEnterPause() { }
		protected virtual void OnUpdatePause() { }
		protected virtual void OnExitPause() { }
		protected virtual void OnEnterGameEnd() { }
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
