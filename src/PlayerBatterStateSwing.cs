/*
 * Drives the batter's "Swing" sub-state machine by sorting each state's full path hash into groups
 * registered in the constructor: regular swings, home run swings, HUT swings with their out
 * variants, and derby swings. On entry head look goes off for HUT swings and on for home run and
 * derby swings; while a home run swing plays, root motion moves the player. On exit head look is
 * turned off, then the group decides the cleanup: regular swings start the run or the Out
 * animation, home run swings hide the bats, and HUT or derby swings clear the attack flags.
 */
using System;
using UnityEngine;

public class PlayerBatterStateSwing : PlayerStateMachineBase
{
    int m_nMotionHitSwing;
    int m_nMotionHitPowerSwing;
    int m_nMotionHitFoulSwing;
    int m_nMotionHitHomerunSwing;
    int m_nMotionHitHomerunSwing2;
    //92-1122 비거리콘떄 추가된 애니메이션
    int[] m_nMotionHRDerbySwing;

    int[] mHutSwing;
    int[] mHutSwingOut;

    public PlayerBatterStateSwing()
        : base()
    {
        m_szHashPath = "Swing";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        m_nMotionHitSwing = AddHash("Swing", true);
        m_nMotionHitPowerSwing = AddHash("Swing.Power", true);
        m_nMotionHitFoulSwing = AddHash("Swing.Foul", true);
        m_nMotionHitHomerunSwing = AddHash("Swing.Homerun", true);
        m_nMotionHitHomerunSwing2 = AddHash("Swing.Homerun2", true);
        // Arrays let a single Array.IndexOf test cover a whole group; order inside each array does
        // not affect these tests.
        mHutSwingOut = new int[]
        {
            AddHash("Swing.Out.Left", true),
            AddHash("Swing.Out.Right", true),
        };
        mHutSwing = new int[]
        {
            AddHash("Neutral.Swing", true),
            AddHash("Neutral.Swing.Power", false),
            AddHash("Miss.Swing", false),
            AddHash("Swing.Left", true),
            AddHash("Swing.Right", true),
            AddHash("Neutral.Swing.Left", true),
            AddHash("Neutral.Swing.Right", true),
            AddHash("Turn.Swing.Left", true),
            AddHash("Turn.Swing.Right", true),
            AddHash("Cross.Swing.Left", true),
            AddHash("Cross.Swing.Right", true),
        };
        m_nMotionHRDerbySwing = new int[]
        {
            AddHash("HR.Swing", false),
            AddHash("HR.Derby.Swing", false),
        };
    }

    //----------------------------------------------
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
            return;

        ShadowUpdateChecker(stateInfo.fullPathHash);
        // IndexOf returns -1 when the hash is absent, so any group member matches; states in no
        // group leave head look as it was.
        if (System.Array.IndexOf(mHutSwingOut, stateInfo.fullPathHash) != -1
            || System.Array.IndexOf(mHutSwing, stateInfo.fullPathHash) != -1)
        {
            m_Player.aiAttack.HeadLookComponent.enabled = false;
        }
        else if (System.Array.IndexOf(m_nMotionHRDerbySwing, stateInfo.fullPathHash) != -1
            || m_nMotionHitHomerunSwing == stateInfo.fullPathHash
            || m_nMotionHitHomerunSwing2 == stateInfo.fullPathHash)
        {
            m_Player.aiAttack.HeadLookComponent.enabled = true;
        }
    }

    //----------------------------------------------
    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // With no player bound, root motion is written straight to the animator's transform so the
        // model still moves.
        if (m_Player == null)
        {
            animator.gameObject.transform.position = animator.rootPosition;
            return;
        }

        // Only the two home run swings pass root motion to the player; for other swing states this
        // callback moves nothing.
        if (m_nMotionHitHomerunSwing == stateInfo.fullPathHash
            || m_nMotionHitHomerunSwing2 == stateInfo.fullPathHash)
        {
            m_Player.SetPosition(animator.rootPosition, true, false);
        }
    }

    //----------------------------------------------
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
            return;

        // Runs before the group checks, so head look ends up off after any swing state whichever
        // branch follows.
        m_Player.aiAttack.HeadLookComponent.enabled = false;

        // Regular and power swings put the batter into running: facing first base, bRunner set,
        // the other flags cleared and both bats hidden.
        if (stateInfo.fullPathHash == m_nMotionHitSwing
            || stateInfo.fullPathHash == m_nMotionHitPowerSwing)
        {
            m_Player.RepositionFootStep(false);
            m_Player.LookAt(Match.Utility.GetBasePos(Match.BaseType.Base_1));

            m_Player.parameter.SetParameterBOOL(
                E_PARAMETER_ATTACKER.bRunner.ToString(), 1);
            m_Player.parameter.SetParameterBOOL(
                E_PARAMETER_ATTACKER.bReady.ToString(), 0);

            m_Player.parameter.SetParameterBOOL(
                E_PARAMETER_ATTACKER.bSwing.ToString(), 0);
            m_Player.parameter.SetParameterBOOL(
                E_PARAMETER_ATTACKER.bHit.ToString(), 0);
            m_Player.parameter.SetParameterBOOL(
                E_PARAMETER_ATTACKER.bBunt.ToString(), 0);

            m_Player.parts.ActiveParts(
                PartsType.Atk, PlayerEquipParts.batL, false);
            m_Player.parts.ActiveParts(
                PartsType.Atk, PlayerEquipParts.batR, false);

            // A batter already marked out plays the "Out" state instead of switching the action
            // status to run.
            if (m_Player.aiAttack.isOut == false)
                m_Player.aiAttack.SetActionStatus(AttackStatus.run, false);
            else
                m_Player.PlayAnimationState("Out");
        }
        else if (m_nMotionHitHomerunSwing == stateInfo.fullPathHash
            || m_nMotionHitHomerunSwing2 == stateInfo.fullPathHash)
        {
            m_Player.parts.ActiveParts(
                PartsType.Atk, PlayerEquipParts.batL, false);
            m_Player.parts.ActiveParts(
                PartsType.Atk, PlayerEquipParts.batR, false);
        }
        else if (System.Array.IndexOf(mHutSwing, stateInfo.fullPathHash) != -1
            || System.Array.IndexOf(m_nMotionHRDerbySwing, stateInfo.fullPathHash) != -1)
        {
            m_Player.parameter.SetParameterBOOL(
                E_PARAMETER_ATTACKER.bReady.ToString(), 0);
            m_Player.parameter.SetParameterBOOL(
                E_PARAMETER_ATTACKER.bSwing.ToString(), 0);
            m_Player.parameter.SetParameterBOOL(
                E_PARAMETER_ATTACKER.bHit.ToString(), 0);
            m_Player.parameter.SetParameterBOOL(
                E_PARAMETER_ATTACKER.bBunt.ToString(), 0);
        }
    }

}
