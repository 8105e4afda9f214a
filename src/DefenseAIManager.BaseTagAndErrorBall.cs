using UnityEngine;


public partial class DefenseAIManager  {

    //========================================================================================
    //기능 : 베이스 태그
    //날짜 : 2016-12-28
    private void UpdateBaseTag()
    {
#if !SYNC_SIMUL_DISABLE_FLOW

        if (gameMgr.defenseTeam.isControl == false && gameMgr.defenseTeam.isAI == false)
        {
            return;
        }

        if (TagDoPlayer == null || TagDoPlayer.CurAction != DEFENSE_ACTION.eDR_TAG)
        {
            return;
        }

        bool bBaseTag = false;

        if (TagTargetPlayer == null)
        {
            bBaseTag = true;
        }

        if (TagDoPlayer.GetValueDelegate(DefenseValueType.Catch))
        {
            if (bBaseTag == false)
            {
                if (TagDoPlayer.ActionBase != DEFENSE_ACTION_BASE.BaseH)
                {
                    if (TagTargetPlayer.m_Player.playerRole != playerMgr.runnerMgr.GetRunnerAheadToBase((int)TagDoPlayer.ActionBase))
                    {
                        bBaseTag = true;
                    }
                }
                else if (TagTargetPlayer != playerMgr.runnerMgr.GetRunnerByCurrentTargetBase(4, false)
                    && TagTargetPlayer.isScore == false)
                {
                    bBaseTag = true;
                }
            }

            if (bBaseTag == false)
            {
                if (TagDoPlayer.ReachTime == float.MaxValue //아직 시간이 설정되지 않았을 때
                    && TagDoPlayer.GetValueDelegate(DefenseValueType.Tag) == false)
                {
                    if (TagTargetPlayer.isBaseReach)
                    {
                        TagDoPlayer.ReachTime = CurTime;
                    }
                    else if (TagTargetPlayer.GetActionStatus() != AttackStatus.turn)
                    {
                        TagDoPlayer.ReachTime = TagTargetPlayer.RemainTime + CurTime;
                    }

                    if (TagDoPlayer.ReachTime < TagDoPlayer.StartTime + DefenseConst_No_TBL.Default_Tag_Timing)
                    {
                        TagDoPlayer.ReachTime = TagDoPlayer.StartTime + DefenseConst_No_TBL.Default_Tag_Timing;
                    }
                }
            }

            if (CurTime + DefenseConst_No_TBL.Default_Tag_Timing > TagDoPlayer.ReachTime
                && CurTime > TagDoPlayer.StartTime + DefenseConst_No_TBL.Default_Tag_Timing
                && TagDoPlayer.GetValueDelegate(DefenseValueType.Tag) == false)
            {
                if (bBaseTag == false && TagTargetPlayer != null)
                {
#if LOGWARNING
                    Debug.LogWarning("CurTime = " + CurTime + " BestReachTarget " + GlobalTime);
#endif
                    gameMgr.OnJudgeReport(AI_REPORT.eAR_DEFENDER_BASE_TAG, TagTargetPlayer.m_Player, TagDoPlayer);
                }

                Setup_BaseTag(TagDoPlayer.m_Player.playerRole, TagDoPlayer.ActionBase, BASE_TAG_TYPE.Base_Tag);
                return;
            }

            if (bBaseTag)
            {
                Setup_BaseTag(TagDoPlayer.m_Player.playerRole, TagDoPlayer.ActionBase, BASE_TAG_TYPE.Base_Tag_Cancel);
                return;
            }

            if (CurTime > TagDoPlayer.ReachTime
                && CurTime > TagDoPlayer.StartTime + DefenseConst_No_TBL.Default_Tag_Timing
                && TagDoPlayer.GetValueDelegate(DefenseValueType.Tag) == false)
            {
                if (bBaseTag == false && TagTargetPlayer != null)
                {
                    gameMgr.OnJudgeReport(AI_REPORT.eAR_DEFENDER_BASE_TAG, TagTargetPlayer.m_Player, TagDoPlayer);
                }

                Setup_BaseTag(TagDoPlayer.m_Player.playerRole, TagDoPlayer.ActionBase, BASE_TAG_TYPE.Base_Tag);
                return;
            }
        }

        if (TagDoPlayer.GetValueDelegate(DefenseValueType.Catch) == false
            && CurTime >= TagDoPlayer.StartTime)
        {
            Setup_BaseTag(TagDoPlayer.m_Player.playerRole, TagDoPlayer.ActionBase, BASE_TAG_TYPE.Base_Tag_Wait);
            return;
        }

        if (TagDoPlayer.m_ThrowCheckTick < CurTime)
        {
            TagDoPlayer.m_ThrowCheckTick = CurTime + DefenseConst_No_TBL.Throw_Check_Tick;

            if (gameMgr.defenseTeam.isAI || gameMgr.defenseTeam.autoDefThrow)
            {
                DEFENSE_ACTION_BASE BestReachTarget = CalcBestThrowTarget(CatchPlayerPosition);

                if (BestReachTarget < DEFENSE_ACTION_BASE.None
                    || BestReachTarget > DEFENSE_ACTION_BASE.BaseH
                    || BestReachTarget > TagDoPlayer.ActionBase)
                {
                    MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE.None);
                }
            }
        }
#endif
    }

    private void CreateFumbleBall()
    {
        float LRValue = gameInfo.LRValue + 180f + gameInfo.errorLRDegeree;
        float ErrorPower = gameInfo.hitForce - (gameInfo.hitForce * gameInfo.errorPower / 100);

        CreateAfterError_Ball(ballMgr.ballPhysics, CatchErrorTargetTime, gameInfo.errorLHDegeree, LRValue, ErrorPower);
    }

    private void CreateMufBall()
    {
        CreateAfterError_Ball(ballMgr.ballPhysics, CatchErrorTargetTime, 30f, gameInfo.LRValue + 180f, 30);
    }

    public void CreateErrorBall()
    {
        if (FumblePlay)
        {
            CreateFumbleBall();
        }
        else if (MufPlay)
        {
            CreateMufBall();
        }
    }

    public void SetPlay(bool bPlay)
    {
        Play = bPlay;

        for (int i = 0; i < m_DefensePlayerList.Length; i++)
        {
            m_DefensePlayerList[i].SetPlay(bPlay);
        }
    }

#region || EnemySafeGuard ||

#region || CheckFenseJumpCatch ||

    //========================================================================================
    //기능 : 외야수 펜스 플레이 판정
    //날짜 : 2016-12-27
    public bool CheckFenseJumpCatch(BallPhysics Ball)
    {
        if (gameMgr.isNetworkGame)
        {
            if (gameMgr.attackTeam.isControl == false && gameMgr.attackTeam.isAI == false)
            {
                return false;
            }
        }

        if (gameInfo.isFoul)
        {
            return false;
        }

        bool isOverFence = false;
        Vector3 vaOverFencePos = Vector3.zero;
        float GroundBouceTime = -1f;
        BallBounceItem bounceItem = Ball.GetBallBounceItem(0);

        float Distance = PhysicsUtil.GetFenceImpactDistance(gameInfo.hitPos, gameInfo.LRValue, out vaOverFencePos);
        vaOverFencePos = Ball.GetPosition(Ball.GetZPosTime(Distance));

        float Ran;

        if (bounceItem.IsOverFence())
        {
            if (vaOverFencePos.y >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_HEIGHT_MIN)
                && vaOverFencePos.y <= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP))
            {
                isOverFence = true;
                GroundBouceTime = bounceItem.GetOverFenceTime();
            }
        }
        else if (bounceItem.GetFenceCollision())
        {
            if (vaOverFencePos.y >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_HEIGHT_MIN)
                && vaOverFencePos.y <= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP))
            {
                isOverFence = true;
                GroundBouceTime = bounceItem.GetImpactTime();
            }
        }

        if (isOverFence == false)
        {
            return false;
        }

        for (int PlayerIndex = 6; PlayerIndex < 9; PlayerIndex++)
        {
            bool isCatchFail = false;
            bool isGiveup = false;
            Vector3 vaCheckPos = vaOverFencePos;
            vaCheckPos.y = 0;

            if (CheckReachPossible(m_DefensePlayerList[PlayerIndex], vaCheckPos, GroundBouceTime, 0f, true) == false)
            {
                continue;
            }

            if (vaOverFencePos.y <= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY))
            {
                if (vaOverFencePos.y <= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_HEIGHT_MAX))
                {
                    float catchSuccessRate = Match.Utility.CalcStatus(AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_SUCCESS_MAX),
                        AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_SUCCESS_MIN), m_DefensePlayerList[PlayerIndex].m_Player.playerStatus.GetStatus(Match.PlayerStatusType.C_Defense));

                    Ran = Random.Range(0, 100);

                    if (Ran > catchSuccessRate)
                    {
                        isCatchFail = true;
                    }
                }
                else
                {
                    isCatchFail = true;
                }
            }
            else
            {
                isGiveup = true;
            }

            if (isCatchFail == false)
            {
                if (isGiveup == false)
                {
                    m_DefensePlayerList[PlayerIndex].SetAction(DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH, Vector3.zero, GroundBouceTime);

                    CatchTargetTime = GroundBouceTime;
                    CatchPlayerPosition = (E_PLAYER_POSITION)(PlayerIndex + 1);
                    return true;
                }

                if (gameMgr.gameInfo.hitResult == Match.HitResult.Homerun
                    || gameMgr.gameInfo.hitResult == Match.HitResult.GroundDouble)
                {
                    m_DefensePlayerList[PlayerIndex].SetAction(DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_GIVEUP, Vector3.zero, GroundBouceTime);
                }
            }
            else if (gameMgr.gameInfo.hitResult == Match.HitResult.Homerun
                || gameMgr.gameInfo.hitResult == Match.HitResult.GroundDouble)
            {
                m_DefensePlayerList[PlayerIndex].SetAction(DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_FAIL, Vector3.zero, GroundBouceTime);
            }
        }

        return false;
    }
#endregion

#endregion

    //========================================================================================
    //기능 : 서버에서 투수 던짐 완료 애니메이션 체크 시간 알러주면 시뮬에서 처리 되도록 함.
    // 날짜 : 2018-07-26
    public void SetPitcherThrowReachTime(float fTime)
    {
#if UNITY_EDITOR && USER_ERROR_LOG
        Debug.LogWarning("인게임 SetPitcherThrowReachTime:" + fTime);
#endif
        m_fSimul_PitcherThrowEndTime = fTime;
    }

    //========================================================================================
    //기능 : 투수 던짐 달림 체크 타이머 구동
    //날짜 : 2018-07-26
    public void SetSimulThrowCheckTimer(bool bFlag)
    {
#if UNITY_EDITOR && USER_ERROR_LOG
        Debug.LogWarning("인게임 SetSimulThrowCheckTimer:" + bFlag);
#endif
        m_bSimul_OnPitcherThrowCheckTimer = bFlag;
        m_fSimul_PitcherThrowCheckTimer = 0.0f;
    }
}
