/*
 * Animator state behaviour for a defender finishing a catch. On state entry it puts the ball in
 * the throwing hand, points the match camera at the player and, unless the state is Step_CatchEnd,
 * turns the player toward the throw target or the world origin. OnCatchMotion is posted as false
 * on entering ThrowReady or leaving Step_CatchEnd. Root motion goes through Utility, and a player
 * found off the floor when the state machine exits is moved back toward the origin.
 */
using System;
using UnityEngine;
using Match;

public class PlayerDefenderStateCatchEnd : PlayerStateMachineBase
{
    // 상태 Hash
    private int ThrowReady;
    private int StepCatchEnd;

    public PlayerDefenderStateCatchEnd()
    {
        // The path is set before the hashes below are built; the callbacks compare these hashes
        // with stateInfo.fullPathHash.
        m_szHashPath = "Layer0_Defense_C/Step_CatchEnd";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        ThrowReady = Animator.StringToHash(GetHashPath("Layer0_Defense_ThrowReady"));
        StepCatchEnd = Animator.StringToHash(GetHashPath("Step_CatchEnd"));
    }

    /*
    * Name : OnStateEnter
    * Desc : 상태가 시작될 때 사용되는 함수
    */
    public override void OnStateEnter(Animator animator,
                AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player != null) {
            // The calls below use both playerObject and aiDefense, so entry stops if either is
            // missing.
            if (m_Player.playerObject == null || m_Player.aiDefense == null)
                return;

            m_Player.aiDefense.ballMgr.CatchTheBall(m_Player.playerThrowHand);

            // 카메라 포커스 변경 
            Match.Instance.gameMgr.gameCamera.SetTarget(m_Player.playerObject);

            // Step_CatchEnd keeps its facing. A throw action faces ThrowTargetPos, and other roles
            // except ePP_C face the world origin.
            if (stateInfo.fullPathHash != StepCatchEnd) {
                // 던지기 동작이면 던질 타겟 방향으로 회전
                if (m_Player.aiDefense.ThrowAction == DEFENSE_ACTION.eDR_THROW_BALL) {
                    m_Player.aiDefense.Rotator.SetRotate(m_Player.aiDefense.ThrowTargetPos - m_Player.GetPosition(), 0.5f);
                }
                else if (m_Player.playerRole != E_PLAYER_POSITION.ePP_C
                            && m_Player.aiDefense.CurAction != DEFENSE_ACTION.eDR_THROW_BALL) {
                    m_Player.aiDefense.Rotator.SetRotate(Vector3.zero - m_Player.GetPosition(), 0.3f);
                }
            }

            // Entering ThrowReady ends the catch motion flag.
            if(stateInfo.fullPathHash == ThrowReady) {
                m_Player.aiDefense.AddValueDelegate(DefenseValueType.OnCatchMotion, false);
            }
        }
    }

    /*
    * Name : OnStateExit
    * Desc : 상태가 끝났을 때 사용되는 함수
    */
    public override void OnStateExit(Animator animator,
                AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player != null)
        {
            // 수비 캐치 후 동작
            if (stateInfo.fullPathHash == StepCatchEnd) {
                // Leaving Step_CatchEnd ends the catch motion flag as well.
                m_Player.aiDefense.AddValueDelegate(DefenseValueType.OnCatchMotion, false);
            }
        }
    }

    /*
    * Name : OnStateUpdate
    * Desc : 매 프레임마다 사용되는 함수
    */
    public override void OnStateUpdate(Animator animator,
                AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
            return;

        // The base update runs only when a player is attached.
        base.OnStateUpdate(animator, stateInfo, layerIndex);
    }

    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        Vector3 stablePos;

        if (m_Player == null)
            return;

        // Off the floor, the out position is flattened and pulled 0.5 units toward the origin: (3,
        // y, 4) has distance 5, so it becomes 4.5 × (0.6, 0, 0.8) = (2.7, 0, 3.6).
        if (!Utility.IsFloor_NotCheckFromSky(m_Player.GetPosition(), out stablePos))
        {
            stablePos.y = 0;

            var vector = (Vector3.Distance(Vector3.zero, stablePos) - 0.5f) * Vector3.Normalize(stablePos);

            m_Player.SetPosition(vector);
        }
    }

    /*
    * Name : OnStateMove
    * Desc : 매 프레임 루트 본의 이동 정보가 갱신될 때 사용되는 함수
    */
    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Without a player, root motion moves the animator's own transform; with one, Utility
        // applies it to the player.
        if (m_Player == null)
        {
            animator.gameObject.transform.position = animator.rootPosition;
            return;
        }

        Utility.Move_PlayerPos_Check_Outside(animator.rootPosition, m_Player);
    }
}
