/*
 * Drives a defender's catch animations in "Layer1.Body" and links them to the defense manager's
 * catch logic. The constructor turns every E_DEF_BASE_CATCH_TYPE_NEW name into three state hashes,
 * for the catch, its "_Delay" and its "_End" states, plus four fixed cancel and end hashes.
 * State-machine enter and exit switch the OnCatchMotion value on and off. Each update can end a
 * catch once CurTime reaches CatchTargetTime. Each state entry finishes the catch, moves the ball
 * to the throw hand, turns the player and points the camera at them. OnStateMove uses these hashes
 * to decide which states follow root motion. PlayerDefenderStateCatchBaseTag is a smaller
 * "Layer1.Tag" behaviour that only clears StepCatch and puts the ball in the glove.
 */
using System;
using Match;
using UnityEngine;

//백스탭 잡기 2022. 4월 변경
public class PlayerDefenderStateCatchBase : PlayerStateMachineBase
{
    // 스테이트 마다 String이나 Hash 만들면 조금씩 메모리가 증가하니,
    // 초기에 세팅 하자
    
    int[]                               CatchMotion;
    int[]                               CatchDelayMotion;
    int[]                               CatchEndMotion;
    int                                 throwCancel1;
    int                                 throwCancel2;
    int                                 throwCancel3;
    int                                 endNormal;
    /// <summary>
    /// Holds the enum values in the same order as the hash arrays, so a hash index can be mapped
    /// back to a catch type.
    /// </summary>
    E_DEF_BASE_CATCH_TYPE_NEW[]         MotionName;

    public PlayerDefenderStateCatchBase()
    {
        m_szHashPath            = "Layer1.Body";

        m_nStateMachineHash     = Animator.StringToHash(m_szHashPath);

        // GetNames and GetValues both order members by underlying value. Index i therefore names
        // the same member in MotionCatchName, MotionName and all three hash arrays, and
        // OnStateMove relies on this when it reads MotionName[nAnimatorType].
        String[] MotionCatchName= Enum.GetNames(typeof(E_DEF_BASE_CATCH_TYPE_NEW));
        MotionName              = (E_DEF_BASE_CATCH_TYPE_NEW[])Enum.GetValues(typeof(E_DEF_BASE_CATCH_TYPE_NEW));
        
        CatchMotion             = new int[MotionCatchName.Length];
        CatchDelayMotion        = new int[MotionCatchName.Length];
        CatchEndMotion          = new int[MotionCatchName.Length];

        for (int count = 0; count < MotionCatchName.Length; count++)
        {
            // A member named BASECATCH_13 yields the hashes of GetHashPath("BASECATCH_13"),
            // GetHashPath("BASECATCH_13_Delay") and GetHashPath("BASECATCH_13_End") at the same
            // index.
            CatchMotion[count]      = Animator.StringToHash (GetHashPath(MotionCatchName[count]));
            CatchDelayMotion[count] = Animator.StringToHash (GetHashPath(MotionCatchName[count] + "_Delay"));
            CatchEndMotion[count]   = Animator.StringToHash (GetHashPath(MotionCatchName[count] + "_End"));
        }

        // These states are not part of the enum; OnStateMove uses them only to exclude states from
        // root-motion movement.
        throwCancel1            = Animator.StringToHash (GetHashPath("Throw_Cancel1"));
        throwCancel2            = Animator.StringToHash (GetHashPath("Throw_Cancel2"));
        throwCancel3            = Animator.StringToHash (GetHashPath("Throw_Cancel3"));
        endNormal               = Animator.StringToHash (GetHashPath("Common_End"));

    }

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        if(m_Player != null)
        {
            if(m_Player.aiDefense != null)
            {
                // Paired with the false call in OnStateMachineExit, so OnCatchMotion is true only
                // while the animator is inside this state machine.
                m_Player.aiDefense.AddValueDelegate.Invoke(DefenseValueType.OnCatchMotion, true);
            }
        }
    }
    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        if(m_Player != null)
        {
            if(m_Player.aiDefense != null)
            {
                m_Player.aiDefense.AddValueDelegate.Invoke(DefenseValueType.OnCatchMotion, false);
            }
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(m_Player != null)
        {
            // This is the time-driven catch: it fires only when the manager is not
            // SIMULATION_TIME_BASE, the catch is not done yet and CurTime has reached
            // CatchTargetTime.
            if(m_Player.aiDefense                       != null 
                && m_Player.aiDefense.m_Manager         != null
                && m_Player.aiDefense.m_Manager.SIMULATION_TIME_BASE == false
                && m_Player.aiDefense.m_Manager.BallCatchDone == false
                && m_Player.aiDefense.m_Manager.CurTime >= m_Player.aiDefense.m_Manager.CatchTargetTime)
            {
                m_Player.aiDefense.m_Manager.CatchBall(false);
            }

            // The base update runs only when a player is bound; with no player the method does
            // nothing.
            base.OnStateUpdate(animator, stateInfo, layerIndex);
        }
    }


    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        //대기시간이 끝나면, Enter처럼 처리

        if(m_Player != null)
        {
            // Holds the index in CatchDelayMotion, or -1 when the entered state is not a "_Delay"
            // state; it is used only after the catch steps below.
            int nAnimatorType = Array.IndexOf (CatchDelayMotion, stateInfo.fullPathHash);
            
            // StepCatch is cleared on every entry, before any catch call.
            m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.StepCatch.ToString(),0);

            if(m_Player.aiDefense                       != null 
                && m_Player.aiDefense.m_Manager         != null
                && m_Player.aiDefense.m_Manager.BallCatchDone == false)
            {
                // Entering a state forces the catch with true, as opposed to the false passed by
                // the timed path in OnStateUpdate. The BallCatchDone guard skips the call once the
                // manager reports the catch done.
                m_Player.aiDefense.m_Manager.CatchBall(true);
            }

            if(m_Player.aiDefense.m_Manager != null)
            {
                // TryNextAction runs only outside SIMULATION_TIME_BASE, but OnBaseCatchTrySenario
                // runs in both modes.
                if(m_Player.aiDefense.m_Manager.SIMULATION_TIME_BASE == false)
                {
                    m_Player.aiDefense.TryNextAction();
                }

                m_Player.aiDefense.m_Manager.OnBaseCatchTrySenario();
            }

            // Rotates toward a fixed point minus the player's GetFootStepPos_YZero(); the 0.5f and
            // -1f are passed as given.
            m_Player.aiDefense.Rotator.SetRotate(new Vector3(0,0.23f,18.5f) - m_Player.GetFootStepPos_YZero(), 0.5f, -1f);

            // Uses the throw hand here, whereas the Tag behaviour below uses the glove.
            m_Player.aiDefense.ballMgr.CatchTheBall(m_Player.playerThrowHand);
            
            Match.Instance.gameMgr.gameCamera.SetTarget(m_Player.playerObject);
            
            // Neither "_Delay" nor "_End" states are flipped; catch motions and the cancel and end
            // states do turn to face opposite their current forward.
            if(nAnimatorType == -1)
            {
                int nEndAnimatorType = Array.IndexOf (CatchEndMotion,stateInfo.fullPathHash);

                if(nEndAnimatorType == -1)
                {
                    m_Player.playerObject.transform.rotation = Quaternion.LookRotation(-m_Player.playerObject.transform.forward);
                }
            }
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Each lookup gives -1 when the state is not in that group.
        int nAnimatorType       = Array.IndexOf (CatchMotion,stateInfo.fullPathHash);
        int nDelayAnimatorType  = Array.IndexOf (CatchDelayMotion,stateInfo.fullPathHash);
        int nAnimatorType_2     = Array.IndexOf (CatchEndMotion,stateInfo.fullPathHash);

        // First rule: any state that is not a delay or end state follows root motion unless it is
        // Common_End, Throw_Cancel2 or Throw_Cancel3.
        if(nDelayAnimatorType == -1 && nAnimatorType_2 == -1)
        {
            if( stateInfo.fullPathHash  != endNormal &&
                stateInfo.fullPathHash  != throwCancel2 &&
                stateInfo.fullPathHash  != throwCancel3
            )
            {
                if(m_Player != null)
                {
                    m_Player.SetPosition(animator.rootPosition, true);
                }
                else
                {
                    animator.gameObject.transform.position  = animator.rootPosition;
                }
            }
        }

        // Second rule: a catch motion follows root motion unless it is BASECATCH_13 or
        // Throw_Cancel1. A catch motion can pass both rules, and then the same position is set
        // twice.
        if(nAnimatorType != -1)
        {
            if(
                MotionName[nAnimatorType] != E_DEF_BASE_CATCH_TYPE_NEW.BASECATCH_13
                && stateInfo.fullPathHash  != throwCancel1 
            )
            {
                if( m_Player != null )
                {
                    m_Player.SetPosition(animator.rootPosition, true);
                }
                else
                {
                    animator.gameObject.transform.position  = animator.rootPosition;
                }
            }
        }
    }
}









///////////////////////////////////////////////////////////////////////////////////////
// 잡기 시작 동작 [StateMachine/Defender/BaseBase ] BaseCatch~ Tag 
///////////////////////////////////////////////////////////////////////////////////////
//BaseCatch
public class PlayerDefenderStateCatchBaseTag : PlayerStateMachineBase
{
    public PlayerDefenderStateCatchBaseTag()
    {
        m_szHashPath        = "Layer1.Tag";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
    }

    /// <summary>
    /// Clears StepCatch as CatchBase does, then puts the ball in the glove rather than the throw
    /// hand; aiDefense is not null-checked here.
    /// </summary>
    public override void OnStateEnter(UnityEngine.Animator animator, UnityEngine.AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(m_Player == null) return;

        m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.StepCatch.ToString(),0);
        m_Player.aiDefense.ballMgr.CatchTheBall(m_Player.playerGlove);
    }
    /// <summary>
    /// Update and exit only return early when no player is bound and otherwise do nothing.
    /// </summary>
    public override void OnStateUpdate(UnityEngine.Animator animator, UnityEngine.AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(m_Player == null) return;
    }
    public override void OnStateExit(UnityEngine.Animator animator, UnityEngine.AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(m_Player == null) return;
    
    }
}
