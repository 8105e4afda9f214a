/*
 * Judges how a batted ball is being fielded so that runner logic can choose its action, either
 * when the ball is caught (OnCatch) or when it bounces (OnBound). The judgment starts from
 * HitBallCatchType, or from the caller's own type for OnBound. It then scans m_DefensePlayerList
 * for failed dives, fumbles and dropped flies. The remaining members give the catching fielder's
 * position and targets for the camera, and queue a defender's run to cover a base.
 * CatchPlayerPosition is shared by all of them: whenever it is the catcher, they return early,
 * usually with a zero vector or the default type.
 */
using UnityEngine;
using System.Collections.Generic;
using Match;

public partial class DefenseAIManager
{
    /// <summary>
    /// ランナー側の守備判定・処理
    /// </summary>
    public HITBALL_CATCH_TYPE RunnerJudgment_HitBall(RunnerBallJudgmentTiming Timing, HITBALL_CATCH_TYPE thisPlayerCatchType = HITBALL_CATCH_TYPE.None) {
        // Timings other than OnCatch and OnBound skip both branches and get this default
        // unchanged.
        HITBALL_CATCH_TYPE retType = HitBallCatchType;
        if (Timing == RunnerBallJudgmentTiming.OnCatch) {
            retType = HitBallCatchType;
            // For the catcher no bounce has to be allowed for, so the default type comes back at
            // once.
            if (CatchPlayerPosition == E_PLAYER_POSITION.E_PLAYER_CATCHER) {
                //バウンドを前提とする必要がないため、即キャッチ
                return retType;
            }

            //落球した場合は捕球野手と落下地点で判定
            if (GetDefensePlayer(CatchPlayerPosition).CurAction == DEFENSE_ACTION.eDR_MUF_FLY_BALL) {
                // For a dropped fly, an infielder's drop is always EasyInfieldFly. An outfielder's
                // drop is split by how far the catch target lies from the world origin.
                if (GetDefensePlayer(CatchPlayerPosition).IsInFielder) {
                    return HITBALL_CATCH_TYPE.EasyInfieldFly;
                }
                // A distance exactly equal to Long_Hit_Dist counts as short here, because the test
                // is <=.
                if (UnityEngine.Vector3.Distance(UnityEngine.Vector3.zero, BallCatchTargetPosition) <= DefenseConst_No_TBL.Long_Hit_Dist) {
                    return HITBALL_CATCH_TYPE.EasyOutfieldFly_Short;
                }
                return HITBALL_CATCH_TYPE.EasyOutfieldFly_Long;
            }

            // The miss analysis runs only when at least one diving or running catch failure has
            // been recorded.
            if (DivingCatch_Fail_Dictionary.Count > 0 || RunningCatch_Fail_Dictionary.Count > 0) {
                bool EasyInfield = false;
                List<int> HardPlayerList = new List<int>();

                // Infielders whose failure is a diving miss are collected by list index.
                // Outfielders in a diving miss are marked HardOutfieldFly and raise the
                // EasyInfield flag.
                for (int i = 0; i < m_DefensePlayerList.Length; i++) {
                    DefenseAI OtherPlayer = m_DefensePlayerList[i];

                    if (OtherPlayer.IsInFielder) {
                        //捕球ミスしたダイビング中の内野手
                        if (!OtherPlayer.IsCatchFailType) {
                            continue;
                        }
                        if (OtherPlayer.CurAction != DEFENSE_ACTION.eDR_DIVING_MISS) {
                            continue;
                        }
                        HardPlayerList.Add(i);
                    }
                    else if (OtherPlayer.CurAction == DEFENSE_ACTION.eDR_DIVING_MISS) {
                        OtherPlayer.MyMissCatchType = HITBALL_CATCH_TYPE.HardOutfieldFly;
                        EasyInfield = true;
                    }
                }

                // Despite its name, this holds the smallest ReachTime found so far, not a
                // distance.
                float fMinDistance = float.MaxValue;
                //捕球できなかった野手の中から一番早く届く野手を探す
                if (HardPlayerList.Count > 0) {
                    for (int i = 0; i < HardPlayerList.Count; ++i) {
                        DefenseAI targetPlayer = m_DefensePlayerList[HardPlayerList[i]];
                        if (targetPlayer.CurAction == DEFENSE_ACTION.eDR_FUMBLE_TUNNEL) {
                            return HITBALL_CATCH_TYPE.EasyInfieldGround;
                        }
                        float fThisDinstance = targetPlayer.ReachTime;
                        // If a fielder would reach the ball before its first impact, the miss is a
                        // fly. For example, a ReachTime of 0.8 against an impact time of 1.0 gives
                        // HardInfieldFly, and 1.2 gives HardInfieldGround.
                        if (fThisDinstance < ballMgr.ballPhysics.GetImpactTime(0)) {
                            targetPlayer.MyMissCatchType = HITBALL_CATCH_TYPE.HardInfieldFly;
                        }
                        else {
                            targetPlayer.MyMissCatchType = HITBALL_CATCH_TYPE.HardInfieldGround;
                        }
                        // The fielder with the lowest ReachTime decides retType. On a tie the
                        // earlier list index wins, because the comparison is strict.
                        if (fThisDinstance < fMinDistance) {
                            fMinDistance = fThisDinstance;
                            retType = targetPlayer.MyMissCatchType;
                        }
                    }
                }

                // A diving miss by an outfielder overrides whatever the infielder scan chose.
                if (EasyInfield == true) {
                    retType = HITBALL_CATCH_TYPE.HardOutfieldFly;
                }
            }

            // This relies on the enum's order. Any default type above None, up to and including
            // EasyOutfieldFly_Long, replaces the miss analysis, so the analysis survives only for
            // defaults outside that range.
            if (HitBallCatchType > HITBALL_CATCH_TYPE.None && HitBallCatchType <= HITBALL_CATCH_TYPE.EasyOutfieldFly_Long) {
                retType = HitBallCatchType;
            }
            return retType;
        }
        else if (Timing == RunnerBallJudgmentTiming.OnBound) {
            // OnBound starts from the caller's type, not from HitBallCatchType.
            HITBALL_CATCH_TYPE nonDefaultCatchType = thisPlayerCatchType;
            if (CatchPlayerPosition == E_PLAYER_POSITION.E_PLAYER_CATCHER) {
                return nonDefaultCatchType;
            }

            int iMissPlayerCnt = 0;
            bool bDivingNotReady = false;

            for (int i = 0; i < m_DefensePlayerList.Length; i++) {
                DefenseAI OtherPlayer = m_DefensePlayerList[i];

                // For outfielders, only a not-ready diving miss matters. For infielders that have
                // a failure type, a tunnel fumble and readiness are checked.
                if (!OtherPlayer.IsInFielder) {
                    //ダイビングミス中で準備できていない外野手
                    if (OtherPlayer.CurAction == DEFENSE_ACTION.eDR_DIVING_MISS && !OtherPlayer.GetValueDelegate(DefenseValueType.Ready)) {
                        bDivingNotReady = true;
                    }
                }
                else if (OtherPlayer.IsCatchFailType) {
                    // An infielder who let the ball through without a catch ends the whole
                    // judgment with None.
                    if (OtherPlayer.CurAction == DEFENSE_ACTION.eDR_FUMBLE_TUNNEL && !OtherPlayer.GetValueDelegate(DefenseValueType.Catch)) {
                        return HITBALL_CATCH_TYPE.None;
                    }
                    if (!OtherPlayer.GetValueDelegate(DefenseValueType.Ready)) {
                        iMissPlayerCnt++;
                    }
                }

                //落球した野手がいる場合は位置で判定
                if (OtherPlayer.CurAction == DEFENSE_ACTION.eDR_MUF_FLY_BALL) {
                    // The first player in list order who dropped a fly decides the result, by
                    // where that player's feet are. Because the test is strict >, a player
                    // standing exactly at Long_Hit_Dist gives Short, which matches OnCatch.
                    if (UnityEngine.Vector3.Distance(UnityEngine.Vector3.zero, OtherPlayer.m_Player.GetFootStepPos_YZero()) > DefenseConst_No_TBL.Long_Hit_Dist) {
                        return HITBALL_CATCH_TYPE.EasyOutfieldFly_Long;
                    }
                    return HITBALL_CATCH_TYPE.EasyOutfieldFly_Short;
                }
            }

            // Failed infielders who are not ready cancel the result only when the default type is
            // an outfield hit, short or long.
            if (iMissPlayerCnt > 0) {
                if (HitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Short || HitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Long) {
                    nonDefaultCatchType = HITBALL_CATCH_TYPE.None;
                }
            }

            // A not-ready diving outfielder forces None, whatever the earlier checks produced.
            if (bDivingNotReady) {
                nonDefaultCatchType = HITBALL_CATCH_TYPE.None;
            }
            return nonDefaultCatchType;
        }
        else {
            return HitBallCatchType;
        }
    }

    /// <summary>
    /// キャッチャーのポジション
    /// </summary>
    public UnityEngine.Vector3 CatcherPos {
        get {
            // The catcher is treated as standing at the origin.
            if (CatchPlayerPosition == E_PLAYER_POSITION.E_PLAYER_CATCHER) {
                return UnityEngine.Vector3.zero;
            }
            return GetDefensePlayer(CatchPlayerPosition).Position;
        }
    }

    /// <summary>
    /// キャッチャーの目標地点
    /// </summary>
    public UnityEngine.Vector3 CatcherTargetPos {
        get {
            if (CatchPlayerPosition == E_PLAYER_POSITION.E_PLAYER_CATCHER) {
                return UnityEngine.Vector3.zero;
            }

            return GetDefensePlayer(CatchPlayerPosition).TargetPosition;
        }
    }

    /// <summary>
    /// キャッチターゲットを最速野手より考える
    /// （ダイビング後にちゃんと取りに行く調節用）
    /// </summary>
    public UnityEngine.Vector3 CatcherTarget_For_Camera {
        get {
            if (CatchPlayerPosition == E_PLAYER_POSITION.E_PLAYER_CATCHER) {
                return UnityEngine.Vector3.zero;
            }

            // This starts from the catching fielder's target. It then switches to the failed
            // fielder with the smallest ReachTime, but jump catch misses are left out.
            Vector3 v3 = GetDefensePlayer(CatchPlayerPosition).TargetPosition;
            float fMinDistance = float.MaxValue;

            for (int i = 0; i < m_DefensePlayerList.Length; ++i) {
                if (!m_DefensePlayerList[i].IsCatchFailType) {
                    continue;
                }

                if (m_DefensePlayerList[i].CurAction == DEFENSE_ACTION.eDR_JUMP_CATCH_MISS) {
                    continue;
                }

                float fDistance = m_DefensePlayerList[i].ReachTime;
                if (fDistance < fMinDistance) {
                    fMinDistance = m_DefensePlayerList[i].ReachTime;
                    v3 = m_DefensePlayerList[i].TargetPosition;
                }
            }

            //フェンスプレイ中はボールの位置を優先
            if (GetDefensePlayer(CatchPlayerPosition).CurAction == DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING) {
                // During fence play the camera follows the ball's catch point instead of any
                // fielder's target.
                v3 = BallCatchTargetPosition;
            }
            else if (GetDefensePlayer(CatchPlayerPosition).CurAction == DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL) {
                v3 = BallCatchTargetPosition;
            }

            return v3;

        }
    }
    /// <summary>
    /// ボールキャッチのターゲット地点
    /// </summary>
    public UnityEngine.Vector3 BallCatchTargetPosition {
        get {
            Vector3 BallCatchTarget_Position;
            {
                BallPhysics physBall = ballMgr.ballPhysics;
                //捕球プレイヤーがキャッチャーの場合は落下地点
                if (CatchPlayerPosition == E_PLAYER_POSITION.E_PLAYER_CATCHER) 
                {
                    // For the catcher, the target is the first impact point, flattened to the
                    // ground.
                    BallCatchTarget_Position = physBall.GetImpactPosition(0);
                    BallCatchTarget_Position.y = 0;
                    return BallCatchTarget_Position;
                }
                if (physBall == null) {
                    return Vector3.zero;
                }
                // For other fielders, the target is the ball's position at CatchTargetTime.
                BallCatchTarget_Position = physBall.GetPosition(CatchTargetTime);
                return BallCatchTarget_Position;
            }
        }
    }
    //*********************************************************************
    public void OnDrawGizmos() {
        for (int i = 0; i < m_DefensePlayerList.Length; ++i) {
            // Null entries in the list are skipped.
            if (m_DefensePlayerList[i] == null) {
                continue;
            }
            m_DefensePlayerList[i].OnDrawGizmos();
        }
    }
    //*********************************************************************
    public void Setup_Defender_RunTo_Base(E_PLAYER_POSITION playerRole, Vector3 playerPos, DEFENSE_ACTION_BASE TargetBase, float fTargetTime, float fDelay, E_PLAYER_POSITION GiveUpPlayer, bool RunAndTag) {
        BaseReachTargetTime = fTargetTime;
        Vector3 BasePos = Match.Utility.GetBasePos((int)TargetBase);

        // This is stored before the catcher check. So for the catcher, only BaseReachTargetTime
        // and CatchPlayerPosition change, and no action is queued.
        CatchPlayerPosition = playerRole;
        if (CatchPlayerPosition == E_PLAYER_POSITION.E_PLAYER_CATCHER) {
            return;
        }

        GetDefensePlayer(playerRole).OnBaseCatch = true;

        BaseCoverGiveUpPlayer = GiveUpPlayer;

        //ベースカバーのアクションを予約
        GetDefensePlayer(CatchPlayerPosition).PushThrowAction(((RunAndTag == false) ? DEFENSE_ACTION.BASE_GET_TO_BASE : DEFENSE_ACTION.BASE_GET_TO_BASE_TAG), BasePos, TargetBase, fTargetTime);
        m_PacketThrowAction = ((RunAndTag == false) ? DEFENSE_ACTION.BASE_GET_TO_BASE : DEFENSE_ACTION.BASE_GET_TO_BASE_TAG);
        m_vPacketThrowTargetPos = BasePos;

        m_PacketThrowTargetBase = TargetBase;
        m_fPacketThrowStartTime = fTargetTime;

        CatchType = (RunAndTag == false) ? BALL_CATCH_TYPE.BASE_COVER : BALL_CATCH_TYPE.THROW_TAG;
        // Clearing this lets the new run to the base report its arrival.
        m_baseReachDone = false;

        m_bSwitchThrowAction = true;
        // For example, CurTime 2.0 with fDelay 0.5 starts the throw action at 2.5.
        ThrowActionStartTime = this.CurTime + fDelay;

        if (SIMULATION_TIME_BASE) {
            // In simulation-time mode, the fielder's catch delay is set to the target reach time.
            GetDefensePlayer(CatchPlayerPosition).HitCatchDelayTime = BaseReachTargetTime;
        }
    }
}
