/*
 * Schedules and fires delayed defender actions against the match manager's clock
 * (m_Manager.CurTime). ReserveAction_AfterRandomTime stores a reserved action and its due time.
 * Update_ReserveAction fires that reservation, and any forced next action, once the clock passes
 * their start times. After a forced action fires, ForceNextAction is called with eDR_NONE, so each
 * forced action fires only once. Calc_ReachTime_WithAccelerate estimates when a fielder reaches a
 * distance, accelerating linearly and then running at constant speed.
 */
using LitJson;
using Match;
using System;
using UnityEngine;

public partial class DefenseAI : PlayerAI
{
	/// <summary>
	/// Stores Action as the reservation before any checks, so every call replaces the previous
	/// reservation. Only eDR_END_RETURN and eDR_GO_DUGOUT get a new due time, and only those two
	/// are fired by Update_ReserveAction.
	/// </summary>
	public void ReserveAction_AfterRandomTime(DEFENSE_ACTION Action, bool bCallOnSpecialEnd = false)
	{
		ReserveDirectionAction = Action;
		if (Action == DEFENSE_ACTION.eDR_END_RETURN)
		{
			ReserveDirectionTime = UnityEngine.Random.Range(DefenseConst_No_TBL.Other_Player_Catch_End_Return_Min_Time, DefenseConst_No_TBL.Other_Player_Catch_End_Return_Max_Time) + m_Manager.CurTime;
			return;
		}
		// Other actions, and eDR_GO_DUGOUT while the current action is eDR_1B_CATCH_GO_DUGOUT,
		// return here. ReserveDirectionTime keeps whatever value it already held.
		if (Action != DEFENSE_ACTION.eDR_GO_DUGOUT || CurAction == DEFENSE_ACTION.eDR_1B_CATCH_GO_DUGOUT)
		{
			return;
		}
		// Random base delay for any fielder. The catching-player and strikeout branches below may
		// overwrite it.
		ReserveDirectionTime = UnityEngine.Random.Range(DefenseConst_No_TBL.Go_Dugout_Start_Min_Time, DefenseConst_No_TBL.Go_Dugout_Start_Max_Time) + m_Manager.CurTime;
		// The fielder who made the catch uses a fixed delay instead of the random one.
		if (m_Manager.CatchPlayerPosition == m_Player.playerRole)
		{
			ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Go_Dugout_Catch_Player_Time;
			if (m_Player.parameter.GetParameterBOOL(E_DEF_ANIMATOR_PARAM.SpecialCatchEnd.ToString()))
			{
				// While the special catch-end animator flag is set, catch types other than 601–603
				// cancel the reservation unless bCallOnSpecialEnd is true. Nothing fires until the
				// method is called again with that flag.
				if (!bCallOnSpecialEnd && CatchType != 601 && CatchType != 602 && CatchType != 603)
				{
					ReserveDirectionAction = DEFENSE_ACTION.eDR_NONE;
					return;
				}
				// Each catch type gets its own delay. Types not listed keep
				// Go_Dugout_Catch_Player_Time.
				switch (CatchType)
				{
				case 1101:
				case 1102:
				case 1103:
				case 1107:
					ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Catch_Linedrive1_End_Joy_Time;
					break;
				case 1104:
				case 1105:
				case 1106:
				case 1108:
					ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Catch_Linedrive4_End_Joy_Time;
					break;
				case 601:
				case 602:
				case 603:
					ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Catch_Diving_Special_End_Joy_Time;
					break;
				case 201:
					ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Catch_DoubleStep1_End_Joy_Time;
					break;
				case 205:
					ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Catch_DoubleStep5_End_Joy_Time;
					break;
				case 206:
					ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Catch_DoubleStep6_End_Joy_Time;
					break;
				case 401:
					ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Catch_Stand1_End_Joy_Time;
					break;
				case 402:
					ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Catch_Stand2_End_Joy_Time;
					break;
				case 801:
					ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Catch_BackStep1_End_Joy_Time;
					break;
				case 802:
					ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Catch_BackStep2_End_Joy_Time;
					break;
				case 901:
					ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Catch_Sliding1_End_Joy_Time;
					break;
				case 1301:
					ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Catch_FenseJump1_End_Joy_Time;
					break;
				case 1302:
					ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Catch_FenseJump2_End_Joy_Time;
					break;
				}
			}
		}
		// The strikeout overrides run last, so they replace any delay chosen above, including the
		// catch-type delays.
		if (m_Manager.gameInfo.hitResult == HitResult.StrikeOut && m_Player.playerRole == E_PLAYER_POSITION.ePP_P)
		{
			ReserveDirectionTime = m_Manager.CurTime + DefenseConst_No_TBL.Go_Dugout_Strike_Out_Pitcher;
		}
		if (m_Manager.gameInfo.hitResult == HitResult.StrikeOut && m_Player.playerRole == E_PLAYER_POSITION.ePP_C)
		{
			// The catcher's time equals the current clock. Because Update_ReserveAction compares
			// with a strict greater-than, the action fires on a later update, not this one.
			ReserveDirectionTime = m_Manager.CurTime;
		}
	}

	/// <summary>
	/// Two independent checks run in one pass: first the reserved end-return/dugout action, then
	/// the forced next action. Both compare CurTime strictly greater than their start times.
	/// </summary>
	private void Update_ReserveAction()
	{
		if ((ReserveDirectionAction == DEFENSE_ACTION.eDR_END_RETURN || ReserveDirectionAction == DEFENSE_ACTION.eDR_GO_DUGOUT) && m_Manager.CurTime > ReserveDirectionTime)
		{
			// Movement delegates are cleared before SetAction. The reservation is cleared
			// afterwards so the same action cannot fire twice.
			ResetMoveDelegate();
			SetAction(ReserveDirectionAction, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
			ReserveDirectionAction = DEFENSE_ACTION.eDR_NONE;
		}
		// In each case, the forced target position, target time and (in some cases) target base
		// are applied once its start time passes. CurAction is passed as the previous action, and
		// then the forced slot is reset.
		switch (ForcedNextAction)
		{
		case DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW:
			if (m_Manager.CurTime > ForcedNextActionStartTime)
			{
				// An error exclamation is shown for the current action when it counts as a failed
				// catch. This happens before SetAction replaces that action.
				if (CheckCatchFailType(CurAction))
				{
					Singleton<GameGlobal>.Inst.gameMgr.gameInterface.OnShowExclamationError(m_Player, false);
				}
				SetAction(ForcedNextAction, ForcedNextTargetPos, ForcedNextActionTargetTime, CurAction);
				ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero, -1f, -1f, DEFENSE_ACTION_BASE.None);
			}
			break;
		case DEFENSE_ACTION.eDR_RELAY:
		case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
			if (m_Manager.CurTime > ForcedNextActionStartTime)
			{
				// Here the exclamation is shown only for the player recorded as the catch error
				// player.
				if (m_Manager.CatchErrorPlayerPosition == m_Player.playerRole && CheckCatchFailType(CurAction))
				{
					Singleton<GameGlobal>.Inst.gameMgr.gameInterface.OnShowExclamationError(m_Player, false);
				}
				// MyBase and ActionBase must be set before SetAction so the new action uses the
				// forced target base.
				MyBase = ForcedNextActionTargetBase;
				ActionBase = ForcedNextActionTargetBase;
				SetAction(ForcedNextAction, ForcedNextTargetPos, ForcedNextActionTargetTime, CurAction);
				ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero, -1f, -1f, DEFENSE_ACTION_BASE.None);
			}
			break;
		case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
		case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
		case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
			if (m_Manager.CurTime > ForcedNextActionStartTime)
			{
				MyBase = ForcedNextActionTargetBase;
				ActionBase = ForcedNextActionTargetBase;
				SetAction(ForcedNextAction, ForcedNextTargetPos, ForcedNextActionTargetTime, CurAction);
				ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero, -1f, -1f, DEFENSE_ACTION_BASE.None);
			}
			break;
		case DEFENSE_ACTION.eDR_BASE_RUN_AND_TAG:
		case DEFENSE_ACTION.eDR_BASE_RUN_AND_STEP:
			if (m_Manager.CurTime > ForcedNextActionStartTime)
			{
				MyBase = ForcedNextActionTargetBase;
				ActionBase = ForcedNextActionTargetBase;
				SetAction(ForcedNextAction, ForcedNextTargetPos, ForcedNextActionTargetTime, CurAction);
				ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero, -1f, -1f, DEFENSE_ACTION_BASE.None);
				// RunAndStep is chosen only when CurAction equals eDR_BASE_RUN_AND_STEP; every
				// other action gives RunAndTag.
				m_Manager.CatchType = ((CurAction != DEFENSE_ACTION.eDR_BASE_RUN_AND_STEP) ? BALL_CATCH_TYPE.RunAndTag : BALL_CATCH_TYPE.RunAndStep);
				if (m_Manager.CurTime > ForcedNextActionStartTime && CurAction != DEFENSE_ACTION.eDR_BASE_FAST_COVER)
				{
					ResetMoveDelegate();
					m_Player.parameter.DefenderResetAllTRIGGER();
					SetAction(ForcedNextAction, ForcedNextTargetPos, ForcedNextActionTargetTime, CurAction);
					ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero, -1f, -1f, DEFENSE_ACTION_BASE.None);
				}
			}
			break;
		case DEFENSE_ACTION.eDR_GIVEUP_BASE:
			if (m_Manager.CurTime > ForcedNextActionStartTime)
			{
				MyBase = ForcedNextActionTargetBase;
				ActionBase = ForcedNextActionTargetBase;
				SetAction(ForcedNextAction, ForcedNextTargetPos, ForcedNextActionTargetTime, CurAction);
				ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero, -1f, -1f, DEFENSE_ACTION_BASE.None);
			}
			break;
		case DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL:
			if (m_Manager.CurTime > ForcedNextActionStartTime)
			{
				if (m_Manager.CatchErrorPlayerPosition == m_Player.playerRole && CheckCatchFailType(CurAction))
				{
					Singleton<GameGlobal>.Inst.gameMgr.gameInterface.OnShowExclamationError(m_Player, false);
				}
				ResetMoveDelegate();
				// Judges the runners at the ball-bound timing. Runner states change only when the
				// judgment is not None.
				HITBALL_CATCH_TYPE hitBallCatchType = m_Manager.RunnerJudgment_HitBall(RunnerBallJudgmentTiming.OnBound);
				if (hitBallCatchType != HITBALL_CATCH_TYPE.None)
				{
					m_Manager.playerMgr.runnerMgr.OnCatchRunnerState(false, hitBallCatchType);
				}
				// Ground-ball and fence-play actions clear both base assignments instead of taking
				// the forced base.
				MyBase = DEFENSE_ACTION_BASE.None;
				ActionBase = DEFENSE_ACTION_BASE.None;
				SetAction(ForcedNextAction, ForcedNextTargetPos, ForcedNextActionTargetTime, CurAction);
				ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero, -1f, -1f, DEFENSE_ACTION_BASE.None);
			}
			break;
		case DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL:
			if (m_Manager.CurTime > ForcedNextActionStartTime)
			{
				ResetMoveDelegate();
				m_Player.parameter.DefenderResetAllTRIGGER();
				MyBase = DEFENSE_ACTION_BASE.None;
				ActionBase = DEFENSE_ACTION_BASE.None;
				SetAction(ForcedNextAction, ForcedNextTargetPos, ForcedNextActionTargetTime, CurAction);
				ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero, -1f, -1f, DEFENSE_ACTION_BASE.None);
			}
			break;
		case DEFENSE_ACTION.eDR_CATCH_THROW_BALL:
			// While the fielder is in eDR_BASE_FAST_COVER, this throw stays pending. It fires on a
			// later update once the action has changed.
			if (m_Manager.CurTime > ForcedNextActionStartTime && CurAction != DEFENSE_ACTION.eDR_BASE_FAST_COVER)
			{
				ResetMoveDelegate();
				m_Player.parameter.DefenderResetAllTRIGGER();
				SetAction(ForcedNextAction, ForcedNextTargetPos, ForcedNextActionTargetTime, CurAction);
				ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero, -1f, -1f, DEFENSE_ACTION_BASE.None);
			}
			break;
		case DEFENSE_ACTION.eDR_1B_SITUATION_END_THROW:
			if (m_Manager.CurTime > ForcedNextActionStartTime)
			{
				ResetMoveDelegate();
				m_Player.parameter.DefenderResetAllTRIGGER();
				SetAction(ForcedNextAction, ForcedNextTargetPos, ForcedNextActionTargetTime, CurAction);
				ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero, -1f, -1f, DEFENSE_ACTION_BASE.None);
			}
			break;
		}
	}

	/// <summary>
	/// Negative fSpeed or fAccelTime fall back to DefenseRunSpeed and AccelTime. The result is
	/// StartTime plus the travel time. Acceleration is fSpeed/fAccelTime, and the distance covered
	/// while accelerating is fAccelTime*fSpeed/2. Example with speed 8 and accel time 1:
	/// acceleration is 8 and acceleration distance is 4. A distance of 10 takes 1 + (10-4)/8 =
	/// 1.75. A distance of 1 ends within the acceleration phase, so it takes sqrt(2*1/8) = 0.5.
	/// </summary>
	public float Calc_ReachTime_WithAccelerate(float fDist, float fSpeed = -1f, float fAccelTime = -1f)
	{
		if (fSpeed < 0f)
		{
			fSpeed = DefenseRunSpeed;
		}
		if (fAccelTime < 0f)
		{
			fAccelTime = AccelTime;
		}
		float fAccel = fSpeed / fAccelTime;
		float fAccelDist = fAccelTime * fSpeed / 2f;
		if (fAccelDist > fDist)
		{
			return StartTime + Mathf.Sqrt(2f * fDist / fAccel);
		}
		return StartTime + fAccelTime + (fDist - fAccelDist) / fSpeed;
	}
}
