/*
 * Hashes the Situation state path and adds no callbacks of its own.
 */
using UnityEngine;

public class PlayerPitcherStateSituation : PlayerStateMachineBase
{
    public PlayerPitcherStateSituation()
    {
        m_szHashPath = "Situation";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
    }
}
