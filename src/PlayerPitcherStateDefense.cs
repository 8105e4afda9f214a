/*
 * Handles a pitcher's Defense state. On entry, a present player repositions its footsteps and then
 * runs the base update once.
 */
using UnityEngine;

public class PlayerPitcherStateDefense : PlayerStateMachineBase
{
    public PlayerPitcherStateDefense()
    {
        m_szHashPath = "Defense";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player != null)
        {
            // Nothing happens on entry when no player is attached, and exit does nothing at all.
            m_Player.RepositionFootStep();
            base.OnStateUpdate(animator, stateInfo, layerIndex);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
