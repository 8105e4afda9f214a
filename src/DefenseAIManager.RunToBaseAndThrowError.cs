/*
 * Handles three defender jobs: running to cover a base, judging whether a throw came too late to
 * beat a runner, and playing base-tag phases. Setting_RunTo_Base works out an arrival time from
 * distance over run speed plus a delay, applies it locally and repeats it to the network in
 * network games. Judge_ThrowPlayerError checks the recorded target runner's state at
 * ErrorJudgeBase and, on a late throw, charges ErrorJudgeThrowPlayer an error;
 * Jugde_ThrowPlayerError charges that player with no check. Setup_BaseTag sends a tag message,
 * then sets animator parameters and the defender's action for the given tag phase.
 */
#region NAMESPACES

using LitJson;
using UnityEngine;

#endregion

public partial class DefenseAIManager
{
    void Setting_RunTo_Base(DefenseAI Player, DEFENSE_ACTION_BASE TargetBase)
    {
        PlayerAIAttack runner = null;
        bool isBaseAhead = false;

        Vector3 TargetPos = Match.Utility.GetBasePos((int)TargetBase);
        float delayTime = 0;

        // While the catch motion plays, the delay starts as the time left until the catch ends.
        // For example, HitCatchDelayTime 2.3 with CurTime 2.0 gives 0.3, and the cover delay is
        // then added to that.
        if (Player.GetValueDelegate(DefenseValueType.OnCatchMotion))
        {
            delayTime = Player.HitCatchDelayTime - CurTime;
        }

        delayTime += DefenseConst_No_TBL.Base_Self_Cover_Delay;

        // A defender already in catch-delay-wait gets no delay at all, and this replaces the cover
        // delay added above too.
        if (Player.CurAction == DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT)
        {
            delayTime = 0f;
        }

        // isBaseAhead stays true unless a runner ahead is found who is not in base-catch-out
        // state. A runner who is out or has scored ends setup with no run at all.
        runner = GetBaseAheadRunner(TargetBase, false);
        isBaseAhead = true;

        if (runner != null)
        {
            if (runner.isOut || runner.isScore)
                return;

            if (!runner.isBaseCatchOutState)
                isBaseAhead = false;
        }

        // Absolute arrival time stored in BaseReachTargetTime. For example, distance 18, speed 6,
        // delay 0.5 and CurTime 10 give 10 + 3 + 0.5 = 13.5.
        BaseReachTargetTime = CurTime + UnityEngine.Vector3.Distance(Player.Position, TargetPos) / Player.DefenseRunSpeed + delayTime;

        Setup_Defender_RunTo_Base(CatchPlayerPosition, Player.Position, TargetBase, BaseReachTargetTime, delayTime, E_PLAYER_POSITION.ePP_NONE, !isBaseAhead);
        // The local setup always runs; the network message carries the same arguments so the peer
        // can repeat it.
        if (gameMgr.isNetworkGame)
        {
            Match.Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_RUN_TO_BASE(CatchPlayerPosition, Player.Position, TargetBase, BaseReachTargetTime, delayTime, E_PLAYER_POSITION.ePP_NONE, !isBaseAhead);
        }
    }

    public void Jugde_ThrowPlayerError()
    {
        DefenseAI player = GetDefensePlayer(ErrorJudgeThrowPlayer);
        if (player == null)
        {
            return;
        }
        player.AddCurrentTurnErrorCount();
    }

    public E_PLAYER_POSITION Judge_ThrowPlayerError(DefenseAI CatchPlayer, PlayerAIAttack runner)
    {
        E_PLAYER_POSITION A_Err;

        DefenseAI Player;

        bool PlayerError;

        PlayerError = false;

        // Judging applies only when a thrower and a target runner are recorded and the catcher is
        // acting on the judged base.
        if (ErrorJudgeThrowPlayer != E_PLAYER_POSITION.ePP_NONE && ThrowErrorJudgeTargetPlayer != null && ErrorJudgeBase == CatchPlayer.ActionBase)
        {
            // The runner handed in is the tracked one and has already reached base or scored, so
            // the throw was late.
            if (runner != null && runner == ThrowErrorJudgeTargetPlayer && (runner.isBaseReach || runner.isScore))
            {
                PlayerError = true;
            }
            else
            {
                var runState = ThrowErrorJudgeTargetPlayer.m_Player.runState;

                switch (ErrorJudgeBase)
                {
                    // At first, an error when the runner is neither running to first nor in the
                    // batter box, or is running to first but has already reached it.
                    case DEFENSE_ACTION_BASE.Base1:
                        if (runState != E_RUN_STATE.RunTo1B && runState != E_RUN_STATE.OnBatterBox)
                            PlayerError = true;
                        else if (runState == E_RUN_STATE.RunTo1B && ThrowErrorJudgeTargetPlayer.isBaseReach)
                            PlayerError = true;
                        break;
                    // At second, an error when the runner is beyond second, is returning to or
                    // standing on second or a later base, or has reached second while running to
                    // it.
                    case DEFENSE_ACTION_BASE.Base2:
                        if (runState == E_RUN_STATE.RunTo3B || runState == E_RUN_STATE.RunToH ||
                            runState == E_RUN_STATE.Return2B || runState == E_RUN_STATE.Return3B ||
                            runState == E_RUN_STATE.OnBase2B || runState == E_RUN_STATE.OnBase3B ||
                            runState == E_RUN_STATE.OnBaseH)
                            PlayerError = true;
                        else if (runState == E_RUN_STATE.RunTo2B && ThrowErrorJudgeTargetPlayer.isBaseReach)
                            PlayerError = true;
                        break;
                    case DEFENSE_ACTION_BASE.Base3:
                        if (runState == E_RUN_STATE.RunToH || runState == E_RUN_STATE.Return3B ||
                            runState == E_RUN_STATE.OnBase3B || runState == E_RUN_STATE.OnBaseH)
                            PlayerError = true;
                        else if (runState == E_RUN_STATE.RunTo3B && ThrowErrorJudgeTargetPlayer.isBaseReach)
                            PlayerError = true;
                        break;
                    // At home, an error only once the runner stands on home or has scored.
                    case DEFENSE_ACTION_BASE.BaseH:
                        if (runState == E_RUN_STATE.OnBaseH || ThrowErrorJudgeTargetPlayer.isScore)
                            PlayerError = true;
                        break;
                }
            }
        }

        // Returns ePP_NONE when there is no error, otherwise the thrower's position. The count is
        // added only if that defender exists.
        A_Err = E_PLAYER_POSITION.ePP_NONE;

        if (PlayerError)
        {
            A_Err = ErrorJudgeThrowPlayer;

            Player = GetDefensePlayer(A_Err);

            if (Player != null)
            {
                Player.AddCurrentTurnErrorCount();
            }
        }

        return A_Err;
    }
    
    public void Setup_BaseTag(E_PLAYER_POSITION tagPlayer, DEFENSE_ACTION_BASE tagBase, BASE_TAG_TYPE tagType)
    {
        DefenseAI Player;

        // Outside simulation time, the ball catch is finished before any tag work starts.
        if (!SIMULATION_TIME_BASE && !BallCatchDone)
        {
            CatchBall(false, false);
        }

        Player = GetDefensePlayer(tagPlayer);

        if (Player == null)
            return;

        // Tag type 0 and bases outside Base1..BaseH are ignored. The tag message below is sent
        // whether or not the game is networked.
        if (tagType == 0)
            return;

        if (tagBase < DEFENSE_ACTION_BASE.Base1 || tagBase > DEFENSE_ACTION_BASE.BaseH)
            return;

        Match.Instance.matchProtocol.OnSend_N_MATCH_TAG(tagPlayer, tagBase, tagType);

        int i;

        switch (tagType)
        {
            case BASE_TAG_TYPE.Base_Tag_Action_Start:
                // With float.MaxValue as its end time, the tag action stays open until a later
                // phase sets another action.
                Player.SetAction(DEFENSE_ACTION.eDR_TAG, UnityEngine.Vector3.zero, float.MaxValue);

                if (SIMULATION_TIME_BASE)
                {
                    Player.StartTime = CatchTargetTime;
                }

                UpdateBaseTag();
                break;
            case BASE_TAG_TYPE.Base_Tag_Wait:
                // The wait phase starts timing from now and plays the tag-wait animation.
                Player.StartTime = CurTime;

                Player.m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), (int)Player.TagType);

                Player.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartBaseTagWait.ToString());

                Player.AddValueDelegate(DefenseValueType.Catch, true);
                break;
            case BASE_TAG_TYPE.Base_Tag:
                Player.AddValueDelegate(DefenseValueType.Tag, true);

                Player.m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), (int)Player.TagType);

                Player.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartBaseTag.ToString(), true);

                // BaseCatchEndMotion is 1 when the turn may end, otherwise 0.
                i = 0;

                if (playerMgr.IsEnableTurnEnd())
                {
                    i = 1;
                }

                Player.m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.BaseCatchEndMotion.ToString(), i);

                Player.ResetValueDelegate();

                // After the tag, the defender waits to return to the original position, with the
                // action ending 0.5 s from now.
                Player.SetAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, Player.OrigPosition, 0.5f + CurTime);
                break;
            case BASE_TAG_TYPE.Base_Tag_Cancel:
                Player.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.ThrowReady.ToString(), true);

                // A cancel plays the throw-ready trigger and ends the wait at once.
                Player.SetAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, Player.OrigPosition, CurTime);
                break;
        }
    }


}
