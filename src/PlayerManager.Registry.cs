/*
 * Keeps track of which match player fills each field role (pitcher, catcher, seven fielders,
 * batter, three runners and judges), builds the per-team lists that map a player ID to a character
 * object, and answers questions about who is where. CreateDefender fills the catcher and fielder
 * slots from the defending team; RegistPlayer and DestoyPlayer later set or clear single roles.
 * Update ticks the defensive side and judges, while UpdateRunner ticks the batter and runners, so
 * the two groups can be driven separately. The runner queries read the m_PlayerRunner array,
 * except GetPlayer, which asks runnerMgr for runner roles.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class PlayerManager
{
    // --------------------------------------------------------------------------------------------
    // 수비수 생성

    public void CreateDefender()
    {
        // 포수 생성
        gameMgr.defenseTeam.defender.TryGetValue(PlayerPosition.C, out m_PlayerCatcher);
        // The catcher is built with a false hand flag; if building fails the method returns before
        // any fielder is touched, so fielder slots keep their previous contents.
        if (_CreatePlayer(m_PlayerCatcher, E_PLAYER_POSITION.ePP_C, false))
        {
            // Outside a home run scene the projected shadow is hidden and the plain shadow shown;
            // during a home run both are left as they are.
            if (!gameMgr.isHomerun)
            {
                m_PlayerCatcher.playerShadowPJ.SetActive(false);
                m_PlayerCatcher.playerShadow.SetActive(true);
            }
        }
        else
            return;

        // 1루수부터 9번출수까지 생성
        if (m_PlayerDefender == null)
            m_PlayerDefender = new Match.Player[7];
        // Slot i is filled from position value i + 3 in both enums, while RegistPlayer and
        // GetPlayer index slots as position minus ePP_1B, so the two only agree while ePP_1B is 3;
        // for example i = 0 gives position 3 and slot 0.
        for (int i = 0; i < 7; i++)
        {
            // A missing position leaves the slot null through TryGetValue, and the next line then
            // reads playerBase from it.
            gameMgr.defenseTeam.defender.TryGetValue((PlayerPosition)(i + 3), out m_PlayerDefender[i]);

            if (_CreatePlayer(m_PlayerDefender[i], (E_PLAYER_POSITION)(i + 3), Match.Utility.IsLeftHand(true, m_PlayerDefender[i].playerBase.batterHand)))
            {
                if (!gameMgr.isHomerun)
                {
                    m_PlayerDefender[i].playerShadowPJ.SetActive(false);
                    m_PlayerDefender[i].playerShadow.SetActive(true);
                }
            }
        }
    }

    // --------------------------------------------------------------------------------------------
    // 홉에 등록된 캐릭터의 Hash 생성

    public void MakePlayerObjectHash(Match.Team team, bool bHomeTeam)
    {
        // 선수가 좌타자인지 체크
        bool bLeft;
        // The bLeft argument only goes to _CreateCharacter; the registry lookup ignores it.
        int cnt = 0;

        GameObject goBatter1, goBatter2, goPitcher;

        // 타자 
        for (int i = 0; i < team.batters.Length; i++)
        {
            if (team.batters[i] == null)
                continue;

            bLeft = Match.Utility.IsLeftHand(false, team.batters[i].playerBase.batterHand);

            // Each batter gets two hand variants here (cnt 0 passes true, cnt 1 passes false) and
            // then a third object for the batter's own hand, so three characters are created per
            // batter.
            for (cnt = 0; cnt < 2; cnt++)
            {
                goBatter1 = _CreateCharacter(E_PLAYER_POSITION.ePP_BATTER, cnt == 0, bHomeTeam);
                // AddPlayerHash matches on player ID alone, so once this player's ID is in the
                // team list the later objects are not added, though they are still created and
                // hidden.
                AddPlayerHash(bHomeTeam, team.batters[i].playerID, cnt == 0, true, goBatter1);

                // Objects start inactive so they stay hidden until a role puts them into play.
                if (null != goBatter1)
                    goBatter1.SetActive(false);
            }

            goBatter2 = _CreateCharacter(E_PLAYER_POSITION.ePP_BATTER, bLeft, bHomeTeam);
            AddPlayerHash(bHomeTeam, team.batters[i].playerID, bLeft, true, goBatter2);

            if (null != goBatter2)
                goBatter2.SetActive(false);
        }


        // 투수 
        for (int i = 0; i < team.pitchers.Length; i++)
        {
            if (team.pitchers[i] == null)
                continue;

            // Pitchers get one character, using the pitching hand rather than the batting hand.
            bool bIsLeftHand = Match.Utility.IsLeftPitch(team.pitchers[i].playerBase.pitcherHand);
            goPitcher = _CreateCharacter(E_PLAYER_POSITION.ePP_P, bIsLeftHand, bHomeTeam);
            AddPlayerHash(bHomeTeam, team.pitchers[i].playerID, bIsLeftHand, false, goPitcher);

            if (null != goPitcher)
                goPitcher.SetActive(false);
        }
    } // MakePlayerObjectHash

    // --------------------------------------------------------------------------------------------
    // Hash에 등록

    public void AddPlayerHash(bool bHomeTeam, int nPlayerID, bool bLeft, bool bAtk, GameObject go)
    {
        GameObject goExist;

        // The returned index is only compared with -1; the found object is unused here.
        int nExist = GetPlayerObject(bHomeTeam, nPlayerID, bLeft, bAtk, out goExist);
        if (nExist == -1)
        {
            // bHomeTeam picks the home or away list; the two lists are kept apart, so the same ID
            // can appear once in each.
            if (bHomeTeam)
                listHomePlayer.Add(new PlayerHash(nPlayerID, go));
            else
                listAwayPlayer.Add(new PlayerHash(nPlayerID, go));
        }
    }

    // --------------------------------------------------------------------------------------------
    // 등록된 플레이오브젝트 찾기

    public int GetPlayerObject(bool bHomeTeam, int nPlayerID, bool bLeft, bool bAtk, out GameObject go)
    {
        // The search is linear and returns the first entry with a matching ID, so bLeft and bAtk
        // do not change the result; not found yields -1 and a null object.
        List<PlayerHash> listTmp;
        if (bHomeTeam)
            listTmp = listHomePlayer;
        else
            listTmp = listAwayPlayer;

        for (int i = 0; i < listTmp.Count; i++)
        {
            if (nPlayerID != listTmp[i].nPlayerID)
                continue;

            go = listTmp[i].go;
            return i;
        }

        go = null;
        return -1;
    }


    // --------------------------------------------------------------------------------------------
    // 선수 삭제 

    public void ClearRunner()
    {
        // Clears all three base runners through the same path as a single DestoyPlayer call.
        DestoyPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
        DestoyPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
        DestoyPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);
    }


    // --------------------------------------------------------------------------------------------
    // 선수 등록 및 반환 

    public void RegistPlayer(bool bReg, E_PLAYER_POSITION eRole, Match.Player player = null)
    {
        // With bReg false the slot is cleared whatever player is passed; roles not listed, such as
        // judges, are ignored. Fielder and runner cases need their arrays allocated first, as
        // CreateDefender does for fielders.
        switch (eRole)
        {
            case E_PLAYER_POSITION.ePP_BATTER:
                m_PlayerBatter = (bReg) ? player : null; break;
            case E_PLAYER_POSITION.ePP_P:
                m_PlayerPitcher = (bReg) ? player : null; break;
            case E_PLAYER_POSITION.ePP_C:
                m_PlayerCatcher = (bReg) ? player : null; break;
            case E_PLAYER_POSITION.ePP_1B:
                m_PlayerDefender[0] = (bReg) ? player : null; break;
            case E_PLAYER_POSITION.ePP_2B:
                m_PlayerDefender[1] = (bReg) ? player : null; break;
            case E_PLAYER_POSITION.ePP_3B:
                m_PlayerDefender[2] = (bReg) ? player : null; break;
            case E_PLAYER_POSITION.ePP_SS:
                m_PlayerDefender[3] = (bReg) ? player : null; break;
            case E_PLAYER_POSITION.ePP_LF:
                m_PlayerDefender[4] = (bReg) ? player : null; break;
            case E_PLAYER_POSITION.ePP_CF:
                m_PlayerDefender[5] = (bReg) ? player : null; break;
            case E_PLAYER_POSITION.ePP_RF:
                m_PlayerDefender[6] = (bReg) ? player : null; break;
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
                m_PlayerRunner[0] = (bReg) ? player : null; break;
            case E_PLAYER_POSITION.ePP_RUNNER_2B:
                m_PlayerRunner[1] = (bReg) ? player : null; break;
            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                m_PlayerRunner[2] = (bReg) ? player : null; break;
        }
    }
    
    /// <summary>
    /// Only the batter and runner roles are handled; other positions fall through and nothing
    /// changes.
    /// </summary>
    public void DestoyPlayer(E_PLAYER_POSITION ePosition)
    {
        switch (ePosition)
        {
            case E_PLAYER_POSITION.ePP_BATTER:
                // The batter slot is only dropped here; its object is not cleared.
                m_PlayerBatter = null;
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
            case E_PLAYER_POSITION.ePP_RUNNER_2B:
            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                runnerMgr.DestroyRunner(ePosition);
                // Runner positions must stay consecutive in the enum so that subtracting ePP_RUNNER_1B
                // gives slot 0, 1 or 2 for 1B, 2B and 3B.
                int idx = (int)ePosition - (int)E_PLAYER_POSITION.ePP_RUNNER_1B;
                // A runner whose slot is already empty only gets the runnerMgr call above; an
                // occupied slot also has its object cleared before the slot is nulled.
                if (m_PlayerRunner[idx] != null)
                {
                    runnerMgr.DestroyRunner(ePosition);
                    m_PlayerRunner[idx].ClearObject();
                    m_PlayerRunner[idx] = null;
                }
                break;
        }
    }

    /// <summary>
    /// Each frame's defensive update: fielders, then pitcher, catcher and judges, with null arrays
    /// and empty slots skipped.
    /// </summary>
    public void Update()
    {
        if (m_PlayerDefender != null)
        {
            for (int i = 0; i < m_PlayerDefender.Length; i++)
            {
                if (m_PlayerDefender[i] != null)
                    m_PlayerDefender[i].Update();
            }
        }

        if (m_PlayerPitcher != null)
            m_PlayerPitcher.Update();

        if (m_PlayerCatcher != null)
            m_PlayerCatcher.Update();

        if (m_PlayerJudge != null)
        {
            for (int i = 0; i < m_PlayerJudge.Length; i++)
            {
                if (m_PlayerJudge[i] != null)
                    m_PlayerJudge[i].Update();
            }
        }

    }

    /// <summary>
    /// Kept apart from Update so offensive players can be ticked on their own schedule.
    /// </summary>
    public void UpdateRunner()
    {
        if (m_PlayerBatter != null)
            m_PlayerBatter.Update();

        if (m_PlayerRunner != null)
        {
            for (int i = 0; i < m_PlayerRunner.Length; i++)
            {
                if (null != m_PlayerRunner[i])
                    m_PlayerRunner[i].Update();
            }
        }
    }


    // --------------------------------------------------------------------------------------------
    // 수비수 반환

    public Match.Player[] GetDefenderPlayerList()
    {
        // Returns the live array itself, so writes through it change the registered fielders and
        // it may be null before CreateDefender runs.
        return m_PlayerDefender;
    }

    // --------------------------------------------------------------------------------------------
    // 주루선수가 비었는지 체크

    public bool IsEmptyRunner()
    {
        // A null runner array counts as empty.
        if (m_PlayerRunner != null)
        {
            for (int i = 0; i < m_PlayerRunner.Length; i++)
            {
                if (m_PlayerRunner[i] != null)
                    return false;
            }
        }

        return true;
    }

    // --------------------------------------------------------------------------------------------
    // 주루수 캐릭터 수 반환 

    public int GetRunnerCount()
    {
        int nCount = 0;

        // Counts occupied slots only, whatever state the runner is in.
        for (int i = 0; i < m_PlayerRunner.Length; i++)
        {
            if (null != m_PlayerRunner[i])
                ++nCount;
        }

        return nCount;
    }

    // --------------------------------------------------------------------------------------------
    // 살아있는 주루수 캐릭터 수 반환

    public int GetAliveRunnerCount()
    {
        int nCount = 0;

        for (int i = 0; i < m_PlayerRunner.Length; i++)
        {
            // A runner counts as alive only while it has neither scored nor been put out; for
            // example one out and one scored among three runners gives 1.
            if (null != m_PlayerRunner[i] &&
                m_PlayerRunner[i].aiAttack.isScore == false &&
                m_PlayerRunner[i].aiAttack.isOut == false)
            {
                ++nCount;
            }
        }

        return nCount;
    }

    // --------------------------------------------------------------------------------------------
    // 죽어있는 선수 수 반환

    public int GetOutRunnerCount()
    {
        int nCount = 0;
        Match.Player player = null;

        // Walks four roles starting at ePP_BATTER, relying on the batter being followed directly
        // by the three runner roles in the enum, so the batter is counted along with runners.
        for (int i = 0; i < 4; i++)
        {
            // Runner roles here go through GetPlayer, so they come from runnerMgr rather than from
            // m_PlayerRunner.
            player = GetPlayer(E_PLAYER_POSITION.ePP_BATTER + i);

            if (null != player && null != player.aiAttack && player.aiAttack.isOut == true)
                ++nCount;
        }

        return nCount;
    }

    // --------------------------------------------------------------------------------------------
    // 선수 반환

    public Match.Player GetPlayer(E_PLAYER_POSITION ePosition)
    {
        Match.Player player = null;

        switch (ePosition)
        {
            case E_PLAYER_POSITION.ePP_P:
                return m_PlayerPitcher;
            case E_PLAYER_POSITION.ePP_C:
                return m_PlayerCatcher;
            case E_PLAYER_POSITION.ePP_1B:
            case E_PLAYER_POSITION.ePP_2B:
            case E_PLAYER_POSITION.ePP_3B:
            case E_PLAYER_POSITION.ePP_SS:
            case E_PLAYER_POSITION.ePP_LF:
            case E_PLAYER_POSITION.ePP_CF:
            case E_PLAYER_POSITION.ePP_RF:
                // Fielder slot is position minus ePP_1B, so 1B is slot 0 and RF slot 6; a null
                // array yields null.
                if (null != m_PlayerDefender)
                    player = m_PlayerDefender[(int)ePosition - (int)E_PLAYER_POSITION.ePP_1B];
                break;
            case E_PLAYER_POSITION.ePP_BATTER:
                return m_PlayerBatter;
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
            case E_PLAYER_POSITION.ePP_RUNNER_2B:
            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                // Runners are looked up in runnerMgr, and the player is taken from its attack AI,
                // so this can differ from what RegistPlayer stored.
                PlayerAIAttack aiAttack = runnerMgr.GetRunner(ePosition);
                if (null != aiAttack)
                    return aiAttack.m_Player;
                else
                    return null;
        }

        return player;
    }

    public Match.Player GetNextBasePlayer(int nextBase)
    {
        // Runners are checked before the batter, and the first runner heading to nextBase wins;
        // the batter is returned only when no runner matches.
        for (int i = 0; i < m_PlayerRunner.Length; i++)
        {
            if (null != m_PlayerRunner[i] && nextBase == m_PlayerRunner[i].aiAttack.nextBase)
            {
                return m_PlayerRunner[i];
            }
        }

        if (m_PlayerBatter != null && m_PlayerBatter.aiAttack.nextBase == nextBase)
            return m_PlayerBatter;

        return null;
    }
}
