/*
 * Reacts to entering and leaving the "HitCancel" sub-state machine by switching off the batter's
 * head look and setting attacker animator parameters.
 */
using UnityEngine;

public class PlayerBatterStateHitCancel : PlayerStateMachineBase
{
    public PlayerBatterStateHitCancel()
        : base()
    {
        m_szHashPath = "HitCancel";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        AddHash("HitCancel", true);
        AddHash("Player.HitCancel", true);
    }
    //----------------------------------------------
    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        if (m_Player == null)
            return;

        // Head look is disabled for every sub-machine entry reported here, before the hash test
        // runs.
        m_Player.aiAttack.HeadLookComponent.enabled = false;

        // nHitCancelType is set to 1 only when the entered machine is this behaviour's own
        // "HitCancel" hash.
        if (m_nStateMachineHash == stateMachinePathHash)
        {
            m_Player.parameter.SetParameterINT(
                E_PARAMETER_ATTACKER.nHitCancelType.ToString(), 1);
        }
    }

    //----------------------------------------------
    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        if (m_Player == null)
            return;

        // The inverse of the entry test: bReady is cleared only when the exiting path hash differs
        // from this machine's own hash.
        if (m_nStateMachineHash != stateMachinePathHash)
        {
            m_Player.parameter.SetParameterBOOL(
                E_PARAMETER_ATTACKER.bReady.ToString(), 0);
        }
    }
}
