/*
 * Drives a defender's slow-step animator sub-state machine: the constructor hashes the sub-state
 * machine path and seven clip paths once, and the animator callbacks compare the running state's
 * fullPathHash against those hashes. On entry, the Step_Back and CatchStand_Wait clips turn the
 * player to face the world origin, unless the defensive AI is in the slow-move-near-base action.
 * During root motion, the root position goes through Match.Utility.Move_PlayerPos_Check_Outside
 * except while catching or muffing a fly ball. The two hand variants of the back step also copy
 * the root rotation onto the player object.
 */
using UnityEngine;

/// <summary>
/// 플레이어 수비 슬로우 스텝 상태
/// </summary>
public class PlayerDefenderStateSlowStep : PlayerStateMachineBase
{
    // 애니메이션 해시
    private int StepFront;
    private int StepForeHand;
    private int StepBackHand;
    private int StepBack;
    private int StepBack_BackHand;
    private int StepBack_ForeHand;
    private int CatchStandWait;

    public PlayerDefenderStateSlowStep()
    {
        m_szHashPath = "/State/__DEFENSE/Slow_Step";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
        // These hashes are matched against AnimatorStateInfo.fullPathHash, so each name has to
        // resolve to the full path of a clip inside this sub-state machine.
        StepFront = Animator.StringToHash(GetHashPath("Step_Front"));
        StepForeHand = Animator.StringToHash(GetHashPath("Front_ForeHand"));
        StepBackHand = Animator.StringToHash(GetHashPath("Front_BackHand"));
        StepBack = Animator.StringToHash(GetHashPath("Step_Back"));
        StepBack_BackHand = Animator.StringToHash(GetHashPath("Back_BackHand"));
        StepBack_ForeHand = Animator.StringToHash(GetHashPath("Back_ForeHand"));
        CatchStandWait = Animator.StringToHash(GetHashPath("CatchStand_Wait"));
    }

    /// <summary>
    /// 상태 진입
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="stateInfo"></param>
    /// <param name="layerIndex"></param>
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Each guard returns silently, so a missing player, player object or defense AI leaves the
        // entry without any turn.
        if (m_Player == null)
            return;

        if (m_Player.playerObject == null || m_Player.aiDefense == null)
            return;

        // Near-base slow movement skips both facing turns below.
        if (m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE)
            return;

        // The direction runs from the player's foot position, with Y zeroed, to the world origin;
        // the CatchStand_Wait case below makes the same 0.2 turn.
        if (stateInfo.fullPathHash == StepBack)
            m_Player.aiDefense.Rotator.SetRotate(Vector3.zero - m_Player.GetFootStepPos_YZero(), 0.2f);

        if (stateInfo.fullPathHash == CatchStandWait)
            m_Player.aiDefense.Rotator.SetRotate(Vector3.zero - m_Player.GetFootStepPos_YZero(), 0.2f);
    }

    /// <summary>
    /// 상태 종료
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="stateInfo"></param>
    /// <param name="layerIndex"></param>
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    /// <summary>
    /// 상태 갱신
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="stateInfo"></param>
    /// <param name="layerIndex"></param>
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // No state-specific per-frame work; only the base update runs.
        base.OnStateUpdate(animator, stateInfo, layerIndex);
    }

    /// <summary>
    /// 이동 처리
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="stateInfo"></param>
    /// <param name="layerIndex"></param>
    override public void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
            return;

        if (m_Player.playerObject == null || m_Player.aiDefense == null)
            return;

        // During the fly-ball catch and muff actions this state does not pass root-motion position
        // on.
        if (m_Player.aiDefense.CurAction != DEFENSE_ACTION.eDR_CATCH_FLY_BALL && m_Player.aiDefense.CurAction != DEFENSE_ACTION.eDR_MUF_FLY_BALL)
            Match.Utility.Move_PlayerPos_Check_Outside(animator.rootPosition, m_Player);

        // Only the two back-step hand variants take the animator's root rotation; the other clips
        // leave the object's rotation as it is.
        if (stateInfo.fullPathHash == StepBack_BackHand || stateInfo.fullPathHash == StepBack_ForeHand)
            m_Player.playerObject.transform.rotation = animator.rootRotation;
    }
}
