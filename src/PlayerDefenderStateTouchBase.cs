/*
 * Drives a defender through its base-touch animation states. The constructor hashes the state
 * names once, and each Animator callback compares the incoming full-path hash against those stored
 * values to choose its branch. Entering a touch state sets the base step motion flag and may
 * report reaching the base, and exiting some of those states clears the flag again. While in this
 * machine, root motion moves the player or the bare animator object.
 */
using UnityEngine;

public class PlayerDefenderStateTouchBase : PlayerStateMachineBase
{
    int tagDE;
    int tagEnd;
    int tagDE1;
    int tagEnd1;

    int tag3AC;
    int tag3DE;
    /// <summary>
    /// The names are hashed once here, so the callbacks only compare integers. A name that matches
    /// no state yields a hash that never equals fullPathHash, and its branch then never runs.
    /// </summary>
    public PlayerDefenderStateTouchBase()
    {
        m_szHashPath = "Base.TouchEnd";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        tagDE1 = Animator.StringToHash(GetHashPath("3DE_TOUCHEND_f"));
        tagEnd1 = Animator.StringToHash(GetHashPath("Stop_TOUCHEND_f"));

        tagDE = Animator.StringToHash(GetHashPath("3DE_TOUCH_f"));
        tagEnd = Animator.StringToHash(GetHashPath("Stop_TOUCH_f"));

        tag3AC = Animator.StringToHash(GetHashPath("3AC"));
        tag3DE = Animator.StringToHash(GetHashPath("3DE"));
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player != null)
        {
            int iCatch;

			if(m_Player.aiDefense != null)
			{
                // The flag set here is cleared in OnStateExit only for the Stop_TOUCH_f,
                // Stop_TOUCHEND_f and 3DE states, so leaving any other state of this machine keeps
                // it set.
                m_Player.aiDefense.AddValueDelegate(DefenseValueType.OnBaseStepMotion, true);
                // StepCatch is reset to 0 on every entry, before either state-specific branch
                // runs.
                m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.StepCatch.ToString(), 0);

                if (tag3AC == stateInfo.fullPathHash)
                {
                    m_Player.aiDefense.BodyRotation_180TargetPos();
                }

                if ((tagEnd1 == stateInfo.fullPathHash) || (tagDE == stateInfo.fullPathHash) || (tag3DE == stateInfo.fullPathHash))
                {
                    m_Player.aiDefense.m_Manager.OnBaseReach(m_Player.aiDefense);

				    // BaseCatchEndMotion becomes 1 when the player manager reports the turn can
				    // end, otherwise 0, and it is written before TryNextAction runs.
				    if(m_Player.aiDefense.m_Manager.playerMgr.IsEnableTurnEnd())
				    {
					    iCatch = 1;
				    }
				    else
				    {
					    iCatch = 0;					
				    }

                    m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.BaseCatchEndMotion.ToString(), iCatch);

                    m_Player.aiDefense.TryNextAction();
                }
			}
		}		
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
		if (m_Player != null)
		{
			if ((tagEnd == stateInfo.fullPathHash) || (tagEnd1 == stateInfo.fullPathHash) || (tag3DE == stateInfo.fullPathHash))
			{
				m_Player.aiDefense.AddValueDelegate(DefenseValueType.OnBaseStepMotion, false);
			}
		}
	}

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player != null)
        {
            // Position follows root motion only in these five states, while the rotation below is
            // copied in every state.
            if ((tagDE1 == stateInfo.fullPathHash) || (tagDE == stateInfo.fullPathHash) || (tagEnd1 == stateInfo.fullPathHash) ||
                (tagEnd == stateInfo.fullPathHash) || (tag3DE == stateInfo.fullPathHash))
            {                
                m_Player.SetPosition(animator.rootPosition);
            }

            m_Player.playerObject.transform.rotation = animator.rootRotation;
        }
        else
        {
            // Without a player, the animator's own object takes the root position, and 3DE is left
            // out of this check.
            if ((tagDE1 == stateInfo.fullPathHash) || (tagDE == stateInfo.fullPathHash) || (tagEnd1 == stateInfo.fullPathHash) ||
                (tagEnd == stateInfo.fullPathHash))
            {
                animator.gameObject.transform.position = animator.rootPosition;
            }
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);
    }

    public void ResetTimer()
    {
        m_Timer.Active = false;
        m_Timer.Active = true;
    }
}
