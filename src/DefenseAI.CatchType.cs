/*
 * Sets up a defender's catch animation for a chosen catch type and checks whether the animator
 * carries running state behaviours. Set_CatchType writes the type to the animator and derives
 * MotionStartTime as the target time minus a lead per type. It then sets the flags that pick how
 * the catch ends, using three switches in a fixed order. The first switch sets the timing, the
 * second sets the step, special-end and fail flags, and the third may add a special end based on
 * base runners and outs. IsOnRunningMotion stands alone and only reads the animator.
 */
using System;
using UnityEngine;

public partial class DefenseAI : PlayerAI
{
	/// <summary>
	/// Only the step types read TargetPos. The other types ignore it, and their ending depends on
	/// CurAction and the game state instead.
	/// </summary>
	public void Set_CatchType(E_DEF_CATCH_TYPE_NEW eCatchType, float fTargetTime, Vector3 TargetPos)
	{
		BALL_CATCH_DIRECTION eCatchDirection = default(BALL_CATCH_DIRECTION);
		int nStepCatchEndType = 0;
		this.CatchType = (int)eCatchType;
		// The animator receives the catch type as an int keyed by the enum name, so the clip it
		// picks follows the enum's numeric values.
		this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.CatchType.ToString(), this.CatchType);
		// Each case subtracts a lead so the motion starts before the target time. For example,
		// STEP7 with fTargetTime 2.0 gives 1.45, and FENSE_JUMP1/2 start exactly at the target
		// time. Types not listed here, such as STEP1 and STEP4, fall to the default lead of 0.3.
		switch (eCatchType)
		{
		case E_DEF_CATCH_TYPE_NEW.NORMAL1:
			this.MotionStartTime = fTargetTime - 0.5f;
			break;
		case E_DEF_CATCH_TYPE_NEW.NORMAL4:
			this.MotionStartTime = fTargetTime - 0.35f;
			break;
		case E_DEF_CATCH_TYPE_NEW.STEP2:
		case E_DEF_CATCH_TYPE_NEW.STEP3:
		case E_DEF_CATCH_TYPE_NEW.STEP5:
		case E_DEF_CATCH_TYPE_NEW.STEP8:
		case E_DEF_CATCH_TYPE_NEW.STEP9:
			this.MotionStartTime = fTargetTime - 0.4f;
			break;
		case E_DEF_CATCH_TYPE_NEW.STEP6:
			this.MotionStartTime = fTargetTime - 0.2f;
			break;
		case E_DEF_CATCH_TYPE_NEW.STEP7:
			this.MotionStartTime = fTargetTime - 0.55f;
			break;
		case E_DEF_CATCH_TYPE_NEW.STAND1:
			this.MotionStartTime = fTargetTime - 0.65f;
			break;
		case E_DEF_CATCH_TYPE_NEW.STAND2:
			this.MotionStartTime = fTargetTime - 0.4f;
			break;
		case E_DEF_CATCH_TYPE_NEW.STAND4:
			this.MotionStartTime = fTargetTime - 0.55f;
			break;
		case E_DEF_CATCH_TYPE_NEW.HAND:
			this.MotionStartTime = fTargetTime - 0.4f;
			break;
		case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP1:
			this.MotionStartTime = fTargetTime - 0.15f;
			break;
		case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP5:
		case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP6:
			this.MotionStartTime = fTargetTime - 0.4f;
			break;
		case E_DEF_CATCH_TYPE_NEW.LINEDRIVE1:
		case E_DEF_CATCH_TYPE_NEW.LINEDRIVE2:
		case E_DEF_CATCH_TYPE_NEW.LINEDRIVE3:
			this.MotionStartTime = fTargetTime - 0.1f;
			break;
		case E_DEF_CATCH_TYPE_NEW.LINEDRIVE4:
		case E_DEF_CATCH_TYPE_NEW.LINEDRIVE5:
		case E_DEF_CATCH_TYPE_NEW.LINEDRIVE6:
		case E_DEF_CATCH_TYPE_NEW.LINEDRIVE7:
		case E_DEF_CATCH_TYPE_NEW.LINEDRIVE8:
			this.MotionStartTime = fTargetTime - 0.2f;
			break;
		case E_DEF_CATCH_TYPE_NEW.BACK_STEP2:
			this.MotionStartTime = fTargetTime - 0.3f;
			break;
		case E_DEF_CATCH_TYPE_NEW.SIDE_STEP1:
			this.MotionStartTime = fTargetTime - 0.7f;
			break;
		case E_DEF_CATCH_TYPE_NEW.SIDE_STEP2:
			this.MotionStartTime = fTargetTime - 0.7f;
			break;
		case E_DEF_CATCH_TYPE_NEW.DIVING1:
		case E_DEF_CATCH_TYPE_NEW.DIVING2:
		case E_DEF_CATCH_TYPE_NEW.DIVING3:
			this.MotionStartTime = fTargetTime - 0.55f;
			break;
		case E_DEF_CATCH_TYPE_NEW.SIDE_SLIDE1:
			this.MotionStartTime = fTargetTime - 0.8f;
			break;
		case E_DEF_CATCH_TYPE_NEW.SIDE_SLIDE2:
			this.MotionStartTime = fTargetTime - 0.7f;
			break;
		case E_DEF_CATCH_TYPE_NEW.JUMP:
			this.MotionStartTime = fTargetTime - 0.3f;
			break;
		case E_DEF_CATCH_TYPE_NEW.FENSE_JUMP1:
		case E_DEF_CATCH_TYPE_NEW.FENSE_JUMP2:
			this.MotionStartTime = fTargetTime;
			break;
		default:
			this.MotionStartTime = fTargetTime - 0.3f;
			break;
		}
		// These two flags are cleared before the next switches. The later cases only ever set them
		// to true, so without this reset the flags from an earlier catch would carry over.
		this.m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.SpecialCatchEnd.ToString(), false);
		this.m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.CatchFail.ToString(), false);
		switch (eCatchType)
		{
		case E_DEF_CATCH_TYPE_NEW.STEP1:
		case E_DEF_CATCH_TYPE_NEW.STEP2:
		case E_DEF_CATCH_TYPE_NEW.STEP3:
		case E_DEF_CATCH_TYPE_NEW.STEP4:
		case E_DEF_CATCH_TYPE_NEW.STEP5:
		case E_DEF_CATCH_TYPE_NEW.STEP6:
		case E_DEF_CATCH_TYPE_NEW.STEP7:
		case E_DEF_CATCH_TYPE_NEW.STEP8:
		case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP1:
		case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP2:
		case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP3:
		case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP4:
		case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP5:
		case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP6:
			// The height is zeroed so the direction depends only on the horizontal offset from
			// m_vOrigPos. ForeHand or Front gives end type 0, and any other direction gives 1.
			TargetPos.y = 0f;
			eCatchDirection = this.Is_Forehand_Or_BackHand_Or_Front_Or_Back(TargetPos - this.m_vOrigPos);
			if (eCatchDirection == BALL_CATCH_DIRECTION.ForeHand || eCatchDirection == BALL_CATCH_DIRECTION.Front)
			{
				nStepCatchEndType = 0;
			}
			else
			{
				nStepCatchEndType = 1;
			}
			this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepCatchEndType.ToString(), nStepCatchEndType);
			this.m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.StepCatch.ToString(), true);
			break;
		case E_DEF_CATCH_TYPE_NEW.LINEDRIVE1:
		case E_DEF_CATCH_TYPE_NEW.LINEDRIVE2:
		case E_DEF_CATCH_TYPE_NEW.LINEDRIVE3:
		case E_DEF_CATCH_TYPE_NEW.LINEDRIVE4:
		case E_DEF_CATCH_TYPE_NEW.LINEDRIVE5:
		case E_DEF_CATCH_TYPE_NEW.LINEDRIVE6:
		case E_DEF_CATCH_TYPE_NEW.LINEDRIVE7:
		case E_DEF_CATCH_TYPE_NEW.LINEDRIVE8:
		case E_DEF_CATCH_TYPE_NEW.HAND:
			// Line drives and HAND always get a special end. CatchFail is raised only when the
			// current action is the line-drive miss.
			this.m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.StepCatch.ToString(), false);
			this.m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.SpecialCatchEnd.ToString(), true);
			if (this.CurAction == DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_MISS)
			{
				this.m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.CatchFail.ToString(), true);
			}
			break;
		case E_DEF_CATCH_TYPE_NEW.DIVING1:
		case E_DEF_CATCH_TYPE_NEW.DIVING2:
		case E_DEF_CATCH_TYPE_NEW.DIVING3:
			// The special end applies only to a diving fly-ball catch with the bases empty or two
			// outs. The int cast of Random.Range(1f, 3f) gives 1 or 2, and 3 only if exactly 3.0
			// comes back. StepCatch is not touched in this branch.
			if (this.CurAction == DEFENSE_ACTION.eDR_DIVING_CATCH_FLY_BALL && (this.m_Manager.playerMgr.runnerMgr.GetBaseRunnerCount() == 0 || this.m_Manager.gameInfo.outCount == 2))
			{
				this.m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.SpecialCatchEnd.ToString(), true);
				this.m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), (int)UnityEngine.Random.Range(1f, 3f));
			}
			break;
		default:
			// Every type not matched above, stand, jump and fence catches included, clears
			// StepCatch.
			this.m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.StepCatch.ToString(), false);
			break;
		}
		// This switch can only turn SpecialCatchEnd on and never clears it, so it adds to the
		// result of the switch above. DOUBLE_STEP5/6 already have StepCatch set to true at this
		// point.
		switch (eCatchType)
		{
		case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP5:
		case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP6:
			// A running ground-ball catch is excluded, so even with empty bases or two outs it
			// keeps the normal end.
			if (this.CurAction != DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL && (this.m_Manager.playerMgr.runnerMgr.GetBaseRunnerCount() == 0 || this.m_Manager.gameInfo.outCount == 2))
			{
				this.m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.SpecialCatchEnd.ToString(), true);
			}
			break;
		case E_DEF_CATCH_TYPE_NEW.STAND1:
		case E_DEF_CATCH_TYPE_NEW.STAND2:
		case E_DEF_CATCH_TYPE_NEW.BACK_STEP1:
		case E_DEF_CATCH_TYPE_NEW.BACK_STEP2:
		case E_DEF_CATCH_TYPE_NEW.FENSE_JUMP1:
		case E_DEF_CATCH_TYPE_NEW.FENSE_JUMP2:
		case E_DEF_CATCH_TYPE_NEW.SLIDING1:
			// Here the special end depends only on empty bases or two outs, with no check of the
			// current action.
			if (this.m_Manager.playerMgr.runnerMgr.GetBaseRunnerCount() == 0 || this.m_Manager.gameInfo.outCount == 2)
			{
				this.m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.SpecialCatchEnd.ToString(), true);
			}
			break;
		}
	}

	private bool IsOnRunningMotion()
	{
		// GetBehaviours returns the PlayerStateMachineBase behaviours found on the animator. If it
		// returns null, or an array with no run-start or run entry, the method returns false.
		PlayerStateMachineBase[] behaviours = this.m_Player.animator.GetBehaviours<PlayerStateMachineBase>();
		if (behaviours == null)
		{
			return false;
		}
		for (int i = 0; i < behaviours.Length; i++)
		{
			if (behaviours[i] as PlayerDefenderStateRunStart != null)
			{
				return true;
			}
			if (behaviours[i] as PlayerDefenderStateRun != null)
			{
				return true;
			}
		}
		return false;
	}
}
