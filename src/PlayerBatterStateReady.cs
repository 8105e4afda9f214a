/*
 * Names the "Ready" sub-state machine and registers its single base motion hash, with no state
 * callbacks of its own.
 */
using UnityEngine;

public class PlayerBatterStateReady : PlayerStateMachineBase
{
    int READY;

    public PlayerBatterStateReady()
        : base()
    {
        m_szHashPath = "Ready";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        READY = AddHash("Player.Ready.Base", true);
    }
}
