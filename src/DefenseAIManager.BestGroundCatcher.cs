/*
 * Chooses which fielder plays a ground ball by comparing per-position times from five
 * position-keyed dictionaries, then issues the chosen fielder's action. Line-drive times are
 * scanned first and their winner is assigned at once. Running-catch times are then filtered by
 * position rules into a best candidate. That candidate decides between the stop-and-bound
 * selection and the diving fallback. A non-empty fence-play dictionary finally overrides the
 * choice with the fastest reach. The method writes the shared CatchPlayerPosition and
 * CatchTargetTime fields, and divingFailPlayer is skipped by the line-drive, running,
 * stop-and-bound and diving loops.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class DefenseAIManager
{
    /// <summary>
    /// Ball supplies positions along its path for a given time; divingFailPlayer, ePP_NONE by
    /// default, names a fielder left out of those loops.
    /// </summary>
    private void CalcBestGroundCatcher(BallPhysics Ball, E_PLAYER_POSITION divingFailPlayer = E_PLAYER_POSITION.ePP_NONE)
    {
        // Starts at float.MaxValue so any real time wins; it stays MaxValue when no line-drive
        // entry qualifies, which the branch condition below tests.
        float fLineDriveTime = float.MaxValue;
        E_PLAYER_POSITION catchPlayerPosition = E_PLAYER_POSITION.ePP_NONE;
        foreach (E_PLAYER_POSITION key in LineDriveBoundCatchDictionary.Keys)
        {
            float fCatchTime;
            LineDriveBoundCatchDictionary.TryGetValue(key, out fCatchTime);
            // The comparison is strict, so on equal times the key enumerated first is kept.
            if (key == divingFailPlayer || fCatchTime >= fLineDriveTime)
            {
                continue;
            }
            fLineDriveTime = fCatchTime;
            catchPlayerPosition = key;
        }
        CatchTargetTime = fLineDriveTime;
        CatchPlayerPosition = catchPlayerPosition;
        // The line-drive action is issued right away; later steps may change CatchPlayerPosition,
        // and the stop-and-bound branch does so without issuing a new action.
        GetDefensePlayer(CatchPlayerPosition).SetAction(DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_GROUND_BALL, Vector3.zero, fLineDriveTime, DEFENSE_ACTION.eDR_NONE);
        E_PLAYER_POSITION bestPosition = E_PLAYER_POSITION.ePP_NONE;
        float fBestTime = float.MaxValue;
        // Written only inside the third-base block and read only by the pitcher comparison further
        // down.
        E_PLAYER_POSITION savedBestPosition = E_PLAYER_POSITION.ePP_NONE;
        if (RunningBoundCatchDictionary.Count > 0)
        {
            foreach (E_PLAYER_POSITION runningKey in RunningBoundCatchDictionary.Keys)
            {
                E_PLAYER_POSITION candidatePosition = runningKey;
                RunningBoundCatchDictionary.TryGetValue(candidatePosition, out float fCandidateTime);
                // SS and 3B times are read for every candidate; a missing entry leaves the value
                // at 0, since TryGetValue assigns the default on failure.
                RunningBoundCatchDictionary.TryGetValue(E_PLAYER_POSITION.ePP_SS, out float fShortstopTime);
                RunningBoundCatchDictionary.TryGetValue(E_PLAYER_POSITION.ePP_3B, out float fThirdBaseTime);
                Vector3 candidateBallPosition = Ball.GetPosition(fCandidateTime);
                if (candidatePosition == divingFailPlayer)
                {
                    continue;
                }
                if (candidatePosition == E_PLAYER_POSITION.ePP_1B)
                {
                    // With fewer than two outs, 1B drops out if its time plus First_Defense_Time
                    // is later than 2B's; e.g. 1B at 1.2 with the constant at 0.3 against 2B at
                    // 1.4 gives 1.5 > 1.4, so 1B is skipped.
                    if (gameInfo.outCount < 2)
                    {
                        RunningBoundCatchDictionary.TryGetValue(E_PLAYER_POSITION.ePP_2B, out float fSecondBaseTime);
                        if (fCandidateTime + AIDefenseConstTBL.GetData(AIDefenseConstantsType.First_Defense_Time) > fSecondBaseTime)
                        {
                            continue;
                        }
                    }
                }
                // 1B also drops out whenever 2B has a running time and no runner stands on second
                // base.
                if (RunningBoundCatchDictionary.ContainsKey(E_PLAYER_POSITION.ePP_2B) && playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B) == null && candidatePosition == E_PLAYER_POSITION.ePP_1B)
                {
                    continue;
                }
                if (candidatePosition == E_PLAYER_POSITION.ePP_3B)
                {
                    // 3B yields to SS when 3B's time plus Third_Defense_Time does not exceed SS's
                    // time.
                    if (fThirdBaseTime + AIDefenseConstTBL.GetData(AIDefenseConstantsType.Third_Defense_Time) <= fShortstopTime)
                    {
                        continue;
                    }
                    if (!Match.Utility.IsInFielder(bestPosition) && candidatePosition == E_PLAYER_POSITION.ePP_SS)
                    {
                        savedBestPosition = bestPosition;
                        fBestTime = fCandidateTime;
                    }
                }
                // The pitcher displaces the held candidate when closer to the ball's point at the
                // pitcher's own time, unless SS is held. fBestTime is left unchanged, so a later faster
                // time can still replace the pitcher.
                if (bestPosition != E_PLAYER_POSITION.ePP_SS && candidatePosition == E_PLAYER_POSITION.ePP_P && Vector3.Distance(GetDefensePlayer(candidatePosition).Position, candidateBallPosition) < Vector3.Distance(GetDefensePlayer(bestPosition).Position, candidateBallPosition))
                {
                    bestPosition = candidatePosition;
                    continue;
                }
                // While the pitcher is held, any candidate whose time is below 3B's time plus
                // Pitcher_Catch_Yield_Time_Diff is skipped.
                if (bestPosition == E_PLAYER_POSITION.ePP_P && fCandidateTime < fThirdBaseTime + DefenseConst_No_TBL.Pitcher_Catch_Yield_Time_Diff)
                {
                    continue;
                }
                if (candidatePosition == E_PLAYER_POSITION.ePP_P)
                {
                    // When the pitcher ties the held time or is no faster than 3B, and the saved
                    // position lies closer to the ball than the pitcher, the candidate becomes the
                    // held best with its time, so the comparison below leaves the choice
                    // unchanged.
                    if ((fCandidateTime == fBestTime || fCandidateTime >= fThirdBaseTime) && savedBestPosition != E_PLAYER_POSITION.ePP_NONE && candidatePosition == E_PLAYER_POSITION.ePP_P && bestPosition != E_PLAYER_POSITION.ePP_NONE && Vector3.Distance(GetDefensePlayer(savedBestPosition).Position, candidateBallPosition) < Vector3.Distance(GetDefensePlayer(candidatePosition).Position, candidateBallPosition))
                    {
                        candidatePosition = bestPosition;
                        fCandidateTime = fBestTime;
                    }
                    else if ((fBestTime <= fThirdBaseTime || fCandidateTime >= fBestTime) && candidatePosition == E_PLAYER_POSITION.ePP_P)
                    {
                        // Otherwise, if the held time is no later than 3B's or the pitcher is not
                        // faster than the held best, the pitcher is swapped for 1B and 1B's
                        // running time.
                        candidatePosition = E_PLAYER_POSITION.ePP_1B;
                        if (!RunningBoundCatchDictionary.TryGetValue(candidatePosition, out fCandidateTime))
                        {
                            candidatePosition = E_PLAYER_POSITION.ePP_NONE;
                        }
                    }
                }
                // A candidate replaces the held best only with a strictly smaller time.
                if (fCandidateTime < fBestTime)
                {
                    fBestTime = fCandidateTime;
                    bestPosition = candidatePosition;
                }
            }
        }
        // && binds tighter than ||. The branch is taken when a running best and a line-drive time
        // both exist, or when stop-and-bound entries exist, no running time was found, and either
        // no line-drive time exists or the held best is not the pitcher.
        if (bestPosition != E_PLAYER_POSITION.ePP_NONE && float.MaxValue > fLineDriveTime || (StopAndBoundCatchDictionary.Count > 0 && ((float.MaxValue == fLineDriveTime && float.MaxValue == fBestTime) || (float.MaxValue > fLineDriveTime && float.MaxValue == fBestTime && bestPosition != E_PLAYER_POSITION.ePP_P))))
        {
            CatchPlayerPosition = bestPosition;
            // A non-infielder stays in CatchPlayerPosition but clears bestPosition, so neither
            // stop-and-bound step below runs for it.
            if (!Match.Utility.IsInFielder(bestPosition))
            {
                bestPosition = E_PLAYER_POSITION.ePP_NONE;
            }
            // A position without a stop-and-bound entry gets time 0 here.
            StopAndBoundCatchDictionary.TryGetValue(CatchPlayerPosition, out float fPickStopAndBoundTime);
            fBestTime = fPickStopAndBoundTime;
            if (bestPosition != E_PLAYER_POSITION.ePP_NONE && StopAndBoundCatchDictionary.ContainsKey(bestPosition) && fBestTime < float.MaxValue)
            {
                fBestTime = fPickStopAndBoundTime;
            }
            else if (bestPosition != E_PLAYER_POSITION.ePP_NONE)
            {
                E_PLAYER_POSITION stopAndBoundPosition = E_PLAYER_POSITION.ePP_NONE;
                foreach (E_PLAYER_POSITION stopAndBoundKey in StopAndBoundCatchDictionary.Keys)
                {
                    StopAndBoundCatchDictionary.TryGetValue(stopAndBoundKey, out float fStopAndBoundTime);
                    // A stop-and-bound key wins when it is faster than both the current time and
                    // the line-drive time. Once the current time is no earlier than the line-drive
                    // time, it only needs to beat the current time.
                    if (stopAndBoundKey != divingFailPlayer && ((fStopAndBoundTime < fBestTime && fStopAndBoundTime < fLineDriveTime) || (fBestTime >= fLineDriveTime && fStopAndBoundTime < fBestTime)))
                    {
                        stopAndBoundPosition = stopAndBoundKey;
                        fBestTime = fStopAndBoundTime;
                    }
                }
                if (stopAndBoundPosition != E_PLAYER_POSITION.ePP_NONE)
                {
                    CatchPlayerPosition = stopAndBoundPosition;
                }
            }
        }
        else
        {
            E_PLAYER_POSITION divingPosition = E_PLAYER_POSITION.ePP_NONE;
            float fBestDivingTime = float.MaxValue;
            // Only infielders other than divingFailPlayer count. On an exact tie, a position
            // absent from the running dictionary replaces the held one when it stands closer to
            // the ball at that time.
            foreach (E_PLAYER_POSITION divingKey in DivingBoundCatchDictionary.Keys)
            {
                DivingBoundCatchDictionary.TryGetValue(divingKey, out float fDivingTime);
                Vector3 divingBallPosition = Ball.GetPosition(fDivingTime);
                if (divingKey != divingFailPlayer && Match.GameUtil.IsInFielder(divingKey))
                {
                    if (fDivingTime < fBestDivingTime)
                    {
                        divingPosition = divingKey;
                        fBestDivingTime = fDivingTime;
                    }
                    else if (fDivingTime == fBestDivingTime && !RunningBoundCatchDictionary.ContainsKey(divingKey) && Vector3.Distance(GetDefensePlayer(divingKey).Position, divingBallPosition) < Vector3.Distance(GetDefensePlayer(divingPosition).Position, divingBallPosition))
                    {
                        divingPosition = divingKey;
                        fBestDivingTime = fDivingTime;
                    }
                }
            }
            if (divingPosition != E_PLAYER_POSITION.ePP_NONE)
            {
                CatchPlayerPosition = divingPosition;
                // If the line drive arrives no later than the dive, the diver makes a running
                // catch at the line-drive time and point instead.
                if (fLineDriveTime <= fBestDivingTime)
                {
                    CatchTargetTime = fLineDriveTime;
                    Vector3 lineDriveCatchPosition = Ball.GetPosition(fLineDriveTime);
                    // y is zeroed so the target point sits at height 0 beneath the ball's
                    // position.
                    lineDriveCatchPosition.y = 0f;
                    GetDefensePlayer(CatchPlayerPosition).SetAction(DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL, lineDriveCatchPosition, fLineDriveTime, DEFENSE_ACTION.eDR_NONE);
                }
                else
                {
                    CatchTargetTime = fBestDivingTime;
                    Vector3 divingCatchPosition = Ball.GetPosition(fBestDivingTime);
                    divingCatchPosition.y = 0f;
                    GetDefensePlayer(CatchPlayerPosition).SetAction(DEFENSE_ACTION.eDR_DIVING_CATCH_GROUND_BALL, divingCatchPosition, fBestDivingTime, DEFENSE_ACTION.eDR_NONE);
                }
            }
            else
            {
                CatchPlayerPosition = E_PLAYER_POSITION.ePP_NONE;
            }
        }
        // With no fence-play entries, the earlier choice stands.
        if (FencePlayDictionary.Count <= 0)
        {
            return;
        }
        float fBestReachTime = float.MaxValue;
        // The entry with the smallest CatchReachTime overrides CatchPlayerPosition, whatever was
        // chosen above.
        foreach (E_PLAYER_POSITION fenceKey in FencePlayDictionary.Keys)
        {
            FencePlayDictionary.TryGetValue(fenceKey, out var fencePlay);
            if (fencePlay.CatchReachTime < fBestReachTime)
            {
                fBestReachTime = fencePlay.CatchReachTime;
                CatchPlayerPosition = fenceKey;
            }
        }
        FencePlayDictionary.TryGetValue(CatchPlayerPosition, out var catchFencePlay);
        // The fence play is used only if its catch time falls before the ball's live time ends.
        if (catchFencePlay.CatchTime < Ball.GetLiveTime())
        {
            Vector3 fenceCatchPosition = Ball.GetPosition(catchFencePlay.CatchTime);
            fenceCatchPosition.y = 0f;
            // Tracking runs until FirstStopTime. The reach-before-ball action is then forced as
            // the next action, aimed at the ground-level catch point between CatchStartTime and
            // CatchTime.
            GetDefensePlayer(CatchPlayerPosition).SetAction(DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING, Vector3.zero, catchFencePlay.FirstStopTime, DEFENSE_ACTION.eDR_NONE);
            // The DirectCatch flag is handed to the fielder through its value delegate under
            // FensePlayDirect.
            GetDefensePlayer(CatchPlayerPosition).AddValueDelegate.Invoke(DefenseValueType.FensePlayDirect, catchFencePlay.DirectCatch);
            GetDefensePlayer(CatchPlayerPosition).ForceNextAction(DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL, fenceCatchPosition, catchFencePlay.CatchStartTime, catchFencePlay.CatchTime, DEFENSE_ACTION_BASE.None);
            CatchTargetTime = catchFencePlay.CatchTime;
        }
        else
        {
            Vector3 liveEndPosition = Ball.GetPosition(Ball.GetLiveTime());
            liveEndPosition.y = 0f;
        }
    }
}
