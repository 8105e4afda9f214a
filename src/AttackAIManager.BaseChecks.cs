/*
 * Base-related decisions for the computer-controlled attacking side. It covers which runner is
 * ahead of a base, a walk-off check, turning a target base into a run state sent through the match
 * protocol, flagging runners who must go back, estimating run time, moving the batter after a fly
 * catch, and counting outs for a double play. The methods share m_eAheadBase, the m_PlayerRunner
 * array indexed by E_PLAYER_POSITION, gameInfo and bTagupScene. CheckFlyBallCatchingBatterState
 * sends the run state through SetChangeToBase before it updates the local target. The last region
 * holds thin static wrappers over Unity calls.
 */
using System;
using LitJson;
using UnityEngine;

using Match;

/// <summary>
/// 공격 컴터의 AI
/// </summary>
public partial class AttackAIManager
{
    /// <summary>
    /// 베이스에 앞쪽의 주자를 얻어옴
    /// </summary>
    /// <param name="baseIdx">0->1루, 1->2루, 2->3루, 4->홈</param>
    public E_PLAYER_POSITION GetRunnerAheadToBase(int baseIdx)
    {
        PlayerAIAttack player;
        // An index past the end of m_eAheadBase returns ePP_NONE instead of throwing.
        if (baseIdx >= m_eAheadBase.Length)
            return E_PLAYER_POSITION.ePP_NONE;

        // When slot 1 holds the batter, the batter is reported after a hit while still in the box
        // or running to first.
        if (baseIdx == 1 && m_eAheadBase[baseIdx] == E_PLAYER_POSITION.ePP_BATTER)
        {
            if (gameInfo.isHit)
            {
                player = GetRunner(E_PLAYER_POSITION.ePP_BATTER);
                if (player != null && player.m_Player != null && !player.isOut)
                {
                    if (player.m_Player.runState == E_RUN_STATE.OnBatterBox)
                        return E_PLAYER_POSITION.ePP_BATTER;

                    if (player.m_Player.runState == E_RUN_STATE.RunTo1B)
                        return E_PLAYER_POSITION.ePP_BATTER;
                }
            }
        }

        return m_eAheadBase[baseIdx];
    }

    /// <summary>
    /// 베이스에 앞쪽의 주자를 얻어옴
    /// </summary>
    public int GetRunnerAheadToBase(E_PLAYER_POSITION player)
    {
        // Reverse lookup that returns the first slot holding the given position, or -1 when none
        // matches.
        for (int i = 0; i < m_eAheadBase.Length; i++)
            if (m_eAheadBase[i] == player)
                return i;

        return -1;
    }

    public bool IsWorkOff()
    {
        // From the 9th inning on, in the bottom half, runners already counted by GetScoreRunner
        // are added to the home score. For example, away 3, home 2 with 2 scoring gives 3 < 4, so
        // true. A tie gives false.
        if (9 <= gameInfo.inning &&
            gameInfo.inningType == InningType.Bottom)
        {
            if (gameInfo.awayScore < gameInfo.homeScore + gameMgr.playerMgr.runnerMgr.GetScoreRunner())
                return true;
        }

        return false;
    }

    public void SetChangeToBase(E_PLAYER_POSITION ePosition, bool bFoward, int nTargetBase, bool bFixMotion = true,bool bSend =true)
    {
        E_RUN_STATE changeState = E_RUN_STATE.None;

        // Bases 1 to 3 map to forward or back states. Any other value, such as 4, maps to RunToH
        // whether or not bFoward is set. For example, 2 with bFoward false gives RunBackTo2B.
        switch (nTargetBase)
        {
            case 1:
                changeState = bFoward ? E_RUN_STATE.RunTo1B : E_RUN_STATE.RunBackTo1B;
                break;
            case 2:
                changeState = bFoward ? E_RUN_STATE.RunTo2B : E_RUN_STATE.RunBackTo2B;
                break;
            case 3:
                changeState = bFoward ? E_RUN_STATE.RunTo3B : E_RUN_STATE.RunBackTo3B;
                break;
            default:
                changeState = E_RUN_STATE.RunToH;
                break;
        }

        // With bFixMotion false, the runner's current run state replaces the computed one. If no
        // runner is found, the computed state is kept.
        if (!bFixMotion)
        {
            PlayerAIAttack player = GetRunner(ePosition);
            if (player != null)
                changeState = player.m_Player.runState;
        }

        // Nothing is stored locally, so with bSend false the computed state is discarded.
        if (bSend)
            Match.Instance.matchProtocol.OnSend_N_MATCH_ATTACKER_CHANGE_TOBASE(ePosition, changeState);
    }
    
    public void CheckMustReturnBase(bool bHit, HITBALL_CATCH_TYPE eDefCatchType, bool bSuccessCatch = false)
    {
        // In both branches, the six fly and liner catch types set isMustReturnBase and every other
        // type clears it. The loop starts at index 1, so slot 0 is never touched.
        if (bHit)
        {
            for (int nIdx = 1; nIdx < m_PlayerRunner.Length; nIdx++)
            {
                if (m_PlayerRunner[nIdx] == null)
                    continue;

                if (eDefCatchType == HITBALL_CATCH_TYPE.EasyInfieldFly)
                    m_PlayerRunner[nIdx].isMustReturnBase = true;
                else if (eDefCatchType == HITBALL_CATCH_TYPE.HardInfieldFly)
                    m_PlayerRunner[nIdx].isMustReturnBase = true;
                else if (eDefCatchType == HITBALL_CATCH_TYPE.EasyOutfieldFly_Short)
                    m_PlayerRunner[nIdx].isMustReturnBase = true;
                else if (eDefCatchType == HITBALL_CATCH_TYPE.InfieldLineDrive)
                    m_PlayerRunner[nIdx].isMustReturnBase = true;
                else if (eDefCatchType == HITBALL_CATCH_TYPE.EasyOutfieldFly_Long)
                    m_PlayerRunner[nIdx].isMustReturnBase = true;
                else if (eDefCatchType == HITBALL_CATCH_TYPE.HardOutfieldFly)
                    m_PlayerRunner[nIdx].isMustReturnBase = true;
                else
                    m_PlayerRunner[nIdx].isMustReturnBase = false;
            }
        }
        else
        {
            for (int nIdx = 1; nIdx < m_PlayerRunner.Length; nIdx++)
            {
                if (m_PlayerRunner[nIdx] == null)
                    continue;

                // On a non-hit, a failed catch makes every runner go back regardless of catch
                // type.
                if (!bSuccessCatch)
                    m_PlayerRunner[nIdx].isMustReturnBase = true;
                else if (eDefCatchType == HITBALL_CATCH_TYPE.EasyInfieldFly)
                    m_PlayerRunner[nIdx].isMustReturnBase = true;
                else if (eDefCatchType == HITBALL_CATCH_TYPE.HardInfieldFly)
                    m_PlayerRunner[nIdx].isMustReturnBase = true;
                else if (eDefCatchType == HITBALL_CATCH_TYPE.EasyOutfieldFly_Short)
                    m_PlayerRunner[nIdx].isMustReturnBase = true;
                else if (eDefCatchType == HITBALL_CATCH_TYPE.InfieldLineDrive)
                    m_PlayerRunner[nIdx].isMustReturnBase = true;
                else if (eDefCatchType == HITBALL_CATCH_TYPE.EasyOutfieldFly_Long)
                    m_PlayerRunner[nIdx].isMustReturnBase = true;
                else if (eDefCatchType == HITBALL_CATCH_TYPE.HardOutfieldFly)
                    m_PlayerRunner[nIdx].isMustReturnBase = true;
                else
                    m_PlayerRunner[nIdx].isMustReturnBase = false;
            }
        }
    }

    /// <summary>
    /// 주자의 AI 런닝 속도
    /// </summary>
    public float GetExpectedRunTime(PlayerAIAttack ai, Vector3 startPos, Vector3 endPos, bool nextBase = false, bool basereach = false)
    {
        // A null runner yields -1 as a no-estimate value that callers must check.
        if (ai != null)
        {
            //예상 런타임을 구한다
            int speedStep = ai.overrunDataIndex;
            // Heading to the next base before reaching the current one raises the speed step by
            // one, capped at 3. For example, 1 becomes 2 and 3 stays 3.
            if (nextBase && !basereach)
            {
                speedStep++;
                if (speedStep > 3)
                    speedStep = 3;
            }

            float runnerSpeed = ai.CalcRunnerSpeed(nextBase, speedStep);
            float fDist = Vector3.Distance(startPos, endPos);

            // Time is distance times speed over 100, plus the overrun path offset for next-base
            // runs. For example, 27 units at speed 20 gives 5.4 before the offset.
            return (((fDist * runnerSpeed) / 100.0f) + (nextBase ? AIRunnerConstTBL.GetData(AIRunnerConstType.USE_OVERRUN_PATH_OFFSET) : 0.0f));
        }
        else
        {
            return -1.0f;
        }
    }


    /// <summary>
    /// 플라이 캐치시 타자의 베이스 처리
    /// </summary>
    public void CheckFlyBallCatchingBatterState()
    {
        // Does nothing when there is no batter entry.
        if (m_PlayerRunner[(int)(E_PLAYER_POSITION.ePP_BATTER)] != null)
        {
            m_PlayerRunner[(int)(E_PLAYER_POSITION.ePP_BATTER)].isEnableOverRun = true;

            // A batter who has already reached base is placed back on startBase, keeping its
            // judge-wait flag and passing false as the final argument.
            if (m_PlayerRunner[(int)(E_PLAYER_POSITION.ePP_BATTER)].isBaseReach)
                SetOnBaseRunner(m_PlayerRunner[(int)(E_PLAYER_POSITION.ePP_BATTER)].startBase, m_PlayerRunner[(int)(E_PLAYER_POSITION.ePP_BATTER)].m_Player.playerRole, m_PlayerRunner[(int)(E_PLAYER_POSITION.ePP_BATTER)].isJudgeResultWait, false);

            // The batter only advances when it is AI-driven and checking runs, is not heading
            // back, no tag-up scene is active, and IsEnableRun(false) allows it.
            if (m_PlayerRunner[(int)(E_PLAYER_POSITION.ePP_BATTER)].isAI &&
                m_PlayerRunner[(int)(E_PLAYER_POSITION.ePP_BATTER)].isCheckRun &&
                !m_PlayerRunner[(int)(E_PLAYER_POSITION.ePP_BATTER)].isBack &&
                !bTagupScene &&
                m_PlayerRunner[(int)(E_PLAYER_POSITION.ePP_BATTER)].IsEnableRun(false))
            {
                //타자 달리기
                SetChangeToBase(m_PlayerRunner[(int)(E_PLAYER_POSITION.ePP_BATTER)].m_Player.playerRole, true, m_PlayerRunner[(int)(E_PLAYER_POSITION.ePP_BATTER)].currentBase + 1);
                // The local target matches the base just sent through the protocol, so both sides
                // agree on currentBase + 1.
                m_PlayerRunner[(int)(E_PLAYER_POSITION.ePP_BATTER)].SetTargetBase(m_PlayerRunner[(int)(E_PLAYER_POSITION.ePP_BATTER)].currentBase + 1, false);
                // Clears any reach motion and sets a 5-unit motion fade for the new run.
                m_PlayerRunner[(int)(E_PLAYER_POSITION.ePP_BATTER)].SetReachMotion(ReachType.none);
                m_PlayerRunner[(int)(E_PLAYER_POSITION.ePP_BATTER)].motionFadeDist = 5.0f;
            }
        }
    }

    public bool CheckDoublePlay()
    {
        int cnt = 0;
        // Only the first four slots are counted, and each runner who is out or forced counts once.
        for (int i = 0; i < 4; i++)
        {
            if (m_PlayerRunner[i] == null)
                continue;

            if(m_PlayerRunner[i].isOut || m_PlayerRunner[i].isForce)
            {
                //아웃이거나 포스를 당해 나가는 경우
                cnt++;
            }
        }

        // Two or more such runners mean a double play.
        return 2 <= cnt;
    }

    #region wrappers-generated

    /// <summary>
    /// Uses UnityEngine.Object's overloaded inequality, so a destroyed object compares equal to
    /// null.
    /// </summary>
    internal static bool IsNotEqual(UnityEngine.Object left, UnityEngine.Object right)
    {
        return left != right;
    }

    internal static void DestroyObject(UnityEngine.Object target)
    {
        // Unity defers the destruction to the end of the current frame.
        UnityEngine.Object.Destroy(target);
    }

    internal static UnityEngine.Object LoadResource(System.String path)
    {
        // Returns null when no resource exists at the path.
        return UnityEngine.Resources.Load(path);
    }

    internal static void SetActive(UnityEngine.GameObject gameObject, System.Boolean active)
    {
        gameObject.SetActive(active);
    }

    internal static UnityEngine.Transform GetTransform(UnityEngine.GameObject gameObject)
    {
        return gameObject.transform;
    }

    internal static void SetParent(UnityEngine.Transform child, UnityEngine.Transform parent)
    {
        child.parent = parent;
    }

    internal static void SetLocalScale(UnityEngine.Transform transform, UnityEngine.Vector3 scale)
    {
        transform.localScale = scale;
    }

    internal static void SetLocalPosition(UnityEngine.Transform transform, UnityEngine.Vector3 position)
    {
        transform.localPosition = position;
    }

    internal static void SetEnabled(UnityEngine.Behaviour behaviour, System.Boolean enabled)
    {
        behaviour.enabled = enabled;
    }

    internal static void SetName(UnityEngine.Object target, System.String name)
    {
        target.name = name;
    }

    internal static System.Single RandomRange(System.Single min, System.Single max)
    {
        // The float overload of Random.Range can return either bound.
        return UnityEngine.Random.Range(min, max);
    }

    #endregion
}
