/*
 * Reshapes a batted ball that would clear the fence so that an outfielder can play it at the wall.
 * It also prepares the defense AI's plan for a hit and sets the batter's hit animation.
 * CaclForceHomerunFencePlay reads the hit stored in gameInfo and rolls up to three random outcomes
 * against rates from AIDefenseConstTBL. The winning outcome is limited by a per-team counter on
 * defenseAIMgr. If one survives, the method rebuilds the ball through ballMgr.MakeHitBall so that
 * it reaches the wall at a chosen height shortly after the quickest outfielder. If that changes
 * the fence result, the original hit is rebuilt instead.
 */
using UnityEngine;

using Match;

public partial class PlayerManager
{
    #region 홈런 펜스에 디펜스 계산
    /// <summary>
    /// Leaves the hit untouched in HomerunDerby or HomerunMode, while gameForce is active, on a
    /// foul, or unless ball physics reports a fence clearance with side index 0.
    /// </summary>
    public void CaclForceHomerunFencePlay()
    {
        if (gameMgr.gameModule.curModule.GetModuleType() == PlayModuleType.HomerunDerby)
            return;

        if (gameMgr.gameModule.curModule.GetModuleType() == PlayModuleType.HomerunMode)
            return;

        if (gameMgr.gameForce.isActive)
            return;

        if (gameInfo.isFoul)
            return;

        int outSideIndex;
        if (!ballMgr.ballPhysics.IsOverFence(out outSideIndex))
            return;

        if (outSideIndex != 0)
            return;

        // Launch point, direction, angle and force are copied before any rebuild; the direction is
        // reused as is, while angle and force are recomputed below.
        var lobPos = gameInfo.hitPos;

        float fHitDirection = gameInfo.LRValue;
        float fHitDegree = gameInfo.LHValue;
        float fHitForce = gameInfo.hitForce;

        // The draw is compared with the table rate as a percentage: with a rate of 30, draws in
        // [0, 30) choose the catch outcome.
        float randomValue = Utility.Random(0f, 100f);
        bool bPlayerFenceCatch = false;
        bool bPlayerFenceCatchMiss = false;
        bool bPlayerFenceGiveUp = false;

        //펜스 잡기
        if (randomValue < AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_DIRECTION_RATE))
        {
            Debug.LogWarningFormat("Random Value : {0}, Catch Direction Rate : {1}", randomValue, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_DIRECTION_RATE));
            bPlayerFenceCatch = true;

            // In the top half the home counter is checked, otherwise the away counter; once a
            // counter has reached the table's count, the outcome is cancelled for that team.
            if ((int)gameInfo.inningType == (int)INNING_TYPE.ITYPE_TOP)
            {
                Debug.LogWarningFormat("HomeHomerunFenceTryCount : {0}, MaxCatchDirectionCount : {1}", defenseAIMgr.HomeHomerunFenceTryCount, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_DIRECTION_COUNT));
                if (defenseAIMgr.HomeHomerunFenceTryCount >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_DIRECTION_COUNT))
                {
                    Debug.LogWarning("@Home fence catch count over");
                    bPlayerFenceCatch = false;
                }
            }
            else
            {
                Debug.LogWarningFormat("AwayHomerunFenceTryCount : {0}, MaxCatchDirectionCount : {1}", defenseAIMgr.AwayHomerunFenceTryCount, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_DIRECTION_COUNT));
                if (defenseAIMgr.AwayHomerunFenceTryCount >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_DIRECTION_COUNT))
                {
                    Debug.LogWarning("@Away fence catch count over");
                    bPlayerFenceCatch = false;
                }
            }
        }

        //잡기 시도 후 방향키 미스
        randomValue = Utility.Random(0f, 100f);
        // This uses a fresh draw and is only tried when the catch outcome was not chosen or was
        // cancelled by its cap.
        if (!bPlayerFenceCatch && randomValue < AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY_DIRECTION_RATE))
        {
            Debug.LogWarningFormat("Random Value : {0}, Catch Try Direction Rate : {1}", randomValue, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY_DIRECTION_RATE));
            bPlayerFenceCatchMiss = true;

            if ((int)gameInfo.inningType == (int)INNING_TYPE.ITYPE_TOP)
            {
                Debug.LogWarningFormat("HomeHomerunFenceFailCount : {0}, MaxCatchTryDirectionCount : {1}", defenseAIMgr.HomeHomerunFenceFailCount, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY_DIRECTION_COUNT));
                if (defenseAIMgr.HomeHomerunFenceFailCount >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY_DIRECTION_COUNT))
                {
                    Debug.LogWarning("@Home fence catch miss count over");
                    bPlayerFenceCatchMiss = false;
                }
            }
            else
            {
                Debug.LogWarningFormat("AwayHomerunFenceFailCount : {0}, MaxCatchTryDirectionCount : {1}", defenseAIMgr.AwayHomerunFenceFailCount, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY_DIRECTION_COUNT));
                if (defenseAIMgr.AwayHomerunFenceFailCount >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY_DIRECTION_COUNT))
                {
                    Debug.LogWarning("@Away fence catch miss count over");
                    bPlayerFenceCatchMiss = false;
                }
            }
        }

        //잡을 수 있지만 포기
        randomValue = Utility.Random(0f, 100f);
        // Give-up is only rolled when neither catch nor miss survived, so at most one of the three
        // flags ends up true.
        if (!bPlayerFenceCatch && !bPlayerFenceCatchMiss && randomValue < AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP_DIRECTION_RATE))
        {
            Debug.LogWarningFormat("Random Value : {0}, GiveUp Direction Rate : {1}", randomValue, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP_DIRECTION_RATE));
            bPlayerFenceGiveUp = true;

            if ((int)gameInfo.inningType == (int)INNING_TYPE.ITYPE_TOP)
            {
                Debug.LogWarningFormat("HomeHomerunFenceGiveupCount : {0}, MaxGiveUpCount At Direction : {1}", defenseAIMgr.HomeHomerunFenceGiveupCount, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP_DIRECTION_COUNT));
                if (defenseAIMgr.HomeHomerunFenceGiveupCount >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP_DIRECTION_COUNT))
                {
                    Debug.LogWarning("@Home fence give up count over");
                    bPlayerFenceGiveUp = false;
                }
            }
            else
            {
                Debug.LogWarningFormat("AwayHomerunFenceGiveupCount : {0}, MaxGiveUpCount At Direction : {1}", defenseAIMgr.AwayHomerunFenceGiveupCount, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP_DIRECTION_COUNT));
                if (defenseAIMgr.AwayHomerunFenceGiveupCount >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP_DIRECTION_COUNT))
                {
                    Debug.LogWarning("@Away fence give up count over");
                    bPlayerFenceGiveUp = false;
                }
            }
        }

        // The outcome picks the target height at the wall: the minimum catch height for a catch,
        // the maximum for a direction miss, and FENCE_CATCH_TRY for a give-up.
        bool bRemakeHitBall = false;
        float fCatchHeight = 0f;

        if (bPlayerFenceCatch)
        {
            Debug.LogWarning("@잡기로 결정");
            bRemakeHitBall = true;
            fCatchHeight = AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_HEIGHT_MIN);
        }
        else if (bPlayerFenceCatchMiss)
        {
            Debug.LogWarning("@방향키 입력 미스");
            bRemakeHitBall = true;
            fCatchHeight = AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_HEIGHT_MAX);
        }
        else if (bPlayerFenceGiveUp)
        {
            Debug.LogWarning("@잡을 수 있지만 잡지 않음");
            bRemakeHitBall = true;
            fCatchHeight = AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY);
        }

        if (!bRemakeHitBall)
            return;

        Vector3 vDir;
        // vDir is used below as a point on the fence along the hit direction. A distance that is
        // not positive ends the method with no change to the ball or gameInfo.
        float fFenceImpactDistance = PhysicsUtil.GetFenceImpactDistance(lobPos, fHitDirection, out vDir);
        if (!(fFenceImpactDistance > 0f))
            return;

        //외야수 중 가장 빨리 도달하는 시간
        float fFenceCatchMaxTime = float.MaxValue;
        // Walks the enum values from ePP_LF through ePP_RF. Despite its name, fFenceCatchMaxTime
        // ends up holding the smallest reach time, measured from each fielder's ground-level foot
        // position to vDir.
        for (E_PLAYER_POSITION enFenceCatchPlayerPos = E_PLAYER_POSITION.ePP_LF; enFenceCatchPlayerPos <= E_PLAYER_POSITION.ePP_RF; enFenceCatchPlayerPos++)
        {
            var player = defenseAIMgr.GetDefensePlayer(enFenceCatchPlayerPos);
            float fReachTime = player.Calc_ReachTime_WithAccelerate(Vector3.Distance(player.m_Player.GetFootStepPos_YZero(), vDir));
            if (fReachTime < fFenceCatchMaxTime)
                fFenceCatchMaxTime = fReachTime;
        }

        // Height to climb is taken relative to the launch point plus 0.2. For example, a target of
        // 3.0 from lobPos.y 1.0 gives 2.2. The flight time is the fastest reach time plus 0.5 s,
        // and the solved force and angle overwrite the original values.
        float fNewHit_H = fCatchHeight - lobPos.y + 0.2f;
        PhysicsUtil.CalcDegreeAndVel_ByTime_HitBall(fNewHit_H, fFenceImpactDistance, fFenceCatchMaxTime + 0.5f, out fHitForce, out fHitDegree);

        // The rebuilt ball keeps the original launch point and direction but is built without the
        // slice arguments.
        ballMgr.MakeHitBall(lobPos, fHitDegree, fHitDirection, fHitForce, false);

        int fenceIndex;
        // The fence check runs again on the rebuilt ball. If the ball no longer clears the fence,
        // or clears it on a different side index, the full original hit including slice is
        // rebuilt. Impact distance and foul state are then recomputed, and no counter is charged.
        if (!ballMgr.ballPhysics.IsOverFence(out fenceIndex) || outSideIndex != fenceIndex)
        {
            //펜스 판정이 달라지면 원래 타구로 되돌린다
            Debug.LogWarning("@Fence result changed, restore hit ball");
            ballMgr.MakeHitBall(gameInfo.hitPos, gameInfo.LHValue, gameInfo.LRValue, gameInfo.hitForce, gameInfo.hitSlice, gameInfo.sliceAngle, gameInfo.slicePoint);

            if (ballMgr.ballPhysics != null)
                gameInfo.impactDistance = ballMgr.ballPhysics.GetImpactPosition(0).magnitude;

            gameInfo.isFoul = CheckFoulBall();
            return;
        }

        // Committing the rebuilt hit to gameInfo keeps later readers of hitPos, angle and force
        // consistent with the ball now in physics. The slice fields are zeroed to match how it was
        // built.
        gameInfo.hitPos = lobPos;
        gameInfo.LHValue = fHitDegree;
        gameInfo.LRValue = fHitDirection;
        gameInfo.hitForce = fHitForce;
        gameInfo.hitSlice = false;
        gameInfo.sliceAngle = 0f;
        gameInfo.slicePoint = 0f;

        // impactDistance is the length of the first impact position vector, which is its distance
        // from the world origin.
        if (ballMgr.ballPhysics != null)
            gameInfo.impactDistance = ballMgr.ballPhysics.GetImpactPosition(0).magnitude;

        gameInfo.isFoul = CheckFoulBall();

        // Counters only advance after a rebuild that kept the same fence result, so restored hits
        // do not use up a team's allowance.
        if (bPlayerFenceCatch)
        {
            if ((int)gameInfo.inningType == (int)INNING_TYPE.ITYPE_TOP)
            {
                defenseAIMgr.HomeHomerunFenceTryCount += 1;
                Debug.LogWarningFormat("HomeHomerunFenceTryCount : {0}", defenseAIMgr.HomeHomerunFenceTryCount);
            }
            else
            {
                defenseAIMgr.AwayHomerunFenceTryCount += 1;
                Debug.LogWarningFormat("AwayHomerunFenceTryCount : {0}", defenseAIMgr.AwayHomerunFenceTryCount);
            }
        }
        else if (bPlayerFenceCatchMiss)
        {
            if ((int)gameInfo.inningType == (int)INNING_TYPE.ITYPE_TOP)
            {
                defenseAIMgr.HomeHomerunFenceFailCount += 1;
                Debug.LogWarningFormat("HomeHomerunFenceFailCount : {0}", defenseAIMgr.HomeHomerunFenceFailCount);
            }
            else
            {
                defenseAIMgr.AwayHomerunFenceFailCount += 1;
                Debug.LogWarningFormat("AwayHomerunFenceFailCount : {0}", defenseAIMgr.AwayHomerunFenceFailCount);
            }
        }
        else if (bPlayerFenceGiveUp)
        {
            if ((int)gameInfo.inningType == (int)INNING_TYPE.ITYPE_TOP)
            {
                defenseAIMgr.HomeHomerunFenceGiveupCount += 1;
                Debug.LogWarningFormat("HomeHomerunFenceGiveupCount : {0}", defenseAIMgr.HomeHomerunFenceGiveupCount);
            }
            else
            {
                defenseAIMgr.AwayHomerunFenceGiveupCount += 1;
                Debug.LogWarningFormat("AwayHomerunFenceGiveupCount : {0}", defenseAIMgr.AwayHomerunFenceGiveupCount);
            }
        }
    }
    #endregion

    #region 타구 계산 후 설정
    /// <summary>
    /// Skips when there was no hit and in the two homerun modes. Otherwise it rebuilds the ball
    /// from gameInfo so that the defense AI plans against the stored hit.
    /// </summary>
    public void Pre_Calculate_Defense(bool bBuntDefense = false)
    {
        if (!gameInfo.isHit)
            return;

        if (gameMgr.gameModule.curModule.GetModuleType() == PlayModuleType.HomerunDerby)
            return;

        if (gameMgr.gameModule.curModule.GetModuleType() == PlayModuleType.HomerunMode)
            return;

        ballMgr.MakeHitBall(gameInfo.hitPos, gameInfo.LHValue, gameInfo.LRValue, gameInfo.hitForce, gameInfo.hitSlice, gameInfo.sliceAngle, gameInfo.slicePoint);

        // The scenario is skipped only in one case. That case is a runner on third, a foul, an
        // impact distance at or beyond inFieldDistance, and an out count other than two. Any other
        // combination builds it.
        if (GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B) == null
            || !gameInfo.isFoul
            || !(gameInfo.impactDistance >= Singleton<GameGlobal>.Inst.inFieldDistance)
            || gameInfo.outCount == 2)
        {
            gameMgr.defenseAIMgr.MakeDefenseSenario_HitBall(bBuntDefense);
        }

        // Ball physics is reset once planning is done, so the ball rebuilt for the defense AI does
        // not stay active.
        ballMgr.ResetPhysics();
    }
    #endregion

    #region 타격시 애님
    /// <summary>
    /// Bunts and normal hits use different triggers and swing type values (BuntSwing and Normal).
    /// Both set bHit.
    /// </summary>
    public void OnHit(bool bBunt)
    {
        // bHit is passed as the integer 1 to SetParameterBOOL; the trigger name and swing type
        // value are what tell a bunt apart from a normal hit in the animator.
        if (bBunt)
        {
            m_PlayerBatter.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tBuntHit.ToString(), true);
            m_PlayerBatter.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHit.ToString(), 1);
            m_PlayerBatter.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSwingType.ToString(), (int)SwingType.BuntSwing);
        }
        else
        {
            m_PlayerBatter.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tHit.ToString(), true);
            m_PlayerBatter.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHit.ToString(), 1);
            m_PlayerBatter.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSwingType.ToString(), (int)SwingType.Normal);
        }
    }
    #endregion
}
