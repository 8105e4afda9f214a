/*
 * Handles three defensive plays: deciding whether a throw may go wrong, building a wrong throw,
 * and placing fielders when a runner steals or the pitcher holds a runner. CheckThrowErrorPossible
 * is a yes/no gate, and MakeDefenseSenario_ThrowError builds the faulty throw, passes it to
 * Setup_Defender_Throw and mirrors it over the network in network games. OnSteal and
 * Excute_RunnerHold both post the 1B–3B fielders on their bases, set Situation and call
 * SetPlay(true) before choosing a thrower. These methods share manager fields such as
 * CatchPlayerPosition, ThrowTargetPlayer, CatchType and CurTime, so later steps read what earlier
 * ones wrote.
 */
using UnityEngine;
using Match;

public partial class DefenseAIManager
{
    /// <summary>
    /// Returns true only when every check passes: no forced-game state, the thrower's team has not
    /// reached its error limit, the target is not Relay, the catch is not an open-base catch,
    /// FastThrowMotion is neither 1201 nor 1202, the throw counts as tight, and the thrower stands
    /// at least Min_Throw_Error_Dist from the target base. Any single failing check blocks the
    /// error.
    /// </summary>
    bool CheckThrowErrorPossible(DefenseAI ThrowPlayer, DEFENSE_ACTION_BASE TargetBase, bool bOpenBaseCatch)
    {
        if (gameMgr.gameForce.isActive == true)
            return false;

        if (Utility.IsErrorMaxCount(ThrowPlayer.m_Player.isHomeTeam) == true)
            return false;

        if (TargetBase == DEFENSE_ACTION_BASE.Relay)
            return false;

        if (bOpenBaseCatch == true)
            return false;

        if (ThrowPlayer.FastThrowMotion == 1201)
            return false;

        if (ThrowPlayer.FastThrowMotion == 1202)
            return false;

        bool bTightThrow = Match.ThrowCalculator.Calc_TightThrow(ThrowPlayer, TargetBase);

        if (bTightThrow == false)
            return false;

        // Distance is measured on the ground plane from the thrower's footstep position to the
        // base position, so a throw from very close to the base can never become an error.
        if(Vector3.Distance(ThrowPlayer.m_Player.GetFootStepPos_YZero(), Utility.GetBasePos((int)TargetBase)) < DefenseConst_No_TBL.Min_Throw_Error_Dist)
            return false;

        return true;
    }

    void MakeDefenseSenario_ThrowError(
        THROW_ERROR_TYPE errorType,
        E_PLAYER_POSITION throwPlayerRole,
        E_PLAYER_POSITION throwTargetRole,
        DEFENSE_ACTION_BASE targetBase,
        Vector3 targetPosition,
        float fThrowStartTime,
        float fThrowAngle,
        float fThrowSpeed
        )
    {
        var defensePlayer = GetDefensePlayer(throwTargetRole);

        // A receiver that is not already on the base or fast-covering it is sent to cover without
        // delay, so someone is at the base to take the bad throw.
        if (defensePlayer.CurAction != DEFENSE_ACTION.eDR_ON_BASE && defensePlayer.CurAction != DEFENSE_ACTION.eDR_BASE_FAST_COVER)
        {
            defensePlayer.SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
        }

        if (GetDefensePlayer(throwPlayerRole).CatchType == 701 && errorType == THROW_ERROR_TYPE.Juggle)
        {
            // Random.Range with int arguments returns 0–99, so values 51–99 (49%) give High and
            // 0–50 (51%) give LeftRight.
            if (Random.Range(0, 100) > 50)
                errorType = THROW_ERROR_TYPE.High;
            else
                errorType = THROW_ERROR_TYPE.LeftRight;
        }

        // FastThrowMotion is cleared for every error type; only Juggle sets it again below.
        GetDefensePlayer(throwPlayerRole).FastThrowMotion = 0;

        // Whatever targetPosition the caller passed is replaced by the base position, and the
        // error offsets are applied from there.
        targetPosition = Utility.GetBasePos((int)targetBase);

        if (errorType == THROW_ERROR_TYPE.LeftRight)
        {
            // The thrower-to-base direction is turned 90° and normalized, and the next line moves
            // the target 2 units sideways. Example: a direction along +Z turned 90° and scaled by
            // 2 moves the target about 2 units off the base line.
            var v = Vector3.Normalize(PhysicsUtil.RotateVectorToAngle((targetPosition - GetDefensePlayer(throwPlayerRole).m_Player.GetFootStepPos_YZero()), 90f));
            targetPosition += v * 2;
        }
        else if (errorType == THROW_ERROR_TYPE.High)
        {
            var catcherDistance = Vector3.Distance(GetDefensePlayer(throwPlayerRole).m_Player.GetFootStepPos_YZero(), targetPosition);

            // Example: with catcherDistance 20 and fThrowSpeed 30, sin = 98.1/1800 ≈ 0.0545. Asin
            // gives about 3.1°, and the next lines add √20/15 + 2.5 ≈ 2.8, for about 5.9°, which
            // is steeper than the passed angle if that was smaller.
            var sin = (4.905f * catcherDistance) / (2f * fThrowSpeed * fThrowSpeed);
            var rad = Mathf.Asin(sin);

            fThrowAngle = rad * Mathf.Rad2Deg;
            fThrowAngle += (Mathf.Sqrt(catcherDistance) / 15f) + 2.5f;
        }
        else if (errorType == THROW_ERROR_TYPE.Juggle)
        {
            GetDefensePlayer(throwPlayerRole).FastThrowMotion = 1501;
        }

        // The shared CatchPlayerPosition and ThrowTargetPlayer fields are passed on, not the role
        // parameters. The same values are then sent to the peer so both sides play the same
        // erroneous throw.
        Setup_Defender_Throw(CatchPlayerPosition, ThrowTargetPlayer, targetBase, targetPosition, fThrowStartTime, 0, fThrowAngle, fThrowSpeed, MOVE_CATCH_TYPE.None, false, errorType);

        if (gameMgr.isNetworkGame)
        {
            Match.Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_THROW(
                CatchPlayerPosition,
                ThrowTargetPlayer,
                targetBase,
                targetPosition,
                fThrowStartTime,
                fThrowAngle,
                fThrowSpeed,
                0,
                (byte)errorType,
                0,
                false);
        }
    }

    public void OnSteal ( ) {
      Debug.LogWarningFormat ( "// OnSteal // Set Catch Target // " , GlobalTime);

      // Resets the play to a steal situation at time zero; CatchedTime below takes this zero.
      DoublePlaySituation = false;

      Situation = DEFENSE_SITUATION.Runner_Steal;
      CurTime = 0;

      SetPlay ( true );

      DefenseAI m_mainCatcher = null;

      E_PLAYER_POSITION catcher = E_PLAYER_POSITION.ePP_1B;

      // Posts 1B, 2B and 3B on their own bases. Each role's offset from ePP_1B plus one is cast to
      // a base value, so 1B gives 1, 2B gives 2 and 3B gives 3. Each fielder is marked
      // OnBaseCatch.
      while ( catcher <= E_PLAYER_POSITION.ePP_3B ) {
        m_mainCatcher = GetDefensePlayer ( catcher );
        m_mainCatcher.MyBase = m_mainCatcher.ActionBase = ( DEFENSE_ACTION_BASE ) ( catcher - E_PLAYER_POSITION.ePP_1B + 1 );

        m_mainCatcher.m_Player.SetPosition ( Utility.GetBasePos ( ( int ) m_mainCatcher.ActionBase ) , false , false );
        m_mainCatcher.m_Player.LookAt ( Vector3.zero );
        m_mainCatcher.SetAction ( DEFENSE_ACTION.eDR_ON_BASE , Vector3.zero , -1f , DEFENSE_ACTION.eDR_NONE );

        m_mainCatcher.OnBaseCatch = true;

        catcher++;
      }

      DefenseAI mp = GetDefensePlayer ( E_PLAYER_POSITION.ePP_P);
      mp.SetAction ( DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL , Vector3.zero , -1f , DEFENSE_ACTION.eDR_NONE );

      DefenseAI ss = GetDefensePlayer ( E_PLAYER_POSITION.ePP_SS );
      ss.SetAction ( DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL , Vector3.zero , -1f , DEFENSE_ACTION.eDR_NONE );

      // The catcher becomes the fielder who handles the ball, and the pitched ball is treated as
      // already caught (BallCatchDone).
      CatchPlayerPosition = E_PLAYER_POSITION.ePP_C;

      m_mainCatcher = GetDefensePlayer ( CatchPlayerPosition );
      m_mainCatcher.MyBase = m_mainCatcher.ActionBase = DEFENSE_ACTION_BASE.BaseH;

      CatchType = BALL_CATCH_TYPE.PitcherThrowBall;

      DEFENSE_ACTION_BASE nTargetBase = DecideThrowTarget ( true );

      CatchedTime = CurTime;

      BallCatchDone = true;

      // If the throw target is home, the catcher tags instead of throwing. CatchType is set to
      // BaseStep_Tag only after SetupTag runs, and the method returns early.
      if (nTargetBase == DEFENSE_ACTION_BASE.BaseH ) {
        if (SIMULATION_TIME_BASE == true)
        {
            CatchTargetTime = m_fSimul_PitcherThrowEndTime - m_fSimul_PitcherThrowCheckTimer;
        }

        SetupTag ( m_mainCatcher );

        CatchType = BALL_CATCH_TYPE.BaseStep_Tag;

        return;
      }

      m_mainCatcher.HitCatchDelayTime = DefenseConst_No_TBL.Default_Throw_Delay;

      // A negative D_Position status swaps the default throw delay for the longer non-catcher
      // reaction time.
      if ( m_mainCatcher.m_Player.playerStatus.GetStatus ( PlayerStatusType.D_Position ) < 0 ) {
        m_mainCatcher.HitCatchDelayTime = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Non_Catcher_Reaction_Time);
      }

      if (SIMULATION_TIME_BASE == true)
      {
          // In simulated timing the delay becomes the pitch's remaining flight time plus the
          // default delay, plus the non-catcher reaction time when D_Position is negative.
          m_mainCatcher.HitCatchDelayTime = m_fSimul_PitcherThrowEndTime - m_fSimul_PitcherThrowCheckTimer + DefenseConst_No_TBL.Default_Throw_Delay;

          if ( m_mainCatcher.m_Player.playerStatus.GetStatus ( PlayerStatusType.D_Position ) < 0 ) {
            m_mainCatcher.HitCatchDelayTime += AIDefenseConstTBL.GetData(AIDefenseConstantsType.Non_Catcher_Reaction_Time);
          }
      }

      // Sets the catcher animator's nCommonType to 0 for a left-handed batter and 1 otherwise,
      // before the steal animation trigger fires.
      if ( playerMgr.batter.isLeftHand ) {
        m_mainCatcher.m_Player.parameter.SetParameterINT ( E_PARAMETER_DEFENDER.nCommonType.ToString ( ) , 0 );
      } else {
        m_mainCatcher.m_Player.parameter.SetParameterINT ( E_PARAMETER_DEFENDER.nCommonType.ToString ( ) , 1 );
      }

      m_mainCatcher.m_Player.parameter.SetParameterTRIGGER ( E_DEF_ANIMATOR_TRIGGER.StartStealSituation.ToString() , false , 0 );

      m_mainCatcher.SetAction ( DEFENSE_ACTION.eDR_CATCHER_LOOK_THROW_TARGET , Vector3.zero , CurTime + 0.5f , DEFENSE_ACTION.eDR_NONE );

      // If the throw setup left no target player, the catcher's look-and-throw action is cleared
      // so he does not wait on a throw that will not come.
      MakeDefenseSenario_ThrowBall ( DEFENSE_ACTION_BASE.None );

      if ( ThrowTargetPlayer == E_PLAYER_POSITION.ePP_NONE ) {
        m_mainCatcher.SetAction ( DEFENSE_ACTION.eDR_NONE , Vector3.zero , -1f , DEFENSE_ACTION.eDR_NONE );
      }

      // MyBase is set back to home plate whatever the throw setup left in it.
      m_mainCatcher.MyBase = DEFENSE_ACTION_BASE.BaseH;
    }

    public void Decide_RunnerHold()
    {
    }

    /// <summary>
    /// With a base button, the target is the fielder at that base, and if no runner is there the
    /// target is cleared and nothing is thrown. With None, the ThrowTargetPlayer already set on the
    /// manager is used as is.
    /// </summary>
    public void Excute_RunnerHold(DEFENSE_ACTION_BASE userButtonBase = DEFENSE_ACTION_BASE.None)
    {
        Situation = DEFENSE_SITUATION.Pitcher_Hold;

        SetPlay(true);

        CurrentThrowError = THROW_ERROR_TYPE.None;
        CurMoveCatchType = MOVE_CATCH_TYPE.None;

        DefenseAI m = GetDefensePlayer(E_PLAYER_POSITION.ePP_P);

        DefenseAI defensePlayer = null;

        E_PLAYER_POSITION position = E_PLAYER_POSITION.ePP_1B;

        // Same base posting as the steal, except the infielders face the pitcher's position rather
        // than the origin.
        while (position <= E_PLAYER_POSITION.ePP_3B)
        {
            defensePlayer = GetDefensePlayer(position);
            defensePlayer.ActionBase = (DEFENSE_ACTION_BASE)((position - E_PLAYER_POSITION.ePP_1B) + 1);

            defensePlayer.m_Player.SetPosition(Utility.GetBasePos((int)defensePlayer.ActionBase), false, false);
            defensePlayer.m_Player.LookAt(m.Position);

            defensePlayer.SetAction(DEFENSE_ACTION.eDR_ON_BASE, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);

            defensePlayer.OnBaseCatch = true;

            position += 1;
        }

        // The catcher is also put on home plate facing the pitcher, so every base has a receiver
        // for the pickoff.
        DefenseAI holder = GetDefensePlayer(E_PLAYER_POSITION.ePP_C);
        holder.ActionBase = DEFENSE_ACTION_BASE.BaseH;
        holder.m_Player.SetPosition(Utility.GetBasePos((int)holder.ActionBase), false, false);
        holder.m_Player.LookAt(m.Position);
        holder.SetAction(DEFENSE_ACTION.eDR_ON_BASE, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);

        PlayerAIAttack runner = null;

        if (userButtonBase != DEFENSE_ACTION_BASE.None)
        {
            if (userButtonBase == DEFENSE_ACTION_BASE.Base1)
            {
                runner = playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B);
                ThrowTargetPlayer = E_PLAYER_POSITION.ePP_1B;
            }
            else if (userButtonBase == DEFENSE_ACTION_BASE.Base2)
            {
                runner = playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B);
                ThrowTargetPlayer = E_PLAYER_POSITION.ePP_2B;
            }
            else if (userButtonBase == DEFENSE_ACTION_BASE.Base3)
            {
                runner = playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B);
                ThrowTargetPlayer = E_PLAYER_POSITION.ePP_3B;
            }

            if (runner == null)
            {
                ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;
                return;
            }
        }

        DefenseAI helper = GetDefensePlayer(ThrowTargetPlayer);

        if (ThrowTargetPlayer == E_PLAYER_POSITION.ePP_NONE)
            return;

        if (helper == null)
            return;

        runner = null;

        // The helper's role is checked a second time to pick the runner and base. This also covers
        // targets that did not come from a button, and any role other than 1B–3B ends in the
        // runner == null return.
        E_PLAYER_POSITION throwPlayer = helper.m_Player.playerRole;

        if (throwPlayer == E_PLAYER_POSITION.ePP_1B)
        {
            runner = playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B);
            helper.ActionBase = DEFENSE_ACTION_BASE.Base1;
        }
        else if (throwPlayer == E_PLAYER_POSITION.ePP_2B)
        {
            runner = playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B);
            helper.ActionBase = DEFENSE_ACTION_BASE.Base2;
        }
        else if (throwPlayer == E_PLAYER_POSITION.ePP_3B)
        {
            runner = playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B);
            helper.ActionBase = DEFENSE_ACTION_BASE.Base3;
        }

        if (runner == null)
        {
            ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;
            return;
        }

        helper.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.TagCatchWaitType.ToString(), 1);
        helper.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartTagCatchWait.ToString(), false, 0);

        // Runners are put on hold only after a runner has been confirmed on the helper's base.
        playerMgr.runnerMgr.SetHold();

        Vector3 targetPos = Utility.GetBasePos((int)helper.ActionBase);

        string base_parameter = E_PARAMETER_DEFENDER.nCommonType.ToString();
        // The pitcher animator's nCommonType takes the target base number, so the hold animation
        // faces the right base before StartPitcherHold fires.
        m.m_Player.parameter.SetParameterINT(base_parameter, (int)helper.ActionBase);

        m.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartPitcherHold.ToString(), true, 0);

        helper.m_Player.SetPosition(targetPos, false, false);

        helper.m_Player.LookAt(m.m_Player.GetPosition());

        helper.SetAction(DEFENSE_ACTION.eDR_ON_BASE, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);

        float fThrowSpeed = m.fThrowSpeed;

        Vector3 lookPos = Vector3.zero;

        // CalculateThrow works out the pitcher's look position and throw values toward the base at
        // the pitcher's throw speed and the default height. Only lookPos, fDistanceSum and
        // fThrowAngle are used here.
        DefenseAIUtility.CalculateThrow(E_PLAYER_POSITION.ePP_P, helper.m_Player.playerRole, targetPos, fThrowSpeed, DefenseConst_No_TBL.Default_Throw_Height, out lookPos, out float fDistanceSum, out float fThrowAngle, out float fThrowHigh, out float fThrowPowerMag, out bool bThrowPowerSum);

        m.TargetPosition = lookPos;

        // The computed angle is raised by 1 before SetupThrow, and the throw is set up with no
        // error type.
        fThrowAngle++;

        m.SetupThrow(fThrowAngle, fDistanceSum, THROW_ERROR_TYPE.None);
    }
}
