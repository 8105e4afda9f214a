using UnityEngine;
using Match;

/// <summary>
/// The runner's run, reach and return states, and the reach motion he plays at a base.
/// </summary>
public partial class PlayerAIAttack : PlayerAI
{
	/// <summary> How near his base a running runner chooses his slide (the fade distance a batter's run gets). </summary>
	private const float REACH_MOTION_CHECK_DIST = 5.0f;

	/// <summary> The motion he plays on reaching his base, given to the animator. </summary>
	public void SetReachMotion(ReachType type)
	{
		m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nReachType.ToString(), (int)type);
	}

	/// <summary>
	/// A throw is coming to the base he is heading for: back to his base he dives, home he slides
	/// touching the plate, first he runs through (the contest motion in a close play), any other
	/// base he slides into.
	/// </summary>
	public void SetThrowBaseReachMotion()
	{
		if (isBack)
		{
			SetReachMotion(ReachType.lead_sliding);
			return;
		}

		switch (targetBase)
		{
			case 1:
				SetReachMotion(isCompete ? ReachType.Base1B_Compete : ReachType.finish_safe_normal);
				break;
			case 4:
				SetReachMotion(ReachType.sld_base_touchHB);
				break;
			default:
				SetReachMotion(ReachType.sld_bent_leg);
				break;
		}
	}

	/// <summary>
	/// Whether the ball gets to his base (fCatchRemainTime from now) while he is still on his way:
	/// a close play at the base.
	/// </summary>
	public bool IsCompete(float fCatchRemainTime)
	{
		isCompete = !isBaseReach && 0f < RemainTime && fCatchRemainTime <= RemainTime;
		return isCompete;
	}

	/// <summary>
	/// The throw goes to nBase: a runner behind it whose run would take him to nBase or past it
	/// stops at the base before.
	/// </summary>
	public void EndBaseRun(int nBase)
	{
		if (targetBase < nBase && nBase <= nextBase)
		{
			SetNextBase(nBase - 1);
			isLimitRun = true;
		}
	}

	/// <summary> A run that starts with the cast (curving) motion: an overrun path, not a return or a steal. </summary>
	private bool IsUseCastMotion()
	{
		return !isBack && !isSteal && isOverrunMove;
	}

	/// <summary> Going back: near his base he steps back onto it, farther off he dives back. </summary>
	private void CheckBaseReachMotionDist()
	{
		float dist = GetDist(m_Player.GetPosition(), Utility.GetBasePos(currentBase));
		SetReachMotion(dist <= AIRunnerConstTBL.GetData(AIRunnerConstType.LEAD_DEFAULT_DISTANCE) ? ReachType.return_short_base : ReachType.lead_sliding);
		checkreachDist = true;
	}

	// 到達
	//-----------------------------------------------------------------------------------
	/// <summary>
	/// He is on the base he ran to: the judge calls him safe (or waits for the play's judgement),
	/// a runner sent further goes on, and a runner who scored leaves for the dugout.
	/// </summary>
	private void OnEnterreach()
	{
		isBaseReach = true;
		currentBase = targetBase;
		m_Player.SetPosition(Utility.GetBasePos(currentBase));

		switch (currentBase)
		{
			case 1: m_Player.runState = E_RUN_STATE.OnBase1B; break;
			case 2: m_Player.runState = E_RUN_STATE.OnBase2B; break;
			case 3: m_Player.runState = E_RUN_STATE.OnBase3B; break;
			case 4:
				m_Player.runState = E_RUN_STATE.OnBaseH;
				isScore = true;
				break;
		}

		m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 1);
		m_Manager.SetOnBaseRunner(currentBase, m_Player.playerRole, isJudgeResultWait, true);
		m_Manager.SetActiveRunEffect(m_Player.playerRole, false, false, Vector3.zero);

		if (isJudgeResultWait)
		{
			if (!m_Manager.workRunner.Contains(m_Player.playerRole))
				m_Manager.workRunner.Add(m_Player.playerRole);
			return;
		}

		CheckOnBaseReach();
		if (isOut)
			return;

		if (!isBack && currentBase < 4 && currentBase < nextBase)
		{
			SetTargetBase(nextBase);
			SetActionStatus(AttackStatus.run, true);
			return;
		}

		if (isScore)
		{
			SetActionStatus(AttackStatus.homebaseEnoughReach);
		}
	}

	// 走塁
	//-----------------------------------------------------------------------------------
	/// <summary>
	/// Moves him along his line (or overrun curve) until reachTime; on the way the AI decides once
	/// whether to take the next base too, and near the base he picks his slide.
	/// </summary>
	private void OnUpdaterun()
	{
		if (m_Timer.Time >= reachTime)
		{
			SetActionStatus(AttackStatus.reach);
			return;
		}

		if (isOverrunMove && stOverrun != null && !isIgnoreOverrunMove)
			UpdateOverrunMove();
		else
			UpdateLinearMove();

		if (isBack)
			return;

		if (IsEnableRunCheck(GetDist(m_vOrigPos, m_Player.GetPosition())))
		{
			isCheckRun = false;
			if (nextBase <= targetBase && IsEnableRun(false))
			{
				m_Manager.SetChangeToBase(m_Player.playerRole, true, targetBase + 1);
				SetNextBase(targetBase + 1);
			}
		}

		if (!checkreachDist && GetDist(m_Player.GetPosition(), m_TargetPos) <= REACH_MOTION_CHECK_DIST)
		{
			checkreachDist = true;
			CheckReachMotionDist2Run();
		}
	}

	// 帰塁
	//-----------------------------------------------------------------------------------
	/// <summary> After a pitch with no ball in play he goes back from his lead to the base he started on. </summary>
	private void OnEnterreturnbase()
	{
		isBack = true;
		isBaseReach = false;
		SetTargetBase(startBase, true);
		SetNextBase(startBase);
		m_Manager.SetAheadBase(m_Player.playerRole, startBase);

		m_Player.SetGoalPosition(Utility.GetBasePos(startBase));
		speed = CalcRunnerSpeed(false, -1);
		SetLinearMove(m_Player.GetPosition(), m_Player.GetGoalPosition(), false);
		CheckBaseReachMotionDist();

		m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 0);
		m_Player.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tMove.ToString(), true, 1);
		m_Timer.Active = true;
	}

	/// <summary> Once back on his base he waits for the next pitch. </summary>
	private void OnUpdatereturnbase()
	{
		if (m_Timer.Time >= reachTime)
		{
			m_Player.SetPosition(m_TargetPos);
			isBaseReach = true;
			m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 1);
			SetActionStatus(AttackStatus.wait);
			return;
		}

		UpdateLinearMove();
	}
}
