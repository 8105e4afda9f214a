/*
 * Runs the attacking runner's state machine by routing enter, update and exit hooks to per-state
 * handlers chosen from the current actionStatus, and implements the wait state. Each dispatcher
 * reads actionStatus when it is called, so the handler that runs depends on its value at that
 * moment, and a value with no case runs nothing. Exit also stops m_Timer before the state's own
 * exit handler runs. Entering wait resets base targets, overrun data and all run flags, then sets
 * the run state and facing from the player's role.
 */
using Match;
using UnityEngine;

/// <summary>
/// 攻撃側AI
/// </summary>
public partial class PlayerAIAttack : PlayerAI
{
    /// <summary>
    /// Runs the entry handler for the state now held in actionStatus.
    /// </summary>
    protected void OnEnterStatus()
    {
        switch (actionStatus)
        {
            case AttackStatus.wait: OnEnterwait(); break;
            case AttackStatus.run: OnEnterrun(); break;
            case AttackStatus.reach: OnEnterreach(); break;
            case AttackStatus.halfway: OnEnterhalfway(); break;
            case AttackStatus.turn: OnEnterturn(); break;
            case AttackStatus.steal: OnEntersteal(); break;
            case AttackStatus.returnbase: OnEnterreturnbase(); break;
            case AttackStatus.moveStop: OnEntermoveStop(); break;
            case AttackStatus.moveDugout: OnEntermoveDugout(); break;
            case AttackStatus.leadreturn: OnEnterleadreturn(); break;
            case AttackStatus.homebaseEnoughReach: OnEnterhomebaseEnoughReach(); break;
            case AttackStatus.runSlowmovePos: OnEnterrunSlowmovePos(); break;
            case AttackStatus.walkTo1B: OnEnterwalkTo1B(); break;
            case AttackStatus.runStop: OnEnterrunStop(); break;
        }
    }

    /// <summary>
    /// Per-frame dispatch for the current state. Wait's handler is empty, so a waiting runner does
    /// nothing here.
    /// </summary>
    protected void OnUpdateStatus()
    {
        switch (actionStatus)
        {
            case AttackStatus.wait: OnUpdatewait(); break;
            case AttackStatus.run: OnUpdaterun(); break;
            case AttackStatus.reach: OnUpdatereach(); break;
            case AttackStatus.halfway: OnUpdatehalfway(); break;
            case AttackStatus.turn: OnUpdateturn(); break;
            case AttackStatus.steal: OnUpdatesteal(); break;
            case AttackStatus.returnbase: OnUpdatereturnbase(); break;
            case AttackStatus.moveStop: OnUpdatemoveStop(); break;
            case AttackStatus.moveDugout: OnUpdatemoveDugout(); break;
            case AttackStatus.leadreturn: OnUpdateleadreturn(); break;
            case AttackStatus.homebaseEnoughReach: OnUpdatehomebaseEnoughReach(); break;
            case AttackStatus.runSlowmovePos: OnUpdaterunSlowmovePos(); break;
            case AttackStatus.walkTo1B: OnUpdatewalkTo1B(); break;
            case AttackStatus.runStop: OnUpdaterunStop(); break;
        }
    }

    /// <summary>
    /// Stopping the timer before the switch means no state's exit handler has to stop it itself.
    /// </summary>
    protected void OnExitStatus()
    {
        // 状態Exit.
        m_Timer.Active = false;

        switch (actionStatus)
        {
            case AttackStatus.wait: OnExitwait(); break;
            case AttackStatus.run: OnExitrun(); break;
            case AttackStatus.reach: OnExitreach(); break;
            case AttackStatus.halfway: OnExithalfway(); break;
            case AttackStatus.turn: OnExitturn(); break;
            case AttackStatus.steal: OnExitsteal(); break;
            case AttackStatus.returnbase: OnExitreturnbase(); break;
            case AttackStatus.moveStop: OnExitmoveStop(); break;
            case AttackStatus.moveDugout: OnExitmoveDugout(); break;
            case AttackStatus.leadreturn: OnExitleadreturn(); break;
            case AttackStatus.homebaseEnoughReach: OnExithomebaseEnoughReach(); break;
            case AttackStatus.runSlowmovePos: OnExitrunSlowmovePos(); break;
            case AttackStatus.walkTo1B: OnExitwalkTo1B(); break;
            case AttackStatus.runStop: OnExitrunStop(); break;
        }
    }

    #region WAIT.
    void OnEnterwait()
    {
        SetDefaultPositionBase();

        // All three base targets start equal, so the runner counts as standing on its starting
        // base with nowhere to go.
        currentBase = startBase;
        nextBase = startBase;
        targetBase = startBase;
        overrunCnt = 0;
        overrunDataIndex = 0;
        stOverrun = null;
        // -1 means no required base. It is replaced just below when the runner is forced.
        mustBase = -1;
        motionFadeDist = 0.0f;
        fStealDelayTime = 0.0f;
        fStealTick = 0.0f;

        // 強制走者当たってるかのチェック.
        if (m_Manager != null)
        {
            // isForce is read straight after this check, so the check has to come first.
            m_Manager.CheckForcePlayer();
            if (isForce)
            {
                // A forced runner must reach the next base, e.g. startBase 1 gives mustBase 2.
                mustBase = startBase + 1;
            }
        }

        isCatchRunHold = false;
        isCheckRun = true;
        isSteal = false;
        isBack = false;
        isCompete = false;
        isHalfWay = false;
        useMoveRot = false;
        isHoldreturn = false;
        isOverrunMove = false;
        isIgnoreOverrunMove = false;
        isMustReturnBase = false;
        isLimitRun = false;
        isReachMotionCheck = false;
        isChangeInning = false;
        isOnceUpdate = false;
        isOut = false;
        // Both normal running and overrunning are allowed again from wait.
        isEnableRun = true; isEnableOverRun = true;
        bStealDelay = false;
        isTagUpReady = false;

        // res state.
        isJudgeResultWait = false;
        isMustReturnBase = false;
        checkreachDist = false;

        // HeadLook
        HeadLookComponent.EnableLookTarget(false);

        // Clearing the timer and the overrun list together with overrunCnt and overrunDataIndex
        // means no overrun progress from a past play carries into the next one.
        m_Timer.Active = false;
        listOverRunMove.Clear();

        // PlayerState.
        E_PLAYER_POSITION positon = m_Player.playerRole;
        // Only the three runner roles get a base run state and a facing; other roles keep the ones
        // they had.
        switch (positon)
        {
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
                {
                    SetPlayerRunState(E_RUN_STATE.OnBase1B);
                    // A runner on first faces third base, a runner on second faces home and a
                    // runner on third faces first.
                    SetPlayerLookAt(Match.Utility.GetBasePos(BaseType.Base_3));
                }
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_2B:
                {
                    SetPlayerRunState(E_RUN_STATE.OnBase2B);
                    SetPlayerLookAt(Match.Utility.GetBasePos(BaseType.Base_H));
                }
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                {
                    SetPlayerRunState(E_RUN_STATE.OnBase3B);
                    SetPlayerLookAt(Match.Utility.GetBasePos(BaseType.Base_1));
                }
                break;
        }

        // Animator parameters are addressed by the enum member's name; the reach type and the
        // move-complete flag both go back to 0.
        m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nReachType.ToString(), 0);
        m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 0);
        // A batter is left in its current animation; only base runners switch to WAIT.
        if (!m_Player.isBatter)
        {
            m_Player.PlayAnimationState("WAIT");
        }
    }

    void OnUpdatewait()
    {

    }

    void OnExitwait()
    {

    }
    #endregion
}
