/*
 * Chooses how a defender fields a ground ball, moves a fielder onto a base to cover it, and sends
 * the catcher off at the end of an inning. SetUpRunningGroundCatch reads the ball's height at the
 * reach time and where the catch point lies relative to the player's start. It then shifts
 * m_TargetPos, picks a catch type, queues a delay-wait action and starts the run. SetUpBaseCover
 * aims at a base, computes ReachTime for the current cover action, starts moving once StartTime
 * has arrived and queues the on-base action. All three methods set bStart and write shared fields
 * such as m_vOrigPos, m_TargetPos and ReachTime.
 */
using Match;
using UnityEngine;

public partial class DefenseAI : PlayerAI
{	
	/// <summary>
	/// m_TargetPos must already hold the catch point, because it is offset in place before
	/// Set_CatchType. A rolling ball counts as height 0; height below 0.4 means a ground catch, 0.4
	/// to 0.8 means STEP5, and above 0.8 picks by direction. For example, a non-rolling ball at 0.6
	/// is pulled back 0.5 along the approach and gets STEP5.
	/// </summary>
	void SetUpRunningGroundCatch(float fBallReachTime)
	{	
		m_Player.parameter.ResetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartPitcherLookHitBall.ToString());		
		
		bStart = true;
		// y is zeroed two lines later so the start-to-target vectors used below stay horizontal.
		m_vOrigPos = m_Player.GetFootStepPos();
		
		Vector3 HitImpactPos = ballMgr.ballPhysics.GetPosition(fBallReachTime);
		
		m_vOrigPos.y = 0.0f;
		
        float FenseImpactHeight = HitImpactPos.y; // 땅에서 튀어나온 높이
        int iSave = 0;
        // The catch direction comes from the flat vector between the start point and the catch
        // target.
        BALL_CATCH_DIRECTION eBallCatchDirection = Is_Forehand_Or_BackHand_Or_Front_Or_Back(m_TargetPos - m_vOrigPos);
        int iRollType;
        bool bIsRoll = ballMgr.ballPhysics.IsRoll(fBallReachTime, out iRollType);
        if (bIsRoll)
        {	// 구르는 공은 예외
            FenseImpactHeight = 0.0f;
        }

        if (FenseImpactHeight >= 0.4f)
        {
            if (FenseImpactHeight > 0.8f)
            {
                switch (eBallCatchDirection)
                {
                    case BALL_CATCH_DIRECTION.Front:
                    {
                        // Rotating the approach vector by 90 degrees and normalising it gives a
                        // unit sideways vector. The target moves 0.25 along it: -0.25 for
                        // right-handers and +0.25 for left-handers.
                        Vector3 vSide = Vector3.Normalize(PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90f));
                        m_TargetPos += vSide * (!m_Player.isLeftHand ? -0.25f : 0.25f);
                        Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP9, fBallReachTime, m_TargetPos);
                        break;
                    }
                    case BALL_CATCH_DIRECTION.Back:
                        Set_CatchType(E_DEF_CATCH_TYPE_NEW.BACK_STEP1, fBallReachTime, m_TargetPos);
                        break;
                    case BALL_CATCH_DIRECTION.ForeHand:
                        // The high forehand and backhand catches use the reach time plus 0.2 s.
                        // The target is moved only after Set_CatchType, so the adjusted point
                        // reaches just the queued delay-wait action.
                        Set_CatchType(E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP5, fBallReachTime+0.2f, m_TargetPos);
                        m_TargetPos = Match.Utility.ExtendVector(m_vOrigPos, m_TargetPos, -0.5f);
                        break;
                    case BALL_CATCH_DIRECTION.BackHand:
                        Set_CatchType(E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP6, fBallReachTime+0.2f, m_TargetPos);
                        m_TargetPos = Match.Utility.ExtendVector(m_vOrigPos, m_TargetPos, -1.0f);
                        break;
                }
            }
            else
            {
                m_TargetPos = Match.Utility.ExtendVector(m_vOrigPos, m_TargetPos, -0.5f);
                Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP5, ReachTime, m_TargetPos);
            }
        }
        else	//땅에있다.
		{
            switch (eBallCatchDirection)
            {
                case BALL_CATCH_DIRECTION.Front:
                case BALL_CATCH_DIRECTION.Back:
                    // A true ErrorCatch value forces a HAND catch. Its sideways shift has the
                    // opposite sign to the step catches: +0.25 for right-handers.
                    if (GetValueDelegate.Invoke(DefenseValueType.ErrorCatch))
                    {
                        Vector3 vSide = Vector3.Normalize(PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90f));
                        m_TargetPos += vSide * (!m_Player.isLeftHand ? 0.25f : -0.25f);
                        Set_CatchType(E_DEF_CATCH_TYPE_NEW.HAND, ReachTime, m_TargetPos);
                    }
                    else if (IsInFielder)
                    {
                        // A shortstop or third baseman takes a ball whose original force is under
                        // Max_Hand_Catch_Force with a HAND catch. A harder ball gets STEP5 with
                        // the step-side offset.
                        if ((m_Player.playerRole == E_PLAYER_POSITION.ePP_SS || m_Player.playerRole == E_PLAYER_POSITION.ePP_3B)
                            && ballMgr.ballPhysics.GetOrigForce() < DefenseConst_No_TBL.Max_Hand_Catch_Force)
                        {
                            Vector3 vSide = Vector3.Normalize(PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90f));
                            m_TargetPos += vSide * (!m_Player.isLeftHand ? 0.25f : -0.25f);
                            Set_CatchType(E_DEF_CATCH_TYPE_NEW.HAND, ReachTime, m_TargetPos);
                        }
                        else
                        {
                            Vector3 vSide = Vector3.Normalize(PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90f));
                            m_TargetPos += vSide * (!m_Player.isLeftHand ? -0.25f : 0.25f);
                            Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP5, ReachTime, m_TargetPos);
                        }
                    }
                    else
                    {
                        // Non-infielders facing the ball head-on use STEP1.
                        Vector3 vSide = Vector3.Normalize(PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90f));
                        m_TargetPos += vSide * (!m_Player.isLeftHand ? -0.25f : 0.25f);
                        Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP1, ReachTime, m_TargetPos);
                    }
                    break;

                case BALL_CATCH_DIRECTION.ForeHand:
                    if (GetValueDelegate.Invoke(DefenseValueType.ErrorCatch))
                    {
                        Vector3 vSide = Vector3.Normalize(PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90f));
                        m_TargetPos += vSide * (!m_Player.isLeftHand ? 0.25f : -0.25f);
                        Set_CatchType(E_DEF_CATCH_TYPE_NEW.HAND, ReachTime, m_TargetPos);
                    }
                    else if ((m_Player.playerRole == E_PLAYER_POSITION.ePP_SS || m_Player.playerRole == E_PLAYER_POSITION.ePP_3B)
                        && ballMgr.ballPhysics.GetOrigForce() < DefenseConst_No_TBL.Max_Hand_Catch_Force)
                    {
                        Vector3 vSide = Vector3.Normalize(PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90f));
                        m_TargetPos += vSide * (!m_Player.isLeftHand ? 0.25f : -0.25f);
                        Set_CatchType(E_DEF_CATCH_TYPE_NEW.HAND, ReachTime, m_TargetPos);
                    }
                    else if (IsInFielder)
                    {
                        float fDist = UnityEngine.Random.Range(0.0f, 2.0f);
                        if (!(ReachTime - 0.8f >= m_Manager.CurTime) || m_Player.playerRole == E_PLAYER_POSITION.ePP_P)
                        {
                            fDist = UnityEngine.Random.Range(1.01f, 2.0f);
                        }

                        // An infielder's forehand catch pulls the target back 0.5 along the
                        // approach line and uses DOUBLE_STEP1.
                        m_TargetPos = Match.Utility.ExtendVector(m_vOrigPos, m_TargetPos, -0.5f);
                        Set_CatchType(E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP1, ReachTime, m_TargetPos);
                    }
                    else
                    {
                        // For non-infielders, CheckFenseImpact at the manager's CatchTargetTime
                        // picks between STEP2 and STEP3.
                        if (!ballMgr.ballPhysics.CheckFenseImpact(m_Manager.CatchTargetTime))
                            Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP2, ReachTime, m_TargetPos);
                        else
                            Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP3, ReachTime, m_TargetPos);
                    }
                    break;

                case BALL_CATCH_DIRECTION.BackHand:
                {
                    // r is drawn from 0 to 3 and splits infielder backhand catches into three
                    // bands below.
                    float r = UnityEngine.Random.Range(0.0f, 3.0f);
                    if (GetValueDelegate.Invoke(DefenseValueType.ErrorCatch))
                    {
                        Vector3 vSide = Vector3.Normalize(PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90f));
                        m_TargetPos += vSide * (!m_Player.isLeftHand ? 0.25f : -0.25f);
                        Set_CatchType(E_DEF_CATCH_TYPE_NEW.HAND, ReachTime, m_TargetPos);
                    }
                    else if (IsInFielder)
                    {
                        // When less than 0.8 s remains before ReachTime, or the player is the
                        // pitcher, r is redrawn from 1.01 to 3.0, which rules out SIDE_SLIDE1. For
                        // example, r = 2.5 gives DOUBLE_STEP4 pulled back 0.5, r = 1.5 gives
                        // DOUBLE_STEP3 pulled back 0.3, and r = 0.7 gives SIDE_SLIDE1 extended
                        // 0.3.
                        if (!(ReachTime - 0.8f >= m_Manager.CurTime) || m_Player.playerRole == E_PLAYER_POSITION.ePP_P)
                        {
                            r = UnityEngine.Random.Range(1.01f, 3.0f);
                        }

                        if (r > 2.0f)
                        {
                            m_TargetPos = Match.Utility.ExtendVector(m_vOrigPos, m_TargetPos, -0.5f);
                            Set_CatchType(E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP4, ReachTime, m_TargetPos);
                        }
                        else if (r <= 1.0f)
                        {
                            m_TargetPos = Match.Utility.ExtendVector(m_vOrigPos, m_TargetPos, 0.3f);
                            Set_CatchType(E_DEF_CATCH_TYPE_NEW.SIDE_SLIDE1, ReachTime, m_TargetPos);
                        }
                        else
                        {
                            m_TargetPos = Match.Utility.ExtendVector(m_vOrigPos, m_TargetPos, -0.3f);
                            Set_CatchType(E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP3, ReachTime, m_TargetPos);
                        }
                    }
                    else
                    {
                        if (ballMgr.ballPhysics.CheckFenseImpact(m_Manager.CatchTargetTime))
                            Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP2, ReachTime, m_TargetPos);
                        else
                            Set_CatchType(E_DEF_CATCH_TYPE_NEW.STEP3, ReachTime, m_TargetPos);
                    }
                    break;
                }
            }
		}

		if ( iSave == 301 )
		{
			PushNextAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_STEP, Match.Utility.ExtendVector(m_vOrigPos, m_TargetPos, 1f), 0.2f, false );		
		}
		else
		{
			// The wait action takes the final m_TargetPos, including every offset applied above.
			PushNextAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, m_TargetPos, 0.2f, false );		
		}

		// StartRun gets true when the current action is a fence-play catch or the ErrorCatch value
		// is set.
		StartRun(CurAction == DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH || GetValueDelegate.Invoke(DefenseValueType.ErrorCatch));
	}
	
	/// <summary>
	/// The run targets the position of ActionBase, and MyBase records that base.
	/// </summary>
	void SetUpBaseCover()
	{
		bStart = true;
		
		m_TargetPos = Match.Utility.GetBasePos((int) ActionBase);
		MyBase = ActionBase;
		m_vOrigPos = m_Player.GetFootStepPos_YZero();				
		
		// 애니메이션 스타트선
		float Dist = Vector3.Distance(m_vOrigPos, m_TargetPos);
		
		DEFENSE_ACTION next = CurAction;
		
		// Fast covers stop Base_Reaching_Start_Dist short of the base. If the player is already
		// within that distance, the action switches to eDR_BASE_REACHING and nothing else is set
		// up.
		if ( next == DEFENSE_ACTION.eDR_BASE_FAST_COVER || next == DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY )
		{
			if ( Dist < DefenseConst_No_TBL.Base_Reaching_Start_Dist )
			{
				SetAction(DEFENSE_ACTION.eDR_BASE_REACHING, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE );
				return;
			}
			
			m_TargetPos = Match.Utility.ExtendVector(m_vOrigPos, m_TargetPos, -DefenseConst_No_TBL.Base_Reaching_Start_Dist);
		}
		
		// Dist shrinks by the same amount the target was pulled in, so ReachTime matches the
		// shortened run. For example, Dist 10 with a start distance of 1.5 becomes 8.5.
		if ( next == DEFENSE_ACTION.eDR_BASE_FAST_COVER || next == DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY )
			Dist -= DefenseConst_No_TBL.Base_Reaching_Start_Dist;
		
		next = CurAction;
		
		// ReachTime depends on the action. A fast cover uses the acceleration calculation, and a
		// cover without delay runs at DefenseRunSpeed from StartTime. A slow-down cover moves 2
		// units per second, so 6 units gives StartTime + 3, and a slow walk moves 1 unit per
		// second. Any other action leaves ReachTime unchanged.
		if ( next == DEFENSE_ACTION.eDR_BASE_FAST_COVER )
		{
			ReachTime = Calc_ReachTime_WithAccelerate(Dist, -1, -1);
		}
		else if ( next == DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY )
		{
			ReachTime = StartTime + Dist / DefenseRunSpeed;
		}
		else if ( next == DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN )
		{
			ReachTime = StartTime + Dist / 2f;
		}
		else if ( next == DEFENSE_ACTION.eDR_BASE_SLOW_WALK_COVER )
		{
			ReachTime = StartTime + Dist / 1f;
		}
		
		// Run is cleared first and set only once StartTime has arrived, so a cover scheduled for
		// later stays not running here.
		AddValueDelegate(DefenseValueType.Run, false);
		
		if ( StartTime <= m_Manager.CurTime )
		{
			// 달리기 시작
			AddValueDelegate(DefenseValueType.Run, true);	
			
			next = CurAction;
			
			if ( next == DEFENSE_ACTION.eDR_BASE_FAST_COVER || next == DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY )
			{
				// Fast covers run and stop at ReachTime while turning toward the base over 0.25.
				StartRunAndStop(ReachTime, 1, false);
				Rotator.SetRotate( m_TargetPos - m_vOrigPos, 0.25f, -1f);
			}
			else if ( next == DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN )
			{
				// The slow-down cover plays step type 1 through the animator instead of a run.
				m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 1);
				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartStep.ToString(), false, 0);
			}
			else if ( next == DEFENSE_ACTION.eDR_BASE_SLOW_WALK_COVER )
			{
				// The slow walk returns here, so it installs no move delegate and queues no
				// on-base action in this method.
				StartWalk(ReachTime, -1);
				return;
			}
		}
		
		// Only eDR_BASE_FAST_COVER moves with acceleration using AccelTime; every other path
		// reaching here moves from StartTime to ReachTime through SetupMoveDelegate.
		if ( CurAction == DEFENSE_ACTION.eDR_BASE_FAST_COVER )
		{
			SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime, m_vOrigPos, m_TargetPos, AccelTime );
		}
		else
		{
			SetupMoveDelegate(StartTime, ReachTime, m_vOrigPos, m_TargetPos);
		}
		
		// eDR_ON_BASE is queued at the final target with float.MaxValue.
		PushNextAction(DEFENSE_ACTION.eDR_ON_BASE, m_TargetPos, float.MaxValue, false );
	}
	
	/// <summary>
	/// Only on a strikeout does this set nCommonType to 3 and fire tSituationC. nCommonDetailType
	/// is 1 when Is1BDugOut is true for the catcher's team and 2 otherwise. Every path ends in
	/// SetUpGoDugout with the given emotion.
	/// </summary>
	void SetupCatcherInningEnd(INNING_END_EMOTION_TYPE emotionType)
	{	
		bStart = true;
        bool bForce = Match.Utility.Is1BDugOut(m_Player.isHomeTeam);

        if (m_Manager.gameInfo.hitResult == Match.HitResult.StrikeOut)
        {	// 스윙 삼진
            m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonType.ToString(), 3);

            if (!bForce)
                m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 2);
            else
                m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 1);

            m_Player.parameter.SetParameterTRIGGER(E_PARAMETER_DEFENDER.tSituationC.ToString(), false, 0);
        }

        // 포수 퇴근
        SetUpGoDugout(emotionType);
	}
}
