/*
 * Animator state-machine behaviour for the batter's "Admission" sub-state machine: it registers
 * fifteen stretch motion hashes, switches off the runner's run effects on each state entry, and
 * resets the attack situation once the sub-machine is left.
 */
using UnityEngine;

public class PlayerBatterStateAdmission : PlayerStateMachineBase
{
    int[] m_nMotionStretch;

    public PlayerBatterStateAdmission()
        : base()
    {
        m_szHashPath = "Admission";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        m_nMotionStretch = new int[15];
        for (int i = 0; i < m_nMotionStretch.Length; i++)
        {
            // The format prints i + 1 with no decimals, so i = 0 registers "Player.Stretch1" and i
            // = 14 registers "Player.Stretch15".
            m_nMotionStretch[i] = AddHash(string.Format("Player.Stretch{0:0}", i + 1), true);
        }
    }
    //----------------------------------------------
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
            return;

        ShadowUpdateChecker(stateInfo.fullPathHash);

        // Both calls pass false and Vector3.zero and differ only in the third argument, so both
        // variants are switched off.
        Match.Instance.gameMgr.playerMgr.runnerMgr.SetActiveRunEffect(m_Player.playerRole, false, true, Vector3.zero);

        Match.Instance.gameMgr.playerMgr.runnerMgr.SetActiveRunEffect(m_Player.playerRole, false, false, Vector3.zero);
    }
    //----------------------------------------------
    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        if (m_Player == null)
            return;

        Singleton<GameGlobal>.Inst.playerMgr.SetAtkSituation(m_Player.playerRole, 0, 0, false);
    }
}
