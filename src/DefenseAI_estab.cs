/*
 * Prepares a defender for the action it has just entered, as the state recorded in CurAction, by
 * setting up its target position, timing fields, movement delegate, body rotation and animator
 * parameters in one large switch. It reads StartTime, ReachTime, m_TargetPos, m_vOrigPos,
 * ActionBase and BeforeAction as they stand, so those fields must already hold the new action's
 * values before it runs. Many cases overwrite m_TargetPos, m_vOrigPos or ReachTime, and the
 * movement delegates are built from those rewritten values. Ball positions come from
 * ballMgr.ballPhysics, and match timing from m_Manager.
 */
using System;
using UnityEngine;
using Match;

public partial class DefenseAI : PlayerAI
{
    private void OnEnterAction()
    {
        // Head look-at setup runs for every action, including the empty cases, before any
        // per-action work.
        SetupHeadLookAt();
		// An action with no case, or with an empty case, gets no setup beyond the head look-at.
		switch( CurAction )
		{
		case DEFENSE_ACTION.eDR_NONE:
			// Entering the idle action clears the value and move delegates and any reserved or
			// forced next action, so nothing chains on from the previous play.
			ResetValueDelegate();
			BodyRotation_Home();
			ReserveDirectionAction = DEFENSE_ACTION.eDR_NONE;
			ForcedNextAction = DEFENSE_ACTION.eDR_NONE;
			ResetMoveDelegate();
			break;
			
		case DEFENSE_ACTION.eDR_PITCHER_LOOK_THE_BALL:
			break;
			
		case DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL:
			ResetMoveDelegate();
			AddValueDelegate( DefenseValueType.Ready, true );
			break;
			
		case DEFENSE_ACTION.eDR_GIVEUP:
			ResetMoveDelegate();
			// The give-up target is moved onto the line from the origin toward the old target, at
			// the distance the defender can run before ReachTime. For example, a 2 s window at
			// speed 5 puts it 10 units from m_vOrigPos; if target and origin coincide,
			// Vector3.Normalize yields a zero vector and the target stays at the origin.
			m_TargetPos = m_vOrigPos + (Vector3.Normalize( m_TargetPos - m_vOrigPos ) * (ReachTime - StartTime) * DefenseRunSpeed);
			break;
			
		case DEFENSE_ACTION.eDR_GIVEUP_BASE:
			AddValueDelegate( DefenseValueType.Ready, true );
			break;
			
		case DEFENSE_ACTION.eDR_OUTFIELDER_HOMERUN_FOLLOW:
			if( gameMgr.gameInfo.isFoul == false )
			{
				// Flattening the target to the ground only for fair balls leaves a foul ball's
				// target height untouched.
				m_TargetPos.y = 0.0f;
			}
			break;
			
		case DEFENSE_ACTION.eDR_PITCHER_CATCHER_DELAY:
			break;
			
		case DEFENSE_ACTION.eDR_CATCH_FLY_BALL:
		case DEFENSE_ACTION.eDR_MUF_FLY_BALL:
			SetUpFlyCatch();
			// Catch and muff share their setup; only the muff sets the CatchFail animator flag.
			if( CurAction == DEFENSE_ACTION.eDR_MUF_FLY_BALL )
			{
				m_Player.parameter.SetParameterBOOL( E_DEF_ANIMATOR_PARAM.CatchFail.ToString(), 1 );
			}
			SetupMoveAccelDelegate( DefenseRunSpeed, StartTime, ReachTime, m_vOrigPos, m_TargetPos, AccelTime );
			break;
			
		case DEFENSE_ACTION.eDR_DIVING_CATCH_FLY_BALL:
			Set_CatchType( E_DEF_CATCH_TYPE_NEW.DIVING2, ReachTime, m_TargetPos );
			break;
			
		case DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_FLY_BALL:
		case DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_GROUND_BALL:
		case DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_MISS:
			// Line-drive catches and misses are played in place, so the target is the starting
			// position.
			m_TargetPos = m_vOrigPos;
			break;
			
		case DEFENSE_ACTION.eDR_JUMP_CATCH:
			SetUpJumpCatch();
			break;
			
		case DEFENSE_ACTION.eDR_DIVING_CATCH_GROUND_BALL:
			Set_CatchType( E_DEF_CATCH_TYPE_NEW.DIVING3, ReachTime, m_TargetPos );
			break;
			
		case DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL:
			m_Player.parameter.DefenderResetAllTRIGGER();
			AddValueDelegate( DefenseValueType.ErrorCatch, CheckCatchFailType( BeforeAction ) );
			break;
			
		case DEFENSE_ACTION.eDR_CATCH_GROUND_BALL_REACH_BEFORE_BALL:
			SetUpGroundCatch();
			// CatchFail is cleared here but set to 1 for the fumble below, so the same
			// ground-catch setup can end in either animation.
			m_Player.parameter.SetParameterBOOL( E_DEF_ANIMATOR_PARAM.CatchFail.ToString(), 0 );
			break;
			
		case DEFENSE_ACTION.eDR_DIVING_MISS:
			m_TargetPos = ballMgr.ballPhysics.GetPosition( ReachTime );
			break;
			
		case DEFENSE_ACTION.eDR_JUMP_CATCH_MISS:
			m_TargetPos = ballMgr.ballPhysics.GetPosition( ReachTime );
			m_TargetPos.y = 0.0f;
			break;
			
		case DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL_MISS:
			m_TargetPos = ballMgr.ballPhysics.GetPosition( ReachTime );
			// The miss target lies along the path to the ball but is cut to the distance reachable
			// with acceleration in the time window, so the defender stops short of a ball it
			// cannot get.
			float dist = Calc_ReachDist_WithAccelerate( ReachTime - StartTime );
			m_TargetPos = Match.Utility.SetVectorDist( m_vOrigPos, m_TargetPos, dist );
			break;
			
		case DEFENSE_ACTION.eDR_FUMBLE_TUNNEL:
			SetUpGroundCatch();
			m_Player.parameter.SetParameterBOOL( E_DEF_ANIMATOR_PARAM.CatchFail.ToString(), 1 );
			SetupMoveDelegate( StartTime, ReachTime, m_vOrigPos, m_TargetPos );
			break;
			
		case DEFENSE_ACTION.eDR_PITCHER_BACKUP:
			break;
			
		case DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW:
			m_Player.parameter.DefenderResetAllTRIGGER();
			break;
			
		case DEFENSE_ACTION.eDR_RELAY:
			AddValueDelegate( DefenseValueType.Run, false );
			break;
			
		case DEFENSE_ACTION.eDR_HOME_CUT_MAN:
			// The result is clamped at zero on the next line, so a catch time already in the past
			// gives a zero ReachTime.
			ReachTime = m_Manager.CatchTargetTime - StartTime + 1.0f;	//1．0秒後にはキャッチに備えたいのでここで引いとく
			ReachTime = ReachTime < 0.0f ? 0.0f : ReachTime;
			Vector3 ballTargetPos = m_Manager.BallCatchTargetPosition;
			E_PLAYER_POSITION catchPlayer = m_Manager.CatchPlayerPosition;
			break;
			
		case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
		case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
		case DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN:
		case DEFENSE_ACTION.eDR_BASE_SLOW_WALK_COVER:
			// Base cover actions set no finite arrival time.
			ReachTime = float.MaxValue;
			break;
			
		case DEFENSE_ACTION.eDR_BASE_REACHING:
			m_TargetPos = Match.Utility.GetBasePos( (int)ActionBase );
			m_vOrigPos = m_Player.GetFootStepPos_YZero();
			// When the defender is already within the reach-end distance of the base, it skips the
			// approach and switches straight to the reach-end action.
			if( Vector3.Distance( m_vOrigPos, m_TargetPos ) < DefenseConst_No_TBL.Base_Reach_End_Start_Dist )
			{
				SetAction( DEFENSE_ACTION.eDR_BASE_REACH_END, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE );
			}
			else
			{
				Rotator.SetRotate( m_TargetPos - m_vOrigPos, DefenseConst_No_TBL.Base_Reaching_Rotation_Time );
				// The approach target is the base point adjusted by the negated reach-end
				// distance, leaving that stretch for the reach-end action. ReachTime marks the end
				// of the approach, and BaseReachTime adds the reach-end time after it.
				m_TargetPos = Match.Utility.ExtendVector( m_vOrigPos, m_TargetPos, -DefenseConst_No_TBL.Base_Reach_End_Start_Dist );
				ReachTime = StartTime + DefenseConst_No_TBL.Base_Reaching_Time;
				BaseReachTime = StartTime + DefenseConst_No_TBL.Base_Reaching_Time + DefenseConst_No_TBL.Base_Reach_End_Time;
				SetupMoveDelegate( StartTime, StartTime + DefenseConst_No_TBL.Base_Reaching_Time, m_vOrigPos, m_TargetPos );
			}
			break;
			
		case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
		case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
			MyBase = ActionBase;
			// Near-base moves record the base as MyBase and head for the point beside it given by
			// GetNearBasePos, starting from the current footstep.
			m_TargetPos = Match.Utility.GetNearBasePos( (int)MyBase );
			m_vOrigPos = m_Player.GetFootStepPos_YZero();
			break;
			
		case DEFENSE_ACTION.eDR_BASE_ROAMING:
			AddValueDelegate( DefenseValueType.Ready, true );
			ReachTime = StartTime;
			SetupStandTurn( true );
			break;
			
		case DEFENSE_ACTION.eDR_BASE_REACH_END:
			m_TargetPos = Match.Utility.GetBasePos( (int)ActionBase );
			m_vOrigPos = m_Player.GetFootStepPos_YZero();
			Rotator.SetRotate( m_TargetPos - m_vOrigPos, DefenseConst_No_TBL.Base_Reach_End_Rotation_Time );
			ReachTime = StartTime + DefenseConst_No_TBL.Base_Reach_End_Time;
			BaseReachTime = ReachTime;
			// The move is spread over the reach-end time plus the rotation time, so the walk lasts
			// longer than ReachTime itself.
			SetupMoveDelegate( StartTime, ReachTime + DefenseConst_No_TBL.Base_Reach_End_Rotation_Time, m_Player.GetFootStepPos_YZero(), m_TargetPos );
			break;
		
		case DEFENSE_ACTION.eDR_BASE_CLEAR:
			ReachTime = StartTime + DefenseConst_No_TBL.Base_Clear_Time;
			ResetMoveDelegate();
			PlayerAnimatorParameterManager pp = m_Player.parameter;
			pp.SetParameterINT( E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 30 );
			pp.SetParameterTRIGGER( E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), true );
			// The turn is toward the fixed point (0, 0, 18.8) measured from m_vOrigPos, not from
			// the current footstep.
			Rotator.SetRotate( new Vector3( 0f, 0f, 18.8f ) - m_vOrigPos, DefenseConst_No_TBL.Base_Clear_Rotation_Time );
			break;
			
		case DEFENSE_ACTION.eDR_ON_BASE:
			// Coming from the reach-end action only adds a stand turn; any other entry marks the
			// defender ready at once and takes the action's base as MyBase.
			if( BeforeAction != DEFENSE_ACTION.eDR_BASE_REACH_END )
			{
				AddValueDelegate( DefenseValueType.Ready, true );
				ReachTime = StartTime;
				MyBase = ActionBase;
			}
			else
			{
				SetupStandTurn( true );
			}
			break;
			
		case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
			StartRun( false );
			break;
			
		case DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING:
			// The fence impact time is read into a local variable.
			float t = ballMgr.ballPhysics.GetFenseImpactTime();
			break;
			
		case DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH:
			m_Player.parameter.DefenderResetAllTRIGGER();
			Rotator.SetRotate( m_TargetPos - m_Player.GetFootStepPos_YZero(), 0.2f );
			SetUpRunningGroundCatch(ReachTime);
			AddValueDelegate( DefenseValueType.Run, true );
			SetupMoveDelegate( StartTime, ReachTime, m_vOrigPos, m_TargetPos );
			break;
			
		case DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL:
			m_Player.parameter.DefenderResetAllTRIGGER();
			m_vOrigPos = m_Player.GetFootStepPos();
			m_vOrigPos.y = 0.0f;
			// The catch time is kept before ReachTime is recomputed as run time from the distance,
			// with the acceleration time scaled by the after-fence reaction rate. The catch type
			// uses the original time, while the move uses the new one.
			float catchTime = ReachTime;
			float runDist = Vector3.Distance( m_vOrigPos, m_TargetPos );
			ReachTime = Calc_ReachTime_WithAccelerate( runDist, DefenseRunSpeed, AccelTime * DefenseConst_No_TBL.After_Fense_Play_Reaction_Rate );
			SetGroudCatchType( catchTime, true );
			SetupMoveAccelDelegate( DefenseRunSpeed, StartTime, ReachTime, m_vOrigPos, m_TargetPos, AccelTime * DefenseConst_No_TBL.After_Fense_Play_Reaction_Rate );
			Rotator.SetRotate( m_TargetPos - m_vOrigPos, 0.2f );
			break;
			
		case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH:
		case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_FAIL:
		case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_GIVEUP:
			m_Player.parameter.DefenderResetAllTRIGGER();
			m_TargetPos = ballMgr.ballPhysics.GetPosition(ReachTime);
			m_TargetPos.y = 0.0f;
			float far = Vector3.Distance(m_vOrigPos, m_TargetPos);
			// The distance and the forehand or backhand direction are computed into local
			// variables.
			BALL_CATCH_DIRECTION dir = Is_Forehand_Or_BackHand(m_TargetPos - m_vOrigPos);
			break;
			
		case DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT:
			// Both delay actions record the current match time in m_ThrowCheckTick.
			m_ThrowCheckTick = m_Manager.CurTime;
			break;
			
		case DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_STEP:
			m_ThrowCheckTick = m_Manager.CurTime;
			Vector3 stepPos = Match.Utility.ExtendVector( m_vOrigPos, m_TargetPos, 0.5f );
			break;
			
		case DEFENSE_ACTION.eDR_CATCH_BACKUP:
			ReachTime += DefenseConst_No_TBL.Infielder_Catch_Backup_Time;
			break;
			
		case DEFENSE_ACTION.eDR_THROW_BALL:
			// FastThrowMotion 1501 takes the ball in the glove; every other value takes it in the
			// throwing hand and resets ThrowType to 0 first.
			if( FastThrowMotion == 1501 )
			{
				ballMgr.SetParent( m_Player.playerGlove );
				Rotator.SetRotateThrow( Position - TargetPosition, 0.5f, m_Player.isLeftHand );
			}
			else
			{
				ballMgr.SetParent( m_Player.playerThrowHand );
				m_Player.parameter.SetParameterINT( E_DEF_ANIMATOR_PARAM.ThrowType.ToString(), 0 );
				
				switch( FastThrowMotion )
				{
				case 201:
				case 202:
				case 203:
				case 204:
				case 205:
					// These motions turn toward the target; the 501, 701 and 1501 motions pass the
					// reverse vector to SetRotateThrow.
					Rotator.SetRotateThrow( TargetPosition - Position, 0.25f, m_Player.isLeftHand );
					break;
				case 501:
					Rotator.SetRotateThrow( Position - TargetPosition, 1f, m_Player.isLeftHand );
					break;
				case 602:
				case 604:
				case 605:
				case 606:
					// The defender turns to whichever perpendicular of the throw line needs the
					// smaller turn from its current facing. For example, facing 10° from the right
					// perpendicular and 170° from the left, it turns right.
					Vector3 throwDir = TargetPosition - Position;
					Vector3 rightDir = PhysicsUtil.RotateVectorToAngle( throwDir, 90f );
					Vector3 leftDir = PhysicsUtil.RotateVectorToAngle( throwDir, -90f );
					float rightAngle = Mathf.Abs( PhysicsUtil.GetAngleXZ( m_Player.playerObject.transform.forward, rightDir ) );
					float leftAngle = Mathf.Abs( PhysicsUtil.GetAngleXZ( m_Player.playerObject.transform.forward, leftDir ) );
					Rotator.SetRotate( rightAngle <= leftAngle ? rightDir : leftDir, 0.5f );
					break;
				case 701:
					Rotator.SetRotateThrow( Position - TargetPosition, 0.5f, m_Player.isLeftHand );
					break;
				}
			}
			break;
			
		case DEFENSE_ACTION.eDR_THROW_BALL_DELAY_STEP:
			break;
			
		case DEFENSE_ACTION.eDR_CATCH_THROW_BALL:
			break;
			
		case DEFENSE_ACTION.eDR_MOVE_CATCH_THROW_ERROR_BALL:
			// This samples the ball at ReachTime - StartTime, and the motion starts 0.4 s before
			// ReachTime.
			m_TargetPos = m_Manager.ballMgr.ballPhysics.GetPosition(ReachTime - StartTime);
			MotionStartTime = ReachTime - 0.4f;
			break;
			
		case DEFENSE_ACTION.eDR_JUMP_CATCH_THROW_ERROR_BALL:
			MyBase = ActionBase;
			break;
			
		case DEFENSE_ACTION.eDR_TAG:
			ResetValueDelegate();
			break;
			
		case DEFENSE_ACTION.eDR_BASE_RUN_AND_STEP:
			// Arriving from the jump catch on a bad throw keeps the existing origin; any other
			// entry restarts from the current footstep.
			if( BeforeAction != DEFENSE_ACTION.eDR_JUMP_CATCH_THROW_ERROR_BALL )
			{
				m_vOrigPos = m_Player.GetFootStepPos();
			}
			break;
		
		case DEFENSE_ACTION.eDR_BASE_STEP:
			m_vOrigPos = m_Player.GetFootStepPos();
			
			// A base step counts as reached at once and only turns in place.
			ReachTime = StartTime;
			SetupStandTurn( true );
			break;
		
		case DEFENSE_ACTION.eDR_BASE_RUN_AND_TAG:
			m_TargetPos = Match.Utility.GetBasePos( (int)ActionBase );
			break;
		
		case DEFENSE_ACTION.eDR_RUN_CATCH_THROW_BALL:
			// The running catch-and-throw motion starts 0.26 s before the reach time.
			MotionStartTime = ReachTime - 0.26f;
			break;
			
		case DEFENSE_ACTION.eDR_CATCHER_LOOK_THROW_TARGET:
			break;
			
		case DEFENSE_ACTION.eDR_SLOW_DOWN:
			m_Player.parameter.SetParameterINT( E_DEF_ANIMATOR_PARAM.StepType.ToString(), 1 );
			m_Player.parameter.SetParameterTRIGGER( E_DEF_ANIMATOR_TRIGGER.StartStep.ToString(), false );
			break;
			
		case DEFENSE_ACTION.eDR_SLOW_DOWN_STOP:
			m_Player.parameter.SetParameterINT( E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 1 );
			m_Player.parameter.SetParameterTRIGGER( E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), false );
			break;
			
		case DEFENSE_ACTION.eDR_END_RETURN:
			SetUpEndReturn();
			break;
			
		case DEFENSE_ACTION.eDR_GO_DUGOUT:
			bool is1BDugOut = Match.Utility.Is1BDugOut( m_Player.isHomeTeam );
			if( is1BDugOut == true )
			{
				// The dugout target is a random point on a short segment beside the dugout side
				// returned by Is1BDugOut. The other side mirrors the x sign, and the catcher
				// always uses a fixed point instead.
				m_TargetPos = Vector3.Lerp( new Vector3( 25f, 0f, 5f ), new Vector3( 30f, 0f, 10f ), UnityEngine.Random.Range( 0f, 1f ) );
				if( m_Player.playerRole == E_PLAYER_POSITION.ePP_C )
				{
					m_TargetPos = new Vector3( 18f, 0f, -10f );
				}
			}
			else
			{
				m_TargetPos = Vector3.Lerp( new Vector3( -25f, 0f, 5f ), new Vector3( -30f, 0f, 10f ), UnityEngine.Random.Range( 0f, 1f ) );
				if( m_Player.playerRole == E_PLAYER_POSITION.ePP_C )
				{
					m_TargetPos = new Vector3( -18f, 0f, -10f );
				}
			}
			bStart = true;
			// One inning-end emotion type is worked out from the scores and inning, then passed to
			// the pitcher, catcher or general go-to-dugout setup according to the player's role.
			INNING_END_EMOTION_TYPE emotionType = Match.Utility.GetInningEndEmotionType( gameMgr.gameInfo.homeScore, gameMgr.gameInfo.awayScore, gameMgr.gameInfo.inningScore, m_Player.isHomeTeam, gameMgr.gameInfo.inning );
			if( m_Player.playerRole == E_PLAYER_POSITION.ePP_P )
			{
				SetupPitcherInningEnd( emotionType );
			}
			else if( m_Player.playerRole == E_PLAYER_POSITION.ePP_C )
			{
				SetupCatcherInningEnd( emotionType );
			}
			else
			{
				SetUpGoDugout( emotionType );
			}
			break;
			
		case DEFENSE_ACTION.eDR_1B_SITUATION_END_THROW:
			m_Player.parameter.SetParameterTRIGGER( E_DEF_ANIMATOR_TRIGGER.SituationEnd.ToString(), false );
			break;
			
		case DEFENSE_ACTION.eDR_1B_CATCH_GO_DUGOUT:
			ReserveDirectionAction = DEFENSE_ACTION.eDR_NONE;
			ReachTime = StartTime + DefenseConst_No_TBL.Base_Catch_Inning_End_Delay;
			// Only when CatchType is 7 is a reserved direction time set, capped at
			// Go_Dugout_Start_Max_Time after the start; the reserved action itself has just been
			// cleared.
			if( CatchType == 7 )
			{
				ReserveDirectionTime = StartTime + DefenseConst_No_TBL.Go_Dugout_Start_Max_Time;
			}
			break;
		}
    }
}
