/*
 * Moves the attacking batter and runners for several play outcomes. Each method reads the
 * m_PlayerRunner slots, where index 0 is the batter slot and indexes 1 to 3 send their runner to
 * the base one higher. For each occupied slot it sets the target base, run state and scoring
 * flags. OnBaseOnBalls and the non-AI path of OnHomerun finish through SetSituation, which writes
 * a situation type into a player's animation parameters and can fire the situation trigger. The
 * steal flags in gameInfo.stealInfo are read and cleared here, so they carry state from one play
 * into this one.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public partial class AttackAIManager
{
    #region 砲걖紐

    /// <summary>
    /// 긜긲뢯 봹뤯냪걤귽
    /// </summary>
    public void OnBaseOnBalls(bool bHBP = false)
    {
        CheckForcePlayer();

        // The runner on third heads home when forced, or when steal3BtoHome is set and both second
        // and first are occupied. For example, with runners on first and third, steal3BtoHome set
        // and no force, slot 2 is empty, so steal stays false. If bHBP is true, SetTargetBase(3)
        // holds that runner at third.
        bool steal = false;
        if (m_PlayerRunner[3] != null)
        {
            if (m_PlayerRunner[3].isForce)
            {
                steal = true;
            }
            else if (gameInfo.stealInfo.steal3BtoHome)
            {
                if (m_PlayerRunner[2] != null && m_PlayerRunner[1] != null)
                {
                    steal = true;
                }
                else
                {
                    steal = false;
                    if (bHBP)
                        m_PlayerRunner[3].SetTargetBase(3);
                }
            }

            if (steal)
            {
                m_PlayerRunner[3].isBaseReach = true;
                // Only the runner from third gets isScore in this method.
                m_PlayerRunner[3].isScore = true;
                m_PlayerRunner[3].m_Player.runState = E_RUN_STATE.OnBaseH;
                m_PlayerRunner[3].SetTargetBase(4);
            }
        }

        // steal is reset so the decision made for the third-base runner does not carry over to the
        // runner on second.
        steal = false;
        if (m_PlayerRunner[2] != null)
        {
            if (m_PlayerRunner[2].isForce)
            {
                steal = true;
            }
            else if (gameInfo.stealInfo.steal2Bto3B)
            {
                // With steal2Bto3B set, the runner on second advances only if first is occupied.
                // Otherwise a bHBP call pins it to base 2.
                if (m_PlayerRunner[1] != null)
                {
                    steal = true;
                }
                else
                {
                    steal = false;
                    if (bHBP)
                        m_PlayerRunner[2].SetTargetBase(2);
                }
            }

            if (steal)
            {
                m_PlayerRunner[2].isBaseReach = true;
                m_PlayerRunner[2].m_Player.runState = E_RUN_STATE.OnBase3B;
                m_PlayerRunner[2].SetTargetBase(3);
            }
        }

        // The runner on first and the batter advance one base unconditionally, with no steal or
        // force check.
        if (m_PlayerRunner[1] != null)
        {
            m_PlayerRunner[1].isBaseReach = true;
            m_PlayerRunner[1].m_Player.runState = E_RUN_STATE.OnBase2B;
            m_PlayerRunner[1].SetTargetBase(2);
        }

        if (m_PlayerRunner[0] != null)
        {
            m_PlayerRunner[0].isBaseReach = true;
            m_PlayerRunner[0].m_Player.runState = E_RUN_STATE.OnBase1B;
            m_PlayerRunner[0].SetTargetBase(1);
        }

        // Without bHBP, only the steal flags of forced runners are cleared and the batter gets
        // situation type 2. With bHBP, all three flags are cleared and type 3 is used.
        if (!bHBP)
        {
            if (m_PlayerRunner[3] != null && m_PlayerRunner[3].isForce)
                gameInfo.stealInfo.steal3BtoHome = false;

            if (m_PlayerRunner[2] != null && m_PlayerRunner[2].isForce)
                gameInfo.stealInfo.steal2Bto3B = false;

            if (m_PlayerRunner[1] != null && m_PlayerRunner[1].isForce)
                gameInfo.stealInfo.steal1Bto2B = false;

            SetSituation(E_PLAYER_POSITION.ePP_BATTER, 2, 0, true);
        }
        else
        {
            gameInfo.stealInfo.steal3BtoHome = false;
            gameInfo.stealInfo.steal1Bto2B = false;
            gameInfo.stealInfo.steal2Bto3B = false;
            SetSituation(E_PLAYER_POSITION.ePP_BATTER, 3, 0, true);
        }

        // Reach motions are set after SetSituation. Slots 1 and 2 get baseIn_normal, the runner
        // from third gets fullRun_HB, and the batter slot gets none.
        if (m_PlayerRunner[1] != null)
            m_PlayerRunner[1].SetReachMotion(ReachType.baseIn_normal);

        if (m_PlayerRunner[2] != null)
            m_PlayerRunner[2].SetReachMotion(ReachType.baseIn_normal);

        if (m_PlayerRunner[3] != null)
            m_PlayerRunner[3].SetReachMotion(ReachType.fullRun_HB);
    }

    /// <summary>
    /// 긗運 긣깛깋궻뷭뵣
    /// </summary>
    public void OnGroundDouble()
    {
		// Runners from second and third both score. The runner from first stops at third and the
		// batter at second. isEnableRun is cleared on every slot except third.
		if (m_PlayerRunner[3] != null)
		{
			m_PlayerRunner[3].isScore = true;
			m_PlayerRunner[3].m_Player.runState = E_RUN_STATE.OnBaseH;
			m_PlayerRunner[3].SetTargetBase(4);
		}

		if (m_PlayerRunner[2] != null)
		{
			m_PlayerRunner[2].isEnableRun = false;
			m_PlayerRunner[2].isScore = true;
			m_PlayerRunner[2].m_Player.runState = E_RUN_STATE.OnBaseH;
			m_PlayerRunner[2].SetTargetBase(4);
		}

		if (m_PlayerRunner[1] != null)
		{
			m_PlayerRunner[1].isEnableRun = false;
			m_PlayerRunner[1].m_Player.runState = E_RUN_STATE.OnBase3B;
			m_PlayerRunner[1].SetTargetBase(3);
		}

		if (m_PlayerRunner[0] != null)
		{
			m_PlayerRunner[0].isEnableRun = false;
			m_PlayerRunner[0].m_Player.runState = E_RUN_STATE.OnBase2B;
			m_PlayerRunner[0].SetTargetBase(2);
		}
    }
    /// <summary>
    /// 홒됲몴
    /// </summary>
    public void OnHomerun()
    {
        int nHomeScore = 0;
        int nAwayScore = 0;

		// Counting down means slots 3 to 1 already have isScore set and are hidden before slot 0
		// calls GetScoreRunner.
		int i = m_PlayerRunner.Length - 1;
		while (0 <= i)
		{
			if (m_PlayerRunner[i] != null)
			{
				m_PlayerRunner[i].isScore = true;
				m_PlayerRunner[i].m_Player.runState = E_RUN_STATE.OnBaseH;

				if (i == 0)
				{
					m_PlayerRunner[i].SetTargetBase(4);
					m_PlayerRunner[i].SetActionStatus(AttackStatus.wait);

					// In an AI game the batter is hidden at once, and no score check or situation
					// follows.
					if (gameMgr.isAIGame)
					{
						SetPlayerObjectActive(m_PlayerRunner[i].m_Player.playerObject, false);
					}
					else
					{
						// These are local copies, so gameInfo scores are not changed here. For
						// example, with away 3, home 2, home attacking and GetScoreRunner
						// returning 2, IsBatterWalkOff receives 3 and 4.
						nAwayScore = gameInfo.awayScore;
						nHomeScore = gameInfo.homeScore;

						if (gameMgr.attackTeam == gameMgr.awayTeam)
						{
							nAwayScore += GetScoreRunner();
						}
						else if (gameMgr.attackTeam == gameMgr.homeTeam)
						{
							nHomeScore += GetScoreRunner();
						}

						if (Match.Instance.gameMgr.IsBatterWalkOff(nAwayScore, nHomeScore))
						{
							Match.Instance.gameMgr.playerMgr.OnWalkOff_ATK_HOMERUN();
						}
						else
						{
							SetSituation(m_PlayerRunner[i].m_Player.playerRole, 4);
						}
					}
				}
				else
				{
					SetPlayerObjectActive(m_PlayerRunner[i].m_Player.playerObject, false);
					m_PlayerRunner[i].SetTargetBase(4);
				}
			}
			i--;
		}
    }

    #endregion

	#region 琚僭琚갂긪긞긣

	/// <summary>
	/// 琚갂긪긞긣
	/// </summary>
	public void ChangeInning()
	{
		for (int i = 0; i < m_PlayerRunner.Length; i ++)
		{
			if(m_PlayerRunner[i] != null)
			{
				// bChangeInning is set before the status changes, so it is already true when
				// moveDugout is applied.
				m_PlayerRunner[i].m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bChangeInning.ToString(), true);

				// A running runner is first switched to runStop, then every present runner is set
				// to moveDugout.
				if(m_PlayerRunner[i].GetActionStatus() == AttackStatus.run)
					m_PlayerRunner[i].SetActionStatus(AttackStatus.runStop);

				m_PlayerRunner[i].SetActionStatus(AttackStatus.moveDugout);

				m_PlayerRunner[i].m_Player.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tSlowMove.ToString(), false, 0);
			}
		}
	}


	#endregion
    /// <summary>
    /// 껠귽깂깑깛몴삁걤귽
    /// </summary>
    public void SetSituation(E_PLAYER_POSITION ePosition, int nType, int nDetailType = 0, bool bPlay = true)
    {
        // Any exception inside is swallowed, so a failed lookup or parameter write leaves the
        // player unchanged with no error.
        try
        {
            int nIndex = ConvertType2Index(ePosition);
            // An unknown position, or one outside the runner array, returns silently, as does an
            // empty slot or a player without parameters.
            if (0 > nIndex || m_PlayerRunner.Length <= nIndex)
                return;

            PlayerAIAttack tmpPlayer = m_PlayerRunner[nIndex];
            if (tmpPlayer == null || tmpPlayer.m_Player == null)
                return;

            if (tmpPlayer.m_Player.parameter == null)
                return;

            tmpPlayer.m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSituationType.ToString(), nType);
            tmpPlayer.m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSituationDetailType.ToString(), nDetailType);

            // With bPlay false, both integers are still written but no trigger fires, so they wait
            // for a later tSituation trigger.
            if (bPlay == false)
                return;

            tmpPlayer.m_Player.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tSituation.ToString(), true, 1);

        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// 긒깛긾깿긢긣븍갃룊긅깛롦
    /// </summary>
    public void EnableCatchFail2Run()
    {
        // A forced runner always advances one base. An unforced runner is considered only from
        // second or third, and only if IsEnableInFieldGroundBallRun allows it. ePP_BATTER + i maps
        // the index to that runner's E_PLAYER_POSITION.
        for (int i = 3; 0 <= i; i--)
        {
			if(m_PlayerRunner[i] != null)
			{
				if(m_PlayerRunner[i].isForce)
				{
					SetBaseRun(E_PLAYER_POSITION.ePP_BATTER + i, m_PlayerRunner[i].startBase + 1);
				}
				else if(2 <= i)
				{
					if(IsEnableInFieldGroundBallRun(m_PlayerRunner[i].startBase + 1, m_PlayerRunner[i].m_Player, true))
					{
						SetBaseRun(E_PLAYER_POSITION.ePP_BATTER + i, m_PlayerRunner[i].startBase + 1);
					}
				}
			}
        }
    }
}
