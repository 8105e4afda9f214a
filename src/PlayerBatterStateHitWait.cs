/*
 * Registers the "Ready" wait motion for the "HitWait" sub-machine and runs the shadow update check
 * with the state's hash on each entry while a player is bound.
 */
using UnityEngine;


public class PlayerBatterStateHitWait : PlayerStateMachineBase
{
    int m_nMotionWait;

    public PlayerBatterStateHitWait()
        : base()
    {
        m_szHashPath = "HitWait";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        m_nMotionWait = AddHash("Ready", true);
    }
    //----------------------------------------------
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
            return;

        ShadowUpdateChecker(stateInfo.fullPathHash);
    }
}
