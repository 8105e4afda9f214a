/*
 * Decides a fielder's follow-up after catching at a base. When CheckTag succeeds, a human defence
 * without auto-throw tags at once; otherwise the best throw target decides between throwing and
 * tagging. When it fails, end-of-catch animator parameters are set and a throw with no base is
 * issued. A first baseman then heads to the dugout once outs exceed two, or may play a
 * situation-end throw.
 */
using UnityEngine;
using Match;
using System;

public partial class DefenseAIManager
{
    public void OnBaseCatchTrySenario()
    {
        DefenseAI defensePlayer = GetDefensePlayer(CatchPlayerPosition);
        if (defensePlayer == null) return;

        if (CheckTag(defensePlayer, true) == true)
        {
            // Cleared first so the check after the throw scenario can tell whether it chose a
            // receiver.
            ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;

            if (gameMgr.defenseTeam.isAI == false && gameMgr.defenseTeam.autoDefThrow == false)
            {
                SetupTag(defensePlayer);
                return;
            }

            DEFENSE_ACTION_BASE throwtarget = CalcBestThrowTarget(CatchPlayerPosition);

            // A target below zero, above 4 or past this fielder's ActionBase means throwing; if no
            // receiver results, the fielder tags instead.
            if (throwtarget < 0 || (int)throwtarget > 4 || throwtarget > defensePlayer.ActionBase)
            {
                MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE.None);
                if (ThrowTargetPlayer == E_PLAYER_POSITION.ePP_NONE)
                {
                    SetupTag(defensePlayer);
                }
            }
            else
            {
                SetupTag(defensePlayer);
            }
            return;
        }

        int completeOut = 0; // 완료플레이 여부
        // Set to 1 when the turn can end; only an unfinished play gets detail type 0 or 1, as int
        // Range excludes its maximum.
        if (playerMgr.IsEnableTurnEnd() == true)
        {
            completeOut = 1;
        }
        if (completeOut == 0)
        {
            defensePlayer.m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), UnityEngine.Random.Range(0, 2));
        }
        defensePlayer.m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.BaseCatchEndMotion.ToString(), completeOut);

        MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE.None);

        if (defensePlayer.m_Player.playerRole == E_PLAYER_POSITION.ePP_1B)
        {
            if (gameInfo.outCount > 2)
            {
                defensePlayer.SetAction(DEFENSE_ACTION.eDR_1B_CATCH_GO_DUGOUT, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
                return;
            }

            if (playerMgr.runnerMgr.IsAllRunnerOutOrScore() == true && defensePlayer.CatchType != 7)
            {
                // Roughly thirds: below 1 gives type 10 timed 0.5 to 1 second ahead, 1 to 2 gives
                // type 11 at 0.1 to 1.5, otherwise no forced action.
                float nextChance = UnityEngine.Random.Range(0f, 3f);

                if (nextChance < 1f)
                {
                    defensePlayer.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.SituationEndType.ToString(), 10);
                    defensePlayer.ForceNextAction(DEFENSE_ACTION.eDR_1B_SITUATION_END_THROW, Utility.GetBasePos(2), CurTime + 0.5f, CurTime + 1f, DEFENSE_ACTION_BASE.None);
                }
                else if (nextChance < 2f)
                {
                    defensePlayer.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.SituationEndType.ToString(), 11);
                    defensePlayer.ForceNextAction(DEFENSE_ACTION.eDR_1B_SITUATION_END_THROW, Utility.GetBasePos(2), CurTime + 0.1f, CurTime + 1.5f, DEFENSE_ACTION_BASE.None);
                }
            }
        }
    }
}
