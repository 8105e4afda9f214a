/*
 * Raises the Hit animator event once per entry into a "Hit" state, either early in its playback
 * or, failing that, when the state exits.
 */
using UnityEngine;

public class PlayerBatterStateHit : PlayerStateMachineBase
{
    int m_nMotionHit;
    bool bHit;

    public PlayerBatterStateHit()
        : base()
    {
        m_szHashPath = "Hit";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        m_nMotionHit = Animator.StringToHash(GetHashPath("Fly"));

    }
    //----------------------------------------------
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Cleared on every entry so each new play of the state can raise the event again.
        bHit = false;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (false == bHit)
        {
            // Fires once normalizedTime passes 0.06, about six percent into the first loop of the
            // clip, and the flag stops repeats.
            if (stateInfo.normalizedTime > 0.06f)
            {
                Match.Instance.gameMgr.OnAnimatorEvent(Match.AnimatorEventType.Hit, m_Player);
                bHit = true;
            }
        }
    }

    //----------------------------------------------
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // If the state ends before that threshold was reached, the event is raised here so it is
        // never skipped.
        if (false == bHit)
        {
            Match.Instance.gameMgr.OnAnimatorEvent(Match.AnimatorEventType.Hit, m_Player);
        }
    }
}
