/*
 * Pitcher behaviour for the Wait sub-state machine; it stores hashes of two wait-pose states, and
 * its entry hooks branch on an assigned player and a matching path hash.
 */
using UnityEngine;
using Match;

public class PlayerPitcherStateWait : PlayerStateMachineBase
{
    int[] m_nMotionWait;
    public PlayerPitcherStateWait()
    {
        m_szHashPath = "Base Layer.Wait";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        m_nMotionWait = new int[2];
        // GetHashPath reads m_szHashPath, so that must be set above; this hashes Command.Base
        // Layer.Wait.Ani_Normal_Wait_Pose.
        m_nMotionWait[0] = Animator.StringToHash(GetHashPath("Ani_Normal_Wait_Pose"));
        m_nMotionWait[1] = Animator.StringToHash(GetHashPath("Ani_Normal_Wait_Pose_01"));
    }

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        if (m_Player != null)
        {
            if (m_nStateMachineHash == stateMachinePathHash)
            {
            }
            else
            {

            }
        }
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player != null)
        {

        }
        else
        {
        }
    }
}
