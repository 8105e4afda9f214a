using UnityEngine;

/// <summary>
/// 플레이어 수비 달리기 시작 상태: the fielder starts his run (DefenseAI asks whether he is in it).
/// </summary>
public class PlayerDefenderStateRunStart : PlayerStateMachineBase
{
    public PlayerDefenderStateRunStart()
    {
        m_szHashPath = "/State/__DEFENSE/Run_Start";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
    }
}
