/*
 * Decides where the fielder holding the ball throws: to a base, to the relay man, or nowhere
 * (None). Infielders start from the best target and may fall back to the tight target. Outfielders
 * go straight to a recalculation. Paths that don't return early end with the tight target
 * deciding, and first base is kept only for a runner returning to first.
 */
using Match;
using UnityEngine;

public partial class DefenseAIManager
{
    #region This Is Catcher Function.

    /// <summary>
    /// 송구 타겟 포지션 설정
    /// </summary>
    /// <returns></returns>
    public DEFENSE_ACTION_BASE DecideThrowTarget(bool bForce = false)
    {
        // None is the default result. It is returned at once when a user-controlled team has
        // automatic throws turned off.
        DEFENSE_ACTION_BASE target = DEFENSE_ACTION_BASE.None;

        // 강제 설정이 아니면 직접 조작 중인 팀의 자동 송구 여부 확인
        if (!bForce && gameMgr.defenseTeam.isControl && !gameMgr.defenseTeam.autoDefThrow)
            return target;

        bool recalcBestTarget = false;

        switch (CatchPlayerPosition)
        {
            case E_PLAYER_POSITION.ePP_P:
            case E_PLAYER_POSITION.ePP_C:
            case E_PLAYER_POSITION.ePP_1B:
            case E_PLAYER_POSITION.ePP_2B:
            case E_PLAYER_POSITION.ePP_3B:
            case E_PLAYER_POSITION.ePP_SS:
                target = CalcBestThrowTarget(CatchPlayerPosition);

                // 주자가 페이크 주루 중이면 처리하지 않음
                if (CheckLeadRunnerFakeRunning(target))
                    return DEFENSE_ACTION_BASE.None;

                // A pitcher's catch overrides the best target with this result, which may be None.
                if (CatchType == BALL_CATCH_TYPE.PitcherThrowBall)
                    target = _CalcThrowTarget_EvenCantOut();

                if (target == DEFENSE_ACTION_BASE.None)
                {
                    target = _CalcThrowTarget_TightTarget();
                    // From the tight target, only first base continues, and it forces a
                    // recalculation.
                    if (target != DEFENSE_ACTION_BASE.Base1)
                        return DEFENSE_ACTION_BASE.None;

                    recalcBestTarget = true;
                }
                else
                {
                    // Only relay fielders get past this check. One with a first-base target defers
                    // to the tight target. One with any other target throws there once the batter
                    // is out, or else falls through to the final stage.
                    if (GetDefensePlayer(CatchPlayerPosition).ActionBase != DEFENSE_ACTION_BASE.Relay)
                        return target;

                    if (target == DEFENSE_ACTION_BASE.Base1)
                        return _CalcThrowTarget_TightTarget();

                    if (playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_BATTER).isOut)
                        return target;
                }
                break;

            // Random.Range(0f, 3f) exceeds 1 about two times in three, so the relay throw happens
            // roughly one time in three.
            case E_PLAYER_POSITION.ePP_LF:
            case E_PLAYER_POSITION.ePP_CF:
            case E_PLAYER_POSITION.ePP_RF:
                // 주자가 없고 타자가 아웃이면 일정 확률로 중계 송구
                if (playerMgr.GetAliveRunnerCount() == 0 && playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_BATTER).isOut)
                    return Random.Range(0f, 3f) > 1f ? DEFENSE_ACTION_BASE.None : DEFENSE_ACTION_BASE.Relay;

                recalcBestTarget = true;
                break;

            default:
                return target;
        }

        if (recalcBestTarget)
        {
            target = CalcBestThrowTarget(CatchPlayerPosition);
            // If the recalculation gives None or first base, the decision falls through to the
            // tight target.
            if (target != DEFENSE_ACTION_BASE.None && target != DEFENSE_ACTION_BASE.Base1)
                return target;
        }

        target = _CalcThrowTarget_TightTarget();
        if (target == DEFENSE_ACTION_BASE.None)
            return DEFENSE_ACTION_BASE.Relay;

        if (target != DEFENSE_ACTION_BASE.Base1)
            return target;

        // 전력질주후 멈춰서 리턴하는 주자가 아니면 중계
        PlayerAIAttack aheadPlayer = GetBaseAheadRunner(target, false);
        // When no runner is found, the ball also goes to the relay.
        if (aheadPlayer == null || aheadPlayer.m_Player.runState != E_RUN_STATE.Return1B)
            return DEFENSE_ACTION_BASE.Relay;

        return target;
    }

    #endregion
}
