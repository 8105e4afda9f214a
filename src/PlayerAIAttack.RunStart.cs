/*
 * Sets up a runner as it enters the running state. It first sorts the run into a steal, a tag-up
 * or a forced run, and records first steals in the shared stealInfo flags. A runner who is already
 * out stops after resetting bMoveComplete. Any other runner is registered with the manager, given
 * a move animation, a goal base, a speed and a new runState, and then a reach motion. Movement
 * starts as an overrun or a straight line, and the timer starts before the runner is reported to
 * the defense AI manager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public partial class PlayerAIAttack : PlayerAI
{
    private void OnEnterrun()
    {
        Debug.LogWarningFormat("跑垒者位置{0}进入跑垒状态！在第{1}次转守时。", m_Player.playerRole, Match.Instance.gameMgr.defenseAIMgr.CurTime);

        // 强制跑
        m_Manager.CheckForcePlayerInPlay(m_Player.playerRole, false);
        // Set only when this runner flips its path's stealInfo flag from false to true, so only
        // the first entry on that path counts as a first steal.
        bool isFirstSteal = false;

        // 盗垒跑
        if (!isBack && m_Manager.bStealScene)
        {
            // Marks trailing runners moving because a lead runner steals. For example, a 1B runner
            // with targetBase 3 keeps its force state.
            bool isNotSteal = false;
            switch (targetBase)
            {
                case 2:
                    if (m_Player.playerRole == E_PLAYER_POSITION.ePP_RUNNER_1B)
                    {
                        if (!Match.Instance.gameMgr.gameInfo.stealInfo.steal1Bto2B)
                        {
                            isFirstSteal = true;
                        }
                        Match.Instance.gameMgr.gameInfo.stealInfo.steal1Bto2B = true;
                    }
                    break;
                case 3:
                    if (m_Player.playerRole == E_PLAYER_POSITION.ePP_RUNNER_2B)
                    {
                        if (!Match.Instance.gameMgr.gameInfo.stealInfo.steal2Bto3B)
                        {
                            isFirstSteal = true;
                        }
                        Match.Instance.gameMgr.gameInfo.stealInfo.steal2Bto3B = true;
                    }
                    else if (m_Player.playerRole == E_PLAYER_POSITION.ePP_RUNNER_1B)
                    {
                        isNotSteal = true;
                    }
                    break;
                case 4:
                    if (m_Player.playerRole == E_PLAYER_POSITION.ePP_RUNNER_3B)
                    {
                        if (!Match.Instance.gameMgr.gameInfo.stealInfo.steal3BtoHome)
                        {
                            isFirstSteal = true;
                        }
                        Match.Instance.gameMgr.gameInfo.stealInfo.steal3BtoHome = true;
                    }
                    else if (m_Player.playerRole == E_PLAYER_POSITION.ePP_RUNNER_1B
                        || m_Player.playerRole == E_PLAYER_POSITION.ePP_RUNNER_2B)
                    {
                        isNotSteal = true;
                    }
                    break;
            }

            // Every runner not marked as trailing becomes a stealer, including roles or target
            // bases the switch does not list. A stealer loses force and gets mustBase -1.
            if (!isNotSteal)
            {
                isForce = false;
                isSteal = true;
                mustBase = -1;
            }
        }

        // 触击跑
        if (!isBack && m_Manager.bTagupScene && targetBase != 1)
        {
            // On a tag-up, any advance past first base is no longer forced.
            isForce = false;
        }

        // Head look is turned off first and turned back on only outside steal and tag-up scenes.
        HeadLookComponent.EnableLookTarget(false);
        if (!m_Manager.bStealScene && !m_Manager.bTagupScene)
        {
            HeadLookComponent.EnableLookTarget(true);
        }

        // An out runner skips base registration, movement, the timer and the report.
        if (isOut)
        {
            PlayerAnimatorParameterManager outPam = m_Player.parameter;
            outPam.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 0);
            return;
        }

        isBaseReach = false;
        m_Manager.SetOnBaseRunner(startBase, m_Player.playerRole, isJudgeResultWait, false);
        PlayerAnimatorParameterManager pam = m_Player.parameter;
        pam.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 0);

        bool useCastMotion = IsUseCastMotion();
        if (useCastMotion)
        {
            pam.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tRunCastMove.ToString(), true, 1);
        }
        else
        {
            pam.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tMove.ToString(), true, 1);
        }

        // Goal base from currentBase: 1 going forward gives 2, and 1 going back gives 1.
        int base_ = isBack ? currentBase : currentBase + 1;
        // A repeat steal entry on the same path does not call SetChangeToBase again.
        if (!isSteal || isFirstSteal)
        {
            m_Manager.SetChangeToBase(m_Player.playerRole, !isBack, base_, true, true);
        }
        m_Player.SetGoalPosition(Match.Utility.GetBasePos(base_));
        m_Manager.SetAheadBase(m_Player.playerRole, base_);
        // Speed is computed after the goal position is set.
        speed = CalcRunnerSpeed(true, -1);

        // 跑垒状态确定
        switch (m_Player.runState)
        {
            case E_RUN_STATE.OnBase1B:
                m_Player.runState = !isBack ? E_RUN_STATE.RunTo2B : E_RUN_STATE.BackTo1B;
                break;
            case E_RUN_STATE.OnBase2B:
                m_Player.runState = !isBack ? E_RUN_STATE.RunTo3B : E_RUN_STATE.BackTo2B;
                break;
            case E_RUN_STATE.OnBase3B:
                m_Player.runState = !isBack ? E_RUN_STATE.RunToHB : E_RUN_STATE.BackTo3B;
                break;
            // From the batter box the state is always RunTo1B, whatever isBack is.
            case E_RUN_STATE.OnBatterBox:
                m_Player.runState = E_RUN_STATE.RunTo1B;
                break;
        }

        if (isSteal)
        {
            // Steals never use the overrun move.
            isOverrunMove = false;
        }

        if (!isBack)
        {
            if (isSteal)
            {
                // startBase 3 gives 3 + 1 = 4, so the home-plate steal motion is used.
                SetReachMotion(startBase + 1 >= 4 ? ReachType.steal_HB : ReachType.steal);
            }
            else if (targetBase == 1)
            {
                SetReachMotion(isOverrunMove == false ? ReachType.run_1B : ReachType.run_cast_1B);
            }
            else if (targetBase == 4)
            {
                SetReachMotion(ReachType.fullRun_HB);
            }
            else
            {
                SetReachMotion(isOverrunMove == false ? ReachType.run : ReachType.run_cast);
            }
        }
        else
        {
            // Returning runners pick their reach motion from distance, not run type.
            CheckBaseReachMotionDist();
        }

        // 加速跑
        if (isOverrunMove)
        {
            SetOverrunMove();
        }

        // Linear movement runs when overrun is off, or when SetOverrunMove left stOverrun null.
        if (!isOverrunMove || stOverrun == null)
        {
            SetLinearMove(m_Player.GetPosition(), m_Player.GetGoalPosition(), useCastMotion);
        }

        // The timer starts only after the goal and movement are set.
        m_Timer.Active = true;
        Singleton<GameGlobal>.Inst.defenseAIMgr.ReportRunnerRun(this);
    }
}
