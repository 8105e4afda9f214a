/*
 * Animator behaviour for the NEAR_BASE state that places the defender from root motion. The enter,
 * exit and sub-state-machine callbacks do nothing, so only OnStateMove acts: during END.BASE_CLEAR
 * it applies root position through the player utility, and with no player bound it writes root
 * position straight to the transform.
 */
using UnityEngine;
using Match;

public class PlayerDefenderStateNearBase : PlayerStateMachineBase
{
    private int BASE_CLEAR;
    private int BASE_REACH;


    public PlayerDefenderStateNearBase()
    {
        m_szHashPath = "Base Layer.NEAR_BASE";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        // Hashed through GetHashPath so they can be compared with stateInfo.fullPathHash in
        // OnStateMove.
        BASE_CLEAR = Animator.StringToHash(GetHashPath("END.BASE_CLEAR"));
        BASE_REACH = Animator.StringToHash(GetHashPath("END.BASE_REACH"));
   }

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
    }

    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player != null)
        {
            if (stateInfo.fullPathHash == BASE_CLEAR)
                Match.Utility.Move_PlayerPos_Check_Outside(animator.rootPosition, m_Player);
            // With a player bound, root motion in any other sub-state is dropped, so the player
            // stays where it is.
            return;
        }

        GameObject obj = animator.gameObject;
        Transform t = obj.transform;
        t.position = animator.rootPosition;
    }
}
