/*
 * Handles the pitcher's Hold states. The constructor hashes three forward and three left-side hold
 * motion names, and root motion moves the player or the bare animator object each frame. Leaving
 * any of those six states throws the ball and turns the player toward the defense target.
 */
using System;
using UnityEngine;

public class PlayerPitcherStateHold : PlayerStateMachineBase
{    
    int[] m_nMotionHold;
    int[] m_nMotionHold_L; 
    public PlayerPitcherStateHold()
    {
        m_szHashPath = "Hold";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
        {
            m_nMotionHold = new int[3];

            // With i running from 0 to 2, the names built are Hold_F01, Hold_F02 and Hold_F03.
            for(int i = 0; i < m_nMotionHold.Length; i++)
            {
                m_nMotionHold[i] = Animator.StringToHash(GetHashPath(string.Format("Hold_F0{0}", i + 1)));
            }
        }

        {
            m_nMotionHold_L = new int[3];

            for(int i = 0; i < m_nMotionHold_L.Length; i++)
            {
                m_nMotionHold_L[i] = Animator.StringToHash(GetHashPath(string.Format("Hold_L0{0}", i + 1)));
            }
        }
    }    

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(m_Player != null)
        {
            // When a player exists, the position goes through SetPosition with true rather than
            // straight to the transform.
            m_Player.SetPosition(animator.rootPosition, true);
        }
        else
        {
            animator.gameObject.transform.position = animator.rootPosition;
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(m_Player != null)
        {
            // IndexOf returns -1 when the exiting hash is not one of the three forward holds, so
            // other states exit without a throw.
            int a = System.Array.IndexOf<int>(m_nMotionHold, stateInfo.fullPathHash);

            if (a != -1)
            {
                m_Player.aiDefense.ThrowBall(0f);
                m_Player.LookAt(m_Player.aiDefense.TargetPosition);
            }

            // The left-side holds get the same throw and turn, checked as a separate array.
            int b = System.Array.IndexOf<int>(m_nMotionHold_L, stateInfo.fullPathHash);

            if (b != -1)
            {                
                m_Player.aiDefense.ThrowBall(0f);
                m_Player.LookAt(m_Player.aiDefense.TargetPosition);
            }
        }
    }
}
