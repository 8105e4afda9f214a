/*
 * Decides whether an attacking runner should try for the next base and moves the runner each frame
 * along a straight line or a quadratic Bezier curve. IsEnableRun and IsEnableRunBaseReachChecher
 * compare a predicted throw-arrival time with a predicted runner time, and
 * CheckHitBallType2Overrun gates overruns by hit-ball type, out count and catch state. The Set
 * methods fill the shared fields m_vOrigPos, m_TargetPos, reachTime, stOverrun and listSection,
 * and the Update methods read them against m_Timer.Time, so a Set call has to come before its
 * matching Update. SetOverrunPathData fills listOverRunMove, and SetOverrunMove reads it at
 * overrunDataIndex.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 攻撃側選手のAI・攻撃AI
/// </summary>
public partial class PlayerAIAttack : PlayerAI
{
    /// <summary>
    /// 塁を走る事が可能か判定
    /// </summary>
    public bool IsEnableRun( bool bNextRunnerChecker = false )
    {
        // Refuses when the next base index would pass 4. For example, targetBase 4 gives 5, so it
        // returns false without calling CheckRunMoveStop.
        if (targetBase + 1 > 4)
        {
            return false;
        }

        /// 進塁不可・オーバーラン不可の場合は走塁を止める
        if (m_Manager.IsEnableRun2TargetBase(m_Player.playerRole, targetBase + 1, true, true) == false
            || CheckHitBallType2Overrun() == false
            || isEnableOverRun == false)
        {
            // If the manager forbids the next base, the hit type forbids an overrun, or
            // isEnableOverRun is off, the manager is told to stop the run at targetBase before
            // returning false.
            m_Manager.CheckRunMoveStop(m_Player.playerRole, targetBase);
            return false;
        }

        // The flag picks the throw estimate. The new path adds Default_Tag_Timing to
        // CalcExpectedThrowTime. The old path starts from the infielder throw-motion time and adds
        // the remaining throw time.
        float fExpectedHumanTime = 0f;

        //送球予測時間
        if (DefenseConst_No_TBL.THROW_EXPECT_NEW_VERSION)
        {
            /// 送球到達予測時間
            fExpectedHumanTime = DefenseAIUtility.CalcExpectedThrowTime((targetBase + 1), true) + DefenseConst_No_TBL.Default_Tag_Timing;
        }
        else
        {
            /// 送球到達予測時間（初期値だと仮定・返球）
            fExpectedHumanTime = DefenseConst_No_TBL.Throw_Motion_Time_Infielder;

            // While a hit ball is still uncaught, the remaining time is measured from CurTime.
            // Otherwise it is measured from CatchTargetTime.
            if (Match.Instance.gameMgr.defenseAIMgr.CatchType == BALL_CATCH_TYPE.Hitball && Match.Instance.gameMgr.defenseAIMgr.BallCatchDone == false)
            {
                //送球後の送球到達予想時間
                fExpectedHumanTime += Match.Instance.gameMgr.defenseAIMgr.GetExpectedThrowTime((targetBase + 1), false) - Match.Instance.gameMgr.defenseAIMgr.CurTime;
            }
            else
            {
                fExpectedHumanTime += Match.Instance.gameMgr.defenseAIMgr.GetExpectedThrowTime((targetBase + 1), true) - Match.Instance.gameMgr.defenseAIMgr.CatchTargetTime;
            }
        }

        /// 走力により加速
        float fMaxTimeAir = Match.Utility.CalcStatus(AIRunnerConstTBL.GetData(AIRunnerConstType.ADVANCE_Run_Max), AIRunnerConstTBL.GetData(AIRunnerConstType.ADVANCE_Run_Min), m_Player.playerStatus.GetStatus(Match.PlayerStatusType.C_Speed));

        // Runner time is built from two legs: from the current position to the base after
        // currentBase, then from that base to the base after targetBase. The speed-based
        // fMaxTimeAir is subtracted from their sum.
        float fExpectedRunnerTime = Match.Instance.gameMgr.playerMgr.runnerMgr.GetExpectedRunTime(this, m_Player.GetPosition(), Match.Utility.GetBasePos(currentBase + 1), false, false);

        /// 到達予測時間
        float fExpectedRunnerTimeAir = Match.Instance.gameMgr.playerMgr.runnerMgr.GetExpectedRunTime(this, Match.Utility.GetBasePos(currentBase + 1), Match.Utility.GetBasePos(targetBase + 1), true, false);

        // Example: legs of 2.0 and 3.5 with fMaxTimeAir 0.5 give 5.0. A throw predicted at 5.2
        // then makes the method return true.
        float fExpectedRunnerGroundTime = fExpectedRunnerTime + fExpectedRunnerTimeAir - fMaxTimeAir;

        // These log calls only report values and change no result.
        Debug.LogWarningFormat("({0})(TIME_GROUND) 速度：{1} / (Time)ボール位置取りでランナー到達予測：{2} / (Time)送球後取りでランナー到達予測：{3} / 結果：{4}", m_Player.playerRole, currentBase + 1, fExpectedRunnerTime, targetBase + 1, fExpectedRunnerTimeAir, fExpectedRunnerTime + fExpectedRunnerTimeAir);

        Debug.LogWarningFormat("({0})(SPEED) 走力：{1} / 加速時間：{2}", m_Player.playerRole, m_Player.playerStatus.GetStatus(Match.PlayerStatusType.C_Speed), fMaxTimeAir);

        Debug.LogWarningFormat("({0})(TIME) 速度：{1}/ 送球到達予測：{2} / ランナー到達予測：{3}", m_Player.playerRole, fExpectedRunnerGroundTime, fExpectedHumanTime, fExpectedHumanTime > fExpectedRunnerGroundTime, fExpectedHumanTime > fExpectedRunnerTime + fExpectedRunnerTimeAir);

        Debug.LogWarningFormat("(TIME_FULL) 経過時間：{0} / 塁間 : {1} -> {2}",
            fExpectedRunnerTime + fExpectedRunnerTimeAir + Match.Instance.gameMgr.defenseAIMgr.CurTime, startBase, targetBase + 1);

        // The comparison is strict, so a throw and a runner predicted to arrive at the same time
        // counts as not running.
        return (fExpectedHumanTime > fExpectedRunnerGroundTime);
    }

    /// <summary>
    /// Uses the same throw estimate, but aimed at currentBase+1, against a single leg from
    /// currentBase to currentBase+1. Unlike IsEnableRun, it skips the manager, hit-type and overrun
    /// checks and never stops the run.
    /// </summary>
    public bool IsEnableRunBaseReachChecher()
    {
        float fExpectedHumanTime = 0f;
        float fExpectedRunnerTimeRaw = 0;

        /// 送球予測時間
        if (DefenseConst_No_TBL.THROW_EXPECT_NEW_VERSION)
        {
            /// 送球到達予測時間
            fExpectedHumanTime = DefenseAIUtility.CalcExpectedThrowTime((currentBase + 1), true) + DefenseConst_No_TBL.Default_Tag_Timing;
        }
        else
        {
            /// 送球到達予測時間（初期値だと仮定・返球）
            fExpectedHumanTime = DefenseConst_No_TBL.Throw_Motion_Time_Infielder;

            if (Match.Instance.gameMgr.defenseAIMgr.CatchType == BALL_CATCH_TYPE.Hitball && Match.Instance.gameMgr.defenseAIMgr.BallCatchDone == false)
            {
                //送球後の送球到達予想時間
                fExpectedHumanTime += Match.Instance.gameMgr.defenseAIMgr.GetExpectedThrowTime((currentBase + 1), false) - Match.Instance.gameMgr.defenseAIMgr.CurTime;
            }
            else
            {
                fExpectedHumanTime += Match.Instance.gameMgr.defenseAIMgr.GetExpectedThrowTime((currentBase + 1), true) - Match.Instance.gameMgr.defenseAIMgr.CatchTargetTime;
            }
        }

	    /// 走力により加速
        float fMaxTime = Match.Utility.CalcStatus(AIRunnerConstTBL.GetData(AIRunnerConstType.ADVANCE_Run_Max), AIRunnerConstTBL.GetData(AIRunnerConstType.ADVANCE_Run_Min), m_Player.playerStatus.GetStatus(Match.PlayerStatusType.C_Speed));
        // The raw leg time is kept apart from the speed-reduced time so the log can show both
        // comparisons.
        fExpectedRunnerTimeRaw = Match.Instance.gameMgr.playerMgr.runnerMgr.GetExpectedRunTime(this, Match.Utility.GetBasePos(currentBase), Match.Utility.GetBasePos(currentBase + 1), true, true);
        float fExpectedRunnerTime = fExpectedRunnerTimeRaw - fMaxTime;

        Debug.LogWarningFormat("({0})(TIME) 速度：{1}/ 送球到達予測：{2} / ランナー到達予測：{" +
        "3} / (Speed)ランナー到達予測：{4}", m_Player.playerRole, fExpectedRunnerTime, fExpectedHumanTime, fExpectedHumanTime > fExpectedRunnerTime, fExpectedHumanTime > fExpectedRunnerTimeRaw);

        Debug.LogWarningFormat("(TIME_FULL) 到達時間：{0} / 塁間 : {1} -> {2}",
            fExpectedRunnerTimeRaw + Match.Instance.gameMgr.defenseAIMgr.CurTime, startBase, targetBase + 1);

        return (fExpectedHumanTime > fExpectedRunnerTime);
    }

    /// <summary>
    /// 初期値のセット
    /// </summary>
    public void SetTurn()
    {
        // The overrun state is reset and the list is cleared, so the next SetOverrunMove rebuilds
        // the path from index 0.
        overrunDataIndex = 0;
        overrunCnt = 0;
        isOverrunMove = false;
        isEndMotion = false;
        reachTime = 0.0f;
        motionFadeDist = 0.0f;
        isBaseReach = false;
        stOverrun = null;


        listOverRunMove.Clear();

        /// オーバーランを行うならデータをセットしておく
        if (stOverrun != null)
        {
            isIgnoreOverrunMove = true;
        }

        // Fires the tTurn trigger and resets nReachType to 0 before the target base is recomputed.
        m_Player.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tTurn.ToString(), true, 1);
        m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nReachType.ToString(), 0);

        /// 次に到達する予定のベースを計算
        SetTargetBase((isBack ? currentBase : currentBase + 1));

        // Each run state is swapped between heading for the next base and returning to the
        // previous one. For example, RunTo3B becomes Return2B and Return2B becomes RunTo3B. Any
        // other state is left as it is.
        switch (m_Player.runState)
        {
            case E_RUN_STATE.RunTo2B:
                m_Player.runState = E_RUN_STATE.Return1B;
                break;
            case E_RUN_STATE.RunTo3B:
                m_Player.runState = E_RUN_STATE.Return2B;
                break;
            case E_RUN_STATE.RunToH:
                m_Player.runState = E_RUN_STATE.Return3B;
                break;
            case E_RUN_STATE.Return1B:
                m_Player.runState = E_RUN_STATE.RunTo2B;
                break;
            case E_RUN_STATE.Return2B:
                m_Player.runState = E_RUN_STATE.RunTo3B;
                break;
            case E_RUN_STATE.Return3B:
                m_Player.runState = E_RUN_STATE.RunToH;
                break;
        }
    }

    /// <summary>
    /// 与えられたスタート・到達位置に対し、直線移動を行います
    /// </summary>
    public void SetLinearMove(Vector3 vStartPos, Vector3 vTargetPos, bool bIgnoreLookat = false )
    {
        // reachTime grows with both distance and speed. For example, a distance of 20 and a speed
        // of 30 give (20*30)/100 = 6.0.
        m_vOrigPos = vStartPos;
        m_TargetPos = vTargetPos;

        float fDist = Vector3.Distance(m_vOrigPos, m_TargetPos);

        reachTime = (fDist * speed) / 100.0f;

        if (bIgnoreLookat == false)
        {
            SetPlayerLookAt(vTargetPos);
        }
    }

    /// <summary>
    /// reachTime is not touched here, so UpdateLinearMove uses whatever value was set before this
    /// call.
    /// </summary>
    public void SetLinearMoveAny(Vector3 vStartPos, Vector3 vTargetPos, bool bIgnoreLookat = false)
    {
        m_vOrigPos = vStartPos;
        m_TargetPos = vTargetPos;

        if (bIgnoreLookat == false)
        {
            SetPlayerLookAt(vTargetPos);
        }
    }

    public void SetOverrunMove()
    {
        /// 経路データが無ければ作成する
        if (listOverRunMove.Count == 0)
        {
            // An empty list with an advanced index resets the index to 0 and rebuilds from
            // currentBase. With index 0 it builds from currentBase, and with a negative index it
            // builds from startBase.
            if (0 < overrunDataIndex)
            {
                overrunDataIndex = 0;
                SetOverrunPathData(true, currentBase);
            }
            else
            {
                SetOverrunPathData(true, (overrunDataIndex == 0 ? currentBase : startBase));
            }
        }

        isOverrunMove = true;

        // If the index is outside the list, for example because every table row was missing,
        // stOverrun becomes null and the runner moves in a straight line to the goal position.
        if (overrunDataIndex < listOverRunMove.Count && 0 <= overrunDataIndex)
        {
            stOverrun = listOverRunMove[overrunDataIndex];
        }
        else
        {
            stOverrun = null;
        }

        //合計距離
        fTotalDist = 0.0f;
        listSection.Clear();

        //オーバーランが無効なら直線移動
        if (stOverrun == null)
        {
            isOverrunMove = false;
            SetLinearMove(m_Player.GetPosition(), m_Player.GetGoalPosition());
            return;
        }

        // When startBase is nonzero, the curve starts at the runner's current position and 3.0 is
        // taken off fTotal before reachTime is derived. When startBase is 0, the curve starts at
        // vSrc.
        m_vOrigPos = (startBase != 0 ? m_Player.GetPosition() : stOverrun.vSrc);
        m_TargetPos = stOverrun.vDst;
        overrunStartPos = m_vOrigPos;
        overrunTime = 0;

        reachTime = ((stOverrun.fTotal - (startBase != 0 ? 3.0f : 0.0f)) * speed) / 100.0f;

        //曲線を20区間に分けて各区間の距離を格納する
        Vector3 vPrev = (startBase != 0 ? m_Player.GetPosition() : stOverrun.vSrc);
        // Samples B(t) = (1-t)²·start + 2t(1-t)·vMid + t²·target at t = 0.05, 0.10, … 1.0 and
        // stores the 20 chord lengths. UpdateOverrunMove turns distance travelled back into t with
        // these lengths, so movement along the curve keeps an even pace.
        for (float fStep = 1.0f; fStep <= 20.0f; fStep++)
        {
            float fRate = fStep / 20.0f;

            Vector3 Org = overrunStartPos * ((1f - fRate) * (1f - fRate));
            Vector3 Mid = (stOverrun.vMid * 2f * fRate * (1f - fRate));
            Vector3 End = (m_TargetPos * fRate * fRate);
            Vector3 vPoint = Org + Mid + End;

            float fSection = Vector3.Distance(vPrev, vPoint);
            vPrev = vPoint;

            listSection.Add(fSection);
            fTotalDist += fSection;
        }
    }

    /// <summary>
    /// 経路をそれぞれS_OverrunのListへ摘要する
    /// </summary>
    public void SetOverrunPathData(bool bActive, int nStartBase)
    {
        // The list is cleared first, so bActive false leaves it empty.
        listOverRunMove.Clear();

        if (bActive == false)
        {
            return;
        }

        int extFor = 0;
        S_Overrun overDataDetail;
        OverrunPathData overData;
        // Queries the table with (nStartBase, extFor+1) for each extFor from nStartBase to 3. For
        // example, nStartBase 1 queries (1,2), (1,3) and (1,4). Missing rows are skipped, so list
        // positions need not match base numbers.
        for (extFor = nStartBase; extFor < 4; extFor++)
        {
            overData = OverrunPathTBL.GetData(nStartBase, (extFor + 1));
            if (overData == null)
            {
                continue;
            }

            overDataDetail = new S_Overrun();
            // For extFor 0 the source is the player's current position, not a base position.
            overDataDetail.vSrc = (extFor == 0 ? m_Player.GetPosition() : Match.Utility.GetBasePos(extFor));
            overDataDetail.vDst = Match.Utility.GetBasePos(extFor + 1);
            overDataDetail.fBZAngle = overData.fMidAngle;
            overDataDetail.fBZDist = overData.fMidDist;
            overDataDetail.fDist = overData.fStartDist;
            overDataDetail.vMid = overData.vMidPos;
            overDataDetail.fTotal = overData.fTotalDist;
            listOverRunMove.Add(overDataDetail);
        }
    }

    public void UpdateLinearMove()
    {
        // Past reachTime the runner snaps to the target, and at time 0 or less it holds at the
        // origin. In between it interpolates by Time/reachTime. For example, Time 1.5 with
        // reachTime 6 puts the runner 25% of the way.
        if (m_Timer.Time > reachTime)
        {
            m_Player.SetPosition(m_TargetPos);
        }
        else
        {
            if (m_Timer.Time > 0f)
            {
                Vector3 posTmp = m_vOrigPos + (m_TargetPos - m_vOrigPos) * (m_Timer.Time / reachTime);
                m_Player.SetPosition(posTmp);
            }
            else
            {
                m_Player.SetPosition(m_vOrigPos);
            }
        }
    }

    public void UpdateOverrunMove()
    {
        if (m_Timer.Time > reachTime)
        {
            m_Player.SetPosition(m_TargetPos);
            return;
        }

        if (m_Timer.Time <= 0f)
        {
            m_Player.SetPosition(m_vOrigPos);
            return;
        }

        // While the runner is farther from the target than fDist, with fDist nonzero, it moves
        // straight along vSrc→vDst. overrunTime and overrunStartPos record the last straight
        // point, so the curve starts there.
        float fDistToTarget = Vector3.Distance(m_TargetPos, m_Player.GetPosition());

        //曲線開始位置までは直線移動
        if (stOverrun.fDist != 0f && stOverrun.fDist < fDistToTarget)
        {
            overrunTime = m_Timer.Time;
            Vector3 pos = stOverrun.vSrc + (stOverrun.vDst - stOverrun.vSrc) * (m_Timer.Time / reachTime);
            overrunStartPos = pos;

            SetPlayerLookAt(pos);
            m_Player.SetPosition(pos);
            return;
        }

        // 曲線に入ってからの進行割合
        float fRate = (m_Timer.Time - overrunTime) / (reachTime - overrunTime);
        float callDist = fTotalDist * fRate;
        float fSumDist = 0.0f;
        float fPrevDist = 0.0f;
        float curveRate = 1.0f;

        // 区間距離の配列から、進行距離に当たる曲線上の位置を求める
        for (int sectionIdx = 0; sectionIdx < 20; sectionIdx++)
        {
            fSumDist += listSection[sectionIdx];
            if (callDist <= fSumDist)
            {
                curveRate = sectionIdx / 20.0f + (callDist - fPrevDist) / listSection[sectionIdx] / 20.0f;
                break;
            }
            fPrevDist += listSection[sectionIdx];
        }

        //計算
        Vector3 Org = (overrunStartPos * ((1f - curveRate) * (1f - curveRate)));
        //布石
        Vector3 Mid = (stOverrun.vMid * 2f * curveRate * (1f - curveRate));
        //オーバーラン位置
        Vector3 End = (stOverrun.vDst * curveRate * curveRate);

        SetPlayerLookAt(Org + Mid + End);
        m_Player.SetPosition(Org + Mid + End, false);
    }

    /// <summary>
    /// 撤退時の計算
    /// </summary>
    public void UpdateDugOutMove()
    {
        // The time share is used directly as the Bezier parameter, without the section table, so
        // speed along this path varies.
        float fTime = m_Timer.Time / reachTime;

        Vector3 first = overrunDugout.vSrc * ((1f - fTime) * (1f - fTime));
        //布石
        Vector3 mid = (overrunDugout.vMid * 2f * fTime * (1f - fTime));
        //オーバーラン位置
        Vector3 end = (overrunDugout.vDst * fTime * fTime);

        SetPlayerLookAt(first + mid + end);

        m_Player.SetPosition(first + mid + end, false);
    }

    /// <summary>
    /// 打球の種類からオーバーランを許可するか判定
    /// </summary>
    public bool CheckHitBallType2Overrun()
    {
        HITBALL_CATCH_TYPE type = m_Manager.hitBallType;

        switch (type)
        {
            case HITBALL_CATCH_TYPE.EasyOutfieldFly_Short://CatchType.Fly
            case HITBALL_CATCH_TYPE.EasyOutfieldFly_Long://CatchType.Fly
                return (Match.Instance.gameMgr.gameInfo.outCount == 2);/////1アウトの時にオーバーランを許可していたが送球できないから2アウトの時だけ許可する。
            

            case HITBALL_CATCH_TYPE.HardInfieldFly://CatchType.Run
            case HITBALL_CATCH_TYPE.HardInfieldGround://CatchType.RunGround
                // A caught hard infield ball breaks out of the switch to the ball-impact check
                // below, instead of returning.
                if (m_Manager.isCatch == false)
                {
                    return true;
                }
                break;

            case HITBALL_CATCH_TYPE.HardOutfieldFly://CatchType.Run
                // A hard outfield fly allows the overrun with two outs or while uncaught.
                // Otherwise it falls through to the impact check.
                if (Match.Instance.gameMgr.gameInfo.outCount == 2)//2アウトの時は許可する。
                {
                    return true;
                }
                if (m_Manager.isCatch == false)
                {
                    return true;
                }
                break;
                
            case HITBALL_CATCH_TYPE.InfieldLineDrive://CatchType.RunGround
                return false;

            case HITBALL_CATCH_TYPE.EasyInfieldGround://CatchType.RunGround
                return false;
                
            case HITBALL_CATCH_TYPE.InfieldGroundHit://CatchType.RunGround
            case HITBALL_CATCH_TYPE.OutfieldHit_Short://CatchType.RunGround
            case HITBALL_CATCH_TYPE.OutfieldHit_Long://CatchType.RunGround
                return true;
                
        }

        // Types not handled above, and caught hard balls, allow the overrun only once ballPhysics
        // reports that the ball has impacted.
        bool isFallingBall = Match.Instance.gameMgr.ballMgr.ballPhysics.IsImpacted();

        return isFallingBall;
    }
}
