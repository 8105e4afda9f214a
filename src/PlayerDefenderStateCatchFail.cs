/*
 * Animator state behaviour for a failed defender catch. Its constructor and state-machine hooks do
 * nothing, so only OnStateMove acts: it applies root motion when a floor is found and otherwise
 * keeps the current position.
 */
using Match;
using UnityEngine;

// PlayerDefenderStateCatchFail
public class PlayerDefenderStateCatchFail : PlayerStateMachineBase
{
    public PlayerDefenderStateCatchFail()
    {
    }

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
    }

    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
    }

    /*
    * Name : OnStateMove
    * Desc : 모션 데이터의 루트 포지션을 플레이어에 적용합니다.
    *        바닥이 없는 위치라면 현재 위치를 유지합니다.
    */
    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
        {
            animator.gameObject.transform.position = animator.rootPosition;
            return;
        }

        var localPos = animator.rootPosition;

        // The floor test uses the point ExtendVector builds from the current and root positions
        // with 0.5f, not the root position itself.
        var nPos = Utility.ExtendVector(m_Player.GetPosition(), localPos, 0.5f);
        Vector3 globalPos;

        if (!Utility.IsFloor(nPos, out globalPos))
        {
            localPos = m_Player.GetPosition();
        }

        m_Player.SetPosition(localPos);

        // Rotation follows the root rotation even when the position is held.
        m_Player.playerObject.transform.rotation = animator.rootRotation;
    }
}
