/*
 * Decides whether the fielder at the catch position should hold the ball and check the lead runner
 * before throwing behind to a trailing runner, for Base3 and BaseH targets only. It commits only
 * when a throw could put out both the lead runner and a trailing runner. On commit it turns the
 * fielder toward the lead base and stores a deadline, base and runner. It then sets Recheck_Throw,
 * catches the ball into the throwing hand and fires the StartCheckRunner trigger. While
 * Recheck_Throw stays set, later calls only report whether that deadline is still ahead.
 */
using UnityEngine;

public partial class DefenseAIManager
{
    public bool CheckLeadRunnerFakeRunning(DEFENSE_ACTION_BASE targetBase)
    {
        // Once a check is pending, runners are not re-evaluated; the result turns false as soon as
        // CurTime reaches m_fRecheck_ThrowTime.
        if( Recheck_Throw )
        {
            return m_fRecheck_ThrowTime > CurTime;
        }

        // Relies on enum order: any target declared before Base3 is rejected here.
        if (targetBase < DEFENSE_ACTION_BASE.Base3)
            return false;

        DefenseAI p = GetDefensePlayer(CatchPlayerPosition);
        if (p == null)
            return false;
        if (p.MyBase == DEFENSE_ACTION_BASE.Relay)
            return false;

        switch(targetBase)
        {
            case DEFENSE_ACTION_BASE.Base3:
                {
                    PlayerAIAttack leadRunner = playerMgr.runnerMgr.GetRunner(playerMgr.runnerMgr.GetRunnerAheadToBase(3));
                    if (leadRunner == null || leadRunner.isOut || leadRunner.isScore || leadRunner.isForce)
                        return false;
                    if (leadRunner.m_Player.runState == E_RUN_STATE.Return3B)
                        return false;
                    // Skips a lead runner already within 70% of the second-to-third distance of
                    // third base. For example, bases 27 units apart give a cutoff of 18.9 units.
                    if (Vector3.Distance(leadRunner.m_Player.GetFootStepPos_YZero(), Match.Utility.GetBasePos(3)) <= Vector3.Distance(Match.Utility.GetBasePos(2), Match.Utility.GetBasePos(3)) * 0.7f)
                        return false;

                    PlayerAIAttack trailRunner = playerMgr.runnerMgr.GetRunner(playerMgr.runnerMgr.GetRunnerAheadToBase(1));
                    if (trailRunner == null)
                        return false;

                    bool dothrow = false;
                    float delay = 0f;
                    float leadDelay = 0f;
                    // The trailing throw is only tried when no tagger is assigned or the tagger
                    // plays first base. Otherwise dothrow stays false and the check is dropped.
                    if (TagDoPlayer == null || TagDoPlayer.m_Player.playerRole == FindBasePlayer(DEFENSE_ACTION_BASE.Base1))
                        dothrow = _ThrowOutPossible(p, trailRunner, 1, out delay);

                    // Both throws must be possible. Only the lead runner's delay sets how long to
                    // hold.
                    if (!_ThrowOutPossible(p, leadRunner, 3, out leadDelay))
                        return false;
                    if (!dothrow)
                        return false;

                    // For example, leadDelay 1.2, buffer 0.3 and tag timing 0.2 give a 0.7 s hold.
                    // A zero or negative result leaves no time to check.
                    float wait = leadDelay - DefenseConst_No_TBL.Lead_Runner_Fake_Running_Throw_Buffer - DefenseConst_No_TBL.Default_Tag_Timing;
                    if (wait <= 0f)
                        return false;

                    p.Rotator.SetRotate(Match.Utility.GetBasePos(3) - p.m_Player.GetFootStepPos_YZero(), 0.3f, -1f);
                    // The recheck state is stored before the catch and trigger, so the next call
                    // takes the early return at the top.
                    m_fRecheck_ThrowTime = CurTime + wait;
                    RechekcTargetBase = DEFENSE_ACTION_BASE.Base3;
                    RecheckTargetRunner = leadRunner;
                    Recheck_Throw = true;

                    ballMgr.CatchTheBall(p.m_Player.playerThrowHand);
                    p.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCheckRunner.ToString(), false, 0);
                    return true;
                }

            case DEFENSE_ACTION_BASE.BaseH:
                {
                    // The home runner is looked up by current target base 4, not by the
                    // runner-ahead lookup used for the others.
                    PlayerAIAttack homeRunner = playerMgr.runnerMgr.GetRunnerByCurrentTargetBase(4, false);
                    if (homeRunner == null || homeRunner.isOut || homeRunner.isScore || homeRunner.isForce)
                        return false;
                    if (Vector3.Distance(homeRunner.m_Player.GetFootStepPos_YZero(), Match.Utility.GetBasePos(4)) <= Vector3.Distance(Match.Utility.GetBasePos(3), Match.Utility.GetBasePos(4)) * 0.7f)
                        return false;

                    PlayerAIAttack secondRunner = playerMgr.runnerMgr.GetRunner(playerMgr.runnerMgr.GetRunnerAheadToBase(2));
                    PlayerAIAttack firstRunner = playerMgr.runnerMgr.GetRunner(playerMgr.runnerMgr.GetRunnerAheadToBase(1));
                    if (secondRunner == null && firstRunner == null)
                        return false;

                    bool dothrow = false;
                    float delay = 0f;
                    float homeDelay = 0f;
                    // 견제 체크만 하고 스로우 겟.
                    if (secondRunner != null && (TagDoPlayer == null || TagDoPlayer.m_Player.playerRole == FindBasePlayer(DEFENSE_ACTION_BASE.Base2)))
                        dothrow = _ThrowOutPossible(p, secondRunner, 2, out delay);
                    // The runner on second is preferred. The runner on first is tried only when
                    // the throw to second is not possible.
                    if (!dothrow && firstRunner != null && (TagDoPlayer == null || TagDoPlayer.m_Player.playerRole == FindBasePlayer(DEFENSE_ACTION_BASE.Base1)))
                        dothrow = _ThrowOutPossible(p, firstRunner, 1, out delay);

                    if (!_ThrowOutPossible(p, homeRunner, 4, out homeDelay))
                        return false;
                    if (!dothrow)
                        return false;

                    // Same hold formula as the Base3 case, using the home throw's delay.
                    float wait = homeDelay - DefenseConst_No_TBL.Lead_Runner_Fake_Running_Throw_Buffer - DefenseConst_No_TBL.Default_Tag_Timing;
                    if (wait <= 0f)
                        return false;

                    p.Rotator.SetRotate(Match.Utility.GetBasePos(4) - p.m_Player.GetFootStepPos_YZero(), 0.3f, -1f);
                    m_fRecheck_ThrowTime = CurTime + wait;
                    RechekcTargetBase = DEFENSE_ACTION_BASE.BaseH;
                    RecheckTargetRunner = homeRunner;
                    Recheck_Throw = true;

                    ballMgr.CatchTheBall(p.m_Player.playerThrowHand);
                    p.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCheckRunner.ToString(), false, 0);
                    return true;
                }

            // Every other target base falls through to false.
            default:
                break;
        }
        return false;
    }
}
