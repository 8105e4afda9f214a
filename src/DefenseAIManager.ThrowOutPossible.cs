/*
 * Decides whether a throw can beat a runner to a base by comparing times measured from CurTime.
 * The ball's time comes from a launch angle, CalcRealThrowTime and motion delays picked by the
 * manager's CatchType. The runner's time is his distance scaled by CalcRunnerSpeed.
 * _ThrowOutPossible2 also lets the thrower carry the ball to the base and reports an arrival time,
 * which _DoublePlayPossible passes back in as the start offset of the relay to the second base.
 * The _ThrowOutPossible overloads add a stat-based margin and a per-base offset, and report the
 * slack or the shortfall. All of them read the shared CurTime, CatchType and SIMULATION_TIME_BASE
 * values.
 */
using UnityEngine;
using Match;

public partial class DefenseAIManager
{
    #region 이중판정
    /// <summary>
    /// Checks a force double play: the runner ahead of firstBase is put out there, then the fielder
    /// covering firstBase throws from that base and must beat the runner ahead of secondBase,
    /// starting when the first ball arrives. Both runners must be forced and not out, or the result
    /// is NONE. POSSIBLE also sets DoublePlaySituation. FIRST_OUT_POSSIBLE means only the first out
    /// fits. SECOND_OUT_POSSIBLE means the first out fails but the relay, started
    /// Default_Throw_Delay after the first arrival, still beats the second runner.
    /// </summary>
    private DOUBLE_PLAY_TRY_LEVEL _DoublePlayPossible( DefenseAI Thrower , int firstBase = (int)DEFENSE_ACTION_BASE.Base2 , int secondBase = (int)DEFENSE_ACTION_BASE.Base1)
    {
        PlayerAIAttack FirstBaseRunner = GetBaseAheadRunner((DEFENSE_ACTION_BASE)firstBase, false);
        PlayerAIAttack SecondBaseRunner = GetBaseAheadRunner((DEFENSE_ACTION_BASE)secondBase, false);

        if(FirstBaseRunner != null)
        {
            if( FirstBaseRunner.isForce == true && FirstBaseRunner.isOut == false && SecondBaseRunner != null && SecondBaseRunner.isForce == true && SecondBaseRunner.isOut == false)
            {
                // SecondThrowTarget receives the fielder covering firstBase, who makes the relay.
                // fSecondReachTime first holds the ball's time at firstBase and is then reused for
                // the relay's time.
                DefenseAI SecondThrowTarget = null;
                DefenseAI FirstThrowTarget = null;
                float fThrowStartTime = 0;
                float fSecondReachTime = 0;

                // 1. 1차 베이스에 간 주자를 수비가 아웃시킬 수 있는가?
                if( _ThrowOutPossible2( Thrower , Thrower.m_Player.GetFootStepPos_YZero() , FirstBaseRunner , firstBase , 0 , out fSecondReachTime , out SecondThrowTarget ) == true)
                {
                    if (SecondThrowTarget == null)
                    {
                        return DOUBLE_PLAY_TRY_LEVEL.NONE;
                    }

                    // 2. 1차 베이스에 도달하는 시간
                    fThrowStartTime = fSecondReachTime;

                    // 3. 1차 베이스에서 2차 베이스로 던지는 토스가 아웃시킬 수 있는가? ( 1차 베이스에 공이 도달하는 시간을 기준으로 계산 )
                    if( _ThrowOutPossible2(SecondThrowTarget ,Match.Utility.GetBasePos(firstBase), SecondBaseRunner , secondBase , fThrowStartTime , out fSecondReachTime , out FirstThrowTarget) == true)
                    {
                        // Logs the inning, the top or bottom half, the outs and both bases before
                        // the double play is flagged.
                        Debug.LogWarningFormat("{0},{1},{2} --- 이중판정 발동!!! 1차 : {3} 2차 : {4}" , gameInfo.inning , (gameInfo.inningType == Match.InningType.Top ? "초" : "말") , gameInfo.outCount , firstBase , secondBase , fThrowStartTime + this.CurTime , fSecondReachTime + CurTime);
                        DoublePlaySituation = true;
                        return DOUBLE_PLAY_TRY_LEVEL.POSSIBLE;
                    }

                    // 이중판정 실패!
                    return DOUBLE_PLAY_TRY_LEVEL.FIRST_OUT_POSSIBLE;
                }

                // Reached when the first throw cannot beat its runner. SecondThrowTarget and
                // fSecondReachTime still hold the covering fielder and the reach time from that
                // failed check.
                if (SecondThrowTarget == null)
                {
                    return DOUBLE_PLAY_TRY_LEVEL.NONE;
                }

                // 1차 베이스 아웃이 안 되면 2차 베이스 주자만 판단
                fThrowStartTime = fSecondReachTime + DefenseConst_No_TBL.Default_Throw_Delay;
                // The relay leaves from the firstBase position, Default_Throw_Delay later than the
                // failed first arrival.
                if( _ThrowOutPossible2(SecondThrowTarget ,Match.Utility.GetBasePos(firstBase), SecondBaseRunner , secondBase , fThrowStartTime , out fSecondReachTime , out FirstThrowTarget) == true)
                {
                    return DOUBLE_PLAY_TRY_LEVEL.SECOND_OUT_POSSIBLE;
                }
            }
        }

        return DOUBLE_PLAY_TRY_LEVEL.NONE;
    }
    #endregion


    #region 베이스 세이프 캐치 성공 판단
    /// <summary>
    /// Returns whether a throw from ThrowStartPos, starting fAddTime after now when fAddTime is
    /// positive, puts Runner out at TargetBase. Target is the fielder covering that base, and
    /// fReachTime is the ball's time there. Near-ties return that time as the runner's time
    /// instead, and the relay in _DoublePlayPossible starts from it.
    /// </summary>
    bool _ThrowOutPossible2( DefenseAI Thrower , Vector3 ThrowStartPos , PlayerAIAttack Runner , int TargetBase , float fAddTime , out float fReachTime , out DefenseAI Target )
    {
        float fBaseDiff;
        Vector3 BallReachBasePos2;
        float fBallTrajectoryDistance;
        float fSinTheta, fTheta;

        // When no fielder covers TargetBase, the thrower is taken as the catcher.
        Target = this.GetDefensePlayer(this.FindBasePlayer((DEFENSE_ACTION_BASE)TargetBase));
        if (Target == null)
        {
            Target = Thrower;
        }


        // The ball aims at the catch point that ExtendVector gives with -Base_Catch_Dist. Its
        // distance sets the launch angle below, where Asin yields radians and 57.29578 turns them
        // into degrees. The ratio must stay within 1 for Asin to give a number.
        BallReachBasePos2 = Match.Utility.ExtendVector(ThrowStartPos, Match.Utility.GetBasePos(TargetBase), -DefenseConst_No_TBL.Base_Catch_Dist);
        // 거리 구하기
        fBallTrajectoryDistance = Vector3.Distance(ThrowStartPos, BallReachBasePos2);

        // 사인 세타 구하기
        // 1.
        fSinTheta = (4.905f * fBallTrajectoryDistance) / (2 * (Thrower.fThrowSpeed * Thrower.fThrowSpeed));
        // 2.
        fTheta = Mathf.Asin(fSinTheta);
        // 3.
        fTheta = fTheta * 57.29578f;

        fBaseDiff = 0;
        if (CatchType == BALL_CATCH_TYPE.Hitball)
        {
            // This is the time left from now until the thrower's catch. The throw cannot start
            // earlier. A relay throw starts at the positive start offset instead, added below.
            fBaseDiff = fAddTime > 0 ? 0 : Thrower.HitCatchDelayTime - CurTime;
            // OnCatchMotion picks the infielder motion time over the normal throw action time.
            if (Thrower.GetValueDelegate(DefenseValueType.OnCatchMotion))
            {
                fReachTime = CalcRealThrowTime(Thrower.m_Player.GetFootStepPos_YZero(), BallReachBasePos2, Thrower.fThrowSpeed, fTheta) + fBaseDiff + DefenseConst_No_TBL.Throw_Motion_Time_Infielder;
            }
            else
            {
                fReachTime = CalcRealThrowTime(Thrower.m_Player.GetFootStepPos_YZero(), BallReachBasePos2, Thrower.fThrowSpeed, fTheta) + fBaseDiff + DefenseConst_No_TBL.Normal_Throw_Action_Time;
            }

            if (fAddTime > 0)
            {
                fReachTime += fAddTime;
            }
        }
        else if (CatchType == BALL_CATCH_TYPE.SimulationThrowBall)
        {
            // In SIMULATION_TIME_BASE mode fBaseDiff stays 0, so no wait for the pending catch is
            // added. This branch never adds fAddTime to fReachTime, though fTargetBaseReachTime
            // below does.
            if (SIMULATION_TIME_BASE == false)
            {
                fBaseDiff = Thrower.HitCatchDelayTime - CurTime;
            }
            fReachTime = CalcRealThrowTime(Thrower.m_Player.GetFootStepPos_YZero(), BallReachBasePos2, Thrower.fThrowSpeed, fTheta) + fBaseDiff + DefenseConst_No_TBL.Normal_Throw_Action_Time + DefenseConst_No_TBL.Base_Catch_Start_Delay + DefenseConst_No_TBL.Catch_Pre_Motion_Time;

        }
        else
        {

            // A throwing error delays the throw by Default_Throw_Delay, a pitcher throw waits for
            // its catch, and other types add no delay.
            if (CatchType == BALL_CATCH_TYPE.ThrowBall_Error)
            {
                fBaseDiff = DefenseConst_No_TBL.Default_Throw_Delay;
            }
            else if (CatchType == BALL_CATCH_TYPE.PitcherThrowBall)
            {
                // 이 케이스는 내가 계산하는 게 아니라 주자가 달리기 시작했을 때 내가 판단하는 시점이라 주자가 달리는 속도에 맞춰서 판단해줘야 함
                fBaseDiff = Thrower.HitCatchDelayTime - CurTime;
            }
            else
            {
                fBaseDiff = 0;
            }

            // A runner in the base-catch-out state brings the base-catch delays instead of the
            // default throw action time.
            if (Runner.isBaseCatchOutState)
            {
                fReachTime = CalcRealThrowTime( Thrower.m_Player.GetFootStepPos_YZero() , BallReachBasePos2 , Thrower.fThrowSpeed , fTheta) + fBaseDiff + DefenseConst_No_TBL.Base_Catch_Start_Delay + DefenseConst_No_TBL.Base_Catch_Delay_Motion;
            }
            else
            {
                fReachTime = CalcRealThrowTime( Thrower.m_Player.GetFootStepPos_YZero() , BallReachBasePos2 , Thrower.fThrowSpeed , fTheta) + fBaseDiff + DefenseConst_No_TBL.Default_Throw_Action_Time;
            }

            // The catch types in this branch and Hitball add the start offset, and a zero or
            // negative fAddTime is ignored.
            if (fAddTime > 0)
            {
                fReachTime += fAddTime;
            }

            // For a pitcher toss, the fly-time lerp replaces the whole result above and drops the
            // motion delays and fAddTime. Mathf.Lerp clamps the ratio to 0..1, so at half of
            // Toss_Dist_New the time is midway between the minimum and the maximum, and at or
            // beyond it the time is the maximum.
            if (CatchType == BALL_CATCH_TYPE.PitcherThrowBall)
            {
                // 내야수가 던지는 것과 상관없이, 공이 거리만큼 날아가는 시간 계산
                float fDist = Vector3.Distance(Thrower.m_Player.GetFootStepPos_YZero(), BallReachBasePos2);
                float fMinFlyTime = DefenseConst_No_TBL.Toss_Fly_Time_Min;
                float fMaxFlyTime = DefenseConst_No_TBL.Toss_Fly_Time_Max;
                float fRatio = fDist / (DefenseConst_No_TBL.Toss_Dist_New);
                float fFlyTime = Mathf.Lerp(fMinFlyTime, fMaxFlyTime, fRatio);
                fReachTime = fFlyTime + fBaseDiff;
            }
        }

        float fTargetBaseReachTime;
        float fRunnerBaseReachTime;


        // 던지는 공이 도달하는 타이밍
        float fRunnerReachDist;
        // A runner in the base-catch-out state is timed to the base itself, and any other runner
        // to his own catch point short of it.
        if (Runner.isBaseCatchOutState)
        {
            fRunnerReachDist = Vector3.Distance(Match.Utility.GetBasePos(TargetBase), Runner.m_Player.GetFootStepPos_YZero());
        }
        else
        {
            Vector3 BallReachBasePos1 = Match.Utility.ExtendVector(Runner.m_Player.GetFootStepPos_YZero(), Match.Utility.GetBasePos(TargetBase), -DefenseConst_No_TBL.Base_Catch_Dist);
            fRunnerReachDist = Vector3.Distance(Runner.m_Player.GetFootStepPos_YZero(), BallReachBasePos1);
        }

        float fRunnerSpeed;
        fRunnerSpeed = Runner.CalcRunnerSpeed(true, -1);
        // CalcRunnerSpeed acts as time per 100 distance units: 10 units at a value of 50 give 5.
        fRunnerBaseReachTime = fRunnerReachDist * fRunnerSpeed / 100.0f;


        // 주자가 베이스에 도달하는 시간에 맞춰서 캐치 진입이 가능한지?
        // 계산 중 Min( 수비가 도달한 시간 , 주자가 도달한 시간 )
        fTargetBaseReachTime = Vector3.Distance(Match.Utility.GetBasePos(TargetBase), ThrowStartPos) / Thrower.DefenseRunSpeed + fBaseDiff + (fAddTime > 0 ? fAddTime : 0);
        // fTargetBaseReachTime is the thrower's time to carry the ball to the base at
        // DefenseRunSpeed, with the same offsets. Outside SIMULATION_TIME_BASE it replaces the
        // throw time whenever it beats the runner, even when the throw time was smaller. In
        // SIMULATION_TIME_BASE it always replaces it.
        if( SIMULATION_TIME_BASE == false)
        {
            // 수비가 먼저 도착하는 경우 판단도 꼼꼼하게
            if (fTargetBaseReachTime < fRunnerBaseReachTime)
            {
                fReachTime = fTargetBaseReachTime;
            }
        }
        else
        {
            fReachTime = fTargetBaseReachTime;
        }


        // 주자가 수비보다 빠름
        if (fRunnerBaseReachTime < fReachTime)
        {
            // Only a runner strictly ahead of the ball is safe here, so an exact tie goes on to
            // the checks below.
            return false;
        }
        else
        {
            // 베이스 도착하는 시간
            // 로봇 세이프 마진
            // 오차 마진
            if (fReachTime + DefenseConst_No_TBL.Base_Self_Cover_Check_Margin < fRunnerBaseReachTime)
            {
                // 베이스에서 캐치 시도만 하고 여유가 있지만(셀프캐치 백업 가능한 시간이 있으나), 시간차가 많이 나면 가능!!
                return true;
            }
            else
            {
                // 셀프캐치올 가정
                // 수비 캐치 도달 시간 / 주자 도달 시간 비교
                fReachTime = fRunnerBaseReachTime;
                // This is the close-call path, for example ball 3.0 and runner 3.1 with
                // Base_Self_Cover_Check_Margin above 0.1. fReachTime becomes the runner's time,
                // and the out stands if that time covers a delay that depends on the catch type.
                // ThrowBall and unlisted types use 0, so they pass for any non-negative runner
                // time.
                float fTempReachTime = 0f;

                if (CatchType == BALL_CATCH_TYPE.ThrowBall_Error)
                {
                    fTempReachTime = DefenseConst_No_TBL.Base_Catch_Delay_Motion;
                }
                else if (CatchType == BALL_CATCH_TYPE.ThrowBall)
                {
                    fTempReachTime = 0f;
                }
                else if (CatchType == BALL_CATCH_TYPE.PitcherThrowBall)
                {
                    fTempReachTime = DefenseConst_No_TBL.Simul_Base_Catch_Delay_Time; // 평상시에 자신 베이스로 토스하는 케이스이니 기본 딜레이로 세팅
                }

                if (fRunnerBaseReachTime >= fTempReachTime)
                {
                    return true;
                }
            }
        }

        // Reached only when the runner's time is below the catch-type delay.
        return false;
    }
    #endregion

    #region 베이스 1루 이외의 베이스에서 캐치가 가능한 경우 판단 가능한지
    /// <summary>
    /// These convenience overloads discard the slack and the reach time.
    /// </summary>
    bool _ThrowOutPossible(DefenseAI Thrower , PlayerAIAttack Runner, int TargetBase)
    {
        float fDifference = 0;
        return _ThrowOutPossible(Thrower, Runner, TargetBase, out fDifference);
    }

    bool _ThrowOutPossible(DefenseAI Thrower , PlayerAIAttack Runner , int TargetBase , out float fDifference)
    {
        float fDummyReachTime = 0;
        return _ThrowOutPossible(Thrower, Runner, TargetBase, out fDifference, out fDummyReachTime);
    }


    /// <summary>
    /// Decides an out by comparing the ball's time with the runner's time plus a margin. It returns
    /// false with fDifference at float.MaxValue for a runner already out or a throwing error.
    /// Otherwise fDifference carries the slack on success or the shortfall plus 0.5 on failure, and
    /// fThrowReachTime carries the ball's time.
    /// </summary>
    bool _ThrowOutPossible(DefenseAI Thrower , PlayerAIAttack Runner , int TargetBase , out float fDifference , out float fThrowReachTime)
    {
        float fDist;
        Vector3 BallReachBasePos2;
        float fBallTrajectoryDistance;
        float fSinTheta, fTheta;

        // The value stays float.MaxValue on the early returns below.
        fThrowReachTime = float.MaxValue;

        if( Runner.isOut)
        {
            fDifference = float.MaxValue;
            return false;
        }

        if(CatchType == BALL_CATCH_TYPE.ThrowBall_Error)
        {
            fDifference = float.MaxValue;
            return false;
        }

        // 주자가 도달하는 시간 구하기
        if(Runner.GetActionStatus() == AttackStatus.turn)
        {
            // fDist holds a time on both paths. For a turning runner it is what remains of his
            // turn, not a run to TargetBase.
            fDist = Runner.turnEndTimeForDefenseAI - CurTime;
        }
        else
        {
            // 거리를 속도로 나누기
            fDist = Vector3.Distance(Match.Utility.GetBasePos(TargetBase), Runner.m_Player.GetFootStepPos_YZero());
            // The runner is timed to the base itself, not to the catch point as in
            // _ThrowOutPossible2.
            fDist = fDist * Runner.CalcRunnerSpeed(true, -1) / 100.0f;
        }

        BallReachBasePos2 = Match.Utility.ExtendVector(Thrower.m_Player.GetFootStepPos_YZero(), Match.Utility.GetBasePos(TargetBase), -DefenseConst_No_TBL.Base_Catch_Dist);
        // 거리 구하기
        fBallTrajectoryDistance = Vector3.Distance(Thrower.m_Player.GetFootStepPos_YZero(), BallReachBasePos2);

        // 사인 세타 구하기
        // 1.
        fSinTheta = (4.905f * fBallTrajectoryDistance) / (2 * (Thrower.fThrowSpeed * Thrower.fThrowSpeed));
        // 2.
        fTheta = Mathf.Asin(fSinTheta);
        // 3.
        fTheta = fTheta * 57.29578f;

        float fBaseDiff = 0;

        // 여유 마진
        float fMarginTime = 0;

        // CalcStatus takes the table's maximum and minimum offsets and the thrower's C_Defense
        // stat. Only this part is clamped at 0, so a negative per-base offset below can still make
        // the total negative. Bases not listed get no offset.
        fMarginTime = Match.Utility.CalcStatus(
          AIDefenseConstTBL.GetData(AIDefenseConstantsType.Throw_Defense_Offset_Max),
          AIDefenseConstTBL.GetData(AIDefenseConstantsType.Throw_Defense_Offset_Min),
          Thrower.m_Player.playerStatus.GetStatus(Match.PlayerStatusType.C_Defense));

        if (fMarginTime <= 0)
        {
            fMarginTime = 0;
        }

        // 어디 베이스에 던지는 거냐에 따른 보정 (거리+수비성 얘는 스탯으로 진행해보겠음)
        if ( TargetBase == (int)DEFENSE_ACTION_BASE.HOME )
        {
            fMarginTime = fMarginTime + AIDefenseConstTBL.GetData(AIDefenseConstantsType.Throw_HomeBase_Offset);
        }
        else if ( TargetBase == (int)DEFENSE_ACTION_BASE.FIRST)
        {
            fMarginTime = fMarginTime + AIDefenseConstTBL.GetData(AIDefenseConstantsType.Throw_FirstBase_Offset);
        }
        else if( TargetBase == (int)DEFENSE_ACTION_BASE.SECOND)
        {
            fMarginTime = fMarginTime + AIDefenseConstTBL.GetData(AIDefenseConstantsType.Throw_SecondBase_Offset);
        }
        else if( TargetBase == (int)DEFENSE_ACTION_BASE.THIRD)
        {
            fMarginTime = fMarginTime + AIDefenseConstTBL.GetData(AIDefenseConstantsType.Throw_ThirdBase_Offset);
        }


        // Unlike _ThrowOutPossible2, a batted ball always waits for the pending catch, and
        // IsInFielder chooses the motion time.
        if (CatchType == BALL_CATCH_TYPE.Hitball)
        {
            fBaseDiff = Thrower.HitCatchDelayTime - CurTime;
            if ( Thrower.IsInFielder)
            {
                fThrowReachTime = CalcRealThrowTime(Thrower.m_Player.GetFootStepPos_YZero(), BallReachBasePos2, Thrower.fThrowSpeed, fTheta) + fBaseDiff + DefenseConst_No_TBL.Throw_Motion_Time_Infielder;
            }
            else
            {
                fThrowReachTime = CalcRealThrowTime(Thrower.m_Player.GetFootStepPos_YZero(), BallReachBasePos2, Thrower.fThrowSpeed, fTheta) + fBaseDiff + DefenseConst_No_TBL.Normal_Throw_Action_Time;
            }
        }
        else if( CatchType == BALL_CATCH_TYPE.SimulationThrowBall)
        {
            if (SIMULATION_TIME_BASE == false)
            {
                fBaseDiff = Thrower.HitCatchDelayTime - CurTime;
            }
            // The simulation adds only the normal throw action time, not the base-catch delays
            // used in _ThrowOutPossible2.
            fThrowReachTime = CalcRealThrowTime(Thrower.m_Player.GetFootStepPos_YZero(), BallReachBasePos2, Thrower.fThrowSpeed, fTheta) + fBaseDiff + DefenseConst_No_TBL.Normal_Throw_Action_Time;
        }
        else
        {
            // A pitcher throw sets only fBaseDiff here, and its time comes solely from the
            // fly-time lerp below.
            if( CatchType == BALL_CATCH_TYPE.PitcherThrowBall)
            {
                // 이 케이스는 내가 계산하는 게 아니라 주자가 달리기 시작했을 때 내가 판단하는 시점이라 주자가 달리는 속도에 맞춰서 판단해줘야 함
                fBaseDiff = Thrower.HitCatchDelayTime - CurTime;
            }
            else
            {
                fBaseDiff = 0;

                if (Runner.isBaseCatchOutState)
                {
                    fThrowReachTime = CalcRealThrowTime(Thrower.m_Player.GetFootStepPos_YZero(), BallReachBasePos2, Thrower.fThrowSpeed, fTheta) + fBaseDiff + DefenseConst_No_TBL.Base_Catch_Start_Delay + DefenseConst_No_TBL.Base_Catch_Delay_Motion;
                }
                else
                {
                    fThrowReachTime = CalcRealThrowTime(Thrower.m_Player.GetFootStepPos_YZero(), BallReachBasePos2, Thrower.fThrowSpeed, fTheta) + fBaseDiff + DefenseConst_No_TBL.Default_Throw_Action_Time;
                }
            }

            if (CatchType == BALL_CATCH_TYPE.PitcherThrowBall)
            {
                // 내야수가 던지는 것과 상관없이, 공이 거리만큼 날아가는 시간 계산
                float fDist2 = Vector3.Distance(Thrower.m_Player.GetFootStepPos_YZero(), BallReachBasePos2);
                float fMinFlyTime = DefenseConst_No_TBL.Toss_Fly_Time_Min;
                float fMaxFlyTime = DefenseConst_No_TBL.Toss_Fly_Time_Max;
                float fRatio = fDist2 / (DefenseConst_No_TBL.Toss_Dist_New );
                float fFlyTime = Mathf.Lerp(fMinFlyTime, fMaxFlyTime, fRatio);
                // Unlike _ThrowOutPossible2, the toss here adds the infielder motion time.
                fThrowReachTime = fFlyTime + fBaseDiff + DefenseConst_No_TBL.Throw_Motion_Time_Infielder;
            }
        }


        // With nobody covering TargetBase, the ball's time stands unchanged, since there is no
        // fallback to the thrower here.
        DefenseAI target = this.GetDefensePlayer(this.FindBasePlayer((DEFENSE_ACTION_BASE)TargetBase));
        if (target != null)
        {
            float fTargetBaseReachTime;
            // This is the covering fielder's run at DefenseRunSpeed plus Base_Reach_End_Time.
            fTargetBaseReachTime = Vector3.Distance(Match.Utility.GetBasePos(TargetBase), target.m_Player.GetFootStepPos_YZero()) / target.DefenseRunSpeed + DefenseConst_No_TBL.Base_Reach_End_Time;

            // When the covering fielder reaches the base later than the ball, his arrival plus
            // Normal_Throw_Delay_Diff becomes the reach time.
            if( fTargetBaseReachTime > fThrowReachTime)
            {
                fThrowReachTime = fTargetBaseReachTime + DefenseConst_No_TBL.Normal_Throw_Delay_Diff;
            }
        }

        fDifference = fThrowReachTime - fDist;
        // The throw makes the out when it beats the runner's time plus margin, and fDifference is
        // then the slack. For example, ball 2.0, runner 1.8 and margin 0.3 give 2.0 < 2.1, so the
        // result is true with fDifference 0.1.
        if( fThrowReachTime <  fDist  + fMarginTime)
        {
            fDifference = fDist + fMarginTime - fThrowReachTime;
            return true;
        }

        // On failure the shortfall gets 0.5 added, so it is at least 0.5: a ball at 2.5 against
        // 2.1 gives 0.9.
        fDifference = fThrowReachTime + 0.5f -  ( fDist + fMarginTime );

        return false;
    }
    #endregion


    #region 수비 던지기 팜 로직 (BR 데모 예외처리용) - 커맨더를 이용하면 안됨...
    // AI에서 강제로 고정 베이스로 체킹하게 한다
    public void SetThrowTargetIfNotFumble(DEFENSE_ACTION_BASE target)
    {
        // This overwrites any earlier target, and nothing here clears it.
        ThrowTargetIfNotFumble = target;
    }
    #endregion

}
