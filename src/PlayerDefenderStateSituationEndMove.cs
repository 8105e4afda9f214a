/*
 * Animator behaviour for SITUATION_END_MOVE that acts on sub-states matched by full-path hash.
 * Entering a throw action sub-state spawns a ball through the defense AI's ball manager, and throw
 * sub-states turn the player toward the AI target. Leaving an inning-end catch sub-state rotates
 * toward that target. Root motion moves the player every frame and sets rotation during catch
 * sub-states.
 */
using Match;
using UnityEngine;

public class PlayerDefenderStateSituationEndMove : PlayerStateMachineBase
{
    /// <summary>
    /// Throw sub-state hashes, matched against stateInfo.fullPathHash in OnStateEnter.
    /// </summary>
    private int FB_THROW_1_AC;
    private int FB_THROW_1_END;
    private int FB_THROW_2_AC;
    private int FB_THROW_2_END;

    /// <summary>
    /// Inning-end catch sub-state hashes, used by both OnStateExit and OnStateMove.
    /// </summary>
    private int BASE_CATCH_INNING_END1;
    private int BASE_CATCH_INNING_END2;
    private int BASE_CATCH_INNING_END3;

    public PlayerDefenderStateSituationEndMove()
    {
        m_szHashPath = "Base Layer.SITUATION_END_MOVE";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        FB_THROW_1_AC = Animator.StringToHash(GetHashPath("FB_THROW.FB_THROW_1_AC"));
        FB_THROW_1_END = Animator.StringToHash(GetHashPath("FB_THROW.FB_THROW_1_END"));
        FB_THROW_2_AC = Animator.StringToHash(GetHashPath("FB_THROW.FB_THROW_2_AC"));
        FB_THROW_2_END = Animator.StringToHash(GetHashPath("FB_THROW.FB_THROW_2_END"));

        BASE_CATCH_INNING_END1 = Animator.StringToHash(GetHashPath("END.BASE_CATCH_INNING_END_1"));
        BASE_CATCH_INNING_END2 = Animator.StringToHash(GetHashPath("END.BASE_CATCH_INNING_END_2"));
        BASE_CATCH_INNING_END3 = Animator.StringToHash(GetHashPath("END.BASE_CATCH_INNING_END_3"));
    }

    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        if (m_Player == null)
            return;
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
            return;

        // All three branches are identical: each aims from the player's foot-step position to
        // TargetPosition and passes 2.0 to SetRotate.
        if (stateInfo.fullPathHash == BASE_CATCH_INNING_END1)
        {
            if (m_Player.aiDefense == null)
                return;

            m_Player.aiDefense.Rotator.SetRotate(m_Player.aiDefense.TargetPosition - m_Player.GetFootStepPos_YZero(), 2.0f);
        }
        else if (stateInfo.fullPathHash == BASE_CATCH_INNING_END2)
        {
            if (m_Player.aiDefense == null)
                return;

            m_Player.aiDefense.Rotator.SetRotate(m_Player.aiDefense.TargetPosition - m_Player.GetFootStepPos_YZero(), 2.0f);
        }
        else if (stateInfo.fullPathHash == BASE_CATCH_INNING_END3)
        {
            if (m_Player.aiDefense == null)
                return;

            m_Player.aiDefense.Rotator.SetRotate(m_Player.aiDefense.TargetPosition - m_Player.GetFootStepPos_YZero(), 2.0f);
        }
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
            return;

        if (stateInfo.fullPathHash == FB_THROW_1_AC)
        {
            if (m_Player.aiDefense == null)
                return;

            // The ball takes the player object's current forward, which is read before
            // SetRotateThrow is called below.
            m_Player.aiDefense.ballMgr.MakeThrowBall(m_Player.playerThrowHand.transform.position, m_Player.playerObject.transform.forward, 14.0f, 2.465f);
            // Only the first throw sets a destroy time; FB_THROW_2_AC spawns without one.
            m_Player.aiDefense.ballMgr.SetDestroyTime(1.5f);
            m_Player.aiDefense.Rotator.SetRotateThrow(m_Player.aiDefense.TargetPosition - m_Player.GetFootStepPos_YZero(), 1.0f, m_Player.isLeftHand);
            m_Player.aiDefense.BodyRotation_TargetPos();
        }
        else if (stateInfo.fullPathHash == FB_THROW_1_END)
        {
            if (m_Player.aiDefense == null)
                return;

            m_Player.aiDefense.Rotator.SetRotateThrow(m_Player.aiDefense.TargetPosition - m_Player.GetFootStepPos_YZero(), 1.0f, m_Player.isLeftHand);
        }
        else if (stateInfo.fullPathHash == FB_THROW_2_AC)
        {
            if (m_Player.aiDefense == null)
                return;

            // Uses the same arguments as the first throw, but on entry it neither sets a destroy
            // time nor rotates; the rotation comes on FB_THROW_2_END.
            m_Player.aiDefense.ballMgr.MakeThrowBall(m_Player.playerThrowHand.transform.position, m_Player.playerObject.transform.forward, 14.0f, 2.465f);
        }
        else if (stateInfo.fullPathHash == FB_THROW_2_END)
        {
            if (m_Player.aiDefense == null)
                return;

            m_Player.aiDefense.Rotator.SetRotateThrow(m_Player.aiDefense.TargetPosition - m_Player.GetFootStepPos_YZero(), 1.0f, m_Player.isLeftHand);
        }
    }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // With no player bound, root motion is written directly to the animator's own transform.
        if (m_Player == null)
        {
            GameObject obj = animator.gameObject;
            Transform t = obj.transform;
            t.position = animator.rootPosition;
            return;
        }

        // In every sub-state, position comes from root motion applied through the utility.
        Match.Utility.Move_PlayerPos_Check_Outside(animator.rootPosition, m_Player);

        // Root rotation is copied to the player object only in the three catch sub-states; in the
        // others it is not applied.
        if (stateInfo.fullPathHash == BASE_CATCH_INNING_END1)
            m_Player.playerObject.transform.rotation = animator.rootRotation;
        else if (stateInfo.fullPathHash == BASE_CATCH_INNING_END2)
            m_Player.playerObject.transform.rotation = animator.rootRotation;
        else if (stateInfo.fullPathHash == BASE_CATCH_INNING_END3)
            m_Player.playerObject.transform.rotation = animator.rootRotation;
    }
}
