/*
 * Handles the pitcher's Return state machine. Leaving it clears the pitcher throw flag, and while
 * inside, root motion sets the animator object's position.
 */
using UnityEngine;

public class PlayerPitcherStateReturn : PlayerStateMachineBase
{
    public PlayerPitcherStateReturn()
    {
        m_szHashPath = "Return";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
    }

	public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
	{
		if (m_Player != null)
		{
            // Only an exit whose path hash equals this machine's hash resets bPitcherThrow to 0.
            if( m_nStateMachineHash == stateMachinePathHash )
            {
                m_Player.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bPitcherThrow.ToString(), 0);
            }
		}
	}

	public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (m_Player != null)
		{
            animator.gameObject.transform.position = animator.rootPosition;
            // Rotation is copied only when a player exists, and otherwise only the position
            // changes.
            m_Player.playerObject.transform.rotation = animator.rootRotation;
        }
        else
        {
            animator.gameObject.transform.position = animator.rootPosition;
        }
    }
}
