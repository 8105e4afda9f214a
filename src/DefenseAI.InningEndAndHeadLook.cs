/*
 * Chooses the end-of-inning animator motion for defenders and, during play, steers each fielder's
 * head-look target according to the current defensive action. Inning-end setup either lets the
 * pitcher react to a strikeout or sends fielders toward the dugout, in both cases turning the body
 * toward m_TargetPos and writing the SituationEndType integer before firing the SituationEnd
 * trigger. UpdateHeadLookAt picks a look point or turns the head-look component off, and it only
 * ever switches the component back on in the Ready branch and the delayed-catch branch.
 */
using UnityEngine;
using Match;

/// <summary>
/// 수비수 AI 컴포넌트 클래스
/// 모든 수비수가 동일하게 필요한 기능 차원의 Public Member 변수들과 멤버 함수들을 정의한다.
/// </summary>
public partial class DefenseAI : PlayerAI {

	#region SetupEnd
	/// <summary>
	/// Only a strikeout gets a pitcher-specific motion. If the lookup returns Max, no animation is
	/// fired and control can hand off to SetDefSituation for the pitcher. Any other hit result uses
	/// the shared dugout routine.
	/// </summary>
	void SetupPitcherInningEnd(INNING_END_EMOTION_TYPE emotionType)
	{
		// 삼진
		if (m_Manager.gameInfo.hitResult == HitResult.StrikeOut)
		{
			E_DEF_ANIMATOR_TRIGGER eEndTrigger;
			int _iEndType;
			E_PARAMETER_DEFENDER eTarget;
			int iTarget;
			int iTargetBase;
			
			Utility.GetPSOEndMotionType(emotionType, out eEndTrigger, out _iEndType, out eTarget, out iTarget, out iTargetBase);
			
			if (eEndTrigger != E_DEF_ANIMATOR_TRIGGER.Max)
			{
				Rotator.SetRotate(m_TargetPos - m_vOrigPos);
				
				if (eEndTrigger == E_DEF_ANIMATOR_TRIGGER.SituationEnd)
				{
					// The integer parameter is written before the trigger so the animator reads
					// the chosen end type when the transition fires.
					m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.SituationEndType.ToString(), _iEndType);
					m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.SituationEnd.ToString(), true);
				}
			}
			else if (eTarget == E_PARAMETER_DEFENDER.tSituationP)
			{
				gameMgr.playerMgr.SetDefSituation(E_PLAYER_POSITION.ePP_P, iTarget, iTargetBase, true);
			}
		}
		else
		{
			SetUpGoDugout(emotionType);
		}
	}
	
	/// <summary>
	/// Only the fielder whose role matches m_Manager.CatchPlayerPosition asks Utility for a motion.
	/// Everyone else, and the catcher too when the lookup yields type 0, gets a random type. If the
	/// lookup returns a trigger other than SituationEnd, the body still rotates but no animator
	/// parameter is set.
	/// </summary>
	void SetUpGoDugout(INNING_END_EMOTION_TYPE emotionType)
	{
		E_DEF_ANIMATOR_TRIGGER eOverEndNoti = E_DEF_ANIMATOR_TRIGGER.SituationEnd;
		int iOverEndType = 0;
		float fRan;
		
		if (m_Manager.CatchPlayerPosition == m_Player.playerRole)
		{
			Utility.GetDEndMotionType(emotionType, out eOverEndNoti, out iOverEndType);
		}
		
		if (iOverEndType == 0)
		{
			eOverEndNoti = E_DEF_ANIMATOR_TRIGGER.SituationEnd;
			
			// Random.Range on floats gives a value in 0 to 2, so types 12 and 13 come up about
			// equally often. For example, 1.4 selects 12 and 0.7 selects 13.
			fRan = Random.Range(0.0f, 2.0f);
			
			if (fRan > 1.0f)
			{
				iOverEndType = 12;
			}
			else
			{
				iOverEndType = 13;
			}
		}
		
		Rotator.SetRotate(m_TargetPos - m_vOrigPos);
		
		if (eOverEndNoti == E_DEF_ANIMATOR_TRIGGER.SituationEnd)
		{
			m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.SituationEndType.ToString(), iOverEndType);
			m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.SituationEnd.ToString(), true);
		}
	}
	
	/// <summary>
	/// Resets the end state by writing type 1 and clearing the SituationEnd trigger instead of
	/// firing it.
	/// </summary>
	void SetUpEndReturn()
	{
		m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.SituationEndType.ToString(), 1);
		m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.SituationEnd.ToString(), false);
	}
	#endregion
	
	void UpdateHeadLookAt()
	{
		if(HeadLookComponent != null)
		{
			Vector3 vRunnerGoal;
			Vector3 ballPos;
			// Both vectors start as the ball position. vRunnerGoal keeps the ball's ground-plane X
			// and Z but uses a fixed height.
			vRunnerGoal = ballPos = ballMgr.GetBallPos();
			vRunnerGoal.y = 1.8f;			// 선수의 시선을 한단계 땅쪽으로 조금 내림.
			
			switch (CurAction)
			{
			case DEFENSE_ACTION.eDR_PITCHER_LOOK_THE_BALL:
			case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
			case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
			case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
				// A low ball, for example at y = 0.5, is looked at from the 1.8 height. A high
				// ball, for example at y = 10, is tracked at its real position.
				if (ballPos.y <= 3.0f)
				{
					HeadLookComponent.TargetPos = vRunnerGoal;
				}
				else
				{
					HeadLookComponent.TargetPos = ballPos;
				}
				break;
				
			case DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL:
			case DEFENSE_ACTION.eDR_ON_BASE:
				{
					// This is one of only two places that re-enable head look, and it does so only
					// while the Ready value is true.
					if (GetValueDelegate(DefenseValueType.Ready) == false)
					{
						HeadLookComponent.enabled = false;
					}
					else
					{
						HeadLookComponent.enabled = true;
						HeadLookComponent.TargetPos = ballMgr.GetBallPos();
					}
				}
				break;
				
			case DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW:
			case DEFENSE_ACTION.eDR_OUTFIELDER_FENSEPLAY_FOLLOW:
			case DEFENSE_ACTION.eDR_OUTFIELDER_HOMERUN_FOLLOW:
			case DEFENSE_ACTION.eDR_PITCHER_BACKUP:
			case DEFENSE_ACTION.eDR_DIVING_MISS:
			case DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN:
			case DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING:
			case DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH:
			case DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL:
			case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH:
			case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_FAIL:
			case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_GIVEUP:
			case DEFENSE_ACTION.eDR_CATCH_THROW_BALL:
			case DEFENSE_ACTION.eDR_MOVE_CATCH_THROW_ERROR_BALL:
			case DEFENSE_ACTION.eDR_RUN_CATCH_THROW_BALL:
			case DEFENSE_ACTION.eDR_SLOW_DOWN:
				{
					// Once the Catch value reports true, head tracking stops so it does not fight
					// the catch animation.
					if (GetValueDelegate(DefenseValueType.Catch))
					{
						HeadLookComponent.enabled = false;
					}
					else
					{
						HeadLookComponent.TargetPos = ballMgr.GetBallPos();
					}
				}
				break;
				
			case DEFENSE_ACTION.eDR_CATCH_FLY_BALL:
			case DEFENSE_ACTION.eDR_DIVING_CATCH_FLY_BALL:
			case DEFENSE_ACTION.eDR_DIVING_CATCH_GROUND_BALL:
			case DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL:
			case DEFENSE_ACTION.eDR_CATCH_GROUND_BALL_REACH_BEFORE_BALL:
			case DEFENSE_ACTION.eDR_MUF_FLY_BALL:
			case DEFENSE_ACTION.eDR_FUMBLE_TUNNEL:
				{
					// Tracking stops as soon as the manager marks the catch as done.
					if (m_Manager.BallCatchDone)
					{
						HeadLookComponent.enabled = false;
					}
					else
					{
						HeadLookComponent.TargetPos = ballMgr.GetBallPos();
					}
				}
				break;
				
			case DEFENSE_ACTION.eDR_JUMP_CATCH_MISS:
			case DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL_MISS:
			case DEFENSE_ACTION.eDR_RELAY:
				{
					HeadLookComponent.TargetPos = ballMgr.GetBallPos();
				}
				break;
				
			case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
			case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
			case DEFENSE_ACTION.eDR_BASE_REACHING:
			case DEFENSE_ACTION.eDR_BASE_REACH_END:
			case DEFENSE_ACTION.eDR_BASE_CLEAR:
			case DEFENSE_ACTION.eDR_BASE_ROAMING:
				HeadLookComponent.TargetPos = vRunnerGoal;
				break;
				
			case DEFENSE_ACTION.eDR_CATCHER_LOOK_THROW_TARGET:
				HeadLookComponent.TargetPos = ThrowTargetPos;
				// The head looks at the throw target, but the whole body is snapped to face
				// m_TargetPos.
				m_Player.playerObject.transform.rotation = Quaternion.LookRotation(m_TargetPos - m_Player.GetPosition());
				break;
				
			case DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT:
			case DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_STEP:
				// For the first 0.5 s after StartTime, head look stays off.
				if (StartTime + 0.5f < m_Manager.CurTime)
				{
					HeadLookComponent.enabled = true;
					
					PlayerAIAttack runner3B = gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B);
					PlayerAIAttack runner2B = gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B);
					PlayerAIAttack runner1B = gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B);
					PlayerAIAttack batter = gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_BATTER);
					PlayerAIAttack target = null;
					
					// Runners are checked from 3B down to the batter. The first one that has
					// neither scored nor been made out and stands on ActionBase becomes the look
					// target.
					if (runner3B != null && !runner3B.isScore && !runner3B.isOut && runner3B.currentBase == (int)ActionBase)
					{
						target = runner3B;
					}
					else if (runner2B != null && !runner2B.isScore && !runner2B.isOut && runner2B.currentBase == (int)ActionBase)
					{
						target = runner2B;
					}
					else if (runner1B != null && !runner1B.isScore && !runner1B.isOut && runner1B.currentBase == (int)ActionBase)
					{
						target = runner1B;
					}
					else if (batter != null && !batter.isScore && !batter.isOut && batter.currentBase == (int)ActionBase)
					{
						target = batter;
					}
					
					if (target != null)
					{
						Vector3 pos = target.m_Player.GetPosition();
						// The look point is set to a height of 1.6 at the runner's position.
						pos.y = 1.6f;
						HeadLookComponent.TargetPos = pos;
					}
					else
					{
						HeadLookComponent.enabled = false;
					}
				}
				else
				{
					HeadLookComponent.enabled = false;
				}
				break;
				
			// Other actions leave the head-look component's enabled state and target unchanged.
			default:
				break;
			}
		}
	}
}
