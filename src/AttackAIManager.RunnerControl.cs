/*
 * Tracks the attacking side's runners in the m_PlayerRunner array, whose slots come from
 * ConvertType2Index; a result of -1 there is rejected everywhere. Methods start steals, hand a
 * runner from one role slot to another, find who is on or heading to a base, count scoring runners
 * and cap how far runners may advance. Slot contents, the player manager's role registration and
 * each runner's flags (isSteal, isScore, isForce, targetBase) must stay in step, so role moves
 * always update all of them together. Steals also raise the shared bStealScene flag.
 */
using System.Xml.Serialization;
using UnityEngine;
using Match;

public partial class AttackAIManager
{

    /// <summary>
    /// Starts or cancels a steal. A steal clears the reach and force flags and drops the must-reach
    /// base. It then aims the runner one base ahead, with 4 wrapping to 0, e.g. a runner on 3
    /// (currentBase 3) gets ahead base 0. A zero delay starts the steal status at once; otherwise
    /// the runner is left with bStealDelay armed and fStealDelayTime set.
    /// </summary>
    public void SetSteal(E_PLAYER_POSITION ePosition, bool bSteal, float fDelay)
    {
        int nIndex = ConvertType2Index(ePosition);
        if (nIndex == -1 || m_PlayerRunner[nIndex] == null)
        {
            return;
        }

        int aheadBase = 0;

        PlayerAnimatorParameterManager parameterMgr = m_PlayerRunner[nIndex].m_Player.parameter;
        // Written before the early return so a cancelled steal also clears the animator flag.
        parameterMgr.SetParameterBOOL(E_PARAMETER_ATTACKER.bSteal.ToString(), bSteal == true ? 1 : 0);

        if (bSteal == false)
        {
            return;
        }

        m_PlayerRunner[nIndex].fStealDelayTime = fDelay;
        m_PlayerRunner[nIndex].bStealDelay = true;
        m_PlayerRunner[nIndex].isBaseReach = false;
        m_PlayerRunner[nIndex].isForce = false;
        bStealScene = true;
        m_PlayerRunner[nIndex].isSteal = true;
        m_PlayerRunner[nIndex].mustBase = -1;
        aheadBase = m_PlayerRunner[nIndex].currentBase + 1;
        if (aheadBase == 4)
        {
            aheadBase = 0;
        }

        SetAheadBase(ePosition, aheadBase);

        // Exact zero only; any positive delay leaves the steal pending.
        if (fDelay == 0)
        {
            m_PlayerRunner[nIndex].bStealDelay = false;
            m_PlayerRunner[nIndex].SetActionStatus(AttackStatus.steal, false);
        }
    }

    /// <summary>
    /// Stops the runner found for this slot when it is heading to nTargetBase, isn't forced and
    /// isn't bound for first. It returns true only when it sends that runner back to its current
    /// base.
    /// </summary>
    public bool CheckRunMoveStop(E_PLAYER_POSITION ePosition, int nTargetBase)
    {
        int nIndex = ConvertType2Index(ePosition);
        int nRunnerIndex = _FindTargetRunner(nIndex, false);
        if (nRunnerIndex == -1)
        {
            return false;
        }

        if (m_PlayerRunner[nRunnerIndex].targetBase != nTargetBase)
        {
            return false;
        }
        else if (m_PlayerRunner[nRunnerIndex].m_Player.runState == E_RUN_STATE.RunTo1B)
        {
            return false;
        }
        else if (m_PlayerRunner[nRunnerIndex].targetBase == 1)
        {
            return false;
        }
        else if (m_PlayerRunner[nRunnerIndex].isForce == true)
        {
            return false;
        }

        // Recurses with the found runner's role and the next lower base, so the runner behind is
        // checked before this one is sent back. The chain ends when a check fails, at the latest
        // at target base 1, e.g. 3 then 2 then 1.
        CheckRunMoveStop(m_PlayerRunner[nRunnerIndex].m_Player.playerRole, nTargetBase - 1);
        SetBaseRun(m_PlayerRunner[nRunnerIndex].m_Player.playerRole, m_PlayerRunner[nRunnerIndex].currentBase, false, false, false);

        return true;
    }

    /// <summary>
    /// Only empties the slot; the player object and its registration are left as they are.
    /// </summary>
    public void DestroyRunner(E_PLAYER_POSITION ePosition)
    {
        int nSrc = ConvertType2Index(ePosition);
        if (nSrc != -1)
        {
            if (m_PlayerRunner[nSrc] != null)
            {
                m_PlayerRunner[nSrc] = null;
            }
        }
    }

    /// <summary>
    /// Moves a runner to another role slot. A destination index of -2 instead drops the source
    /// runner and destroys its player.
    /// </summary>
    public void SetRunnerRole(E_PLAYER_POSITION eSrc, E_PLAYER_POSITION eDst, bool bOut = false)
    {
        if (eSrc == eDst)
        {
            return;
        }
        int nSrc = ConvertType2Index(eSrc);
        int nDst = ConvertType2Index(eDst);

        if (nSrc == -1 || nDst == -1)
        {
            return;
        }

        if (nDst == -2)
        {
            m_PlayerRunner[nSrc] = null;
            gameMgr.playerMgr.DestoyPlayer(eSrc);
            return;
        }

        // Copy happens before the null check, so an empty source slot also empties the destination
        // slot.
        m_PlayerRunner[nDst] = m_PlayerRunner[nSrc];

        m_PlayerRunner[nSrc] = null;

        if (m_PlayerRunner[nDst] == null)
        {
            return;
        }

        m_PlayerRunner[nDst].m_Player.playerRole = eDst;
        if (m_PlayerRunner[nDst].m_Player.playerObject != null)
        {
            m_PlayerRunner[nDst].m_Player.playerObject.name = eDst.ToString();
        }
        m_PlayerRunner[nDst].SetDefaultPositionBase();

        // Registers the player under the new role and clears the old role, keeping the player
        // manager matched to the slots.
        gameMgr.playerMgr.RegistPlayer(true, eDst, m_PlayerRunner[nDst].m_Player);
        gameMgr.playerMgr.RegistPlayer(false, eSrc, null);

        if (eSrc != E_PLAYER_POSITION.ePP_BATTER)
        {
            return;
        }

        // Only a runner coming from the batter slot gets its role parts switched off.
        if (m_PlayerRunner[nDst] != null && m_PlayerRunner[nDst].m_Player != null && m_PlayerRunner[nDst].m_Player.parts != null)
        {
            m_PlayerRunner[nDst].m_Player.parts.ActivePlayerRoleParts(false);
        }
    }

    public PlayerAIAttack GetRunner(E_PLAYER_POSITION ePosition)
    {
        // Any negative index, including -2, yields null.
        int nIndex = ConvertType2Index(ePosition);
        if (0 <= nIndex)
        {
            return m_PlayerRunner[nIndex];
        }

        return null;
    }

    /// <summary>
    /// For bases 1 to 3, returns the first runner in slot order that is running to, returning to,
    /// or standing on that base. Base 4 means home. Any other value returns null.
    /// </summary>
    public PlayerAIAttack GetRunnerByCurrentTargetBase(int CurBase, bool bJudge = false)
    {
        switch (CurBase)
        {
            case 1:
                for (int i = 0; i < m_PlayerRunner.Length; ++i)
                {
                    if (m_PlayerRunner[i] != null)
                    {
                        if (m_PlayerRunner[i].m_Player.runState == E_RUN_STATE.RunTo1B || m_PlayerRunner[i].m_Player.runState == E_RUN_STATE.Return1B)
                        {
                            return m_PlayerRunner[i];
                        }
                        else if (m_PlayerRunner[i].m_Player.runState == E_RUN_STATE.OnBase1B)
                        {
                            return m_PlayerRunner[i];
                        }
                    }
                }
                break;
            case 2:
                for (int i = 0; i < m_PlayerRunner.Length; ++i)
                {
                    if (m_PlayerRunner[i] != null)
                    {
                        if (m_PlayerRunner[i].m_Player.runState == E_RUN_STATE.RunTo2B || m_PlayerRunner[i].m_Player.runState == E_RUN_STATE.Return2B)
                        {
                            return m_PlayerRunner[i];
                        }
                        else if (m_PlayerRunner[i].m_Player.runState == E_RUN_STATE.OnBase2B)
                        {
                            return m_PlayerRunner[i];
                        }
                    }
                }
                break;
            case 3:
                for (int i = 0; i < m_PlayerRunner.Length; ++i)
                {
                    if (m_PlayerRunner[i] != null)
                    {
                        if (m_PlayerRunner[i].m_Player.runState == E_RUN_STATE.RunTo3B || m_PlayerRunner[i].m_Player.runState == E_RUN_STATE.Return3B)
                        {
                            return m_PlayerRunner[i];
                        }
                        else if (m_PlayerRunner[i].m_Player.runState == E_RUN_STATE.OnBase3B)
                        {
                            return m_PlayerRunner[i];
                        }

                    }
                }
                break;
            case 4:
                // Home scans from the last slot down and skips runners that are out. Unless bJudge
                // is set, it also skips runners already counted as scoring.
                for (int i = m_PlayerRunner.Length - 1; i >= 0; --i)
                {
                    if (m_PlayerRunner[i] != null && m_PlayerRunner[i].isOut == false)
                    {
                        if (bJudge == false && m_PlayerRunner[i].isScore == true)
                        {
                            continue;
                        }

                        if (m_PlayerRunner[i].m_Player.runState == E_RUN_STATE.RunToH || m_PlayerRunner[i].m_Player.runState == E_RUN_STATE.OnBaseH)
                        {
                            return m_PlayerRunner[i];
                        }
                    }
                }

                // Fallback: a stealing runner in slot 3 is returned even if it is out or has
                // scored; this needs at least four slots.
                if (m_PlayerRunner[3] != null && m_PlayerRunner[3].isSteal == true)
                {
                    return m_PlayerRunner[3];
                }
                break;
        }

        return null;
    }

    /// <summary>
    /// Seats the player's attack AI in the slot for its role. It binds the AI to this manager and
    /// places it on its base, then recomputes forced runners now that occupancy changed.
    /// </summary>
    public void SetRunnerPlayer(Match.Player player)
    {
        if (player == null)
        {
            return;
        }

        int nIndex = ConvertType2Index(player.playerRole);
        if (0 <= nIndex)
        {
            m_PlayerRunner[nIndex] = player.aiAttack;
            if (m_PlayerRunner[nIndex] != null)
            {
                m_PlayerRunner[nIndex].SetAttackerManager(this);
                SetOnBaseRunner(nIndex, player.playerRole, false, true);
                SetRunnerEffect(player);
                CheckForcePlayer();
            }
        }
    }

    /// <summary>
    /// With ePP_RUNNER_TOTAL, every occupied slot from the last down gets the status and run
    /// direction. Slot 0 is skipped unless bIncludeBatter is set. Otherwise only the given role's
    /// slot is updated.
    /// </summary>
    public void SetRunnerActionState(E_PLAYER_POSITION ePosition, AttackStatus eStatus, bool bRunBack = false, bool bIncludeBatter = false)
    {
        int nFirstIndex = 0;
        int nMaxIndex;
        if (ePosition == E_PLAYER_POSITION.ePP_RUNNER_TOTAL)
        {
            if (bIncludeBatter == false)
            {
                nFirstIndex = 1;
            }

            nMaxIndex = m_PlayerRunner.Length - 1;
            for (; nMaxIndex >= nFirstIndex; --nMaxIndex)
            {
                if (m_PlayerRunner[nMaxIndex] != null)
                {
                    m_PlayerRunner[nMaxIndex].SetActionStatus(eStatus);
                    m_PlayerRunner[nMaxIndex].SetRunDirection(bRunBack);
                }
            }
        }
        else
        {
            nMaxIndex = ConvertType2Index(ePosition);
            if (0 <= nMaxIndex)
            {
                if (m_PlayerRunner[nMaxIndex] != null)
                {
                    m_PlayerRunner[nMaxIndex].SetActionStatus(eStatus);
                    m_PlayerRunner[nMaxIndex].SetRunDirection(bRunBack);
                }
            }
        }
    }

    /// <summary>
    /// For a force play, clears isScore on the 3B, 2B and 1B runners. It steps the enum down from
    /// 3B, so those roles must be adjacent enum values.
    /// </summary>
    public void CheckScoreRunner(E_PLAYER_POSITION ePosition, bool bForce)
    {
        E_PLAYER_POSITION eRole = E_PLAYER_POSITION.ePP_RUNNER_3B;
        PlayerAIAttack playerAIAttack = null;

        if (bForce == false)
        {
            return;
        }

        while (eRole >= E_PLAYER_POSITION.ePP_RUNNER_1B)
        {
            playerAIAttack = GetRunner(eRole);
            if (playerAIAttack != null)
            {
                playerAIAttack.isScore = false;
            }

            eRole--;
        }
    }

    /// <summary>
    /// Counts occupied slots whose runner is flagged as scoring; 0 when all are empty.
    /// </summary>
    public int GetScoreRunner()
    {
        int nCount = 0;
        for (int i = 0; i < m_PlayerRunner.Length; ++i)
        {
            if (m_PlayerRunner[i] != null)
            {
                if (m_PlayerRunner[i].isScore == true)
                {
                    nCount++;
                }
            }
        }

        return nCount;
    }

    /// <summary>
    /// Caps advancement at nBase for every runner except the given role. It re-enables running and
    /// overrunning for all of them, the given one included. It then retargets the given role and
    /// stops runners heading to nBase. Versus mode leaves everything untouched.
    /// </summary>
    public void SetLimitBaseRun(E_PLAYER_POSITION playerRole, int nBase)
    {
        int nIndex = ConvertType2Index(playerRole);

        if (Match.Instance.gameMode == GameMode.Versus)
        {
            return;
        }

        for (int i = 0; i < m_PlayerRunner.Length; ++i)
        {
            if (m_PlayerRunner[i] == null)
            {
                continue;
            }

            if (nIndex != i)
            {
                m_PlayerRunner[i].EndBaseRun(nBase);
            }

            m_PlayerRunner[i].isEnableRun = true;
            m_PlayerRunner[i].isEnableOverRun = true;
        }
        SetAheadBase(playerRole, nBase);
        CheckRunMoveStop(playerRole, nBase);
    }
}
