/*
 * Reacts to ball throws and catches for one defender by checking its current action. Where a
 * runner is ahead of the defender's assigned base, it sends the defender to that base through
 * Event_RunnerRun. On a caught hit ball it also adjusts cover, fence-play and follow actions by
 * catch type, out count and runners still alive, either switching actions at once or reserving
 * them after a random delay.
 */
using UnityEngine;

public partial class DefenseAI : PlayerAI
{
	public void	Event_BallThrow()
	{
		switch(CurAction)
		{
			case DEFENSE_ACTION.eDR_BASE_ROAMING:
			case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
			case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
			case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
			case DEFENSE_ACTION.eDR_GIVEUP_BASE:
				// The defender reacts only when it has an assigned base and GetBaseAheadRunner
				// finds a runner for that base.
				if(MyBase != DEFENSE_ACTION_BASE.None)
				{
					if (m_Manager.GetBaseAheadRunner(MyBase, false) != null)
						Event_RunnerRun((int)(MyBase), false, true);//태그하러 가기
				}
				break;
		}
	}

	public void Event_BallCatch(BALL_CATCH_TYPE CatchType, HITBALL_CATCH_TYPE HitBallCatchType)
	{
		// This is a snapshot taken before any reaction. The first inner switch uses it, but the
		// second re-reads CurAction, so it sees any action Event_RunnerRun set.
		DEFENSE_ACTION curAction = CurAction;

		switch(CatchType)
		{
			case BALL_CATCH_TYPE.Hitball:

				switch(curAction)
				{
					case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
					case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
					case DEFENSE_ACTION.eDR_BASE_ROAMING:
					case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
					case DEFENSE_ACTION.eDR_GIVEUP_BASE:
						if(MyBase != DEFENSE_ACTION_BASE.None)
						{
							if (m_Manager.GetBaseAheadRunner(MyBase, false) != null)
								Event_RunnerRun((int)MyBase, true, false);//카바하러
						}
						break;
				}

				switch(CurAction)
				{
					case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
					case DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN:
					{
						if(HitBallCatchType == HITBALL_CATCH_TYPE.EasyInfieldFly || HitBallCatchType == HITBALL_CATCH_TYPE.HardInfieldFly)
							Event_BaseCoverSlowDown(DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE);
					}break;
					case DEFENSE_ACTION.eDR_OUTFIELDER_FENSEPLAY_FOLLOW:
					{
						// Ready is set true before the animator integer and trigger are sent, so
						// later catches in this action skip them.
						if(GetValueDelegate(DefenseValueType.Ready) == false)
						{
							AddValueDelegate(DefenseValueType.Ready, true);
							m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 2);
							m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Ready.ToString(), false, 0);
						}
					}break;
					case DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW:
					case DEFENSE_ACTION.eDR_SLOW_DOWN:
					{
						// This relies on enum order: every catch type at or below HardInfieldFly
						// counts as a fly.
						bool isFlyBall = HitBallCatchType <= HITBALL_CATCH_TYPE.HardInfieldFly;

						// At three outs nothing follows here. The default branch sends other
						// actions to the dugout instead.
						if(isFlyBall && m_Manager.gameInfo.outCount >= 3)
							break;

						// With no runner alive the defender returns after a random delay.
						// Otherwise a follower stops and a slowing defender watches the ball.
						if(isFlyBall && m_Manager.playerMgr.GetAliveRunnerCount() == 0)
						{
							ReserveAction_AfterRandomTime(DEFENSE_ACTION.eDR_END_RETURN, false);
						}
						else if(CurAction == DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW)
						{
							SetAction(DEFENSE_ACTION.eDR_SLOW_DOWN_STOP, Vector3.zero);
						}
						else
						{
							SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero);
						}
					}break;
					default:
					{
						if(HitBallCatchType <= HITBALL_CATCH_TYPE.HardInfieldFly && m_Manager.gameInfo.outCount >= 3)
							ReserveAction_AfterRandomTime(DEFENSE_ACTION.eDR_GO_DUGOUT, false);
					}break;
				}
			break;
			default:
				// Other catch types only move the defender to its base, with the same arguments as
				// the hit-ball case.
				switch(curAction)
				{
					case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
					case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
					case DEFENSE_ACTION.eDR_BASE_ROAMING:
					case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
					case DEFENSE_ACTION.eDR_GIVEUP_BASE:
						if(MyBase != DEFENSE_ACTION_BASE.None)
						{
							if (m_Manager.GetBaseAheadRunner(MyBase, false) != null)
								Event_RunnerRun((int)MyBase, true, false);//태그하러 가기
						}
						break;
				}
				break;
		}
	}
}
