/*
 * Animator state behaviour for a defender running, catching and throwing. There is one sub-state
 * machine per E_DEF_RUN_CATCH_THROW_TYPE name, each with a RunCatchThrow and a RunCatchThrowDelay
 * state. Every callback reads the defense manager's BallCatchDone, SIMULATION_TIME_BASE and
 * CurTime. OnStateUpdate catches once CurTime reaches CatchTargetTime; entering or leaving a delay
 * state, or leaving an action state, catches a ball not yet caught. Each catch calls
 * CatchBall(true, false), sets OnCatchMotion true and stamps HitCatchDelayTime, and no catch
 * happens while SIMULATION_TIME_BASE is set.
 */
using System;
using UnityEngine;
using Match;

/// ---------------------------------------------- ///
/// 달리며 캐치 후 던지기
/// ---------------------------------------------- ///
public class PlayerDefenderStateRunCatchThrow : PlayerStateMachineBase
{
    // 달리며 캐치 후 던지기 모션
    private int[] CatchActionMotion;
    private int[] CatchDelayMotion;
    // MOTION_ENUM
    private E_DEF_RUN_CATCH_THROW_TYPE[] MotionEnum;
    
    public PlayerDefenderStateRunCatchThrow()
    {   
        m_szHashPath = "Layer0_Defense_WalkMotion";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        // 달리며 캐치 후 던지기 모션 종류
        var names = Enum.GetNames(typeof(E_DEF_RUN_CATCH_THROW_TYPE));
        // Both hash arrays are sized by the enum's name count, so index i in each refers to the
        // same motion type.
        CatchActionMotion = new int[names.Length];
        CatchDelayMotion = new int[names.Length];
        MotionEnum = (E_DEF_RUN_CATCH_THROW_TYPE[])Enum.GetValues(typeof(E_DEF_RUN_CATCH_THROW_TYPE));

        // Each name gives the path of a sub-state machine; its two child states are hashed here,
        // and Array.IndexOf later matches a state to them.
        for (int i = 0; i < names.Length; i++) {   
            var st_path = GetHashPath(names[i]);

            CatchActionMotion[i] = Animator.StringToHash(st_path + "/RunCatchThrow");
            CatchDelayMotion[i] = Animator.StringToHash(st_path + "/RunCatchThrowDelay");
        }
    }

    /*
    * Name : OnStateEnter
    * Desc : 캐치 딜레이 모션에 들어오면 아직 잡지 못한 공을 잡는다.
    */
    public override void OnStateEnter(Animator animator,
                        AnimatorStateInfo stateInfo, int layerIndex)
    {        
        if (m_Player != null)
        {
            // 던진 바로 다음 CatchDelay(이후 캐치 모션 연장 시간)
            if (Array.IndexOf(CatchDelayMotion, stateInfo.fullPathHash) == -1)
                return;

            if (m_Player.aiDefense == null || m_Player.aiDefense.m_Manager == null)
                return;

            // HitCatchDelayTime is stamped even when the checks below stop before a catch.
            m_Player.aiDefense.HitCatchDelayTime = m_Player.aiDefense.m_Manager.CurTime;

            if (m_Player.aiDefense.m_Manager.SIMULATION_TIME_BASE || m_Player.aiDefense.m_Manager.BallCatchDone)
                return;

            m_Player.aiDefense.m_Manager.CatchBall(true, false);

            m_Player.aiDefense.AddValueDelegate(DefenseValueType.OnCatchMotion, true);
            // The delay time is pushed ahead: CurTime 10 gives 10.7. An error-ball action resets
            // it to 10.
            m_Player.aiDefense.HitCatchDelayTime = m_Player.aiDefense.m_Manager.CurTime + 0.7f;

            if (m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_MOVE_CATCH_THROW_ERROR_BALL) {
                m_Player.aiDefense.HitCatchDelayTime = m_Player.aiDefense.m_Manager.CurTime;
            }
        }
    }

    /*
    * Name : OnStateExit
    * Desc : 공 잡기 타이머 초기화와 공 잡는 상태 초기화를 해준다
    */
    public override void OnStateExit(Animator animator,
                        AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player != null)
        {
            if (m_Player.aiDefense == null || m_Player.aiDefense.m_Manager == null)
                return;

            // 던진 바로 다음 CatchDelay(이후 캐치 모션 연장 시간)
            int index = Array.IndexOf(CatchDelayMotion, stateInfo.fullPathHash);
            if (index != -1) {
                // A ball still uncaught is caught on leaving the delay state.
                if (!m_Player.aiDefense.m_Manager.SIMULATION_TIME_BASE && !m_Player.aiDefense.m_Manager.BallCatchDone) {
                    m_Player.aiDefense.AddValueDelegate(DefenseValueType.OnCatchMotion, true);
                    m_Player.aiDefense.HitCatchDelayTime = m_Player.aiDefense.m_Manager.CurTime;
                    m_Player.aiDefense.m_Manager.CatchBall(true, false);
                }

                // The flag is cleared on every delay-state exit, right after any catch above sets
                // it true.
                m_Player.aiDefense.AddValueDelegate(DefenseValueType.OnCatchMotion, false);
            }

            // Leaving an action state sets the flag and a 0.1 delay (CurTime 10 gives 10.1)
            // whether or not the ball is already caught.
            index = Array.IndexOf(CatchActionMotion, stateInfo.fullPathHash);
            if (index == -1 || m_Player.aiDefense.m_Manager.SIMULATION_TIME_BASE)
                return;

            m_Player.aiDefense.AddValueDelegate(DefenseValueType.OnCatchMotion, true);
            m_Player.aiDefense.HitCatchDelayTime = m_Player.aiDefense.m_Manager.CurTime + 0.1f;

            if (m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_MOVE_CATCH_THROW_ERROR_BALL) {
                m_Player.aiDefense.HitCatchDelayTime = m_Player.aiDefense.m_Manager.CurTime;
            }

            // Only CatchBall is skipped when the ball is already caught.
            if (!m_Player.aiDefense.m_Manager.BallCatchDone) {
                m_Player.aiDefense.m_Manager.CatchBall(true, false);
            }
        }
    }

    /*
    * Name : OnStateUpdate
    * Desc : 달리며 캐치 후 던지기
    */
    public override void OnStateUpdate(Animator animator,
                    AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player != null)
        {
            if (m_Player.aiDefense == null || m_Player.aiDefense.m_Manager == null)
                return;

            // The base update runs before the catch checks, even after the ball is caught.
            base.OnStateUpdate(animator, stateInfo, layerIndex);

            if (m_Player.aiDefense.m_Manager.BallCatchDone)
                return;

            // 캐치 시간 전까지 대기
            if (m_Player.aiDefense.m_Manager.CurTime < m_Player.aiDefense.m_Manager.CatchTargetTime)
                return;

            if (m_Player.aiDefense.m_Manager.SIMULATION_TIME_BASE)
                return;

            m_Player.aiDefense.AddValueDelegate(DefenseValueType.OnCatchMotion, true);
            m_Player.aiDefense.HitCatchDelayTime = m_Player.aiDefense.m_Manager.CurTime;

            m_Player.aiDefense.m_Manager.CatchBall(true, false);
        }
    }

    /*
    * Name : OnStateMove
    * Desc : 모션 데이터의 루트 포지션을 플레이어에 적용합니다.
    */
    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
        {
            animator.gameObject.transform.position = animator.rootPosition;
            return;
        }

        // Root position is applied directly, with no floor or outside check.
        m_Player.SetPosition(animator.rootPosition);
    }
}
