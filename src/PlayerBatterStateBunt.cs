/*
 * Handles the batter's "Bunt" sub-state machine by comparing each entered or exited state's full
 * path hash with hashes registered in the constructor. Entering the plain or foul bunt swing
 * raises the Hit animator event through the match game manager. Leaving the plain swing turns the
 * batter into a runner facing first base, while leaving the foul, HUT or out motions only clears
 * the attack flags.
 */
using UnityEngine;

public class PlayerBatterStateBunt : PlayerStateMachineBase
{
    int READY;
    int SWING;
    int OUT;
    int FOUL;
    int HUT_SWING;
    int HIT;

    public PlayerBatterStateBunt()
        : base()
    {
        m_szHashPath = "Bunt";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        // The comparisons below test these stored values against stateInfo.fullPathHash, so each
        // string has to resolve to the animator's full state path to ever match.
        SWING = AddHash("Player.Bunt.Swing", true);
        FOUL = AddHash("Player.Bunt.FoulSwing", true);

        READY = AddHash("Player.Bunt.Ready", false);
        OUT = AddHash("Player.Bunt.Out", false);

        HUT_SWING = AddHash("HUT.Bunt.Swing", false);
        HIT = AddHash("Player.Bunt.Fly", false);
    }

    //----------------------------------------------
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
            return;

        ShadowUpdateChecker(stateInfo.fullPathHash);


        // Foul and plain swings raise the same Hit event; the two branches differ only in which
        // hash matched.
        if (FOUL == stateInfo.fullPathHash)
        {
            Match.Instance.gameMgr.OnAnimatorEvent(
                Match.AnimatorEventType.Hit, m_Player);
        }
        else if (SWING == stateInfo.fullPathHash)
        {
            Match.Instance.gameMgr.OnAnimatorEvent(
                Match.AnimatorEventType.Hit, m_Player);
        }
    }
    //----------------------------------------------
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
            return;

        // Only the plain swing hands off to running: the batter faces first base, bRunner is set,
        // the swing, hit and bunt flags are cleared, both bats are hidden and the AI action status
        // becomes run.
        if (SWING == stateInfo.fullPathHash)
        {
            m_Player.RepositionFootStep(false);
            m_Player.LookAt(Match.Utility.GetBasePos(Match.BaseType.Base_1));

            m_Player.parameter.SetParameterBOOL(
                E_PARAMETER_ATTACKER.bRunner.ToString(), 1);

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

            m_Player.aiAttack.SetActionStatus(AttackStatus.run, false);
        }
        else if (FOUL == stateInfo.fullPathHash
            || HUT_SWING == stateInfo.fullPathHash
            || OUT == stateInfo.fullPathHash)
        {
            m_Player.parameter.SetParameterBOOL(
                E_PARAMETER_ATTACKER.bSwing.ToString(), 0);
            m_Player.parameter.SetParameterBOOL(
                E_PARAMETER_ATTACKER.bHit.ToString(), 0);
            m_Player.parameter.SetParameterBOOL(
                E_PARAMETER_ATTACKER.bBunt.ToString(), 0);
            m_Player.parameter.SetParameterBOOL(
                E_PARAMETER_ATTACKER.bReady.ToString(), 0);
        }
    }
}
