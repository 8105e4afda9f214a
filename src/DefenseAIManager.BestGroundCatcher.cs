using System.Collections.Generic;
using UnityEngine;

public partial class DefenseAIManager
{
    /// <summary>
    /// Picks the ground-ball fielder in four steps: line-drive bound time, running bound with
    /// position rules, stop-and-bound or diving fallback, then a fence play that overrides all of
    /// these. divingFailPlayer is never chosen in the first three steps.
    /// </summary>
    private void CalcBestGroundCatcher(BallPhysics Ball, E_PLAYER_POSITION divingFailPlayer = E_PLAYER_POSITION.ePP_NONE)
    {
        float fLineDriveTime = float.MaxValue;
        E_PLAYER_POSITION catchPlayerPosition = E_PLAYER_POSITION.ePP_NONE;
        foreach (E_PLAYER_POSITION key in LineDriveBoundCatchDictionary.Keys)
        {
            float fCatchTime;
            LineDriveBoundCatchDictionary.TryGetValue(key, out fCatchTime);
            if (key == divingFailPlayer || fCatchTime >= fLineDriveTime)
            {
                continue;
            }
            fLineDriveTime = fCatchTime;
            catchPlayerPosition = key;
        }
        // Stays float.MaxValue when no fielder had a line-drive time.
        CatchTargetTime = fLineDriveTime;
        CatchPlayerPosition = catchPlayerPosition;
        // Later steps may move CatchPlayerPosition without clearing this action.
        GetDefensePlayer(CatchPlayerPosition).SetAction(DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_GROUND_BALL, Vector3.zero, fLineDriveTime, DEFENSE_ACTION.eDR_NONE);
        E_PLAYER_POSITION e_PLAYER_POSITION = E_PLAYER_POSITION.ePP_NONE;
        float num3 = float.MaxValue;
        E_PLAYER_POSITION e_PLAYER_POSITION2 = E_PLAYER_POSITION.ePP_NONE;
        if (RunningBoundCatchDictionary.Count > 0)
        {
            foreach (E_PLAYER_POSITION runningKey in RunningBoundCatchDictionary.Keys)
            {
                E_PLAYER_POSITION key2 = runningKey;
                RunningBoundCatchDictionary.TryGetValue(key2, out float num4);
                // TryGetValue leaves 0 for a missing SS or 3B, so the comparisons below treat an
                // absent fielder as reaching at time 0.
                RunningBoundCatchDictionary.TryGetValue(E_PLAYER_POSITION.ePP_SS, out float num5);
                RunningBoundCatchDictionary.TryGetValue(E_PLAYER_POSITION.ePP_3B, out float num6);
                Vector3 a = Ball.GetPosition(num4);
                if (key2 == divingFailPlayer)
                {
                    continue;
                }
                if (key2 == E_PLAYER_POSITION.ePP_1B)
                {
                    if (gameInfo.outCount < 2)
                    {
                        RunningBoundCatchDictionary.TryGetValue(E_PLAYER_POSITION.ePP_2B, out float num7);
                        // With fewer than two outs, 1B gives way unless it beats 2B by
                        // First_Defense_Time. If that were 0.3, 1B at 0.8 against 2B at 1.0 gives
                        // 1.1 > 1.0, so 1B is skipped.
                        if (num4 + AIDefenseConstTBL.GetData(AIDefenseConstantsType.First_Defense_Time) > num7)
                        {
                            continue;
                        }
                    }
                }
                // With 2B able to reach and no runner on second, 1B never takes the ball here.
                if (RunningBoundCatchDictionary.ContainsKey(E_PLAYER_POSITION.ePP_2B) && playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B) == null && key2 == E_PLAYER_POSITION.ePP_1B)
                {
                    continue;
                }
                if (key2 == E_PLAYER_POSITION.ePP_3B)
                {
                    if (num6 + AIDefenseConstTBL.GetData(AIDefenseConstantsType.Third_Defense_Time) <= num5)
                    {
                        continue;
                    }
                    if (!Match.Utility.IsInFielder(e_PLAYER_POSITION) && key2 == E_PLAYER_POSITION.ePP_SS)
                    {
                        e_PLAYER_POSITION2 = e_PLAYER_POSITION;
                        num3 = num4;
                    }
                }
                // The pitcher displaces the held candidate when closer to the ball's point at the
                // pitcher's own time, unless SS is held. num3 is left unchanged, so a later faster
                // time can still replace the pitcher.
                if (e_PLAYER_POSITION != E_PLAYER_POSITION.ePP_SS && key2 == E_PLAYER_POSITION.ePP_P && Vector3.Distance(GetDefensePlayer(key2).Position, a) < Vector3.Distance(GetDefensePlayer(e_PLAYER_POSITION).Position, a))
                {
                    e_PLAYER_POSITION = key2;
                    continue;
                }
                // While the pitcher is held, later fielders yield unless they are slower than 3B's
                // time plus Pitcher_Catch_Yield_Time_Diff.
                if (e_PLAYER_POSITION == E_PLAYER_POSITION.ePP_P && num4 < num6 + DefenseConst_No_TBL.Pitcher_Catch_Yield_Time_Diff)
                {
                    continue;
                }
                if (key2 == E_PLAYER_POSITION.ePP_P)
                {
                    if ((num4 == num3 || num4 >= num6) && e_PLAYER_POSITION2 != E_PLAYER_POSITION.ePP_NONE && key2 == E_PLAYER_POSITION.ePP_P && e_PLAYER_POSITION != E_PLAYER_POSITION.ePP_NONE && Vector3.Distance(GetDefensePlayer(e_PLAYER_POSITION2).Position, a) < Vector3.Distance(GetDefensePlayer(key2).Position, a))
                    {
                        key2 = e_PLAYER_POSITION;
                        num4 = num3;
                    }
                    else if ((num3 <= num6 || num4 >= num3) && key2 == E_PLAYER_POSITION.ePP_P)
                    {
                        key2 = E_PLAYER_POSITION.ePP_1B;
                        if (!RunningBoundCatchDictionary.TryGetValue(key2, out num4))
                        {
                            key2 = E_PLAYER_POSITION.ePP_NONE;
                        }
                    }
                }
                if (num4 < num3)
                {
                    num3 = num4;
                    e_PLAYER_POSITION = key2;
                }
            }
        }
        // && binds tighter than ||. The first clause takes a running pick when a line-drive time
        // exists. The second uses stop-and-bound when nothing was found, or when only a line-drive
        // time exists and the running pick is not the pitcher.
        if (e_PLAYER_POSITION != E_PLAYER_POSITION.ePP_NONE && float.MaxValue > fLineDriveTime || (StopAndBoundCatchDictionary.Count > 0 && ((float.MaxValue == fLineDriveTime && float.MaxValue == num3) || (float.MaxValue > fLineDriveTime && float.MaxValue == num3 && e_PLAYER_POSITION != E_PLAYER_POSITION.ePP_P))))
        {
            CatchPlayerPosition = e_PLAYER_POSITION;
            // Outfielders keep CatchPlayerPosition but are cleared from the infield comparison
            // below.
            if (!Match.Utility.IsInFielder(e_PLAYER_POSITION))
            {
                e_PLAYER_POSITION = E_PLAYER_POSITION.ePP_NONE;
            }
            StopAndBoundCatchDictionary.TryGetValue(CatchPlayerPosition, out float num8);
            num3 = num8;
            if (e_PLAYER_POSITION != E_PLAYER_POSITION.ePP_NONE && StopAndBoundCatchDictionary.ContainsKey(e_PLAYER_POSITION) && num3 < float.MaxValue)
            {
                num3 = num8;
            }
            else if (e_PLAYER_POSITION != E_PLAYER_POSITION.ePP_NONE)
            {
                E_PLAYER_POSITION e_PLAYER_POSITION5 = E_PLAYER_POSITION.ePP_NONE;
                foreach (E_PLAYER_POSITION key3 in StopAndBoundCatchDictionary.Keys)
                {
                    StopAndBoundCatchDictionary.TryGetValue(key3, out float num9);
                    // Take a faster stop-and-bound time while it also beats the line-drive time,
                    // or take any faster one once the current time no longer beats it.
                    if (key3 != divingFailPlayer && ((num9 < num3 && num9 < fLineDriveTime) || (num3 >= fLineDriveTime && num9 < num3)))
                    {
                        e_PLAYER_POSITION5 = key3;
                        num3 = num9;
                    }
                }
                if (e_PLAYER_POSITION5 != E_PLAYER_POSITION.ePP_NONE)
                {
                    CatchPlayerPosition = e_PLAYER_POSITION5;
                }
            }
        }
        else
        {
            E_PLAYER_POSITION e_PLAYER_POSITION6 = E_PLAYER_POSITION.ePP_NONE;
            float num10 = float.MaxValue;
            foreach (E_PLAYER_POSITION key4 in DivingBoundCatchDictionary.Keys)
            {
                DivingBoundCatchDictionary.TryGetValue(key4, out float num11);
                Vector3 position = Ball.GetPosition(num11);
                // Only infielders can dive. On equal times, a fielder without a running entry wins
                // when it is closer to the ball.
                if (key4 != divingFailPlayer && Match.GameUtil.IsInFielder(key4))
                {
                    if (num11 < num10)
                    {
                        e_PLAYER_POSITION6 = key4;
                        num10 = num11;
                    }
                    else if (num11 == num10 && !RunningBoundCatchDictionary.ContainsKey(key4) && Vector3.Distance(GetDefensePlayer(key4).Position, position) < Vector3.Distance(GetDefensePlayer(e_PLAYER_POSITION6).Position, position))
                    {
                        e_PLAYER_POSITION6 = key4;
                        num10 = num11;
                    }
                }
            }
            if (e_PLAYER_POSITION6 != E_PLAYER_POSITION.ePP_NONE)
            {
                CatchPlayerPosition = e_PLAYER_POSITION6;
                // A line-drive time no later than the dive becomes a running catch at that point,
                // grounded to y = 0.
                if (fLineDriveTime <= num10)
                {
                    CatchTargetTime = fLineDriveTime;
                    Vector3 position2 = Ball.GetPosition(fLineDriveTime);
                    position2.y = 0f;
                    GetDefensePlayer(CatchPlayerPosition).SetAction(DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL, position2, fLineDriveTime, DEFENSE_ACTION.eDR_NONE);
                }
                else
                {
                    CatchTargetTime = num10;
                    Vector3 position3 = Ball.GetPosition(num10);
                    position3.y = 0f;
                    GetDefensePlayer(CatchPlayerPosition).SetAction(DEFENSE_ACTION.eDR_DIVING_CATCH_GROUND_BALL, position3, num10, DEFENSE_ACTION.eDR_NONE);
                }
            }
            else
            {
                CatchPlayerPosition = E_PLAYER_POSITION.ePP_NONE;
            }
        }
        // Any fence-play entry overrides the ground-ball choice, picking the smallest
        // CatchReachTime.
        if (FencePlayDictionary.Count <= 0)
        {
            return;
        }
        float num12 = float.MaxValue;
        foreach (E_PLAYER_POSITION key5 in FencePlayDictionary.Keys)
        {
            FencePlayDictionary.TryGetValue(key5, out var value);
            if (value.CatchReachTime < num12)
            {
                num12 = value.CatchReachTime;
                CatchPlayerPosition = key5;
            }
        }
        FencePlayDictionary.TryGetValue(CatchPlayerPosition, out var value2);
        // Acts only when the catch lands before the ball's live time ends.
        if (value2.CatchTime < Ball.GetLiveTime())
        {
            Vector3 position4 = Ball.GetPosition(value2.CatchTime);
            position4.y = 0f;
            // Tracking runs until FirstStopTime, then the forced reach-before-ball action runs
            // from CatchStartTime to CatchTime.
            GetDefensePlayer(CatchPlayerPosition).SetAction(DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING, Vector3.zero, value2.FirstStopTime, DEFENSE_ACTION.eDR_NONE);
            GetDefensePlayer(CatchPlayerPosition).AddValueDelegate.Invoke(DefenseValueType.FensePlayDirect, value2.DirectCatch);
            GetDefensePlayer(CatchPlayerPosition).ForceNextAction(DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL, position4, value2.CatchStartTime, value2.CatchTime, DEFENSE_ACTION_BASE.None);
            CatchTargetTime = value2.CatchTime;
        }
        else
        {
            Vector3 position5 = Ball.GetPosition(Ball.GetLiveTime());
            position5.y = 0f;
        }
    }
}
