/*
 * Sorts a target direction around a defender into catch-direction categories by its signed angle
 * on the XZ plane, picks a throw animation code from the distance to the throw target, and reacts
 * to a runner-advance event by moving the defender into base-cover actions. Every direction method
 * normalizes the target and measures its angle against a facing vector, and the player's
 * handedness decides which side counts as forehand or backhand. Decide_Throw_Motion writes its
 * choice to the animator as well as returning it.
 */
using UnityEngine;

public partial class DefenseAI : PlayerAI
{
	public BALL_CATCH_DIRECTION Is_ForeBackHand_FrontBack_From_Ball_Catch_Pos(Vector3 targetPos, float frontAngle = 90f)
	{
		// Because frontVector is the negated catch target, Vector3.zero - frontVector below gives
		// back the catch target direction, so angles are measured from it. With the default 90,
		// angles in (-45, 45) are Front, [45, 135) and (-135, -45] are the hand sides, and the
		// rest is Back.
		Vector3 frontVector = m_Manager.BallCatchTargetPosition * -1f;
		targetPos.Normalize();
		float fAngle = PhysicsUtil.GetAngleXZ(Vector3.zero - frontVector, targetPos);
		if (fAngle > -0.5f * frontAngle && fAngle < 0.5f * frontAngle)
		{
			return BALL_CATCH_DIRECTION.Front;
		}
		if (fAngle >= 0.5f * frontAngle && fAngle < 180f - 0.5f * frontAngle)
		{
			// A positive angle is forehand for a right-handed player and backhand for a
			// left-handed one; the negative range below mirrors this.
			if (!m_Player.isLeftHand)
			{
				return BALL_CATCH_DIRECTION.Forehand;
			}
			return BALL_CATCH_DIRECTION.Backhand;
		}
		if (fAngle <= -0.5f * frontAngle && fAngle > -180f + 0.5f * frontAngle)
		{
			if (m_Player.isLeftHand)
			{
				return BALL_CATCH_DIRECTION.Forehand;
			}
			return BALL_CATCH_DIRECTION.Backhand;
		}
		return BALL_CATCH_DIRECTION.Back;
	}

	/// <summary>
	/// Splits the circle around the player's facing into 45-degree sectors centred on it. For
	/// example, an angle of 90 gives Forehand for a right-handed player and Backhand for a
	/// left-handed one; angles at or beyond ±157.5 give Back.
	/// </summary>
	public BALL_CATCH_DIRECTION Is_Forehand_Or_BackHand_Or_Front_Or_Back_New(Vector3 targetPos)
	{
		Vector3 frontVector = -1f * m_Player.playerObject.transform.forward;
		targetPos.Normalize();
		float angleXZ = PhysicsUtil.GetAngleXZ(Vector3.zero - frontVector, targetPos);
		if (angleXZ > -22.5f && angleXZ < 22.5f)
		{
			return BALL_CATCH_DIRECTION.Front;
		}
		// Handedness mirrors both the forehand/backhand labels and the Left/Right and 45-degree
		// labels.
		if (m_Player.isLeftHand)
		{
			if (angleXZ >= 22.5f && angleXZ < 67.5f)
			{
				return BALL_CATCH_DIRECTION.Right;
			}
			if (angleXZ >= 67.5f && angleXZ < 112.5f)
			{
				return BALL_CATCH_DIRECTION.Backhand;
			}
			if (angleXZ >= 112.5f && angleXZ < 157.5f)
			{
				return BALL_CATCH_DIRECTION.Right_45;
			}
			if (angleXZ <= -22.5f && angleXZ > -67.5f)
			{
				return BALL_CATCH_DIRECTION.Left;
			}
			if (angleXZ <= -67.5f && angleXZ > -112.5f)
			{
				return BALL_CATCH_DIRECTION.Forehand;
			}
			if (angleXZ <= -112.5f && angleXZ > -157.5f)
			{
				return BALL_CATCH_DIRECTION.Left_45;
			}
		}
		else
		{
			if (angleXZ >= 22.5f && angleXZ < 67.5f)
			{
				return BALL_CATCH_DIRECTION.Left;
			}
			if (angleXZ >= 67.5f && angleXZ < 112.5f)
			{
				return BALL_CATCH_DIRECTION.Forehand;
			}
			if (angleXZ >= 112.5f && angleXZ < 157.5f)
			{
				return BALL_CATCH_DIRECTION.Left_45;
			}
			if (angleXZ <= -22.5f && angleXZ > -67.5f)
			{
				return BALL_CATCH_DIRECTION.Right;
			}
			if (angleXZ <= -67.5f && angleXZ > -112.5f)
			{
				return BALL_CATCH_DIRECTION.Backhand;
			}
			if (angleXZ <= -112.5f && angleXZ > -157.5f)
			{
				return BALL_CATCH_DIRECTION.Right_45;
			}
		}
		return BALL_CATCH_DIRECTION.Back;
	}

	public BALL_CATCH_DIRECTION Is_Front_Or_Back(Vector3 targetPos)
	{
		Vector3 frontVector = -1f * m_Player.playerObject.transform.forward;
		targetPos.Normalize();
		// Unlike the method above, the second vector is the target shifted by the player's forward
		// direction, and Front is a ±45-degree cone around facing.
		float angleXZ = PhysicsUtil.GetAngleXZ(Vector3.zero - frontVector, targetPos - frontVector);
		if (angleXZ > -45f && angleXZ < 45f)
		{
			return BALL_CATCH_DIRECTION.Front;
		}
		return BALL_CATCH_DIRECTION.Back;
	}

	public BALL_CATCH_DIRECTION Is_Forehand_Or_BackHand(Vector3 targetPos)
	{
		Vector3 frontVector = -1f * m_Player.playerObject.transform.forward;
		targetPos.Normalize();
		float angleXZ = PhysicsUtil.GetAngleXZ(Vector3.zero - frontVector, targetPos - frontVector);
		// Only the sign of the angle decides; an angle of exactly zero is Backhand for
		// right-handed and Forehand for left-handed players.
		if (m_Player.isLeftHand)
		{
			if (angleXZ <= 0f)
			{
				return BALL_CATCH_DIRECTION.Forehand;
			}
			return BALL_CATCH_DIRECTION.Backhand;
		}
		if (angleXZ > 0f)
		{
			return BALL_CATCH_DIRECTION.Forehand;
		}
		return BALL_CATCH_DIRECTION.Backhand;
	}

	private int Decide_Throw_Motion()
	{
		int nThrowMotion = 302;
		float fDist = Vector3.Distance(Position, m_TargetPos);
		// Infielders choose by 10-unit distance bands up to 40, then by base role. Outfielders use
		// only distance: for example, 50 units away gives 306.
		if (IsInFielder)
		{
			if (fDist <= 10f)
			{
				nThrowMotion = ((UnityEngine.Random.Range(0f, 1f) > 1f) ? 101 : 204);
			}
			else if (fDist <= 20f)
			{
				if (m_Manager.m_CatchType_ForJudge == BALL_CATCH_TYPE.Hitball)
				{
					// The random value is above 1 about half the time. A high throw error then
					// overrides the choice.
					nThrowMotion = ((UnityEngine.Random.Range(0f, 2f) > 1f) ? 301 : 202);
					if (ThrowError == THROW_ERROR_TYPE.High)
					{
						nThrowMotion = 203;
					}
				}
				else
				{
					nThrowMotion = 203;
				}
			}
			else if (fDist <= 30f)
			{
				if (m_Manager.m_CatchType_ForJudge == BALL_CATCH_TYPE.Hitball)
				{
					nThrowMotion = ((UnityEngine.Random.Range(0f, 2f) > 1f) ? 302 : 203);
				}
				else
				{
					nThrowMotion = 302;
				}
			}
			else if (fDist <= 40f)
			{
				if (m_Manager.m_CatchType_ForJudge == BALL_CATCH_TYPE.Hitball)
				{
					nThrowMotion = ((ActionBase == DEFENSE_ACTION_BASE.Base1) ? 304 : 306);
				}
				else
				{
					nThrowMotion = 302;
				}
			}
			else if (MyBase == DEFENSE_ACTION_BASE.Relay)
			{
				nThrowMotion = 306;
			}
			else if (ActionBase == DEFENSE_ACTION_BASE.Base1)
			{
				nThrowMotion = 304;
			}
			else
			{
				nThrowMotion = 306;
			}
		}
		else if (fDist > 60f)
		{
			nThrowMotion = 305;
		}
		else if (fDist > 45f)
		{
			nThrowMotion = 306;
		}
		else
		{
			nThrowMotion = 303;
		}
		// Under SIMULATION_TIME_BASE, code 304 is replaced by 306 whatever branch chose it.
		if (m_Manager.SIMULATION_TIME_BASE && nThrowMotion == 304)
		{
			nThrowMotion = 306;
		}
		// The animator parameter name is the enum member's string form.
		m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.ThrowType.ToString(), nThrowMotion);
		return nThrowMotion;
	}

	public void Event_RunnerRun(int TargetBase, bool bOnCatch = false, bool bOnThrow = false)
	{
		// When the runner heads to the base right after this defender's base, a defender who has
		// given up that base is sent back to move slowly near it. The method then stops.
		if (TargetBase > 1 && (int)MyBase == TargetBase - 1)
		{
			if (CurAction == DEFENSE_ACTION.eDR_GIVEUP_BASE)
			{
				SetAction(DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
			}
			return;
		}
		if ((int)MyBase != TargetBase)
		{
			return;
		}
		// Nothing to do unless a runner ahead of this base is still live: not yet at a base, not
		// out and not scored.
		PlayerAIAttack baseAheadRunner = m_Manager.GetBaseAheadRunner(MyBase, bIsSorted: false);
		if (baseAheadRunner == null || baseAheadRunner.isBaseReach || baseAheadRunner.isOut || baseAheadRunner.isScore)
		{
			return;
		}
		// At first base, only a runner returning to first matters.
		if (MyBase == DEFENSE_ACTION_BASE.Base1 && baseAheadRunner.m_Player.runState != E_RUN_STATE.Return1B)
		{
			return;
		}
		if (CurAction == DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE || CurAction == DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE || CurAction == DEFENSE_ACTION.eDR_BASE_ROAMING || CurAction == DEFENSE_ACTION.eDR_START_TOWARD_BALL || CurAction == DEFENSE_ACTION.eDR_GIVEUP_BASE)
		{
			ActionBase = MyBase;
			// For non-hit catch types the defender covers at once, and any forced next action is
			// cleared.
			if (m_Manager.m_CatchType_ForJudge != BALL_CATCH_TYPE.Hitball)
			{
				SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
				ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero, -1f, -1f, DEFENSE_ACTION_BASE.None);
				return;
			}
			E_PLAYER_POSITION catchPlayer = m_Manager.m_CatchPlayer_ForJudge;
			// On an outfield catch, giving-up or slow defenders at second or third speed up. A
			// defender starting toward the ball switches to fast cover. Every other case is left
			// as is, and all of them return here.
			if (catchPlayer == E_PLAYER_POSITION.ePP_LF || catchPlayer == E_PLAYER_POSITION.ePP_CF || catchPlayer == E_PLAYER_POSITION.ePP_RF)
			{
				if (CurAction == DEFENSE_ACTION.eDR_GIVEUP_BASE || CurAction == DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE)
				{
					if (MyBase == DEFENSE_ACTION_BASE.Base2 || MyBase == DEFENSE_ACTION_BASE.Base3)
					{
						SetAction(DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
						ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero, -1f, -1f, DEFENSE_ACTION_BASE.None);
					}
				}
				else if (CurAction == DEFENSE_ACTION.eDR_START_TOWARD_BALL)
				{
					SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
					ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero, -1f, -1f, DEFENSE_ACTION_BASE.None);
				}
				return;
			}
			// On an infield hit, only a defender starting toward the ball falls through to the
			// forced-action check.
			if (CurAction != DEFENSE_ACTION.eDR_START_TOWARD_BALL)
			{
				return;
			}
		}
		// A near-base action that is queued as the forced next step is replaced by immediate fast
		// cover.
		if (ForcedNextAction == DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE || ForcedNextAction == DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE || ForcedNextAction == DEFENSE_ACTION.eDR_BASE_ROAMING || ForcedNextAction == DEFENSE_ACTION.eDR_GIVEUP_BASE)
		{
			SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
			ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero, -1f, -1f, DEFENSE_ACTION_BASE.None);
		}
	}
}
