/*
 * Holds the defender AI's delegate signatures for its value flags and movement, plus its helpers.
 * The helpers compute run distance under acceleration and map required speed onto a run-animation
 * blend. They also switch a fast base-cover run to a slow approach once it is no longer needed,
 * start the run animation, report fielding errors and classify the current action as base covering
 * or not. The helpers share the partial class's state: CurAction, AccelTime, ReachTime/StartTime
 * and the m_Player handle.
 */
using UnityEngine;

public partial class DefenseAI : PlayerAI
{
	/// <summary>
	/// 1회 턴을 소모하는 액션이 시작되었음.
	/// </summary>
	public delegate void AddValue( DefenseValueType	Type, bool Value );
		
	/// <summary>
	/// 1회 턴을 소모하는 액션이 종료되었음.
	/// </summary>
	public delegate bool GetValue( DefenseValueType	Type );
	public delegate void ResetValue();
	
	/// <summary>
	/// 이동로직을 리셋해줌
	/// </summary>
	public delegate void ResetMove();
	/// <summary>
	/// currentPosition 에서 EndPosition 으로 StartTime 시간에 서 EndTime 시간까지 이동함.
	/// DefenseBaseMove에서 proceeding 한다.
	/// </summary>
	public delegate	void SetMove( float StartTime, float EndTime, Vector3 startPos, Vector3 endPos );
	/// <summary>
	/// 가속할 시간을 지정해 준다.
	/// </summary>
	public delegate	void SetMoveAccel(float Speed, float StartTime, float EndTime, Vector3 startPos, Vector3 endPos, float AccelTime);
	
	/// <summary>
	/// Uses linear acceleration up to fSpeed over AccelTime, then constant speed. For example,
	/// speed 6, AccelTime 0.5 and reach time 2 give an acceleration of 12 and a distance of
	/// 0.5*12*0.25 + 1.5*6 = 10.5. A negative fSpeed falls back to DefenseRunSpeed.
	/// </summary>
	public float Calc_ReachDist_WithAccelerate( float fReachTime, float fSpeed = -1.0f )
	{
		float fDist = 0.0f;
		
		if( fSpeed<0 )
			fSpeed = DefenseRunSpeed;
		

		float fAccel = 0.0f;
		// With AccelTime at zero or below, acceleration stays 0 and the result is pure
		// constant-speed travel, (fReachTime - AccelTime) * fSpeed.
		if(AccelTime > 0)
		{
			fAccel = fSpeed / AccelTime;	// 속력 / 시간 = 가속도;
		}
		
		if( fReachTime < AccelTime )
			fDist = 0.5f * fAccel * fReachTime * fReachTime;
		else
			fDist = 0.5f * fAccel * AccelTime * AccelTime + ( (fReachTime - AccelTime) * fSpeed );
		
		return fDist;
	}
	
	public void Event_BaseCoverSlowDown( DEFENSE_ACTION applyAction = DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE )
	{
		// Acts only while the defender is hurrying to a base, and only when a catch-and-throw is
		// not already queued as the next action.
		if( CurAction == DEFENSE_ACTION.eDR_BASE_FAST_COVER || CurAction == DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE )
		{
			if( ForcedNextAction != DEFENSE_ACTION.eDR_CATCH_THROW_BALL )
			{
				PlayerAIAttack Runner = m_Manager.playerMgr.runnerMgr.GetRunner (m_Manager.playerMgr.runnerMgr.GetRunnerAheadToBase( (int)ActionBase ));	
				
				// No live runner is heading to this base, because none was found or it is out or
				// has scored, so the fast cover becomes applyAction at that base.
				if( Runner == null || Runner.isOut || Runner.isScore )
				{
					ResetMoveDelegate();
					
					MyBase = ActionBase;
					
					SetAction( applyAction, Vector3.zero, -1.0f, DEFENSE_ACTION.eDR_NONE );
				}
				
				// On an easy infield fly, first base is slowed regardless of the runner check
				// above.
				if( ActionBase == DEFENSE_ACTION_BASE.Base1 && m_Manager.HitBallCatchType == HITBALL_CATCH_TYPE.EasyInfieldFly )
				{
					ResetMoveDelegate();
					
					MyBase = ActionBase;
					
					SetAction( applyAction, Vector3.zero, -1.0f, DEFENSE_ACTION.eDR_NONE );
				}
			}
		}
	}
	
	public void SetPositionForce( Vector3 vPos )
	{
      	m_Player.SetPosition ( vPos, true, false);		
	}
	
	public void LookAtPosition( Vector3 vPos )
	{
        Rotator.ResetRotator();
		m_Player.LookAt( vPos );
	}

	public Vector3 GetFrontPosition()
    {
        return m_Player.playerObject.transform.forward;
    }
	
	public void AddCurrentTurnErrorCount()
    {
        // In a network game the error is also sent to the match protocol, keyed by player ID. The
        // local count rises in every case.
        if (gameMgr.isNetworkGame)
        {
            if (m_Player != null)
            {
                Match.Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_ERROR(m_Player.playerID);
            }
        }
        
        currentTurnErrorCount++;
    }
	public void SetPlay( bool play )
	{
		// OnEnterAction fires only on a false-to-true transition, so repeated SetPlay(true) calls
		// do not re-enter the action.
		if( Play == false &&
			play == true )
			OnEnterAction();
		
		Play = play;
	}
	
	public void RunTrigger(int runtype = 0)
	{
		// A runtype of 0 means "use this defender's default RunType".
		if( runtype == 0 )
			runtype = RunType;
		
		AddValueDelegate( DefenseValueType.Run, true );
        m_Player.parameter.SetParameterINT( (E_DEF_ANIMATOR_PARAM.RunType).ToString(), runtype );
		m_Player.parameter.SetParameterTRIGGER( (E_DEF_ANIMATOR_TRIGGER.StartRun).ToString(), false, 0 );
        // Starts the blend at the maximum value rather than the value from CalcRunBlendValue.
        m_Player.parameter.SetParameterFLOAT((E_DEF_ANIMATOR_PARAM.RunBlend).ToString(), DefenseConst_No_TBL.Run_Blend_Max_Value);
	}
	
	public float CalcRunBlendValue()		// 공의 추정 도달 범위 중심와 현재위치와의 거리의 따라서 달리기 블랜드 속도를 조절해준다.
	{
		float Time = this.ReachTime - this.StartTime;
		float dist = Vector3.Distance(m_vOrigPos, m_TargetPos);
		// This is the average speed needed to cover the path from m_vOrigPos to m_TargetPos in the
		// window from StartTime to ReachTime.
		float speed = dist / Time;					// 도착예상 지점까지 가기 위해 필요한 속도 도출		
		
		float blend = DefenseConst_No_TBL.Run_Blend_Max_Value;
		
		// The blend is piecewise linear across three speed bands (0–Min, Min–Mid, Mid–Max). For
		// example, a speed halfway between the Min and Mid speeds gives a blend halfway between
		// the Min and Mid values. Mathf.Lerp clamps its factor, so speeds above Max_Speed give
		// Max_Value.
		if( speed <= DefenseConst_No_TBL.Run_Blend_Min_Speed )
		{
			float blendDeltaValue = speed / DefenseConst_No_TBL.Run_Blend_Min_Speed;
			
			blend = Mathf.Lerp( 0.0f, DefenseConst_No_TBL.Run_Blend_Min_Value, blendDeltaValue );
		}
		else
		{
			if( speed <= DefenseConst_No_TBL.Run_Blend_Mid_Speed )
			{
				float blendDeltaValue =  ( speed - DefenseConst_No_TBL.Run_Blend_Min_Speed ) / ( DefenseConst_No_TBL.Run_Blend_Mid_Speed - DefenseConst_No_TBL.Run_Blend_Min_Speed );
				
				blend = Mathf.Lerp( DefenseConst_No_TBL.Run_Blend_Min_Value, DefenseConst_No_TBL.Run_Blend_Mid_Value, blendDeltaValue );
			}
			else
			{
				float blendDeltaValue =  ( speed - DefenseConst_No_TBL.Run_Blend_Mid_Speed )  / ( DefenseConst_No_TBL.Run_Blend_Max_Speed - DefenseConst_No_TBL.Run_Blend_Mid_Speed );
				
				blend = Mathf.Lerp( DefenseConst_No_TBL.Run_Blend_Mid_Value, DefenseConst_No_TBL.Run_Blend_Max_Value, blendDeltaValue );				
			}
		}
		return blend;	
	}
	
	public void UpdateRadomFlyBallWait()
	{
		
	}
	
	public void SetupRandomFlyBallWait(bool bStart=false)
	{
		
	}
	
	/// <summary>
	/// 베이스 커버 하러 가는 동작인지 체크합니다.
	/// </summary>
	/// <returns>
	/// The base covering action.
	/// </returns>
	public bool IsBaseCoveringAction()
	{
		DEFENSE_ACTION Action = this.CurAction;
		// Any action not listed here counts as not covering a base.
		switch( Action )
		{
			case DEFENSE_ACTION.eDR_PITCHER_LOOK_THE_BALL:
				return true;
			case DEFENSE_ACTION.eDR_RELAY:
				return true;
			
			case DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL:
				return false;
		
		case DEFENSE_ACTION.eDR_HOME_CUT_MAN:
				return false;
			
		case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
		case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
				return true;
		
			
		case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
		case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
				return true;
			
		case DEFENSE_ACTION.eDR_GIVEUP:
				return false;
			
		case DEFENSE_ACTION.eDR_GIVEUP_BASE:
				return true;
		
		case DEFENSE_ACTION.eDR_BASE_ROAMING:
		case DEFENSE_ACTION.eDR_ON_BASE:
				return false;
		
		case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
				return true;
		}
		
		return false;		
	}

}
