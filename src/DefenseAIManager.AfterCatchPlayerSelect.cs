/*
 * Finishes the defensive setup for a batted ball once a catching fielder has been chosen.
 * Setting_AfterCatchPlayerSelect is the entry point. When a catcher exists, it can give miss
 * actions to fielders whose earlier catch tries failed, picks base cover, cues the pitcher's look
 * animation, records the catcher for judging and tests for an infield fly.
 * Setting_OutFielder_Diving_Miss handles an outfielder whose dive failed: it plays the miss and
 * lets that fielder reclaim the ball if he can still reach it first after standing up. These
 * methods share the per-position fail dictionaries, which map each position to a time, along with
 * CatchPlayerPosition and CatchTargetTime.
 */
using LitJson;
using Match;
using System.Collections.Generic;
using UnityEngine;

public partial class DefenseAIManager
{
    /// <summary>
    /// Returns true only when a failed-dive outfielder was processed and HitBallCatchType was
    /// reset. The cast compares enum order, so the test passes for ePP_OF_CF and every position
    /// after it.
    /// </summary>
    private bool Setting_OutFielder_Diving_Miss(BallPhysics Ball)
    {
        if (IsEnableTryDivingFlyCatch() == true)
        {
            if ((int)CatchPlayerPosition >= (int)E_PLAYER_POSITION.ePP_OF_CF && DivingCatch_Fail_Dictionary.ContainsKey(CatchPlayerPosition))
            {
                E_PLAYER_POSITION Pos = CatchPlayerPosition;
                // CalcBestGroundCatcher can overwrite CatchPlayerPosition and CatchTargetTime. If
                // it picks the same fielder again, there is nobody else to compare against, so the
                // method gives up.
                CalcBestGroundCatcher(Ball, CatchPlayerPosition);
                if (CatchPlayerPosition == Pos)
                {
                    return false;
                }

                float CatchTime;
                DivingCatch_Fail_Dictionary.TryGetValue(Pos, out CatchTime);
                // A dive failing no earlier than the new catch time leaves no window for a miss
                // followed by a recovery.
                if (CatchTime >= CatchTargetTime)
                {
                    return false;
                }

                GetDefensePlayer(Pos).SetAction(DEFENSE_ACTION.eDR_DIVING_MISS, Ball.GetPosition(CatchTime), CatchTime, DEFENSE_ACTION.eDR_NONE);

                // The diver can only chase again once his motion starts and the stand-up delay has
                // passed. For example, with a dive miss at 1.2s, the new catcher at 2.5s and a
                // backup time of 2.1s, the diver reclaims the ball with a target of 2.1s.
                CatchTime = CheckBackupTime(Ball, Pos, GetDefensePlayer(Pos).MotionStartTime + DefenseConst_No_TBL.Diving_Standup_Delay, GetDefensePlayer(Pos).TargetPosition);

                if (CatchTargetTime > CatchTime)
                {
                    CatchPlayerPosition = Pos;
                    CatchTargetTime = CatchTime;
                    GetDefensePlayer(CatchPlayerPosition).PushNextAction(DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL, Ball.GetPosition(CatchTime), CatchTime, true);
                }
                else
                {
                    GetDefensePlayer(Pos).PushNextAction(DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW, Ball.GetPosition(CatchTargetTime), CatchTargetTime, true);
                }

                Vector3 Target = Ball.GetPosition(CatchTargetTime);
                // Zeroing y makes the distance measured along the ground, not to the ball in the
                // air.
                Target.y = 0;
                float TargetDist = Vector3.Distance(Utility.GetBasePos(2), Target);

                if (TargetDist <= DefenseConst_No_TBL.Long_Hit_Dist)
                {
                    HitBallCatchType = HITBALL_CATCH_TYPE.OutfieldHit_Short;
                }
                else
                {
                    HitBallCatchType = HITBALL_CATCH_TYPE.OutfieldHit_Long;
                }
                // Clearing the dictionary keeps the same failed dive from being handled again.
                DivingCatch_Fail_Dictionary.Clear();
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Passing true skips the hustle check and every miss-action assignment and only refreshes base
    /// cover, the pitcher's cue and the judge records.
    /// </summary>
    public void Setting_AfterCatchPlayerSelect(bool dontCheckHustle = false)
    {
        BallPhysics Ball = ballMgr.ballPhysics;

        if (Ball != null)
        {
            if (CatchPlayerPosition != E_PLAYER_POSITION.ePP_NONE)
            {
                // 判斷是否要去搶分
                if (dontCheckHustle == false)
                {
                    Check_Infielder_HustlePlay(Ball);
                    // dontCheckHustle is false on this path, so the diving-fail pass inside
                    // SetupCatchJustTryPlayer always runs.
                    SetupCatchJustTryPlayer(Ball, dontCheckHustle);
                }

                DefenseAIUtility.SelectBaseCoverPlayer(Ball);// 棒球幾百種狀況 守備選手到底要不要被執行 就是在這裡做決定

                SetupPitcherLookHitBall();

                CatchType = BALL_CATCH_TYPE.Hitball;
                ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;

                // 把接球選手 紀錄於 給 在 playerCounter 判定時使用接球手 用讓他們用到正確的接球手
                m_CatchType_ForJudge = BALL_CATCH_TYPE.Hitball;
                m_CatchPlayer_ForJudge = CatchPlayerPosition;
                // This must come after the catcher is recorded, because it reads HitBallCatchType
                // and BallCatchTargetPosition set during selection.
                CheckInfieldFly();
            }
            else
            {
                // With no fielder selected, the catch is marked done, but base cover and the
                // pitcher's cue are still set up.
                BallCatchDone = true;
                DefenseAIUtility.SelectBaseCoverPlayer(Ball);
                SetupPitcherLookHitBall();
            }
        }
    }
    /// <summary>
    /// Sets IsInfieldFly only when all of these hold: a fair fly out of an infield-fly type, a
    /// catch point closer to the origin than the call length, and enough height. It never resets
    /// the flag to false.
    /// </summary>
    void CheckInfieldFly()
    {
        BallPhysics Ball = ballMgr.ballPhysics;
        if (Ball != null)
        {
            if (!gameInfo.isFoul &&
                gameMgr.gameInfo.hitResult == HitResult.FlyOut &&
                (HitBallCatchType == HITBALL_CATCH_TYPE.EasyInfieldFly ||
                HitBallCatchType == HITBALL_CATCH_TYPE.HardInfieldFly) && // 這個球算是內野飛球型態(輕飛or強飛)
                Vector3.Distance(Vector3.zero, BallCatchTargetPosition) < AIDefenseConstTBL.GetData(AIDefenseConstantsType.INFIELDFLY_CALL_LENGTH))
            {
                // The peak of the first bounce item is taken as the ball's apex for the height
                // test.
                BallBounceItem Item = Ball.GetBallBounceItem(0);

                float BallBounceMaxY = Item.GetMaxY();
                Debug.LogWarningFormat("球的最大高度={0}", BallBounceMaxY);

                if (BallBounceMaxY > AIDefenseConstTBL.GetData(AIDefenseConstantsType.INFIELDFLY_CALL_HEIGHT_MIN))// 在常數表定義最小值
                {
                    int outCount = gameInfo.outCount;
                    if ((outCount == 0 || outCount == 1) && // 0 或 1 出局且一、二壘都有人時宣告內野飛球
                        playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B) != null &&
                        playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B) != null)
                    {
                        IsInfieldFly = true;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Gives fielders whose earlier attempt failed a miss action, so they play the miss instead of
    /// chasing. The passes run in order over the diving, line-drive, running ground ball and jump
    /// fail entries. Passing true skips the diving pass.
    /// </summary>
    void SetupCatchJustTryPlayer(BallPhysics Ball, bool checkAlreadyDivingCatchFail = false)
    {
        if (checkAlreadyDivingCatchFail == false)
        {
            if (DivingCatch_Fail_Dictionary.Count > 0)
            {
                foreach (E_PLAYER_POSITION Pos in DivingCatch_Fail_Dictionary.Keys)
                {
                    float CatchTime;
                    DivingCatch_Fail_Dictionary.TryGetValue(Pos, out CatchTime);
                    // A dive counts as a miss only if it fails no more than one second before the
                    // catch time. With a target of 2.8s, a dive at 2.0s qualifies because 3.0 ≥
                    // 2.8, but one at 1.5s does not.
                    if (CatchTime + 1 >= CatchTargetTime)
                    {
                        // The jump-fail entry is dropped even when this position is the selected
                        // catcher, so the later jump pass cannot give him a miss.
                        JumpCatch_Fail_Dictionary.Remove(Pos);
                        if (Pos != CatchPlayerPosition)
                        {
                            GetDefensePlayer(Pos).SetAction(DEFENSE_ACTION.eDR_DIVING_MISS, Vector3.zero, CatchTime, DEFENSE_ACTION.eDR_NONE);
                            LineDriveFailDictionary.Remove(Pos);
                            RunningCatch_Fail_Dictionary.Remove(Pos);
                        }
                    }
                }
            }
        }
        if (LineDriveFailDictionary.Count > 0)
        {
            foreach (E_PLAYER_POSITION Pos in LineDriveFailDictionary.Keys)
            {
                float CatchTime;
                LineDriveFailDictionary.TryGetValue(Pos, out CatchTime);
                // A line-drive miss is played only for fail times before the selected catch time.
                if (CatchTime < CatchTargetTime)
                {
                    if (Pos != CatchPlayerPosition)
                    {
                        GetDefensePlayer(Pos).SetAction(DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_MISS, Vector3.zero, CatchTime, DEFENSE_ACTION.eDR_NONE);
                        JumpCatch_Fail_Dictionary.Remove(Pos);
                        RunningCatch_Fail_Dictionary.Remove(Pos);
                    }
                }
            }
        }
        // This pass runs only while RunningBoundCatchDictionary has entries. A miss needs a fail
        // time more than one second early, for example 1.5s against 2.8s, and a position that is
        // also in RunningBoundCatchDictionary.
        if (RunningBoundCatchDictionary.Count > 0)
        {
            foreach (E_PLAYER_POSITION Pos in RunningCatch_Fail_Dictionary.Keys)
            {
                float CatchTime;
                RunningCatch_Fail_Dictionary.TryGetValue(Pos, out CatchTime);
                if (CatchTime + 1 < CatchTargetTime)
                {
                    JumpCatch_Fail_Dictionary.Remove(Pos);
                    if (Pos != CatchPlayerPosition)
                    {
                        if (RunningBoundCatchDictionary.ContainsKey(Pos))
                        {
                            GetDefensePlayer(Pos).SetAction(DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL_MISS, Vector3.zero, CatchTime, DEFENSE_ACTION.eDR_NONE);
                        }
                    }
                }
            }
        }
        // Fly and line-drive catch types discard every jump fail. Other types turn a jump fail
        // into a miss when its ground time plus one second is still before the catch time.
        switch (HitBallCatchType)
        {
            case HITBALL_CATCH_TYPE.EasyInfieldFly:
            case HITBALL_CATCH_TYPE.HardInfieldFly:
            case HITBALL_CATCH_TYPE.InfieldLineDrive:
            case HITBALL_CATCH_TYPE.EasyOutfieldFly_Short:
            case HITBALL_CATCH_TYPE.EasyOutfieldFly_Long:
            case HITBALL_CATCH_TYPE.HardOutfieldFly:
                JumpCatch_Fail_Dictionary.Clear();
                break;
            default:
                if (JumpCatch_Fail_Dictionary.Count > 0)
                {
                    foreach (E_PLAYER_POSITION Pos in JumpCatch_Fail_Dictionary.Keys)
                    {
                        float GroundTime;
                        JumpCatch_Fail_Dictionary.TryGetValue(Pos, out GroundTime);
                        if (GroundTime + 1 < CatchTargetTime)
                        {
                            if (Pos != CatchPlayerPosition)
                            {
                                GetDefensePlayer(Pos).SetAction(DEFENSE_ACTION.eDR_JUMP_CATCH_MISS, Vector3.zero, GroundTime, DEFENSE_ACTION.eDR_NONE);
                            }
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// The pitcher gets no cue while fast-covering a base or running. A pitcher in a line-drive
    /// action only has bPitcherDefense set.
    /// </summary>
    void SetupPitcherLookHitBall()
    {
        int d = 1;
        if (GetDefensePlayer(E_PLAYER_POSITION.ePP_P).CurAction == DEFENSE_ACTION.eDR_BASE_FAST_COVER)
        {
            return;
        }
        if (GetDefensePlayer(E_PLAYER_POSITION.ePP_P).GetValueDelegate.Invoke(DefenseValueType.Run) == true)
        {
            return;
        }
        if (GetDefensePlayer(E_PLAYER_POSITION.ePP_P).CurAction == DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_FLY_BALL ||
            GetDefensePlayer(E_PLAYER_POSITION.ePP_P).CurAction == DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_GROUND_BALL ||
            GetDefensePlayer(E_PLAYER_POSITION.ePP_P).CurAction == DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_MISS)
        {
            GetDefensePlayer(E_PLAYER_POSITION.ePP_P).m_Player.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bPitcherDefense.ToString(), 1);
            return;
        }
        // d becomes 2 when LHValue is above 90 and LRValue is positive, or when LHValue is at most
        // 90 and LRValue is negative. For example, LHValue 95 with LRValue -10 keeps d at 1.
        if (gameInfo.LHValue > 90)
        {
            if (0 < gameInfo.LRValue)
            {
                d = 2;
            }
        }
        else if (0 > gameInfo.LRValue)
        {
            d = 2;
        }
        // A pitcher fielding a ground ball gets 3, whatever the LH/LR result was.
        if (GetDefensePlayer(E_PLAYER_POSITION.ePP_P).CurAction == DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL ||
            GetDefensePlayer(E_PLAYER_POSITION.ePP_P).CurAction == DEFENSE_ACTION.eDR_CATCH_GROUND_BALL_REACH_BEFORE_BALL)
        {
            d = 3;
        }

        GetDefensePlayer(E_PLAYER_POSITION.ePP_P).m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), d);
        GetDefensePlayer(E_PLAYER_POSITION.ePP_P).m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartPitcherLookHitBall.ToString(), false, 0);
    }
}
