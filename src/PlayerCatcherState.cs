/*
 * Two Animator state-machine behaviours drive a catcher's throw and catch animations.
 * PlayerCatcherStateReturn hashes its motion names once, in the constructor, under "Layer1.Throw".
 * On each state entry it looks up stateInfo.fullPathHash in four hash groups. Each group it
 * matches triggers one ball action through aiDefense.ballMgr: a catch, a forward throw or a throw
 * toward a base. During ThrowBack and Back end states it also moves the player to the animator's
 * root position. PlayerCatcherStateWait resets the player when its own "Layer2.Catch" state
 * machine is entered.
 */
using UnityEngine;
using System;

//[ StateMachine/Player/Defender/단계 ]
//[ 던지기 리턴 ] 
public class PlayerCatcherStateReturn : PlayerStateMachineBase
{
    /// <summary>
    /// Seven Throw_Base1_Throw hashes; entering any of them sets nCommonType on every defender and
    /// puts the ball in the chosen hand.
    /// </summary>
    int[]   m_nMotionThrow;
    /// <summary>
    /// Four Return_Base1_Return hashes; entering any of them spawns a throw along +Z.
    /// </summary>
    int[]   m_nMotionThrow_Return;
    /// <summary>
    /// ThrowBack_Base hashes; entering one catches the ball, and OnStateMove follows root motion
    /// while in one.
    /// </summary>
    int[]   m_nSO_ac;
    /// <summary>
    /// Back_Base end hashes; the matched index picks which base, 1 to 3, the ball is thrown toward.
    /// </summary>
    int[]   m_nSO_end;

    public PlayerCatcherStateReturn()
    {
        m_szHashPath                                                = "Layer1.Throw";
        m_nStateMachineHash                                         = Animator.StringToHash(m_szHashPath);
        // Every slot is addressed by an enum value cast to int, so each value used must lie inside
        // the array size (7, 4, 3 and 3 here) or the constructor throws IndexOutOfRangeException.
        m_nMotionThrow                                              = new int[7];
        m_nMotionThrow[ (int)E_DEFENDER_THROW_STATE.ACTION1 ]       = Animator.StringToHash (GetHashPath("Throw_Base1_Throw1"));
        m_nMotionThrow[ (int)E_DEFENDER_THROW_STATE.ACTION2 ]       = Animator.StringToHash (GetHashPath("Throw_Base1_Throw2"));
        m_nMotionThrow[ (int)E_DEFENDER_THROW_STATE.ACTION3 ]       = Animator.StringToHash (GetHashPath("Throw_Base1_Throw3"));
        m_nMotionThrow[ (int)E_DEFENDER_THROW_STATE.ACTION4 ]       = Animator.StringToHash (GetHashPath("Throw_Base1_Throw4"));
        m_nMotionThrow[ (int)E_DEFENDER_THROW_STATE.ACTION5 ]       = Animator.StringToHash (GetHashPath("Throw_Base1_Throw5"));
        m_nMotionThrow[ (int)E_DEFENDER_THROW_STATE.ACTION6 ]       = Animator.StringToHash (GetHashPath("Throw_Base1_Throw6"));
        m_nMotionThrow[ (int)E_DEFENDER_THROW_STATE.ACTION7 ]       = Animator.StringToHash (GetHashPath("Throw_Base1_Throw7"));

        m_nMotionThrow_Return                                       = new int[4];
        m_nMotionThrow_Return [(int)E_DEFENDER_THROW_RETURN.RETURN1]= Animator.StringToHash (GetHashPath("Return_Base1_Return1"));
        m_nMotionThrow_Return [(int)E_DEFENDER_THROW_RETURN.RETURN2]= Animator.StringToHash (GetHashPath("Return_Base1_Return2"));
        m_nMotionThrow_Return [(int)E_DEFENDER_THROW_RETURN.RETURN3]= Animator.StringToHash (GetHashPath("Return_Base1_Return3"));
        m_nMotionThrow_Return [(int)E_DEFENDER_THROW_RETURN.RETURN4]= Animator.StringToHash (GetHashPath("Return_Base1_Return4"));
        
        m_nSO_ac                                                    = new int[3];
        m_nSO_ac [(int)E_DEFENDER_THROW_STEP.STEP1 ]                = Animator.StringToHash (GetHashPath("ThrowBack_Base1"));
        m_nSO_ac [(int)E_DEFENDER_THROW_STEP.STEP2 ]                = Animator.StringToHash (GetHashPath("ThrowBack_Base2"));
        m_nSO_ac [(int)E_DEFENDER_THROW_STEP.STEP3 ]                = Animator.StringToHash (GetHashPath("ThrowBack_Base3"));

        m_nSO_end                                                   = new int[3];
        m_nSO_end[(int)E_DEFENDER_THROW_STEP_END.END1 ]             = Animator.StringToHash (GetHashPath("Back_Base1_End"));
        m_nSO_end[(int)E_DEFENDER_THROW_STEP_END.END2 ]             = Animator.StringToHash (GetHashPath("Back_Base2_End"));
        m_nSO_end[(int)E_DEFENDER_THROW_STEP_END.END3 ]             = Animator.StringToHash (GetHashPath("Back_Base3_End"));
    }
    public override void OnStateEnter(UnityEngine.Animator animator, UnityEngine.AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player != null)
        {
            // Every branch below goes through aiDefense.ballMgr, so without aiDefense nothing is
            // done at all.
            if (m_Player.aiDefense == null) return;

            // The throw hand is the default, but for a left-handed player the glove object is used
            // for catching and for the throw origin instead.
            GameObject glove = m_Player.playerThrowHand;
            if (m_Player.isLeftHand)
            {
                glove = m_Player.playerGlove;
            }

            // IndexOf returns -1 when the hash is not in the array, so each block runs only for
            // its own group; the checks are not chained with else.
            int nValue = Array.IndexOf (m_nMotionThrow,stateInfo.fullPathHash);
            if(nValue != -1)
            {
                //Manager에서 다른 수비수들의 setParameter를 하는데, 상관 없으니까 여기서는 따로 하지 않음
                Match.Player[] aDefender                                = Singleton<GameGlobal>.Inst.playerMgr.GetDefenderPlayerList();
                for(int nCount = 0; nCount < aDefender.Length; nCount++)
                {
                    // Writes 2 into nCommonType for every player in the defender list, not only
                    // this one.
                    aDefender[nCount].parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonType.ToString(),2);
                }

                m_Player.aiDefense.ballMgr.CatchTheBall(glove);
            }

            nValue = Array.IndexOf (m_nMotionThrow_Return,stateInfo.fullPathHash);
            if (nValue != -1)
            {
                // The direction (0,0,1) and the numeric arguments are fixed, so every return
                // motion throws the same way from the hand's position.
                m_Player.aiDefense.ballMgr.MakeThrowBall(glove.transform.position, new Vector3(0,0,1), 20.0000f, 1.74f, true);
            }
            
            nValue = Array.IndexOf (m_nSO_ac,                               stateInfo.fullPathHash);
            if(nValue != -1)
            {
                m_Player.aiDefense.ballMgr.CatchTheBall(glove);
            }
            
            nValue = Array.IndexOf (m_nSO_end,                              stateInfo.fullPathHash);
            // The index can be compared with enum values because the constructor stored each end
            // hash at its enum's slot; a hash stored under END2 returns (int)END2 and throws
            // toward GetBasePos(2).
            if (nValue == (int) E_DEFENDER_THROW_STEP_END.END1)
            {
                // The direction is GetBasePos(n) minus the player's GetFootStepPos_YZero(); the
                // three branches differ only in the base number.
                m_Player.aiDefense.ballMgr.MakeThrowBall (glove.transform.position, Match.Utility.GetBasePos (1) - m_Player.GetFootStepPos_YZero (), 12.0000f, 2.61f, true);
            }
            else if (nValue == (int) E_DEFENDER_THROW_STEP_END.END2)
            {
                m_Player.aiDefense.ballMgr.MakeThrowBall (glove.transform.position, Match.Utility.GetBasePos (2) - m_Player.GetFootStepPos_YZero (), 12.0000f, 2.61f, true);
            }
            else if (nValue == (int) E_DEFENDER_THROW_STEP_END.END3)
            {
                m_Player.aiDefense.ballMgr.MakeThrowBall (glove.transform.position, Match.Utility.GetBasePos (3) - m_Player.GetFootStepPos_YZero (), 12.0000f, 2.61f, true);
            }

            // Runs on every entry that passes the aiDefense check, even when the hash matched none
            // of the four groups.
            m_Player.aiDefense.ballMgr.SetDestroyTime(1.5000000f);
        }
    }
    public override void OnStateMove(UnityEngine.Animator animator, UnityEngine.AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Only ThrowBack and Back end states apply root motion here; the other states in this
        // machine are not moved by this method.
        int nValue1     = Array.IndexOf (m_nSO_ac,  stateInfo.fullPathHash);
        int nValue2     = Array.IndexOf (m_nSO_end, stateInfo.fullPathHash);

        if( nValue1 != -1 || nValue2 != -1)
        {
            if(m_Player != null)
            {
                m_Player.SetPosition(animator.rootPosition, true);
            }
            else
            {
                // With no player bound, the root position is written straight onto the animator's
                // transform.
                animator.gameObject.transform.position  = animator.rootPosition;
            }
        }
    }
}















//[ StateMachine/Player/Defender/단계 ]
//[ 던지기 대기 ] 
//상태 Update시에 PlayerDefenderAIControllerPlay 에서 처리해줌.. 
public class PlayerCatcherStateWait : PlayerStateMachineBase
{
    public PlayerCatcherStateWait()
    {
        m_szHashPath                = "Layer2.Catch";
        m_nStateMachineHash         = Animator.StringToHash(m_szHashPath);
    }

    /// <summary>
    /// The hash comparison makes the reset happen only for "Layer2.Catch" and not for other state
    /// machines that raise this callback.
    /// </summary>
    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        if(m_Player != null)
        {
            if(stateMachinePathHash == m_nStateMachineHash)
            {
                m_Player.Reset();
            }
        }
    }
}
