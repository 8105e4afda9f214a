/*
 * Drives a defender's throw and catch behaviour: a periodic AI check that asks the manager to
 * build a throw scenario, an immediate throw start, and three catch updaters. The catch updaters
 * advance through Stop, Ready, Catch and SlowDown flags that are read and set with
 * GetValueDelegate and AddValueDelegate. They compare ReachTime and MotionStartTime with
 * m_Manager.CurTime, so they rely on being called repeatedly. The flag guards let each stage fire
 * once. Animation is driven only through string-named INT and TRIGGER parameters on
 * m_Player.parameter, and movement is handed to SetupMoveDelegate, after ResetMoveDelegate where a
 * catch starts.
 */
using UnityEngine;

public partial class DefenseAI : PlayerAI
{
	private void Update_CheckMoveRunner()
	{
		if ( m_Manager.Recheck_Throw )
			return;

		//AI
		if ( !isAI )
			return;

		if ( m_ThrowCheckTick > m_Manager.CurTime )
			return;

		// The next check time is pushed forward before the remaining early returns, so a check
		// that bails out still waits a full Throw_Check_Tick before it is tried again.
		m_ThrowCheckTick = m_Manager.CurTime + DefenseConst_No_TBL.Throw_Check_Tick;	//정보 변경 체크

		if ( m_Manager.ThrowTargetPlayer != E_PLAYER_POSITION.ePP_NONE )
			return;

		if ( ThrowAction != DEFENSE_ACTION.None )
			return;

		if ( m_Manager.playerMgr.runnerMgr.IsEnableTurnEnd() )
			return;

		// Reached only when no throw target is set, no throw action is pending, and the runner
		// manager does not report that the turn can end.
		m_Manager.MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE.None);	//무조건 타겟에게 패스
	}

	/// <summary>
	/// Starts a throw at once unless the Throw flag is already set, so repeated calls do nothing
	/// while it stays set.
	/// </summary>
	public void DoInstantThrow()
	{
		//던지기 중이 아니면
		if ( !GetValueDelegate(DefenseValueType.Throw) )
		{
			AddValueDelegate(DefenseValueType.Throw, true);

			//처음 던질 때 어지간하면 '!' 이펙트는 배제
			if ( ThrowError == THROW_ERROR_TYPE.None )
				gameMgr.gameInterface.OnShowExclamationError(m_Player, false);

			//패스 타입 설정
			if ( FastThrowMotion == 0 )
				Decide_Throw_Motion();

			m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.ThrowType.ToString(), FastThrowMotion);

			Debug.LogWarningFormat("I Can't Throw Ball : {0}", m_Manager.CurTime);
			m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartThrow.ToString(), true);

			HeadLookComponent.SetLookAtWeight(false);
		}
	}
	
	//-----------------------------------------------------------------------
	// 정지 및 캐치
	//-----------------------------------------------------------------------
	private void UpdateStopAndCatch()
	{
		Vector3 vLookDir = Vector3.zero, vImpactPos = Vector3.zero, vBallPos = Vector3.zero;
		bool bFenseImpact = ballMgr.ballPhysics.CheckFenseImpact(m_Manager.CatchTargetTime);

		if ( bFenseImpact )
		{
			// With a fence impact, the look direction points from the origin toward the impact
			// point on the ground plane; an impact at (30, 5, 40) becomes (30, 0, 40) and
			// normalizes to (0.6, 0, 0.8).
			vImpactPos = ballMgr.ballPhysics.GetPosition(ballMgr.ballPhysics.GetFenseImpactTime());
			vImpactPos.y = 0.0f;
			vLookDir = Vector3.Normalize( vImpactPos );
		}
		else
		{
			vBallPos = ballMgr.ballPhysics.GetPosition();
			vBallPos.y = 0.0f;
			// Without one, the direction is negated so the player faces from the ball back toward
			// the origin; a ball at (3, 1, 4) gives (-0.6, 0, -0.8).
			vLookDir = Vector3.zero - Vector3.Normalize( vBallPos );
		}

		int catchType = CatchType;
		// Two time windows run in order: Stop once ReachTime is within 0.4 s of now, then Ready
		// within 0.3 s and only after Stop. With CurTime 10.0 and ReachTime 10.35, Stop is set now
		// and Ready waits until CurTime passes 10.05.
		if ( catchType == 101 || catchType == 104 )
		{
			if ( ReachTime < m_Manager.CurTime + 0.4f
				&& !GetValueDelegate(DefenseValueType.Stop)
				&& !GetValueDelegate(DefenseValueType.Ready)
				&& !GetValueDelegate(DefenseValueType.Catch) )
			{
				AddValueDelegate(DefenseValueType.Stop, true);	// 정지 중

				// The side is judged from the original position toward the target; only the
				// forehand branch fires the StopRun trigger, while the backhand branch just sets
				// type 14.
				if ( Is_Forehand_Or_BackHand(m_TargetPos-m_vOrigPos) == BALL_CATCH_DIRECTION.ForeHand )
				{
					m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 13);
					m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), true);
				}
				else
				{
					m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 14);
				}
			}

			if ( ReachTime < m_Manager.CurTime + 0.3f
				&& GetValueDelegate(DefenseValueType.Stop)
				&& !GetValueDelegate(DefenseValueType.Ready)
				&& !GetValueDelegate(DefenseValueType.Catch) )
			{
				AddValueDelegate(DefenseValueType.Ready, true);	// 캡처 준비
				Rotator.SetRotate(vLookDir, 0.3f, -1f);
			}
		}
		else if ( catchType == 1201 )
		{
			// Same two windows as above, but this type always uses stop type 14 with the trigger
			// and starts a 0.4 s turn at the Stop stage.
			if ( ReachTime < m_Manager.CurTime + 0.4f
				&& !GetValueDelegate(DefenseValueType.Stop)
				&& !GetValueDelegate(DefenseValueType.Ready)
				&& !GetValueDelegate(DefenseValueType.Catch) )
			{
				AddValueDelegate(DefenseValueType.Stop, true);	// 정지 중
				m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 14);
				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), true);
				Rotator.SetRotate(vLookDir, 0.4f, -1f);
			}

			if ( ReachTime < m_Manager.CurTime + 0.3f
				&& GetValueDelegate(DefenseValueType.Stop)
				&& !GetValueDelegate(DefenseValueType.Ready)
				&& !GetValueDelegate(DefenseValueType.Catch) )
			{
				AddValueDelegate(DefenseValueType.Ready, true);	// 캡처 준비
				Rotator.SetRotate(vLookDir, 0.3f, -1f);
			}
		}

		// The catch itself starts only once MotionStartTime has passed, and the Catch flag keeps
		// it to a single start.
		if ( MotionStartTime >= m_Manager.CurTime )
			return;

		if ( GetValueDelegate(DefenseValueType.Catch) )
			return;

		Vector3 footPos = m_Player.GetFootStepPos();

		//선수 회전
		catchType = CatchType;
		if ( catchType == 101 || catchType == 104 || catchType == 1201 )
			Rotator.SetRotate(vLookDir, 0.2f, -1f);

		PlayerAnimatorParameterManager	parameter = m_Player.parameter;
		parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.CatchType.ToString(), CatchType);
		parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCatch.ToString(), true);

		AddValueDelegate(DefenseValueType.Catch, true);	// 캐치 중

		float fStartTime = MotionStartTime;
		// The move runs for 0.6 s from MotionStartTime, from the current foot position to
		// m_TargetPos.
		float fEndTime = fStartTime + 0.6f;

		ResetMoveDelegate();

		SetupMoveDelegate(fStartTime, fEndTime, footPos, m_TargetPos);
		// The throw target is picked at the moment the catch starts.
		m_Manager.SetThrowTargetIfNotFumble(m_Manager.CalcBestThrowTarget(m_Player.playerRole));
	}



	private void UpdateStopAndCatch_FensePlay()
	{
		// Fence plays use a single 0.2 s window that sets Ready and Stop together; the turn toward
		// the fence impact point runs only if Stop was not already set.
		if ( ReachTime < m_Manager.CurTime + 0.2f )
		{
			if ( !GetValueDelegate(DefenseValueType.Ready) && !GetValueDelegate(DefenseValueType.Catch) )
			{
				AddValueDelegate(DefenseValueType.Ready, true);	// 캡처 준비

				if ( !GetValueDelegate(DefenseValueType.Stop) )
				{
					AddValueDelegate(DefenseValueType.Stop, true);	// 정지 중

					float fImpactTime = ballMgr.ballPhysics.GetFenseImpactTime();
					Vector3 c = ballMgr.ballPhysics.GetPosition(fImpactTime);
					c.y = 0.0f;
					Rotator.SetRotate(c-m_TargetPos, 0.4f, -1f);
				}

				float fTouchTime = ballMgr.ballPhysics.GetFenseImpactTime();
				Vector3 vTouchPos = ballMgr.ballPhysics.GetPosition(fTouchTime);
				vTouchPos.y = 0.0f;

				//터치 하는 쪽이 BackHand 인지 ForeHand 인지
				PlayerAnimatorParameterManager	parameter = m_Player.parameter;
				if ( Is_Forehand_Or_BackHand(vTouchPos-m_TargetPos) == BALL_CATCH_DIRECTION.ForeHand )
				{
					parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 13);
					parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), false);
				}
				else
				{
					parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 14);
				}
			}
		}

		if ( MotionStartTime >= m_Manager.CurTime )
			return;

		if ( GetValueDelegate(DefenseValueType.Catch) )
			return;

		// The previous move is cleared and no new one is set up, so the catch plays without a
		// scripted move.
		ResetMoveDelegate();

		m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.CatchType.ToString(), CatchType);
		m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCatch.ToString(), true);

		AddValueDelegate(DefenseValueType.Catch, true);	// 캐치 중
	}

	private void UpdateFlyCatchFail()
	{
		// The Catch trigger fires once after MotionStartTime; from then on the rest of this method
		// is skipped.
		if ( MotionStartTime < m_Manager.CurTime && !GetValueDelegate(DefenseValueType.Catch) )
		{
			m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCatch.ToString(), true);
			AddValueDelegate(DefenseValueType.Catch, true);	// 캐치 중
		}

		if ( GetValueDelegate(DefenseValueType.Catch) ) return;

		// From one second before ReachTime onward, the player turns toward the origin over 1.3 s
		// whenever the rotator is not running.
		if ( m_Manager.CurTime + 1f >= ReachTime && !Rotator.IsStart )
		{
			Vector3 d = m_Player.GetFootStepPos();
			d.y = 0.0f;
			m_Player.aiDefense.Rotator.SetRotate(Vector3.zero - d, 1.3f, -1f);
		}

		PlayerAnimatorParameterManager	parameter = m_Player.parameter;

		// After ReachTime passes, step type 7 is set once.
		if ( m_Manager.CurTime > ReachTime && !GetValueDelegate(DefenseValueType.Stop) )
		{
			AddValueDelegate(DefenseValueType.Stop, true);	// 정지 중
			parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 7);
			parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartStep.ToString(), false);
		}

		if ( GetValueDelegate(DefenseValueType.SlowDown) ) return;

		// Slowing down starts only within 3 units of the target. A RunType other than 1, 3, 4, 5
		// or 6 leaves StepType unchanged, but StartStep is still set.
		if ( UnityEngine.Vector3.Distance(Position, m_TargetPos) >= 3f ) return;

		AddValueDelegate(DefenseValueType.SlowDown, true);

		switch ( RunType )
		{
			case 1:		parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 1);		break;
			case 3:		parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 8);		break;
			case 4:		parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 10);	break;
			case 5:		parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 2);		break;
			case 6:		parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 3);		break;
		}
		parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartStep.ToString(), false);

		if ( IsInFielder )
		{
			m_Manager.Event_BaseCoverSlowDown(DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN);
		}

		// The final approach is spread from now until ReachTime, from the current position to
		// m_TargetPos.
		SetupMoveDelegate(m_Manager.CurTime, ReachTime, Position, m_TargetPos);
	}
}
