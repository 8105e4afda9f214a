using UnityEngine;

/// <summary>
/// 플레이어 수비 달리기 상태: the fielder runs to his target (DefenseAI asks whether he is in it).
/// </summary>
public class PlayerDefenderStateRun : PlayerStateMachineBase
{
    public PlayerDefenderStateRun()
    {
        m_szHashPath = "/State/__DEFENSE/Run";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
    }
}
