/*
 * Prepares a fielder's catch attempt for a jump, fly or ground ball. Each setup records where the
 * fielder starts, picks a catch animation type with Set_CatchType, starts the run toward
 * m_TargetPos and queues a catch-delay-wait action. ReachTime holds the ball's arrival time on
 * entry and is usually replaced by the fielder's own running time from
 * Calc_ReachTime_WithAccelerate. SetGroudCatchType reads that replaced ReachTime, so it must run
 * after the recalculation.
 */
using System;
using LitJson;
using DG.Tweening;
using Match;
using UnityEngine;

/// <summary>
/// 수비AI 움직이는 액션 블록 하나
/// </summary>
public partial class DefenseAI : PlayerAI
{
	/// <summary>
	/// 점프 캐치
	/// </summary>
	void SetUpJumpCatch()
	{
		bStart = true;
		m_vOrigPos = m_Player.GetFootStepPos_YZero();
		// Keeps the ball's arrival time before ReachTime is overwritten, because Set_CatchType
		// needs the ball's timing and not the running time.
		float fReachTime = ReachTime;
		float fDistance = Vector3.Distance( m_vOrigPos, m_TargetPos );
		// 속도 계산..
		ReachTime = Calc_ReachTime_WithAccelerate( fDistance );

		// 스텝 점프 캐치 실행..
		PushNextAction( DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT
			, m_TargetPos, 1.0f );

		// 캐치 정보 설정..
		Set_CatchType( E_DEF_CATCH_TYPE_NEW.JUMP, fReachTime, m_TargetPos );

		// 캐치할 때까지 달리면서 움직이게..
		StartRunAndCatch_GoFirst(BALL_CATCH_DIRECTION.None);

		// 한발 캐치 애니 설정 꺼주기..
		m_Player.parameter.SetParameterBOOL( E_DEF_ANIMATOR_PARAM.StepCatch.ToString(), 0 );
	}

	/// <summary>
	/// 플라이볼 캐치.
	/// </summary>
	void SetUpFlyCatch()
	{
		bStart = true;

		AddValueDelegate( DefenseValueType.SlowDown, false );

		float fTargetDistance = Vector3.Distance( m_TargetPos, m_vOrigPos );
		float fReachTime = ReachTime;
		// Ball time left after the action's start. It is compared against fPreNeedTime, the time
		// needed to get within 2 units of the target.
		float fNowReachTime = ReachTime - StartTime;

		// 예상 시간 확인..
		float fCurNeedTime = Calc_ReachTime_WithAccelerate( fTargetDistance );
		float fPreNeedTime = Calc_ReachTime_WithAccelerate( fTargetDistance - 2.0f );

		// 캐치 방향 조이스틱.. 나눠야 될듯합니다..
		BALL_CATCH_DIRECTION uCatch = default( BALL_CATCH_DIRECTION );

		// Within 2 units the fielder barely moves, so a step catch is chosen and BallCatchMoveType
		// is left unchanged.
		if( fTargetDistance < 2.0f )
		{
			Set_CatchType( (uCatch == BALL_CATCH_DIRECTION.BackHand) ? E_DEF_CATCH_TYPE_NEW.STEP7 : E_DEF_CATCH_TYPE_NEW.STEP6, fReachTime, m_TargetPos );
		}
		else if( ( (fNowReachTime - 1.0f) > fPreNeedTime ) || ( fReachTime > (fCurNeedTime + 0.5f) ) )
		{
			// 여유가 있으면 속도를 줄이고, 아니면 풀 스피드로 가서 멈춘다..
			BallCatchMoveType = ( (fNowReachTime - 1.0f) > fPreNeedTime ) ? BALL_CATCH_MOVE_TYPE.SlowDown : BALL_CATCH_MOVE_TYPE.FullSpeedStop;

			// Random.Range(0f, 2f) > 1f picks STAND1 or STAND2 with about even odds.
			Set_CatchType( (UnityEngine.Random.Range( 0f, 2f ) > 1f) ? E_DEF_CATCH_TYPE_NEW.STAND1 : E_DEF_CATCH_TYPE_NEW.STAND2, fReachTime, m_TargetPos );

			// 외야수는 주자가 있으면 글러브 쪽으로 비켜서 잡는다..
			if( !IsInFielder && m_Manager.gameInfo.outCount < 2
				&& ( gameMgr.playerMgr.runnerMgr.GetRunner( E_PLAYER_POSITION.ePP_RUNNER_2B ) != null
					|| gameMgr.playerMgr.runnerMgr.GetRunner( E_PLAYER_POSITION.ePP_RUNNER_3B ) != null ) )
			{
				// Turns the run direction 90 degrees and shifts the target 0.25 to the side set by
				// isLeftHand. STAND4 then replaces the random stand type, using the shifted
				// target.
				Vector3 vSide = Vector3.Normalize( PhysicsUtil.RotateVectorToAngle( m_TargetPos - m_vOrigPos, 90.0f ) );
				m_TargetPos += vSide * ( m_Player.isLeftHand ? 0.25f : -0.25f );
				Set_CatchType( E_DEF_CATCH_TYPE_NEW.STAND4, fReachTime, m_TargetPos );
			}

			// This branch returns early, so ReachTime stays the fielder's running time and skips
			// the AccelTime clamp below.
			ReachTime = fCurNeedTime;

			// 캐치할 때까지 달리면서 움직이게..
			StartRunAndCatch_GoFirst( BALL_CATCH_DIRECTION.None );

			PushNextAction( DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, m_TargetPos, 1.0f );
			return;
		}
		else
		{
			BallCatchMoveType = BALL_CATCH_MOVE_TYPE.FullSpeed;

			// 갈 방향 뒤인지 앞인지
			BALL_CATCH_DIRECTION uDir = Is_Forehand_Or_BackHand_Or_Front_Or_Back( m_TargetPos - m_vOrigPos );
			// uCatch is only computed in this branch. The Front case below uses it to choose
			// between STEP7 and STEP6.
			uCatch = Is_Forehand_Or_BackHand( m_TargetPos - m_vOrigPos );

			// 캐치할 때까지 달리면서 움직이게..
			StartRunAndCatch_GoFirst( uDir );

			// ReachTime has not been changed in this branch, so the height is judged at the ball's
			// arrival time.
			switch( GetBallCatchHeight( ReachTime ) )
			{
				case BALL_CATCH_HEIGHT.Ground:
				case BALL_CATCH_HEIGHT.Low:
					{
						// The type is set with the unshifted target. Only the queued action at the
						// end gets the 0.5 sideways offset.
						Set_CatchType( E_DEF_CATCH_TYPE_NEW.STEP8, fReachTime, m_TargetPos );

						// 글러브 쪽으로 비켜서 잡는다..
						Vector3 vSide = Vector3.Normalize( PhysicsUtil.RotateVectorToAngle( m_TargetPos - m_vOrigPos, 90.0f ) );
						m_TargetPos += vSide * ( m_Player.isLeftHand ? 0.5f : -0.5f );
					}
					break;
				case BALL_CATCH_HEIGHT.Front:
				case BALL_CATCH_HEIGHT.High:
				case BALL_CATCH_HEIGHT.TooHigh:
					{
						switch( uDir )
						{
							case BALL_CATCH_DIRECTION.Front:
								Set_CatchType( (uCatch == BALL_CATCH_DIRECTION.BackHand) ? E_DEF_CATCH_TYPE_NEW.STEP7 : E_DEF_CATCH_TYPE_NEW.STEP6, fReachTime, m_TargetPos );
								break;
							case BALL_CATCH_DIRECTION.Back:
								Set_CatchType( E_DEF_CATCH_TYPE_NEW.BACK_STEP2, fReachTime, m_TargetPos );
								break;
							case BALL_CATCH_DIRECTION.ForeHand:
								Set_CatchType( E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP5, fReachTime, m_TargetPos );
								// 잡는 위치를 좀 땡기자..
								m_TargetPos = Match.Utility.ExtendVector( m_vOrigPos, m_TargetPos, -0.5f );
								break;
							case BALL_CATCH_DIRECTION.BackHand:
								// Backhand pulls the target twice as far back as forehand, 1.0
								// against 0.5.
								Set_CatchType( E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP6, fReachTime, m_TargetPos );
								// 잡는 위치를 좀 땡기자..
								m_TargetPos = Match.Utility.ExtendVector( m_vOrigPos, m_TargetPos, -1.0f );
								break;
						}
					}
					break;
			}
		}

		// Uses the ball time unless the fielder can accelerate fully first. For example, with
		// AccelTime 1.5, fReachTime 2 and fCurNeedTime 1.2, ReachTime becomes 1.2.
		ReachTime = fReachTime;
		if( ReachTime > AccelTime && fCurNeedTime < AccelTime )
		{
			ReachTime = fCurNeedTime;
		}

		// Queued after every target adjustment, so the wait action gets the final shifted or
		// pulled-in position.
		PushNextAction( DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, m_TargetPos, 1.0f );
	}

	/// <summary>
	/// 그라운드 캐치.
	/// </summary>
	void SetUpGroundCatch()
	{
		bStart = true;

		// Unlike the jump catch, this keeps the foot height. y is zeroed only for the
		// fumble-tunnel action.
		m_vOrigPos = m_Player.GetFootStepPos();
		// 풀 스피드 일때 도달하는 시간은 그냥 최종 도달시간..
		float fReachTime = ReachTime;
		// ReachTime is overwritten with the running time before SetGroudCatchType, which compares
		// the ball time against it.
		float fDistance = Vector3.Distance( m_vOrigPos, m_TargetPos );
		// 속도 계산..
		ReachTime = Calc_ReachTime_WithAccelerate( fDistance );

		// 스텝 캐치 실행..
		PushNextAction( DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT
			, m_TargetPos, 1.0f );

		// 소이 수비 각도..
		if( CurAction == DEFENSE_ACTION.eDR_FUMBLE_TUNNEL )
		{
			m_vOrigPos.y = 0.0f;
		}

		// 캐치 정보 설정..
		SetGroudCatchType( fReachTime );

		// 캐치할 때까지 달리면서 움직이게..
		StartRunAndCatch_GoFirst(BALL_CATCH_DIRECTION.None);

		// 한발 캐치 애니 설정 꺼주기..
		m_Player.parameter.SetParameterBOOL( E_DEF_ANIMATOR_PARAM.StepCatch.ToString(), 0 );
	}

	// 그라운드 타입 캐치..
	void SetGroudCatchType( float fCatchTime, bool bReverseDir = false )
	{
		// 도달 시간으로 타입 확인.
		BALL_CATCH_HEIGHT eBCHeight = GetBallCatchHeight( fCatchTime );

		// 굴러오는 공이면 땅볼로..
		int nRoll;
		// A ball still rolling at catch time is treated as a grounder whatever its height, and
		// nRoll is not used.
		if( ballMgr.ballPhysics.IsRoll( fCatchTime, out nRoll ) == true )
		{
			eBCHeight = BALL_CATCH_HEIGHT.Ground;
		}

		switch( eBCHeight )
		{
			case BALL_CATCH_HEIGHT.Ground:
				{
					// More than half a second of slack gives the plain NORMAL1 catch, e.g. 2.0 -
					// 0.5 = 1.5 > 1.3.
					if( ( fCatchTime - 0.5f ) > ReachTime )
					{
						Set_CatchType( E_DEF_CATCH_TYPE_NEW.NORMAL1, fCatchTime, m_TargetPos );
					}
					else
					{
						// 갈 방향 뒤인지 앞인지
						BALL_CATCH_DIRECTION uDir = Is_Forehand_Or_BackHand_Or_Front_Or_Back( m_TargetPos - m_vOrigPos );
						// 캐치 방향 조이스틱.. 나눠야 될듯합니다..
						BALL_CATCH_DIRECTION uCatch = Is_Forehand_Or_BackHand( m_TargetPos - m_vOrigPos );

						// Infielders use step or side-step catches chosen by move direction, and
						// outfielders use double steps.
						if( IsInFielder )
						{
							// 아주 타이밍이 빠른 공은 그냥 사이드 스탭으로.. 잡는걸로..
							switch( uDir )
							{
								case BALL_CATCH_DIRECTION.Front:
								case BALL_CATCH_DIRECTION.Back:
									{
										if( uCatch == BALL_CATCH_DIRECTION.ForeHand )
										{
											Set_CatchType( E_DEF_CATCH_TYPE_NEW.STEP2, fCatchTime, m_TargetPos );
										}
										else if( uCatch == BALL_CATCH_DIRECTION.BackHand )
										{
											Set_CatchType( E_DEF_CATCH_TYPE_NEW.STEP3, fCatchTime, m_TargetPos );
										}
									}
									break;
								case BALL_CATCH_DIRECTION.ForeHand:
									Set_CatchType( E_DEF_CATCH_TYPE_NEW.SIDE_STEP1, fCatchTime, m_TargetPos );
									break;
								case BALL_CATCH_DIRECTION.BackHand:
									Set_CatchType( E_DEF_CATCH_TYPE_NEW.SIDE_STEP2, fCatchTime, m_TargetPos );
									break;
							}
						}
						else
						{
							if( uCatch == BALL_CATCH_DIRECTION.ForeHand )
							{
								// bReverseDir swaps the two double-step types for both forehand
								// and backhand.
								Set_CatchType( bReverseDir ? E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP5 : E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP6, fCatchTime, m_TargetPos );
							}
							else if( uCatch == BALL_CATCH_DIRECTION.BackHand )
							{
								Set_CatchType( bReverseDir ? E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP6 : E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP5, fCatchTime, m_TargetPos );
							}
						}
					}
				}
				break;
			case BALL_CATCH_HEIGHT.Low:
			case BALL_CATCH_HEIGHT.Front:
			case BALL_CATCH_HEIGHT.High:
			case BALL_CATCH_HEIGHT.TooHigh:
				// Any ball above ground height at catch time uses NORMAL4.
				Set_CatchType( E_DEF_CATCH_TYPE_NEW.NORMAL4, fCatchTime, m_TargetPos );
				break;
		}

	}
}
