/*
 * Partial PlayerAIAttack members for base running: editor gizmos that draw each overrun path as a
 * straight run blending into a quadratic Bezier curve, a runner's 100 meter time derived from the
 * speed status, base arrival reports for this player and each queued runner, and checks for
 * whether an AI runner may choose to advance or should switch to a slide when the ball nears its
 * target base. GetDist gives the horizontal distance that the slide check uses.
 */
using UnityEngine;
using Match;

public partial class PlayerAIAttack : PlayerAI
{
    public void OnDrawGizmos()
    {
        Gizmos.color = Color.black;
        Gizmos.DrawLine(m_vOrigPos, m_TargetPos);

        Vector3 v0, v1, v2, vStart, vLinear, vCurve, vPrev;
        float fDist, moveTime, ct, ctStart, u;

        for (int i = 0; i < listOverRunMove.Count; i++)
        {
            if (listOverRunMove[i] == null)
                continue;

            v0 = listOverRunMove[i].vSrc;
            v1 = listOverRunMove[i].vDst;
            v2 = listOverRunMove[i].vMid;
            vStart = v0;
            fDist = listOverRunMove[i].fDist;
            // Sampling time grows with path length: a 30 unit path gives moveTime 3, drawn in 0.01
            // steps as about 300 segments.
            moveTime = Vector3.Distance(v0, v1) * 10f / 100f;

            Gizmos.color = Color.blue;
            vLinear = v0;
            if (fDist == 0)
            {
                Gizmos.DrawLine(v0, v1);
            }
            else
            {
                vLinear = v1 - v0;
                vLinear.Normalize();
                // Places vLinear fDist short of v1 along the straight line; with a 27 unit path
                // and fDist 5 it lands 22 units from v0, where the curve begins.
                vLinear *= Vector3.Distance(v1, v0) - fDist;
                vLinear += v0;
                Gizmos.DrawLine(v0, vLinear);
            }

            Gizmos.color = Color.red;
            Gizmos.DrawLine(vLinear, v2);
            Gizmos.DrawLine(v2, v1);
            Gizmos.color = Color.yellow;

            vPrev = v0;
            ctStart = 0;
            for (ct = 0; ct < moveTime; ct += 0.01f)
            {
                // While the last sample is still farther than fDist from v1, the path stays
                // straight and ctStart and vStart keep moving forward, so the curve starts from
                // the last straight sample.
                if (fDist != 0 && fDist < Vector3.Distance(v1, vPrev))
                {
                    ctStart = ct;
                    vCurve = v0 + (v1 - v0) * (ct / moveTime);
                    vStart = vCurve;
                }
                else
                {
                    // Rescales the remaining time to 0..1 so the curve reaches v1 exactly at
                    // moveTime.
                    u = (ct - ctStart) / (moveTime - ctStart);
                    // Quadratic Bezier from vStart to v1 with vMid as the control point.
                    vCurve = vStart * (1 - u) * (1 - u) + v2 * 2 * u * (1 - u) + v1 * u * u;
                }
                Gizmos.DrawLine(vPrev, vCurve);
                vPrev = vCurve;
            }
        }

        // The dugout overrun is drawn as a single curve with no straight part.
        v0 = overrunDugout.vSrc;
        v1 = overrunDugout.vDst;
        v2 = overrunDugout.vMid;
        moveTime = Vector3.Distance(v0, v1) * 10f / 100f;

        Gizmos.color = Color.red;
        Gizmos.DrawLine(v0, v2);
        Gizmos.DrawLine(v2, v1);
        Gizmos.color = Color.yellow;

        vPrev = v0;
        for (ct = 0; ct < moveTime; ct += 0.01f)
        {
            u = ct / moveTime;
            vCurve = v0 * (1 - u) * (1 - u) + v2 * 2 * u * (1 - u) + v1 * u * u;
            Gizmos.DrawLine(vPrev, vCurve);
            vPrev = vCurve;
        }
    }

    //////////////////////////////////////////////////
    // 走者実行速度取得
    //////////////////////////////////////////////////
    public float CalcRunnerSpeed(bool bRun, int expectedIndex = -1)
    {
        float fPlayerSpeed = m_Player.playerStatus.GetStatus(PlayerStatusType.R_SpeedTime);

        // Any explicit expectedIndex selects that overrun entry; only -1 uses the current
        // overrunDataIndex.
        int overrunIndex = (expectedIndex == -1) ? overrunDataIndex : expectedIndex;

        // The result depends only on this speed status; the R_SpeedTime value read above is
        // replaced by the Lerp below.
        float fSrcParam = m_Player.playerStatus.GetStatus(PlayerStatusType.C_Speed);

        //追加定数
        if (bRun)
            fSrcParam *= (m_Player.isBatter) ? AIRunnerConstTBL.GetData((AIRunnerConstType)(6 + overrunIndex)) : AIRunnerConstTBL.GetData((AIRunnerConstType)(10 + overrunIndex));
        else
            fSrcParam *= (m_Player.isBatter) ? AIRunnerConstTBL.GetData(AIRunnerConstType.RunnerSpeedRevision1_B) : AIRunnerConstTBL.GetData(AIRunnerConstType.RunnerSpeedRevision1);

        //上限と下限の定数
        float fMinStatus = Singleton<GameGlobal>.Inst.minStatusLimit;
        float fMaxStatus = Singleton<GameGlobal>.Inst.maxStatusLimit;

        float fSpeedRatio = Utility.Ratio(fMinStatus, fMaxStatus, fSrcParam);

        //走者の走るスピードを適応
        fPlayerSpeed = Mathf.Lerp(AIRunnerConstTBL.GetData(AIRunnerConstType.WorstBaseRun100MeterTime), AIRunnerConstTBL.GetData(AIRunnerConstType.BestBaseRun100MeterTime), fSpeedRatio);
        return fPlayerSpeed;
    }

    public void CheckOnBaseReach()
    {
        // No report is made for an out runner, while a judgment is pending, or before the base is
        // reached.
        if (isOut)
            return;

        if (isJudgeResultWait)
            return;

        if (!isBaseReach)
            return;

        Match.Instance.gameMgr.OnJudgeReport(AI_REPORT.eAR_ATTACKER_BASE_REACH, m_Player, null);

        int iRunnerBase = 0;
        // 走者の処理
        while (iRunnerBase < m_Manager.workRunner.Count)
        {
            PlayerAIAttack runner = m_Manager.GetRunner(m_Manager.workRunner[iRunnerBase]);

            if (runner != null)
            {
                // The state is saved so each runner can be reported with a temporary state (a
                // returning variant offset by 4, or RunToH from home) and then restored; isScore
                // stays set.
                E_RUN_STATE state = runner.m_Player.runState;
                switch (runner.m_Player.runState)
                {
                    case E_RUN_STATE.OnBase1B:
                        runner.m_Player.runState = !runner.isBack ? E_RUN_STATE.OnBase1B : E_RUN_STATE.OnBase1B + 4;
                        break;
                    case E_RUN_STATE.OnBase2B:
                        runner.m_Player.runState = !runner.isBack ? E_RUN_STATE.OnBase2B : E_RUN_STATE.OnBase2B + 4;
                        break;
                    case E_RUN_STATE.OnBase3B:
                        runner.m_Player.runState = !runner.isBack ? E_RUN_STATE.OnBase3B : E_RUN_STATE.OnBase3B + 4;
                        break;
                    case E_RUN_STATE.OnBaseH:
                        runner.m_Player.runState = E_RUN_STATE.RunToH;
                        runner.isScore = true;
                        break;
                }

                // Entries are cleared to ePP_NONE rather than removed, so the index loop keeps its
                // length and each runner is reported once.
                m_Manager.workRunner[iRunnerBase] = E_PLAYER_POSITION.ePP_NONE;
                Match.Instance.gameMgr.OnJudgeReport(AI_REPORT.eAR_ATTACKER_BASE_REACH, runner.m_Player, null);
                runner.m_Player.runState = state;
            }

            iRunnerBase++;
        }
    }

    public void SetTurnEndTime_ForDefenseAI(float fTime)
    {
        // Stores an absolute deadline on the defense AI clock, not a duration.
        turnEndTimeForDefenseAI = fTime + Singleton<GameGlobal>.Inst.defenseAIMgr.CurTime;
    }

    /// <summary>
    /// 任意で走るタイミングの判定
    /// </summary>
    /// <returns><c>true</c>, if enable run check was ised, <c>false</c> otherwise.</returns>
    public bool IsEnableRunCheck(float fDist)
    {	
        // Only AI runners past the NextBaseRunJudgment distance may advance by choice, and a
        // runner heading back may not during a tag-up scene.
        if (isAI)    
        {
            if (fDist >= AIRunnerConstTBL.GetData(AIRunnerConstType.NextBaseRunJudgment))
            {
                if (isBack && Match.Instance.gameMgr.playerMgr.runnerMgr.bTagupScene)return false;
                

                return isCheckRun;
            }
        }
        return false;
    }

    public void CheckReachMotionDist2Run()
    {
       PlayerAnimatorParameterManager parameterMgr = m_Player.parameter;
       ReachType motionType = (ReachType)parameterMgr.GetParameterINT( E_PARAMETER_ATTACKER.nReachType.ToString() );

        // A runner already in a bent-leg slide keeps that motion.
        if (motionType == ReachType.sld_bent_leg)
        {
            return;
        }

        float dist = GetDist(Match.Instance.gameMgr.ballMgr.GetBallPos(), Utility.GetBasePos(targetBase));

        // Within 20 units of the ball horizontally, home (base 4) uses the base-touch slide and
        // other bases a head-first slide.
        if (dist < 20f)
        {
            if (targetBase == 4)
            {
                SetReachMotion(ReachType.sld_base_touchHB);
                return;
            }
            else
            {
                SetReachMotion(ReachType.sld_head_first);
                return;
            }
        }
    }

    public float GetDist(Vector3 src, Vector3 dst)
	{
		// Height is ignored; src and dst are struct copies, so the caller's vectors are unchanged.
		src.y = 0f;
		dst.y = 0f;
		return Vector3.Distance(src, dst);
	}
}
