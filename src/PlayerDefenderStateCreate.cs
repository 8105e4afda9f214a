/*
 * Defender behaviour tied to the animator's base layer; its state-machine entry hook branches on
 * whether a player was assigned.
 */
using UnityEngine;

public class PlayerDefenderStateCreate : PlayerStateMachineBase
{
    public PlayerDefenderStateCreate()
    {
        m_szHashPath = "Base Layer";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
    }

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        if (m_Player != null)
        {

        }
        else
        {
        }
    }
}
