/*
 * Sets up the fielders' reactions when a batted ball is mishandled (tunnelled, fumbled or muffed)
 * and when it is a home run. Receive_Error_DefenseSenario handles the error itself,
 * MakeDefenseSenario_FumbleBall picks which fielder reaches the loose ball first, and both hand
 * off to SettingAfterFumbleBall to assign follow-up actions. These methods share state through
 * fields such as CatchPlayerPosition, CatchTargetTime, CatchErrorTargetTime, FumblePlayer and
 * BallCatchTargetPosition, so those fields must already hold the current play's values when the
 * methods run. HomeRunDefenseSetup sets the infield and any idle outfielder for a ball leaving the
 * park.
 */
using System;
using Match;
using UnityEngine;

public partial class DefenseAIManager
{
    /// <summary>
    /// Returns without changing anything if ballMgr has no ballPhysics, and ignores any errorAction
    /// other than the tunnel and the muffed fly. The erring fielder acts at the ball's position at
    /// CatchErrorTargetTime, while catchAction goes to the fielder at CatchPlayerPosition.
    /// </summary>
    public void Receive_Error_DefenseSenario(DEFENSE_ACTION catchAction, DEFENSE_ACTION errorAction)
    {
        BallPhysics ballPhysics = this.ballMgr.ballPhysics;
        if (ballPhysics == null)
        {
            return;
        }
        DefenseAI defenseAI = this.GetDefensePlayer(this.CatchErrorPlayerPosition);
        DefenseAI catchAI = this.GetDefensePlayer(this.CatchPlayerPosition);
        Vector3 pos = ballPhysics.GetPosition(this.CatchErrorTargetTime);
        // The height is dropped so the error action targets the ground point under the ball.
        pos.y = 0f;
        if (errorAction == DEFENSE_ACTION.eDR_FUMBLE_TUNNEL)
        {
            // When the erring fielder is the recorded FumblePlayer, the play becomes a fumble ball
            // and the fielders are reassigned by SettingAfterFumbleBall; the catchAction handover
            // below is skipped.
            if (this.CatchErrorPlayerPosition == this.FumblePlayer)
            {
                this.FumblePlay = true;
                defenseAI.SetAction(DEFENSE_ACTION.eDR_FUMBLE_TUNNEL, pos, this.CatchErrorTargetTime, DEFENSE_ACTION.eDR_NONE);
                this.CreateFumbleBall();
                this.SettingAfterFumbleBall();
                return;
            }
            defenseAI.SetAction(DEFENSE_ACTION.eDR_FUMBLE_TUNNEL, pos, this.CatchErrorTargetTime, DEFENSE_ACTION.eDR_NONE);
            // The tunnelling fielder gets nCommonDetailType 1. SettingAfterFumbleBall writes the
            // same parameter for the fumbler, as 0 or 1 depending on who takes the ball.
            defenseAI.m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 1);
            catchAI.SetAction(catchAction, this.BallCatchTargetPosition, this.CatchTargetTime, DEFENSE_ACTION.eDR_NONE);
            this.Setting_AfterCatchPlayerSelect(true);
            // Once CatchErrorTargetTime plus Tunnel_Delay has passed, the tunnelling fielder
            // resumes its queued NextAction toward its own base.
            defenseAI.ForceNextAction(defenseAI.NextAction, Vector3.zero, this.CatchErrorTargetTime + DefenseConst_No_TBL.Tunnel_Delay, -1f, defenseAI.MyBase);
        }
        else if (errorAction == DEFENSE_ACTION.eDR_MUF_FLY_BALL)
        {
            defenseAI.SetAction(DEFENSE_ACTION.eDR_MUF_FLY_BALL, pos, this.CatchErrorTargetTime, DEFENSE_ACTION.eDR_NONE);
            // CatchPlayerPosition is swapped in only for the Setting_AfterCatchPlayerSelect call,
            // so that call treats the muffing fielder as the catcher. Restoring it afterwards
            // makes the running catch below go to the original catcher and not to the fielder who
            // muffed.
            E_PLAYER_POSITION catchPlayerPosition = this.CatchPlayerPosition;
            this.CatchPlayerPosition = this.CatchErrorPlayerPosition;
            this.Setting_AfterCatchPlayerSelect(true);
            this.CatchPlayerPosition = catchPlayerPosition;
            this.CreateMufBall();
            this.MufPlay = true;
            // Unlike the fumble path, this chase starts at CatchErrorTargetTime with no extra
            // delay.
            this.GetDefensePlayer(this.CatchPlayerPosition).ForceNextAction(DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL, this.BallCatchTargetPosition, this.CatchErrorTargetTime, this.CatchTargetTime, DEFENSE_ACTION_BASE.None);
        }
    }

    /// <summary>
    /// Assigns follow-up actions after a fumble, for the catcher chosen by
    /// MakeDefenseSenario_FumbleBall. It has one branch for a fumbling infielder and one for a
    /// fumbling outfielder.
    /// </summary>
    private void SettingAfterFumbleBall()
    {
        if (Utility.IsInFielder(this.FumblePlayer))
        {
            // A fumbler who also recovers the ball waits Fumble_Delay before chasing, so with the
            // error at 1.2s and a delay d it starts at 1.2+d. Any other fielder starts at the
            // error time.
            if (this.CatchPlayerPosition == this.FumblePlayer)
            {
                this.GetDefensePlayer(this.CatchPlayerPosition).ForceNextAction(DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL, this.BallCatchTargetPosition, this.CatchErrorTargetTime + DefenseConst_No_TBL.Fumble_Delay, this.CatchTargetTime, DEFENSE_ACTION_BASE.None);
            }
            else
            {
                this.GetDefensePlayer(this.CatchPlayerPosition).ForceNextAction(DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL, this.BallCatchTargetPosition, this.CatchErrorTargetTime, this.CatchTargetTime, DEFENSE_ACTION_BASE.None);
            }
            if (this.CatchPlayerPosition != this.FumblePlayer)
            {
                // If another infielder takes the ball, the fumbler's detail type goes back to 0.
                // If an outfielder takes it, the fumbler is sent to the Relay base to act as the
                // relay man.
                if (Utility.IsInFielder(this.CatchPlayerPosition))
                {
                    this.GetDefensePlayer(this.FumblePlayer).m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 0);
                    // If the new catcher was rushing to cover a base, the pitcher takes over that
                    // base by copying the catcher's ActionBase. A fumbling pitcher starts covering
                    // only after Fumble_Delay; otherwise the pitcher covers at once and the
                    // fumbler just follows the ball.
                    if (this.GetDefensePlayer(this.CatchPlayerPosition).CurAction == DEFENSE_ACTION.eDR_BASE_FAST_COVER)
                    {
                        if (this.FumblePlayer == E_PLAYER_POSITION.ePP_P)
                        {
                            this.GetDefensePlayer(E_PLAYER_POSITION.ePP_P).MyBase = this.GetDefensePlayer(this.CatchPlayerPosition).ActionBase;
                            this.GetDefensePlayer(E_PLAYER_POSITION.ePP_P).ActionBase = this.GetDefensePlayer(this.CatchPlayerPosition).ActionBase;
                            this.GetDefensePlayer(E_PLAYER_POSITION.ePP_P).ForceNextAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER, Vector3.zero, this.CatchErrorTargetTime + DefenseConst_No_TBL.Fumble_Delay, -1f, DEFENSE_ACTION_BASE.None);
                        }
                        else
                        {
                            this.GetDefensePlayer(E_PLAYER_POSITION.ePP_P).MyBase = this.GetDefensePlayer(this.CatchPlayerPosition).ActionBase;
                            this.GetDefensePlayer(E_PLAYER_POSITION.ePP_P).ActionBase = this.GetDefensePlayer(this.CatchPlayerPosition).ActionBase;
                            this.GetDefensePlayer(E_PLAYER_POSITION.ePP_P).SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
                            this.GetDefensePlayer(this.FumblePlayer).ForceNextAction(DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW, this.BallCatchTargetPosition, this.CatchErrorTargetTime + DefenseConst_No_TBL.Fumble_Delay, this.CatchTargetTime, DEFENSE_ACTION_BASE.None);
                        }
                    }
                    else
                    {
                        this.GetDefensePlayer(this.FumblePlayer).ForceNextAction(DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW, this.BallCatchTargetPosition, this.CatchErrorTargetTime + DefenseConst_No_TBL.Fumble_Delay, this.CatchTargetTime, DEFENSE_ACTION_BASE.None);
                    }
                }
                else
                {
                    this.GetDefensePlayer(this.FumblePlayer).m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 1);
                    this.GetDefensePlayer(this.FumblePlayer).MyBase = DEFENSE_ACTION_BASE.Relay;
                    this.GetDefensePlayer(this.FumblePlayer).ActionBase = DEFENSE_ACTION_BASE.Relay;
                    this.GetDefensePlayer(this.FumblePlayer).ForceNextAction(DEFENSE_ACTION.eDR_RELAY, this.BallCatchTargetPosition, this.CatchErrorTargetTime + DefenseConst_No_TBL.Fumble_Delay, this.CatchTargetTime, DEFENSE_ACTION_BASE.None);
                }
            }
            // Every outfielder except the catcher queues a follow action toward the catch point,
            // timed to CatchTargetTime.
            float time = this.CatchTargetTime;
            Vector3 detailDir = this.BallCatchTargetPosition;
            if (this.CatchPlayerPosition != E_PLAYER_POSITION.ePP_LF)
            {
                this.GetDefensePlayer(E_PLAYER_POSITION.ePP_LF).PushNextAction(DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW, detailDir, time, false);
            }
            if (this.CatchPlayerPosition != E_PLAYER_POSITION.ePP_CF)
            {
                this.GetDefensePlayer(E_PLAYER_POSITION.ePP_CF).PushNextAction(DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW, detailDir, time, false);
            }
            if (this.CatchPlayerPosition != E_PLAYER_POSITION.ePP_RF)
            {
                this.GetDefensePlayer(E_PLAYER_POSITION.ePP_RF).PushNextAction(DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW, detailDir, time, false);
            }
            // Records the final catcher for later judging.
            this.m_CatchPlayer_ForJudge = this.CatchPlayerPosition;
            return;
        }
        // This is the outfield fumble path. As in the infield branch, a fumbler who recovers the
        // ball waits Fumble_Delay, while another outfielder gets a direct SetAction.
        if (this.CatchPlayerPosition == this.FumblePlayer)
        {
            this.GetDefensePlayer(this.CatchPlayerPosition).ForceNextAction(DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL, this.BallCatchTargetPosition, this.CatchErrorTargetTime + DefenseConst_No_TBL.Fumble_Delay, this.CatchTargetTime, DEFENSE_ACTION_BASE.None);
        }
        else
        {
            this.GetDefensePlayer(this.CatchPlayerPosition).SetAction(DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL, this.BallCatchTargetPosition, this.CatchTargetTime, DEFENSE_ACTION.eDR_NONE);
        }
        Vector3 landingPos = this.BallCatchTargetPosition;
        landingPos.y = 0f;
        // The catch is classified by the ground distance from base position 2 to the catch point.
        // For example, a distance of 30 against a Long_Hit_Dist of 40 gives OutfieldHit_Short,
        // while 45 gives Long.
        if (Vector3.Distance(Utility.GetBasePos(2), landingPos) <= DefenseConst_No_TBL.Long_Hit_Dist)
        {
            this.HitBallCatchType = HITBALL_CATCH_TYPE.OutfieldHit_Short;
        }
        else
        {
            this.HitBallCatchType = HITBALL_CATCH_TYPE.OutfieldHit_Long;
        }
        // Clears recorded diving-catch failures before the catcher selection is applied again.
        this.DivingCatch_Fail_Dictionary.Clear();
        this.Setting_AfterCatchPlayerSelect(true);
    }

    /// <summary>
    /// FumblePlay, FumblePlayer and the fumble ball are set before any timing is computed, because
    /// SettingAfterFumbleBall reads them. The fumbler's own recovery time starts at
    /// CatchErrorTargetTime plus Fumble_Delay from its TargetPosition and becomes the time to beat.
    /// </summary>
    public void MakeDefenseSenario_FumbleBall(E_PLAYER_POSITION ErrorPlayer, BallPhysics Ball, float fErrorTime)
    {
        this.FumblePlay = true;
        this.FumblePlayer = ErrorPlayer;
        E_PLAYER_POSITION errorPosition = ErrorPlayer;
        this.CreateFumbleBall();
        float errorBackupTime = this.CheckBackupTime(Ball, errorPosition, this.CatchErrorTargetTime + DefenseConst_No_TBL.Fumble_Delay, this.GetDefensePlayer(errorPosition).TargetPosition);
        if (GameUtil.IsInFielder(errorPosition))
        {
            this.CatchPlayerPosition = errorPosition;
            this.CatchTargetTime = errorBackupTime;
            // Walks the enum values from ePP_P to ePP_RF, skipping the catcher and the fumbler.
            for (E_PLAYER_POSITION fielder = E_PLAYER_POSITION.ePP_P; fielder <= E_PLAYER_POSITION.ePP_RF; fielder++)
            {
                if (fielder == E_PLAYER_POSITION.ePP_C || fielder == errorPosition)
                {
                    continue;
                }
                DefenseAI defenseAI = this.GetDefensePlayer(fielder);
                // Estimates where each fielder is at fErrorTime: the distance it can cover while
                // accelerating, capped at its planned move, taken along the line from its original
                // position to its target. For example, a reach of 6 against a move of 4 places it
                // at the target.
                float reachDist = defenseAI.Calc_ReachDist_WithAccelerate(fErrorTime, -1f);
                float moveDist = Vector3.Distance(defenseAI.TargetPosition, defenseAI.OrigPosition);
                if (reachDist > moveDist)
                {
                    reachDist = moveDist;
                }
                Vector3 moveDir = defenseAI.TargetPosition - defenseAI.OrigPosition;
                Vector3 detailPosition = Vector3.Normalize(moveDir) * reachDist + defenseAI.OrigPosition;
                float backupTime = this.CheckBackupTime(Ball, fielder, fErrorTime, detailPosition);
                // While the fumbler still holds the job, a rival must be faster by more than
                // Fumble_Orig_Catch_Time_Diff, so with the fumbler at 2.0 and a margin of 0.3, a
                // time of 1.8 loses and 1.6 wins. After that, any strictly faster time replaces
                // the current catcher.
                if (backupTime < this.CatchTargetTime)
                {
                    if (this.CatchPlayerPosition != errorPosition)
                    {
                        this.CatchPlayerPosition = fielder;
                        this.CatchTargetTime = backupTime;
                    }
                    else if (backupTime + DefenseConst_No_TBL.Fumble_Orig_Catch_Time_Diff < this.CatchTargetTime)
                    {
                        this.CatchTargetTime = backupTime;
                        this.CatchPlayerPosition = fielder;
                    }
                }
            }
            this.SettingAfterFumbleBall();
            return;
        }
        // For an outfield fumble, only the other outfielders compete. They start from their
        // current Position at time 0, with no margin over the fumbler.
        this.CatchPlayerPosition = errorPosition;
        this.CatchTargetTime = errorBackupTime;
        for (E_PLAYER_POSITION outfielder = E_PLAYER_POSITION.ePP_LF; outfielder <= E_PLAYER_POSITION.ePP_RF; outfielder++)
        {
            if (outfielder != errorPosition)
            {
                float backupTime = this.CheckBackupTime(Ball, outfielder, 0f, this.GetDefensePlayer(outfielder).Position);
                if (backupTime < this.CatchTargetTime)
                {
                    this.CatchTargetTime = backupTime;
                    this.CatchPlayerPosition = outfielder;
                }
            }
        }
        this.SettingAfterFumbleBall();
    }

    /// <summary>
    /// The catcher and pitcher watch the ball, and 1B and 3B cover their bases. A non-negative
    /// LRValue sends 2B to follow the ball while SS covers second; a negative value swaps those two
    /// roles.
    /// </summary>
    public void HomeRunDefenseSetup(Vector3 pos, float fTime)
    {
        this.GetDefensePlayer(E_PLAYER_POSITION.ePP_C).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
        this.GetDefensePlayer(E_PLAYER_POSITION.ePP_P).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
        this.GetDefensePlayer(E_PLAYER_POSITION.ePP_1B).ActionBase = DEFENSE_ACTION_BASE.Base1;
        this.GetDefensePlayer(E_PLAYER_POSITION.ePP_1B).SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
        this.GetDefensePlayer(E_PLAYER_POSITION.ePP_3B).ActionBase = DEFENSE_ACTION_BASE.Base3;
        this.GetDefensePlayer(E_PLAYER_POSITION.ePP_3B).SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
        if (this.gameInfo.LRValue >= 0f)
        {
            this.GetDefensePlayer(E_PLAYER_POSITION.ePP_2B).SetAction(DEFENSE_ACTION.eDR_OUTFIELDER_HOMERUN_FOLLOW, pos, fTime, DEFENSE_ACTION.eDR_NONE);
            this.GetDefensePlayer(E_PLAYER_POSITION.ePP_SS).ActionBase = DEFENSE_ACTION_BASE.Base2;
            this.GetDefensePlayer(E_PLAYER_POSITION.ePP_SS).SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
        }
        else
        {
            this.GetDefensePlayer(E_PLAYER_POSITION.ePP_SS).SetAction(DEFENSE_ACTION.eDR_OUTFIELDER_HOMERUN_FOLLOW, pos, fTime, DEFENSE_ACTION.eDR_NONE);
            this.GetDefensePlayer(E_PLAYER_POSITION.ePP_2B).ActionBase = DEFENSE_ACTION_BASE.Base2;
            this.GetDefensePlayer(E_PLAYER_POSITION.ePP_2B).SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
        }
        // Only an outfielder with no current action is sent to follow the ball; one already acting
        // keeps its action.
        if (this.GetDefensePlayer(E_PLAYER_POSITION.ePP_LF).CurAction == DEFENSE_ACTION.eDR_NONE)
        {
            this.GetDefensePlayer(E_PLAYER_POSITION.ePP_LF).SetAction(DEFENSE_ACTION.eDR_OUTFIELDER_HOMERUN_FOLLOW, pos, fTime, DEFENSE_ACTION.eDR_NONE);
        }
        if (this.GetDefensePlayer(E_PLAYER_POSITION.ePP_CF).CurAction == DEFENSE_ACTION.eDR_NONE)
        {
            this.GetDefensePlayer(E_PLAYER_POSITION.ePP_CF).SetAction(DEFENSE_ACTION.eDR_OUTFIELDER_HOMERUN_FOLLOW, pos, fTime, DEFENSE_ACTION.eDR_NONE);
        }
        if (this.GetDefensePlayer(E_PLAYER_POSITION.ePP_RF).CurAction == DEFENSE_ACTION.eDR_NONE)
        {
            this.GetDefensePlayer(E_PLAYER_POSITION.ePP_RF).SetAction(DEFENSE_ACTION.eDR_OUTFIELDER_HOMERUN_FOLLOW, pos, fTime, DEFENSE_ACTION.eDR_NONE);
        }
        this.SetupPitcherLookHitBall();
    }
}
