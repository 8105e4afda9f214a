/*
 * Resolves a bunt against a pitched ball. It first reports a hit-by-pitch, then samples the ball
 * on its spline at an offset set by bunt timing and ball speed, and treats the bunt as a miss
 * unless that point is inside both the strike-zone depth band and the catcher motion rectangle. On
 * contact, a random roll against status-scaled thresholds picks the horizontal angle range, and
 * the vertical angle and power come from config ranges. A forced-outcome mode can cancel contact
 * or replace these values. gameInfo is filled before MakeHitBall, then the impact distance, foul
 * check and hit report follow, and physics is reset last.
 */
using UnityEngine;
using System;
using Match;
using DG.Tweening;

public partial class PlayerManager
{
    /// <summary>
    /// 공 쳤을 때
    /// </summary>
    public void OnBunt()
    {
        // Only a pitched ball can be bunted; any other ball type returns before any gameInfo field
        // changes.
        if (ballMgr.ballType != BallType.PitchBall)
            return;

        // Set before the early returns, so a miss still leaves isSwing true and isHit false.
        gameInfo.isHit = false;
        gameInfo.isSwing = true;

        // A hit-by-pitch skips contact entirely, and the report is made with isHit still false.
        gameInfo.isHitByPitch = CheckHitByPitch();
        if (gameInfo.isHitByPitch)
        {
            SetHitReport();
            return;
        }

        // 휘두르는 시간에 따른 스피드 배율 (타이밍이 맞을 수록 스피드 높음)
        float timeSpeedRatio = Singleton<GameGlobal>.Inst.buntTiming / gameInfo.ballSpeed;
        // The sample point moves ahead of hitRatio by buntTiming / ballSpeed; e.g. hitRatio 0.9,
        // buntTiming 2, ballSpeed 40 samples at 0.95.
        Vector3 ballPos = ballMgr.splineBall.FindPosition(gameInfo.hitRatio + timeSpeedRatio);
        // 스트라이크 존 거리 비율
        float hitDist = Mathf.Abs(ballPos.z - (GameConfigTBL.GetData(GameConfigType.ThrowDistance) - 1f));
        float strikeZoneBeginPerone = GameConfigTBL.GetData(GameConfigType.StrikeZoneBeginPerone);
        float strikeZoneEndPerone = GameConfigTBL.GetData(GameConfigType.StrikeZoneEndPerone);
        // Contact needs this ratio within 0..1; the test below is written as !(x >= 0) so that a
        // NaN ratio also counts as a miss.
        float strikeZoneRatio = Utility.Ratio(strikeZoneBeginPerone, strikeZoneEndPerone, hitDist);

        // Which status is read depends only on the pitcher's hand.
        float batterStatus = m_PlayerBatter.playerStatus.GetStatus(!m_PlayerPitcher.isLeftHand ?
            PlayerStatusType.Right_BuntLine : PlayerStatusType.Left_BuntFoul);

        float catcherMotionZoneWidth = GameConfigTBL.GetData(GameConfigType.CatcherMotionZone_Width);
        float catcherMotionZoneHeight = GameConfigTBL.GetData(GameConfigType.CatcherMotionZone_Height);
        float catcherMotionZonePosY = GameConfigTBL.GetData(GameConfigType.CatcherMotionZone_PosY);

        // The rectangle is centred on x = 0 with its bottom edge at PosY; Rect.Contains with a
        // Vector3 tests only x and y, so depth is checked separately above.
        Rect catcherMotionZone = new Rect(
            -catcherMotionZoneWidth * 0.5f,
            catcherMotionZonePosY,
            catcherMotionZoneWidth,
            catcherMotionZoneHeight
            );

        // 스트라이크 존 이하면 공 안맞아
        if (!(strikeZoneRatio >= 0f) || strikeZoneRatio > 1f || catcherMotionZone.Contains(ballPos) == false)
        {
            Debug.Log("" + strikeZoneRatio);
            return;
        }

        float leftDegree = 0f;
        float rightDegree = 0f;

        // The roll uses cumulative bands. With a foul ratio of 20 and a line ratio of 30, a roll
        // of 35 falls in the line band, and 50 or above falls in the infield band.
        float BuntFoulDist = UnityEngine.Random.Range(0f, 100f);

        // 상태 레이팅 계산
        float bunterRatio = Utility.Ratio(
            Singleton<GameGlobal>.Inst.minStatusLimit,
            Singleton<GameGlobal>.Inst.maxStatusLimit,
            batterStatus
            );
        // Mathf.Lerp clamps bunterRatio to 0..1, so out-of-range status values settle on the min
        // or max ratio.
        float fBuntFoulDistRaio = Mathf.Lerp(
            GameConfigTBL.GetData(GameConfigType.BuntFoulDegreeRatioMin),
            GameConfigTBL.GetData(GameConfigType.BuntFoulDegreeRatioMax),
            bunterRatio
            );
        float fBuntLineDistRatio = Mathf.Lerp(
            GameConfigTBL.GetData(GameConfigType.BuntLineDegreeRatioMin),
            GameConfigTBL.GetData(GameConfigType.BuntLineDegreeRatioMax),
            bunterRatio
            );

        // Any bunt type other than Left uses the Right angle tables.
        if (gameInfo.buntType == BuntType.Left)
        {
            if (BuntFoulDist < fBuntFoulDistRaio)
            {
                leftDegree = GameConfigTBL.GetData(GameConfigType.LeftBuntLFoulDegree);
                rightDegree = GameConfigTBL.GetData(GameConfigType.LeftBuntRFoulDegree);
            }
            else if (BuntFoulDist < fBuntFoulDistRaio + fBuntLineDistRatio)
            {
                leftDegree = GameConfigTBL.GetData(GameConfigType.LeftBuntLLineDegree);
                rightDegree = GameConfigTBL.GetData(GameConfigType.LeftBuntRLineDegree);
            }
            else
            {
                leftDegree = GameConfigTBL.GetData(GameConfigType.LeftBuntLInfieldDegree);
                rightDegree = GameConfigTBL.GetData(GameConfigType.LeftBuntRInfieldDegree);
            }
        }
        else
        {
            if (BuntFoulDist < fBuntFoulDistRaio)
            {
                leftDegree = GameConfigTBL.GetData(GameConfigType.RightBuntLFoulDegree);
                rightDegree = GameConfigTBL.GetData(GameConfigType.RightBuntRFoulDegree);
            }
            else if (BuntFoulDist < fBuntFoulDistRaio + fBuntLineDistRatio)
            {
                leftDegree = GameConfigTBL.GetData(GameConfigType.RightBuntLLineDegree);
                rightDegree = GameConfigTBL.GetData(GameConfigType.RightBuntRLineDegree);
            }
            else
            {
                leftDegree = GameConfigTBL.GetData(GameConfigType.RightBuntLInfieldDegree);
                rightDegree = GameConfigTBL.GetData(GameConfigType.RightBuntRInfieldDegree);
            }
        }

        // 히트박스에 따른 레이팅(비율) 계산
        float ratioL = Utility.Ratio(-catcherMotionZoneWidth, catcherMotionZoneWidth, ballPos.x);
        // The horizontal angle is uniform between the chosen band's left and right limits.
        float LRValue = UnityEngine.Random.Range(leftDegree, rightDegree);
        float ratioH = Utility.Ratio(catcherMotionZonePosY, catcherMotionZoneHeight, ballPos.y);

        // 좌우 라인각 레이팅과 라인각 계산
        float LHValue = Mathf.Lerp(
            GameConfigTBL.GetData(GameConfigType.BuntZone_Height_Degree_LO),
            GameConfigTBL.GetData(GameConfigType.BuntZone_Height_Degree_HI),
            ratioH);
        // The random offset is only ever added, so the vertical angle can rise above the
        // height-based value but never drop below it.
        LHValue += UnityEngine.Random.Range(0f, GameConfigTBL.GetData(GameConfigType.BuntZone_Height_Degree_OFFSET));

        float buntPower = UnityEngine.Random.Range(
            GameConfigTBL.GetData(GameConfigType.Bunt_Power_Min),
            GameConfigTBL.GetData(GameConfigType.Bunt_Power_Max));

        // A forced miss returns with the same state as a normal miss, and a forced hit replaces
        // the position, both angles and the power.
        if (gameMgr.gameForce.isActive)
        {
            if (gameMgr.gameForce.hitForce.isHitMiss)
            {
                return;
            }

            if (gameMgr.gameForce.hitForce.isForceHit)
            {
                ballPos = gameMgr.gameForce.hitForce.hitPosition;
                LHValue = gameMgr.gameForce.hitForce.LHValue;
                LRValue = gameMgr.gameForce.hitForce.LRValue;
                buntPower = gameMgr.gameForce.hitForce.hitForce;
            }
        }

        // Bunts carry no slice, matching the false, 0, 0 passed to MakeHitBall.
        gameInfo.hitPos = ballPos;
        gameInfo.LHValue = LHValue;
        gameInfo.LRValue = LRValue;
        gameInfo.hitForce = buntPower;
        gameInfo.isHit = true;
        gameInfo.isAttackThrowEnd = true;
        gameInfo.hitSlice = false;
        gameInfo.sliceAngle = 0f;
        gameInfo.slicePoint = 0f;

        ballMgr.MakeHitBall(
            gameInfo.hitPos,
            gameInfo.LHValue,
            gameInfo.LRValue,
            gameInfo.hitForce,
            false, 0f, 0f);

        // Without ball physics, impactDistance keeps whatever value it had before.
        if (ballMgr.ballPhysics != null)
        {
            gameInfo.impactDistance = ballMgr.ballPhysics.GetImpactPosition(0).magnitude;
        }

        gameInfo.isFoul = CheckFoulBall(-1);
        SetHitReport();
        // The reset comes after the impact position is read and the foul check runs.
        ballMgr.ResetPhysics();
    }
}
