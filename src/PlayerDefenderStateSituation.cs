/*
 * Defender behaviour on the animator's base layer whose state-machine exit hook branches on
 * whether Initialize has supplied a player.
 */
using UnityEngine;

public class PlayerDefenderStateSituation : PlayerStateMachineBase
{

    public PlayerDefenderStateSituation()
    {
        m_szHashPath = "Base Layer";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
    }

    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        if (m_Player != null)
        {

        }
        else
        {
        }
    }
}
