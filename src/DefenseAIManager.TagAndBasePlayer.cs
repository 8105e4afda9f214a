/*
 * Decides whether a fielder covering a base can tag the runner bound for it, records the tagging
 * pair and starts the base-tag action, and looks up fielders by assigned base or relay duty.
 * CheckTag and SetupTag run the same runner filters. SetupTag first copies MyBase into ActionBase,
 * stores the pair in TagDoPlayer and TagTargetPlayer, and passes it to Setup_BaseTag. Both methods
 * may also call SetLimitBaseRun and start the runner's throw-to-base reach motion. OnBaseReach
 * reports the catch and resets the base-reach timer, and the finder methods scan fielders in
 * position order, returning ePP_NONE when none match.
 */
using Match;
using UnityEngine;

public partial class DefenseAIManager
{
    /// <summary>
    /// Returns true when the runner heading to Player.ActionBase can still be put out there, but it
    /// is not read-only. For first to third base with bMoveComplete false it calls SetLimitBaseRun
    /// and starts the reach motion. For home it starts the motion when bMoveComplete is false.
    /// </summary>
    public bool CheckTag(DefenseAI Player, bool bRightAfterCatch = false)
    {
        if (Player == null)
            return false;

        switch (Player.ActionBase)
        {
            case DEFENSE_ACTION_BASE.Base1:
            case DEFENSE_ACTION_BASE.Base2:
            case DEFENSE_ACTION_BASE.Base3:
                // The base's integer value is passed as the base index, while home below is looked
                // up with the literal 4.
                E_PLAYER_POSITION TargetRunnerPos = playerMgr.runnerMgr.GetRunnerAheadToBase((int)Player.ActionBase);
                PlayerAIAttack TargetRunner = playerMgr.runnerMgr.GetRunner(TargetRunnerPos);
                {
                    if (TargetRunner == null)
                        return false;

                    bool bIsBaseCatchOutState = TargetRunner.isBaseCatchOutState;
                    DEFENSE_ACTION_BASE CurrentPlayerBase = Player.ActionBase;

                    // A runner retreating to this very base loses its catch-out state unless
                    // isMustReturnBase is set. For example, a runner in Return2B against a fielder
                    // at Base2 with isMustReturnBase false clears the flag, so the checks can go
                    // on.
                    bool bRunnerIsReturnBase =
                        CurrentPlayerBase == DEFENSE_ACTION_BASE.Base1 && TargetRunner.m_Player.runState == E_RUN_STATE.Return1B ||
                        CurrentPlayerBase == DEFENSE_ACTION_BASE.Base2 && TargetRunner.m_Player.runState == E_RUN_STATE.Return2B ||
                        CurrentPlayerBase == DEFENSE_ACTION_BASE.Base3 && TargetRunner.m_Player.runState == E_RUN_STATE.Return3B;

                    // 귀루를 하고 있다.
                    if (bRunnerIsReturnBase && TargetRunner.isMustReturnBase == false)
                        bIsBaseCatchOutState = false;

                    if (bIsBaseCatchOutState)
                        return false;

                    if (TargetRunner.isOut)
                        return false;

                    // A runner that has reached its base, or is in any OnBase state, cannot be
                    // tagged here.
                    if (TargetRunner.GetActionStatus() == AttackStatus.reach && TargetRunner.isBaseReach)
                        return false;

                    if (TargetRunner.m_Player.runState == E_RUN_STATE.OnBase1B ||
                        TargetRunner.m_Player.runState == E_RUN_STATE.OnBase2B ||
                        TargetRunner.m_Player.runState == E_RUN_STATE.OnBase3B)
                        return false;

                    PlayerAnimatorParameterManager param = TargetRunner.m_Player.parameter;
                    // Once the runner's movement is finished, the check passes without changing
                    // its run.
                    if (param.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()))
                        return true;

                    // The runner's role and this base index go to SetLimitBaseRun before the throw
                    // reach motion is computed.
                    playerMgr.runnerMgr.SetLimitBaseRun(TargetRunner.m_Player.playerRole, (int)Player.ActionBase);
                    TargetRunner.SetThrowBaseReachMotion();
                    return true;
                }

            case DEFENSE_ACTION_BASE.BaseH:
                // Home follows different rules: a scored runner is rejected instead of a runner on
                // base, and a runner that has reached still counts as taggable.
                PlayerAIAttack cRunner = playerMgr.runnerMgr.GetRunnerByCurrentTargetBase(4, false);
                {
                    if (cRunner == null)
                        return false;

                    if (cRunner.isBaseCatchOutState)
                        return false;

                    if (cRunner.isOut)
                        return false;

                    if (cRunner.isScore)
                        return false;

                    // This is the opposite of the first-to-third branch, where reach plus
                    // isBaseReach rejects the tag.
                    if (cRunner.GetActionStatus() == AttackStatus.reach && cRunner.isBaseReach)
                        return true;

                    PlayerAnimatorParameterManager param = cRunner.m_Player.parameter;
                    if (!param.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()))
                        cRunner.SetThrowBaseReachMotion();

                    return true;
                }

            default:
                return false;
        }
    }

    /// <summary>
    /// Runs the same filters as CheckTag, but on success stores the fielder and runner as the tag
    /// pair and starts Setup_BaseTag with Base_Tag_Action_Start. Any failed filter returns false
    /// before the pair is touched.
    /// </summary>
    public bool SetupTag(DefenseAI Player)
    {
        // 보유중인 최대베이스가 현재 베이스보다 멀리 있을 수 있다.
        Player.ActionBase = Player.MyBase;
        DEFENSE_ACTION_BASE CurrentPlayerBase = Player.ActionBase;

        switch( CurrentPlayerBase )
        {
            case DEFENSE_ACTION_BASE.Base1:
            case DEFENSE_ACTION_BASE.Base2:
            case DEFENSE_ACTION_BASE.Base3:
                E_PLAYER_POSITION TargetRunnerPos = playerMgr.runnerMgr.GetRunnerAheadToBase((int)Player.ActionBase);
                PlayerAIAttack TargetRunner = playerMgr.runnerMgr.GetRunner(TargetRunnerPos);
                {
                    if (TargetRunner == null)
                        return false;
                    bool bIsBaseCatchOutState = TargetRunner.isBaseCatchOutState;

                    bool bRunnerIsReturnBase =
                        CurrentPlayerBase == DEFENSE_ACTION_BASE.Base1 && TargetRunner.m_Player.runState == E_RUN_STATE.Return1B ||
                        CurrentPlayerBase == DEFENSE_ACTION_BASE.Base2 && TargetRunner.m_Player.runState == E_RUN_STATE.Return2B ||
                        CurrentPlayerBase == DEFENSE_ACTION_BASE.Base3 && TargetRunner.m_Player.runState == E_RUN_STATE.Return3B;

                    // 귀루를 하고 있다.
                    if (bRunnerIsReturnBase && TargetRunner.isMustReturnBase == false)
                        bIsBaseCatchOutState = false;

                    if( bIsBaseCatchOutState )
                        return false;

                    if( TargetRunner.isOut )
                        return false;

                    if (TargetRunner.GetActionStatus() == AttackStatus.reach && TargetRunner.isBaseReach)
                        return false;

                    if (TargetRunner.m_Player.runState == E_RUN_STATE.OnBase1B ||
                        TargetRunner.m_Player.runState == E_RUN_STATE.OnBase2B ||
                        TargetRunner.m_Player.runState == E_RUN_STATE.OnBase3B)
                        return false;

                    PlayerAnimatorParameterManager param = TargetRunner.m_Player.parameter;
                    // Unlike CheckTag, the tag pair is recorded whether or not the runner's
                    // movement has finished.
                    if (!param.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()))
                    {
                        playerMgr.runnerMgr.SetLimitBaseRun(TargetRunner.m_Player.playerRole, (int)Player.ActionBase);
                        // 던지는 모션 계산을 함
                        TargetRunner.SetThrowBaseReachMotion();
                    }

                    TagDoPlayer = Player;
                    TagTargetPlayer = TargetRunner;
                }

                break;

            case DEFENSE_ACTION_BASE.BaseH:

                PlayerAIAttack cRunner = playerMgr.runnerMgr.GetRunnerByCurrentTargetBase(4, false);
                {
                    if(cRunner == null)
                        return false;

                    if (cRunner.isBaseCatchOutState)
                        return false;

                    if (cRunner.isOut)
                        return false;

                    if (cRunner.isScore)
                        return false;

                    // Only AttackStatus.reach is tested here, without isBaseReach. When the runner
                    // has not reached, only the motion starts and TagDoPlayer and TagTargetPlayer
                    // keep their earlier values, which the Setup_BaseTag call below still reads.
                    if(cRunner.GetActionStatus() == AttackStatus.reach)
                    {
                        TagDoPlayer = Player;
                        TagTargetPlayer = cRunner;
                    }
                    else
                    {
                        cRunner.SetThrowBaseReachMotion();
                    }
                }

                break;

            default:
                return false;
        }

        // Takes the role and base from TagDoPlayer rather than from Player directly.
        Setup_BaseTag(TagDoPlayer.m_Player.playerRole, TagDoPlayer.ActionBase, BASE_TAG_TYPE.Base_Tag_Action_Start);
        return true;
    }

    public void OnBaseReach(DefenseAI _Player)
    {
        // The defender-base-catch report is skipped when the hit result is Balls. The done flag
        // and the reset of BaseReachTargetTime to -1 happen in either case.
        if( gameMgr.gameInfo.hitResult != HitResult.Balls )
        {
            gameMgr.OnJudgeReport( AI_REPORT.eAR_DEFENDER_BASE_CATCH , _Player.m_Player , _Player );            
        }

        m_baseReachDone = true;
        BaseReachTargetTime = -1.0f;
    }

    // TargetBase까지 가는 실제 야수
    public E_PLAYER_POSITION FindBasePlayer(DEFENSE_ACTION_BASE TargetBase)
    {
        // P Index
        E_PLAYER_POSITION PlayerIndex = E_PLAYER_POSITION.ePP_P;

        // Positions are checked in ascending order until the value passes 9, so when two fielders
        // share TargetBase, the lower position is returned.
        while (true)
        {
            // PlayerIndex 조사
            if ((int)PlayerIndex > 9)
            {
                break;
            }
            else
            {
                // 현재 진행 상황이 일치한다면
                DefenseAI IndexPlayer = GetDefensePlayer(PlayerIndex);
                if (IndexPlayer.MyBase == TargetBase)
                {
                    // 찾았음 리턴
                    return PlayerIndex;
                }
            }

            PlayerIndex = (E_PLAYER_POSITION)((int)PlayerIndex + 1);
        }

        // 없음
        return E_PLAYER_POSITION.ePP_NONE;
    }

    // 중계할 실제 야수 찾기
    public E_PLAYER_POSITION FindRelayPlayer(DEFENSE_ACTION action = DEFENSE_ACTION.eDR_RELAY)
    {
        // Player Index
        E_PLAYER_POSITION PlayerIndex = E_PLAYER_POSITION.ePP_P;

        // This pass only finds a fielder whose current action already equals action. If none does,
        // the search moves on to planned actions.
        while (true)
        {
            // PlayerIndex 조사
            if ((int)PlayerIndex > 9)
            {
                break;
            }
            else
            {
                // 현재 진행 상황이 일치한다면
                if (GetDefensePlayer(PlayerIndex).GetDefenseAction() == action)
                {
                    // 찾았음 리턴
                    return PlayerIndex;
                }
            }

            PlayerIndex = (E_PLAYER_POSITION)((int)PlayerIndex + 1);
        }

        return FindGoingToRelayPlayer(action);
    }

    public E_PLAYER_POSITION FindGoingToRelayPlayer(DEFENSE_ACTION action)
    {
        // Player Index
        int PlayerIndex = 1;

        // Position value N maps to m_DefensePlayerList[N - 1], so the list holds the fielders at
        // indexes 0 to 8 in position order.
        while (true)
        {
            // PlayerIndex 조사
            if (PlayerIndex > 9)
            {
                break;
            }
            else
            {
                // 현재 진행 상황이 일치한다면
                if (m_DefensePlayerList[PlayerIndex - 1].NextAction == action)
                {
                    // 찾았음 리턴
                    return (E_PLAYER_POSITION)PlayerIndex;
                }
                else 
                {
                    // For each fielder, NextAction is tested before ForcedNextAction, but fielder
                    // order comes first. A lower position that matches only on ForcedNextAction
                    // wins over a higher one that matches on NextAction.
                    if (m_DefensePlayerList[PlayerIndex - 1].ForcedNextAction == action)
                    {
                        // 찾았음 리턴
                        return (E_PLAYER_POSITION)PlayerIndex;
                    }
                }
            }

            PlayerIndex++;
        }

        return E_PLAYER_POSITION.ePP_NONE;
    }

    public void ReportRunnerRun( PlayerAIAttack Runner )
    {
    }
}
