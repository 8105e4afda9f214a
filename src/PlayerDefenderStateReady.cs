/*
 * Animator behaviour for the DEFENSE_READY state; on entry it repositions the player's foot step,
 * and each update defers to the base class.
 */
using UnityEngine;
using Match;

public class PlayerDefenderStateReady : PlayerStateMachineBase
{
    public PlayerDefenderStateReady()
    {
        m_szHashPath = "Base Layer.DEFENSE_READY";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
    }


    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
            return;

        m_Player.RepositionFootStep(false);
        // Runs the base update once right on entry instead of waiting for the first OnStateUpdate.
        base.OnStateUpdate(animator, stateInfo, layerIndex);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);
    }
}
