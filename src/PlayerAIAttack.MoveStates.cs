/*
 * Drives a baserunner AI's movement states, each a set of Enter, Update and Exit handlers. Most
 * Enter handlers set speed and a start and goal, call SetLinearMove or SetLinearMoveAny, and
 * switch on m_Timer. The Update handlers then call UpdateLinearMove until m_Timer.Time reaches
 * reachTime, and afterwards play a closing animation, change state or hide the player. The states
 * share fields such as speed, reachTime, isEndMotion, startBase and targetBase. runSlowmovePos and
 * walkTo1B read moveSrc, moveDst and moveTime, so those must be set before either state is
 * entered.
 */
using Match;
using UnityEngine;

public partial class PlayerAIAttack : PlayerAI
{
    // ハーフウェイ
    //-----------------------------------------------------------------------------------
    private void OnEnterhalfway()
    {
        isHalfWay = true;
        isBaseReach = false;

        // Clears the move-complete flag and fires the move trigger, so the animator starts a fresh
        // run.
        m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), false);
        m_Player.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tMove.ToString(), true);

        // Moves runState from standing on a base to running toward the next one; any other
        // runState is left unchanged.
        var beforeRunState = m_Player.runState;

        if (beforeRunState == E_RUN_STATE.OnBase1B)
        {
            m_Player.runState = E_RUN_STATE.RunTo2B;
        }
        else if (beforeRunState == E_RUN_STATE.OnBase2B)
        {
            m_Player.runState = E_RUN_STATE.RunTo3B;
        }
        else if (beforeRunState == E_RUN_STATE.OnBase3B)
        {
            m_Player.runState = E_RUN_STATE.RunToH;
        }

        // The goal below is read from targetBase after this call, so the order of these lines
        // matters.
        m_Manager.SetAheadBase(m_Player.playerRole, currentBase + 1);
        SetTargetBase(currentBase + 1, false);

        Vector3 pos = Match.Utility.GetBasePos(targetBase);
        var dis = Vector3.Distance(m_Player.GetPosition(), pos);

        Vector3 dir = pos - m_Player.GetPosition();
        dir.Normalize();

        // How far the runner is from the ball's predicted impact point decides what fraction of
        // the base path is run before stopping.
        var impactDis = Vector3.Distance(m_Player.GetPosition(), Match.Instance.gameMgr.ballMgr.ballPhysics.GetImpactPosition());

        // Example: a runner 30 units from the next base, with a factor of 0.5 for this range, gets
        // a goal 15 units along the path.
        if (impactDis < AIRunnerConstTBL.GetData(AIRunnerConstType.Halfway_FlyBall_Range_Min))
        {
            pos = m_Player.GetPosition() + dir * (dis * AIRunnerConstTBL.GetData(AIRunnerConstType.Halfway_Distance_near));
        }
        else if (impactDis < AIRunnerConstTBL.GetData(AIRunnerConstType.Halfway_FlyBall_Range_Max))
        {
            pos = m_Player.GetPosition() + dir * (dis * AIRunnerConstTBL.GetData(AIRunnerConstType.Halfway_Distance_normal));
        }
        else if (AIRunnerConstTBL.GetData(AIRunnerConstType.Halfway_FlyBall_Range_Max) >= 80.0f)
        {
            pos = m_Player.GetPosition() + dir * (dis * AIRunnerConstTBL.GetData(AIRunnerConstType.Halfway_Distance_far));
        }

        m_Player.SetGoalPosition(pos);

        speed = CalcRunnerSpeed(false, -1);

        SetLinearMove(m_Player.GetPosition(), m_Player.GetGoalPosition(), false);
        m_Timer.Active = true;
    }

    private void OnUpdatehalfway()
    {
        // Once the planned time has passed, the state switches to moveStop instead of advancing
        // further.
        if (m_Timer.Time >= reachTime)
        {
            SetActionStatus(AttackStatus.moveStop);
            return;
        }

        UpdateLinearMove();
    }

    private void OnExithalfway()
    {

    }

    // 停止
    //-----------------------------------------------------------------------------------
    void OnEntermoveStop()
    {
        // Head look is switched on only when the play is not a foul, and each case plays its own
        // stop animation.
        if (false == Match.Instance.gameMgr.gameInfo.isFoul)
        {
            HeadLookComponent.EnableLookTarget(true);
            m_Player.PlayAnimationState("Rprtoup_attack_LP");
        }
        else
        {
            m_Player.PlayAnimationState("Lprtoup_attack_RP");
        }
    }

    void OnUpdatemoveStop()
    {
    }

    void OnExitmoveStop()
    {
    }

    // リードからの帰塁
    //-----------------------------------------------------------------------------------
    void OnEnterleadreturn()
    {
        // Cleared here so the arrival block in the update runs a single time per return.
        isOnceUpdate = false;
        // A fixed speed of 25 for the trip back to startBase, unlike halfway, which uses
        // CalcRunnerSpeed.
        speed = 25.0f;

        SetLinearMove(m_Player.GetPosition(), Match.Utility.GetBasePos(startBase), true);

        m_Timer.Active = true;
        // Within 0.3 units of the target, movement stops and the move-complete flag is set, before
        // the timer runs out.
        motionFadeDist = 0.3f;

        m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), false);
        m_Player.PlayAnimationState("Bprtoup");
    }

    void OnUpdateleadreturn()
    {
        // Arrival handling: everything below runs on the first frame past reachTime, and every
        // later frame returns at once.
        if (m_Timer.Time >= reachTime)
        {
            if (isOnceUpdate)
            {
                return;
            }

            isOnceUpdate = true;

            isEndMotion = false;
            isBaseReach = true;

            // When the runner is holding the return, the move is marked complete and the run
            // effect is turned off; otherwise only head look is enabled.
            if (isHoldreturn)
            {
                m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), true);
                Match.Instance.gameMgr.playerMgr.runnerMgr.SetActiveRunEffect(m_Player.playerRole, false, false, Vector3.zero);
            }
            else
            {
                HeadLookComponent.EnableLookTarget(true);
            }

            // Values of targetBase other than 1, 2 or 3 leave runState unchanged.
            switch (targetBase)
            {
                case 1:
                    m_Player.runState = E_RUN_STATE.OnBase1B;
                    break;
                case 2:
                    m_Player.runState = E_RUN_STATE.OnBase2B;
                    break;
                case 3:
                    m_Player.runState = E_RUN_STATE.OnBase3B;
                    break;
            }

            HeadLookComponent.EnableLookTarget(true);

            return;
        }

        // Set by the distance check below, so movement stops once the runner is close, even before
        // the timer finishes.
        if (isEndMotion)
        {
            return;
        }

        UpdateLinearMove();

        var moveLine = Vector3.Distance(m_TargetPos, m_Player.GetPosition());

        if (moveLine <= motionFadeDist)
        {
            isEndMotion = true;
            m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), true);

            // When set for a tag-up, the runner turns to face startBase and plays an animation
            // chosen by base: one for first or second, another for third.
            if (isTagUpReady)
            {
                SetPlayerLookAt(Match.Utility.GetBasePos(startBase));

                if (startBase == 2 || startBase == 1)
                {
                    m_Player.PlayAnimationState("Tprtoup");
                }
                else if (startBase == 3)
                {
                    m_Player.PlayAnimationState("Rprtoup");
                }
            }
        }
    }

    void OnExitleadreturn()
    {
    }

    // ダグアウトへ移動
    //-----------------------------------------------------------------------------------
    void OnEntermoveDugout()
    {
        if (m_Player == null)
        {
            return;
        }

        var score = Match.Instance.gameMgr.gameInfo;
        var runnerMgr = Match.Instance.gameMgr.playerMgr.runnerMgr;

        // Projects the score as if the runners now scoring had crossed: away is first and home is
        // second, and the attacking team's side gets GetScoreRunner added.
        var firstScourBefore = score.awayScore;
        var secondScourBefore = score.homeScore;

        if (Match.Instance.gameMgr.awayTeam == Match.Instance.gameMgr.attackTeam)
        {
            firstScourBefore += runnerMgr.GetScoreRunner();
        }
        else if (Match.Instance.gameMgr.homeTeam == Match.Instance.gameMgr.attackTeam)
        {
            secondScourBefore += runnerMgr.GetScoreRunner();
        }

        // On a walk-off the runner does not head to the dugout at all.
        if (Match.Instance.gameMgr.IsBatterWalkOff(firstScourBefore, secondScourBefore))
        {
            return;
        }

        Vector3 pos = Match.Utility.GetDugOutPos(m_Player.isHomeTeam);

        const int lastPlayerPosition = (int)E_PLAYER_POSITION.ePP_RUNNER_3B;
        bool isOtherRunner = false;
        // Any other role from ePP_BATTER up to ePP_RUNNER_3B that still has a runner counts as
        // play continuing.
        for (var role = E_PLAYER_POSITION.ePP_BATTER; (int)role <= lastPlayerPosition; role++)
        {
            if (role == m_Player.playerRole)
            {
                continue;
            }

            if (runnerMgr.GetRunner(role) != null)
            {
                isOtherRunner = true;
                break;
            }
        }

        // With under three outs and play still going, a goal across the field is pulled in to the
        // x of the target base with z set to 0. Example: targetBase 3 and a dugout at x > 0 gives
        // third base's x.
        if (Match.Instance.gameMgr.gameInfo.outCount < 3 && isOtherRunner)
        {
            if (m_Player.aiAttack.targetBase == 3 && pos.x > 0f)
            {
                var dugpos = Match.Utility.GetBasePos(3);
                var vec = new Vector3(dugpos.x, pos.y, 0);
                pos = vec;
            }
            else if (m_Player.aiAttack.targetBase == 1 && pos.x < 0f)
            {
                var dugpos = Match.Utility.GetBasePos(1);
                var vec = new Vector3(dugpos.x, pos.y, 0);
                pos = vec;
            }
        }

        // Snaps the transform to the animator's root position so that GetPosition, used as the
        // start of the move, matches where the player is seen.
        m_Player.playerObject.transform.position = m_Player.animator.rootPosition;
        speed = 45.0f;

        SetLinearMove(m_Player.GetPosition(), pos, false);

        m_Timer.Active = true;
    }

    void OnUpdatemoveDugout()
    {
        if (m_Timer.Time >= reachTime)
        {
            if (!isEndMotion)
            {
                isEndMotion = true;
                // "Rtd" plays once after arrival; isEndMotion blocks repeats on later frames.
                m_Player.PlayAnimationState("Rtd");
            }
            return;
        }

        UpdateLinearMove();
    }

    void OnExitmoveDugout()
    {
        // This state's exit is the only one in this part that switches the timer off.
        m_Timer.Active = false;
    }

    // 相手の目の前まできた状態
    //-----------------------------------------------------------------------------------
    private void OnEnterhomebaseEnoughReach()
    {
        SetLinearMoveAny(m_Player.GetPosition(), Match.Utility.GetDugOutPos(m_Player.isHomeTeam), true);
        Rotator.SetRotate(Match.Utility.GetDugOutPos(m_Player.isHomeTeam) - m_Player.GetPosition(), 0.5f, -1f);
        // Set after SetLinearMoveAny, so the fixed 8 seconds decides when the player is hidden.
        // speed is doubled from the normal runner speed.
        reachTime = 8.0f;
        speed = CalcRunnerSpeed(false, -1) * 2.0f;

        m_Timer.Active = true;
    }

    private void OnUpdatehomebaseEnoughReach()
    {
        if (m_Timer.Time >= reachTime)
        {
            if (null != m_Player.playerObject)
            {
                // After the 8 seconds, the player object is hidden rather than left standing by
                // the dugout.
                m_Player.playerObject.SetActive(false);
            }
            return;
        }

        UpdateLinearMove();
    }

    private void OnExithomebaseEnoughReach()
    {
    }

    // 指定地点までスローで移動
    //-----------------------------------------------------------------------------------
    private void OnEnterrunSlowmovePos()
    {
        // Source, destination and duration come from moveSrc, moveDst and moveTime, which are set
        // before this state is entered.
        SetLinearMoveAny(moveSrc, moveDst, false);
        Rotator.SetRotate(moveDst - moveSrc, 0.8f, -1f);

        reachTime = moveTime;
        m_Timer.Active = true;
    }

    private void OnUpdaterunSlowmovePos()
    {
        // Once the time has passed, nothing more happens; this state has no closing animation or
        // state change.
        if (m_Timer.Time < reachTime)
        {
            UpdateLinearMove();
        }
    }

    private void OnExitrunSlowmovePos()
    {
    }

    // 指定地点へ走る（一塁ベースが決まった瞬間に止まらなくするための処置）
    //-----------------------------------------------------------------------------------
    private void OnEnterwalkTo1B()
    {
        SetLinearMoveAny(moveSrc, moveDst, true);

        // Turning toward the destination happens only when useMoveRot is set, so the player can
        // keep its current heading.
        if (useMoveRot)
        {
            Rotator.SetRotate(moveDst - moveSrc, 0.6f, -1f);
        }

        reachTime = moveTime;
        m_Timer.Active = true;
    }

    private void OnUpdatewalkTo1B()
    {
        if (m_Timer.Time >= reachTime)
        {
            if (!isEndMotion)
            {
                isEndMotion = true;
                // "Rpt" plays once after the timed move ends.
                m_Player.PlayAnimationState("Rpt");
            }
            return;
        }

        UpdateLinearMove();
    }

    private void OnExitwalkTo1B()
    {
    }

    // ストップ
    //-----------------------------------------------------------------------------------
    private void OnEnterrunStop()
    {
        // Only plays the lead animation; no movement or timer is set up.
        m_Player.PlayAnimationState("Tolead");
    }

    private void OnUpdaterunStop()
    {
    }

    private void OnExitrunStop()
    {
    }

    public void SetAttackerManager(AttackAIManager manager)
    {
        m_Manager = manager;
    }

    /// <summary>
    /// Maps the role to its base: the batter is 0 and each runner gets its base number in safeBase,
    /// startBase and currentBase. Other roles leave all three unchanged.
    /// </summary>
    public void SetDefaultPositionBase()
    {
        E_PLAYER_POSITION playerPosition = m_Player.playerRole;

        switch (playerPosition)
        {
            case E_PLAYER_POSITION.ePP_BATTER:
                safeBase = 0;
                startBase = currentBase = 0;
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
                safeBase = 1;
                startBase = currentBase = 1;
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_2B:
                safeBase = 2;
                startBase = currentBase = 2;
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                safeBase = 3;
                startBase = currentBase = 3;
                break;
        }
    }

    public void SetRunDirection(bool bBack)
    {
        // Stores the inverse of the argument, so passing true sets isBack to false.
        isBack = !bBack;
    }
}
