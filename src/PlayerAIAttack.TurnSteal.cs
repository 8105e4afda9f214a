/*
 * Enter, update and exit callbacks for the attacking player's AI states; most are empty, while
 * entering the turn state calls SetTurn and entering the steal state starts a run and picks a
 * reach motion.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// プレイヤー 攻撃側のAI処理をまとめた物
/// </summary>
public partial class PlayerAIAttack : PlayerAI
{
    private void OnUpdatereach()
    {
    }
    private void OnExitreach()
    {
    }
    private void OnEnterturn()
    {
        SetTurn();
    }
    private void OnUpdateturn()
    {
    }
    private void OnExitturn()
    {
    }
    private void OnEntersteal()
    {
        // The run targets the base after startBase, and that same target chooses R_TO_2ND when it
        // is at or beyond BaseH, otherwise R_TO_1ST.
        m_Manager.SetBaseRun(m_Player.playerRole, startBase + 1, false, false, false);
        //リーチモーションを割り当て
        SetReachMotion(((startBase + 1) >= (int)DEFENSE_ACTION_BASE.BaseH) ? ReachType.R_TO_2ND : ReachType.R_TO_1ST);
    }
    private void OnUpdatesteal()
    {
    }
    private void OnExitsteal()
    {
    }
    private void OnExitreturnbase()
    {
    }
}
