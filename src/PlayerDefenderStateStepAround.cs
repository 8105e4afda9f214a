/*
 * Animator behaviour for STEP_AROUND that moves the defender by root motion. With a player bound,
 * OnStateMove passes the root position to SetPosition with true; otherwise it writes the position
 * to the animator's transform. The other callbacks only check for a null player or defer to the
 * base class.
 */
using Match;
using UnityEngine;

public class PlayerDefenderStateStepAround : PlayerStateMachineBase
{
    private float time;

    public PlayerDefenderStateStepAround()
    {
        m_szHashPath = "Base Layer.STEP_AROUND";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
            return;

        if (m_Player.aiDefense == null)
            return;
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
            return;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);
    }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Unbound fallback: the animator's own GameObject follows root motion directly.
        if (m_Player == null)
        {
            GameObject obj = animator.gameObject;
            Transform t = obj.transform;
            t.position = animator.rootPosition;
            return;
        }

        m_Player.SetPosition(animator.rootPosition, true);
    }
}
