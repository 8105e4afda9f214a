/*
 * Runs a defensive fielder's per-frame behaviour. OnUpdateAction first runs the shared head,
 * catch, run, throw and base-step updates, then advances a timed state machine keyed on CurAction.
 * Most states wait until the manager's CurTime passes ReachTime, then call SetAction for the next
 * state or fire animator triggers. SetupStandTurn and UpdateStandTurn share ReachTime and the
 * Ready value to pace how often the fielder turns to face the play. The Ready and Stop values also
 * act as once-only flags, so a state's one-shot work runs on a single frame.
 */
using Match;
using System;
using UnityEngine;


/// <summary>
/// 수비측 선수 관련 AI 부분.
/// </summary>
public partial class DefenseAI : PlayerAI
{
    /// <summary>
    /// Polls only while Ready is true and more than 1.5 s have passed since ReachTime. For example,
    /// with ReachTime 10.0 it first tries a turn once CurTime exceeds 11.5. It never forces the
    /// turn.
    /// </summary>
    private void UpdateStandTurn()
    {
        if (this.GetValueDelegate(DefenseValueType.Ready) && 1.5f + this.ReachTime < this.m_Manager.CurTime)
        {
            this.SetupStandTurn(false);
        }
    }

    /// <summary>
    /// Facing rules in order. On a foul, face the ball's impact position until the catch is done,
    /// then the catcher. On a homerun or ground double, face the impact position. Otherwise face
    /// the catcher once the ball is caught, or the catcher's target position before that.
    /// </summary>
    private Vector3 GetTurnTargetPos()
    {
        Vector3 result;
        if (this.m_Manager.gameInfo.isFoul)
        {
            if (!this.m_Manager.BallCatchDone)
            {
                result = this.m_Manager.ballMgr.ballPhysics.GetImpactPosition(0);
            }
            else
            {
                result = this.m_Manager.CatcherPos;
            }
        }
        else if (gameMgr.gameInfo.hitResult == HitResult.Homerun || gameMgr.gameInfo.hitResult == HitResult.GroundDouble)
        {
            result = this.m_Manager.ballMgr.ballPhysics.GetImpactPosition(0);
        }
        else if (this.m_Manager.BallCatchDone)
        {
            result = this.m_Manager.CatcherPos;
        }
        else
        {
            result = this.m_Manager.CatcherTargetPos;
        }
        // Height is dropped so that direction vectors built against the flattened foot position
        // stay horizontal.
        result.y = 0f;
        return result;
    }

    /// <summary>
    /// Picks a turn animation from the direction and signed angle toward GetTurnTargetPos, then
    /// starts the body rotation.
    /// </summary>
    public void SetupStandTurn(bool bForce = false)
    {
        Vector3 turnTargetPos = this.GetTurnTargetPos();
        float fAngle = 0f;
        BALL_CATCH_DIRECTION direction = this.Is_Forehand_Or_BackHand_Or_Front_Or_Back2(turnTargetPos - this.m_Player.GetFootStepPos_YZero(), out fAngle);
        // A NaN angle aborts before any animator change. ReachTime is then left untouched, so
        // UpdateStandTurn will try again on the next frame.
        if (float.IsNaN(fAngle))
        {
            return;
        }
        Vector3 footStepPos = this.m_Player.GetFootStepPos();
        footStepPos.y = 0f;
        int turnType;
        switch (direction)
        {
            case BALL_CATCH_DIRECTION.Front:
            case BALL_CATCH_DIRECTION.ForeHand:
            case BALL_CATCH_DIRECTION.BackHand:
                // Small front or side turns are skipped unless bForce is set. This return also
                // skips the ReachTime stamp at the end, so polling continues every frame until the
                // angle grows.
                if (Mathf.Abs(fAngle) < DefenseConst_No_TBL.Stand_Turn_Minimum_Angle && !bForce)
                {
                    return;
                }
                // Turn types: a non-negative angle gives 1 (small) or 2 (big), and a negative
                // angle gives 4 or 5. For example, if Stand_Turn_Big_Turn_Angle were 90, an angle
                // of 30 gives 1 and -120 gives 5.
                if (fAngle >= 0f)
                {
                    turnType = (Mathf.Abs(fAngle) < DefenseConst_No_TBL.Stand_Turn_Big_Turn_Angle) ? 1 : 2;
                }
                else
                {
                    turnType = (Mathf.Abs(fAngle) < DefenseConst_No_TBL.Stand_Turn_Big_Turn_Angle) ? 4 : 5;
                }
                // The turn type is written before StartTurn fires, so the transition that trigger
                // starts can read it.
                this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.TurnType.ToString(), turnType);
                this.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartTurn.ToString(), false, 0);
                this.Rotator.SetRotate(turnTargetPos - footStepPos, 0.5f, 0.1f);
                // Clearing Ready stops UpdateStandTurn from starting another turn while this one
                // plays.
                this.AddValueDelegate(DefenseValueType.Ready, false);
                break;
            // Back turns have no minimum-angle check, so they always play, with type 3 for a
            // non-negative angle and 6 otherwise.
            case BALL_CATCH_DIRECTION.Back:
                turnType = (fAngle >= 0f) ? 3 : 6;
                this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.TurnType.ToString(), turnType);
                this.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartTurn.ToString(), false, 0);
                this.Rotator.SetRotate(turnTargetPos - footStepPos, 0.5f, 0.1f);
                this.AddValueDelegate(DefenseValueType.Ready, false);
                break;
        }
        // Direction values without a case also reach this line, which restarts the 1.5 s wait in
        // UpdateStandTurn.
        this.ReachTime = this.m_Manager.CurTime;
    }

    private void OnUpdateAction()
    {
        // Without the player, its scene object or the manager, no update runs at all.
        if (this.m_Player == null)
        {
            return;
        }
        if (this.m_Player.playerObject == null)
        {
            return;
        }
        if (this.m_Manager == null)
        {
            return;
        }
        // These shared updates run every frame before, and regardless of, the state-specific logic
        // below.
        this.UpdateHeadLookAt();
        this.UpdateCatch();
        this.UpdateRunAndStop();
        this.UpdateThrow();
        this.UpdateBaseStep();
        switch (this.CurAction)
        {
            case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
            case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
                {
                    // Base cover starts once StartTime is reached, gated by bStart so it is set up
                    // only while bStart is false.
                    if (!this.bStart && this.m_Manager.CurTime >= this.StartTime)
                    {
                        this.SetUpBaseCover();
                    }
                    // Fast covers move on to reaching the base once ReachTime passes. This is
                    // checked even before the cover has started.
                    if (this.ReachTime < this.m_Manager.CurTime)
                    {
                        this.SetAction(DEFENSE_ACTION.eDR_BASE_REACHING, UnityEngine.Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
                    }
                    break;
                }
            // Slow covers only start the cover here and make no timed transition in this method.
            case DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN:
            case DEFENSE_ACTION.eDR_BASE_SLOW_WALK_COVER:
                {
                    if (!this.bStart && this.m_Manager.CurTime >= this.StartTime)
                    {
                        this.SetUpBaseCover();
                    }
                    break;
                }
            case DEFENSE_ACTION.eDR_BASE_REACHING:
                {
                    // Reaching, reach end and on base form a chain, each step waiting for
                    // ReachTime to pass.
                    if (this.ReachTime < this.m_Manager.CurTime)
                    {
                        this.SetAction(DEFENSE_ACTION.eDR_BASE_REACH_END, UnityEngine.Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
                    }
                    break;
                }
            case DEFENSE_ACTION.eDR_BASE_REACH_END:
                {
                    if (this.ReachTime < this.m_Manager.CurTime)
                    {
                        this.SetAction(DEFENSE_ACTION.eDR_ON_BASE, UnityEngine.Vector3.zero, -1f, this.CurAction);
                    }
                    break;
                }
            case DEFENSE_ACTION.eDR_BASE_CLEAR:
                {
                    // After clearing a base, the fielder only begins turning toward the play once
                    // ReachTime has passed.
                    if (this.m_Manager.CurTime > this.ReachTime)
                    {
                        this.UpdateStandTurn();
                    }
                    break;
                }
            case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
            case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
                {
                    if (this.ReachTime < this.m_Manager.CurTime)
                    {
                        this.SetAction(DEFENSE_ACTION.eDR_BASE_ROAMING, UnityEngine.Vector3.zero, -1f, this.CurAction);
                    }
                    break;
                }
            case DEFENSE_ACTION.eDR_BASE_ROAMING:
                {
                    this.UpdateStandTurn();
                    break;
                }
            case DEFENSE_ACTION.eDR_ON_BASE:
                {
                    this.UpdateStandTurn();
                    // The fielder leaves the base only if all three hold: they are not the throw
                    // target, they are not set to catch a throw next, and another player is on
                    // MyBase.
                    if (this.m_Manager.ThrowTargetPlayer != this.m_Player.playerRole && this.ForcedNextAction != DEFENSE_ACTION.eDR_CATCH_THROW_BALL && DefenseAIUtility.SomeoneOnBase(this.MyBase))
                    {
                        this.SetAction(DEFENSE_ACTION.eDR_BASE_CLEAR, UnityEngine.Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
                    }
                    break;
                }
            case DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT:
            case DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_STEP:
                {
                    // Runner checks begin only after the delay ends, then run every frame.
                    if (this.m_Manager.CurTime > this.ReachTime)
                    {
                        this.Update_CheckMoveRunner();
                    }
                    break;
                }
            case DEFENSE_ACTION.eDR_SLOW_DOWN:
                {
                    // Within 3 units of m_TargetPos, the stop runs once, guarded by Stop.
                    // StartStep is reset first so a pending step cannot fire over the Wait
                    // trigger.
                    if (UnityEngine.Vector3.Distance(this.m_TargetPos, this.m_Player.GetFootStepPos()) >= 3f || this.GetValueDelegate(DefenseValueType.Stop))
                    {
                        break;
                    }
                    this.AddValueDelegate(DefenseValueType.Stop, true);
                    this.m_Player.parameter.ResetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartStep.ToString());
                    this.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Wait.ToString(), false, 0);
                    break;
                }
            case DEFENSE_ACTION.eDR_1B_SITUATION_END_THROW:
                {
                    // Once ReachTime passes, the ball is put in the throw hand a single time, with
                    // Ready as the guard.
                    if (this.m_Manager.CurTime <= this.ReachTime || this.GetValueDelegate(DefenseValueType.Ready))
                    {
                        break;
                    }
                    this.AddValueDelegate(DefenseValueType.Ready, true);
                    this.ballMgr.CatchTheBall(this.m_Player.playerThrowHand);
                    break;
                }
            case DEFENSE_ACTION.eDR_1B_CATCH_GO_DUGOUT:
                {
                    // The walk to the dugout is set up once, guarded by Stop.
                    if (this.m_Manager.CurTime <= this.ReachTime || this.GetValueDelegate(DefenseValueType.Stop))
                    {
                        break;
                    }
                    this.AddValueDelegate(DefenseValueType.Stop, true);
                    // The destination is a random point on a fixed segment, mirrored in x for the
                    // other dugout side. A random value of 0.5 gives (27.5, 0, 7.5), or (-27.5, 0,
                    // 7.5) on the other side.
                    if (Match.Utility.Is1BDugOut(this.m_Player.isHomeTeam))
                    {
                        this.m_TargetPos = UnityEngine.Vector3.Lerp(new UnityEngine.Vector3(25f, 0f, 5f), new UnityEngine.Vector3(30f, 0f, 10f), UnityEngine.Random.Range(0f, 1f));
                    }
                    else
                    {
                        this.m_TargetPos = UnityEngine.Vector3.Lerp(new UnityEngine.Vector3(-25f, 0f, 5f), new UnityEngine.Vector3(-30f, 0f, 10f), UnityEngine.Random.Range(0f, 1f));
                    }
                    INNING_END_EMOTION_TYPE inningEndEmotionType = Match.Utility.GetInningEndEmotionType(this.gameMgr.gameInfo.homeScore, this.gameMgr.gameInfo.awayScore, this.gameMgr.gameInfo.inningScore, this.m_Player.isHomeTeam, this.gameMgr.gameInfo.inning);
                    int iEndType = 0;
                    E_DEF_ANIMATOR_TRIGGER eEndTrigger = E_DEF_ANIMATOR_TRIGGER.SituationEnd;
                    // Only the fielder recorded as having made the catch asks for a score-based
                    // end motion. Everyone else keeps end type 0.
                    if (this.m_Manager.CatchPlayerPosition == this.m_Player.playerRole)
                    {
                        Match.Utility.Get1BEndMotionType(inningEndEmotionType, out eEndTrigger, out iEndType);
                    }
                    // The fallback picks 12 when Random.Range(0, 2) exceeds 1, and 13 otherwise,
                    // which is roughly an even split.
                    if (iEndType == 0)
                    {
                        eEndTrigger = E_DEF_ANIMATOR_TRIGGER.SituationEnd;
                        float fRan = UnityEngine.Random.Range(0f, 2f);
                        if (fRan > 1f)
                        {
                            iEndType = 12;
                        }
                        else
                        {
                            iEndType = 13;
                        }
                    }
                    // Rotation is measured from m_vOrigPos, not from the current foot position.
                    this.Rotator.SetRotate(this.m_TargetPos - this.m_vOrigPos, 1f, -1f);
                    // If Get1BEndMotionType chose a trigger other than SituationEnd, no trigger is
                    // fired here.
                    if (eEndTrigger == E_DEF_ANIMATOR_TRIGGER.SituationEnd)
                    {
                        this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.SituationEndType.ToString(), iEndType);
                        this.m_Player.parameter.SetParameterTRIGGER(eEndTrigger.ToString(), true, 0);
                    }
                    break;
                }
            case DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL:
            case DEFENSE_ACTION.eDR_GIVEUP_BASE:
                {
                    // These states only keep the fielder turned toward the play.
                    this.UpdateStandTurn();
                    break;
                }
            case DEFENSE_ACTION.eDR_GIVEUP:
                {
                    // Once ReachTime passes, movement delegates are dropped and the stop-run
                    // animation plays a single time, guarded by Stop.
                    if (this.m_Manager.CurTime <= this.ReachTime || this.GetValueDelegate(DefenseValueType.Stop))
                    {
                        break;
                    }
                    this.ResetMoveDelegate();
                    this.AddValueDelegate(DefenseValueType.Stop, true);
                    this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 1);
                    this.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), false, 0);
                    break;
                }
            case DEFENSE_ACTION.eDR_PITCHER_CATCHER_DELAY:
                {
                    // After the delay, TryNextAction is called every frame while this state
                    // remains current.
                    if (this.m_Manager.CurTime > this.ReachTime)
                    {
                        this.TryNextAction();
                    }
                    break;
                }
            default:
                {
                    break;
                }
        }
    }
}
