/*
 * Estimates which fielders can catch a batted ball and how, recording each candidate's predicted
 * catch time in dictionaries keyed by E_PLAYER_POSITION, where list index iCnt maps to position
 * iCnt + 1. The line-drive check sorts each player into fly-catch, bound-catch or fail outcomes.
 * The jump check records only catches made before the first bounce. The stop-and-bound check does
 * nothing while FlyCatchDictionary has entries and only considers players already present in
 * RunningBoundCatchDictionary, so those dictionaries must be filled before it runs.
 */
using UnityEngine;

public partial class DefenseAIManager
{
    /// <summary>
    /// ライナー判定
    /// </summary>
    /// <param name="Ball"></param>
    private void CheckLineDriveCatch(BallPhysics Ball)
    {
        // Indices 0 to 5 correspond to positions 1 to 6; index 1, which is position 2, is never
        // evaluated here.
        for (int iCnt = 0; iCnt < 6; iCnt++)
        {
            if (iCnt == 1)
            {
                continue;
            }

            // This is the gap between the player's distance from the origin and the ball's
            // starting distance from it. For example, a player 30 units out and a ball starting 1
            // unit out give 29.
            float LineDriveLength = Vector3.Distance(Vector3.zero, m_DefensePlayerList[iCnt].m_Player.GetFootStepPos_YZero()) - Vector3.Distance(Vector3.zero, Ball.GetStartPos());
            float LineDriveTime = Ball.GetZPosTime(LineDriveLength);

            // A non-positive time means no usable arrival time was found for this player.
            if (LineDriveTime <= 0f)
            {
                continue;
            }

            Vector3 CatchPos = Ball.GetPosition(LineDriveTime);
            Vector3 CatchPos2 = CatchPos;
            // The catch point is flattened onto the ground so that the distance below is purely
            // horizontal, while CatchPos keeps its height for the height checks.
            CatchPos2.y = 0f;
            float CatchDistance = Vector3.Distance(m_DefensePlayerList[iCnt].m_Player.GetFootStepPos_YZero(), CatchPos2);

            // All four conditions must hold for a real catch attempt. If any one fails, the player
            // falls through to the looser try check below.
            if ((CatchDistance < AIDefenseConstTBL.GetData(AIDefenseConstantsType.LineDrive_Possible_Distance)) &&
                (LineDriveTime <= AIDefenseConstTBL.GetData(AIDefenseConstantsType.LineDrive_Arrival_Time_Max)) &&
                (LineDriveTime >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.LineDrive_Arrival_Time_Min)) &&
                (CatchPos.y < DefenseConst_No_TBL.Max_Catch_Height))
            {
                float Score = Match.Utility.Ratio(Singleton<GameGlobal>.Inst.minStatusLimit, Singleton<GameGlobal>.Inst.maxStatusLimit,
                    m_DefensePlayerList[iCnt].m_Player.playerStatus.GetStatus(Match.PlayerStatusType.C_Defense));
                // Mathf.Lerp clamps Score to the range 0 to 1, so a higher defense status moves
                // ArrivalTime toward the minimum. For example, with a maximum of 1.0, a minimum of
                // 0.4 and a score of 0.5, ArrivalTime is 0.7, and a LineDriveTime of 0.8 succeeds.
                float ArrivalTime = Mathf.Lerp(AIDefenseConstTBL.GetData(AIDefenseConstantsType.LineDrive_Arrival_Time_Max), AIDefenseConstTBL.GetData(AIDefenseConstantsType.LineDrive_Arrival_Time_Min), Score);

                if (ArrivalTime <= LineDriveTime)
                {
                    // The ball counts as caught on the fly only if its first bounce lands after
                    // the catch time.
                    if (Ball.GetBallBounceItem(0).GetImpactTime() > LineDriveTime)
                    {
                        // Dictionary.Add throws on a duplicate key, so these dictionaries must not
                        // already hold this position.
                        LineDriveFlyCatchDictionary.Add((E_PLAYER_POSITION)(iCnt + 1), LineDriveTime);
                    }
                    else
                    {
                        LineDriveBoundCatchDictionary.Add((E_PLAYER_POSITION)(iCnt + 1), LineDriveTime);
                    }
                }
                else
                {
                    LineDriveFailDictionary.Add((E_PLAYER_POSITION)(iCnt + 1), LineDriveTime);
                }

                // Skipping ahead here means a qualified player is never also checked against the
                // try criteria.
                continue;
            }

            float CatchLength = Vector3.Distance(m_DefensePlayerList[iCnt].m_Player.GetFootStepPos_YZero(), CatchPos2);

            // The try check uses a separate distance limit, has no minimum time and uses a
            // separate height limit. A player who passes it is recorded only as a failed attempt.
            if ((CatchLength < AIDefenseConstTBL.GetData(AIDefenseConstantsType.LineDrive_Try_Distance)) &&
                (LineDriveTime < AIDefenseConstTBL.GetData(AIDefenseConstantsType.LineDrive_Arrival_Time_Max)) &&
                (CatchPos.y < DefenseConst_No_TBL.Max_Catch_Try_Height))
            {
                if (!LineDriveFailDictionary.ContainsKey((E_PLAYER_POSITION)(iCnt + 1)))
                {
                    LineDriveFailDictionary.Add((E_PLAYER_POSITION)(iCnt + 1), LineDriveTime);
                }
            }
        }
    }

    /// <summary>
    /// ジャンプキャッチ判定
    /// </summary>
    /// <param name="Ball"></param>
    private void CheckJumpCatch(BallPhysics Ball)
    {
        Vector3 CatchPos;
        float CatchTime;

        for (int iCnt = 2; iCnt < 6; iCnt++)
        {
            // The player already chosen as the catcher is not checked for a jump catch.
            if ((int)CatchPlayerPosition == (iCnt + 1))
            {
                continue;
            }

            if (!PhysicsUtil.GetNearestPosition(Ball, m_DefensePlayerList[iCnt].Position, out CatchPos, out CatchTime))
            {
                continue;
            }

            CatchPos.y = 0f;

            float CatchDistance = Vector3.Distance(m_DefensePlayerList[iCnt].Position, CatchPos);

            // 取れる範囲に収まっているかどうか
            if (m_DefensePlayerList[iCnt].Calc_ReachTime_WithAccelerate(CatchDistance, -1f, -1f) >= CatchTime)
            {
                continue;
            }

            float BestFuncValue = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Jump_Catch_Height);
            float WorstFuncValue = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Worst_Jump_Catch_Height);

            // The reachable jump height is derived from the defense status, placed between the
            // best and worst height values from the table.
            float HitHeight = Match.Utility.CalcStatus(
                BestFuncValue,
                WorstFuncValue,
                m_DefensePlayerList[iCnt].m_Player.playerStatus.GetStatus(Match.PlayerStatusType.C_Defense)
            );

            float BallHeight = Ball.GetPosition(CatchTime).y;

            if (BallHeight > HitHeight)
            {
                continue;
            }

            E_PLAYER_POSITION position = (E_PLAYER_POSITION)(iCnt + 1);

            // A ball that has already bounced by the catch time is not recorded as a jump catch.
            if (Ball.GetBallBounceItem(0).GetImpactTime() <= CatchTime)
            {
                continue;
            }

            JumpFlyCatchDictionary.Add(position, CatchTime);
        }
    }

    /// <summary>
    /// バウンドした場所を予測する
    /// </summary>
    /// <param name="Ball"></param>
    private void CheckStopAndBoundCatch(BallPhysics Ball)
    {
        if (FlyCatchDictionary.Count > 0)
        {
            return;
        }

        for (int iCnt = 0; iCnt < m_DefensePlayerList.Length; iCnt++)
        {
            if (m_DefensePlayerList[iCnt] == null)
            {
                continue;
            }

            if (m_DefensePlayerList[iCnt].m_Player == null)
            {
                // This ends the whole scan rather than skipping one player, so any later players
                // in the list are not evaluated.
                return;
            }

            // 外野は捕れないものとする
            if (!m_DefensePlayerList[iCnt].IsInFielder)
            {
                continue;
            }

            if (m_DefensePlayerList[iCnt].m_Player.playerRole == E_PLAYER_POSITION.ePP_C)
            {
                continue;
            }

            if (m_DefensePlayerList[iCnt].m_Player.playerRole == E_PLAYER_POSITION.ePP_P)
            {
                continue;
            }

            if (!RunningBoundCatchDictionary.ContainsKey(m_DefensePlayerList[iCnt].m_Player.playerRole))
            {
                continue;
            }

            // The catch time must fall strictly after the start time of bounce item 1; see the
            // check further down.
            float MaxCatchTime = Ball.GetBallBounceItem(1).GetStartTime();

            float CatchTime;
            Vector3 CatchPos;

            if (!PhysicsUtil.GetNearestPosition(Ball, m_DefensePlayerList[iCnt].Position, out CatchPos, out CatchTime))
            {
                continue;
            }

            Vector3 CachPos_YZero = CatchPos;
            CachPos_YZero.y = 0f;

            float CatchDistance = Vector3.Distance(m_DefensePlayerList[iCnt].Position, CachPos_YZero);

            if (CatchTime < DefenseConst_No_TBL.Min_Normal_Catch_Time)
            {
                continue;
            }

            if (m_DefensePlayerList[iCnt].Calc_ReachTime_WithAccelerate(CatchDistance, -1f, -1f) >= CatchTime)
            {
                continue;
            }

            if (CatchTime >= DefenseConst_No_TBL.Wait_and_Catch_Max_Time)
            {
                continue;
            }

            if (CatchTime <= MaxCatchTime)
            {
                continue;
            }

            Vector3 BaundPos = Ball.GetPosition(CatchTime);
            float BaundHeight = BaundPos.y;

            // Balls higher than 1.8 units at the catch time are excluded.
            if (BaundHeight > 1.8f)
            {
                continue;
            }

            if (StopAndBoundCatchDictionary.ContainsKey((E_PLAYER_POSITION)(iCnt + 1)))
            {
                continue;
            }

            // Entries are keyed by iCnt + 1, while the earlier filters test playerRole.
            StopAndBoundCatchDictionary.Add((E_PLAYER_POSITION)(iCnt + 1), CatchTime);
        }
    }
}
