/*
 * Names the "Wait" sub-state machine; its machine-entry callback returns early without a player
 * and otherwise does nothing.
 */
using UnityEngine;

public class PlayerBatterStateWait : PlayerStateMachineBase
{
   public PlayerBatterStateWait()
        : base()
    {
        m_szHashPath = "Wait";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
    }
    //----------------------------------------------
    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        if (m_Player == null)
            return;
    }
}
