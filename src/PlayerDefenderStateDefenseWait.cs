/*
 * Animator state behaviour for the DEFENSE_WAIT state: it stores that path and its hash, does
 * nothing on entry, and leaves each update to the base class.
 */
using UnityEngine;
using Match;

public class PlayerDefenderStateDefenseWait : PlayerStateMachineBase
{

    public PlayerDefenderStateDefenseWait()
    {
        m_szHashPath = "Base Layer.DEFENSE_WAIT";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
            return;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);
    }
}
