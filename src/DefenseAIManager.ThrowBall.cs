/*
 * Launches a thrown ball from one fielder toward ThrowTargetPlayer and sets up every other
 * participant's reaction to it. ThrowBall spawns the ball through ballMgr, shifts its physics
 * clock by fForceTimeDiff (plus a motion-time correction during a move-catch) and derives
 * CatchTargetTime from the ball's flight time. That absolute time is shared state: runners heading
 * for the receiver's base are measured against it and the receiver is scheduled to catch at it. It
 * also records the thrower, catcher and catch type for judging, notifies the fielders, points the
 * camera and stands down relay and cut-man players. ThrowTargetPlayer must already be set before
 * the call.
 */
using UnityEngine;

public partial class DefenseAIManager
{
    public void ThrowBall(Vector3 StartPos, Vector3 dir, float LHValue, float speed, THROW_ERROR_TYPE ThrowError, E_PLAYER_POSITION throwPlayerRole, float fForceTimeDiff)
    {
        // An unknown thrower role returns before any state is changed.
        DefenseAI pThrowPlayer = GetDefensePlayer(throwPlayerRole);
        if (pThrowPlayer == null)
            return;

        // When LF, CF or RF throws, the other two of those three are switched to just watching the
        // ball; throws from any other role skip this.
        switch (throwPlayerRole)
        {
            case E_PLAYER_POSITION.ePP_LF:
                GetDefensePlayer(E_PLAYER_POSITION.ePP_CF).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
                GetDefensePlayer(E_PLAYER_POSITION.ePP_RF).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
                break;
            case E_PLAYER_POSITION.ePP_CF:
                GetDefensePlayer(E_PLAYER_POSITION.ePP_LF).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
                GetDefensePlayer(E_PLAYER_POSITION.ePP_RF).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
                break;
            case E_PLAYER_POSITION.ePP_RF:
                GetDefensePlayer(E_PLAYER_POSITION.ePP_LF).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
                GetDefensePlayer(E_PLAYER_POSITION.ePP_CF).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
                break;
        }
        Debug.LogWarningFormat("DefenseTimeSync ActionStartTime셋팅되지 않음!!! CurTime = {0} / GlobalTime = {1}", CurTime, GlobalTime);
        ThrowStartTime = CurTime;

        // Cleared before the new ball is made so the throw starts uncaught.
        BallCatchDone = false;
        // The last argument tells MakeThrowBall whether a move-catch is in progress.
        ballMgr.MakeThrowBall(StartPos, dir, LHValue, speed, CurMoveCatchType != MOVE_CATCH_TYPE.NONE);
        if (CurMoveCatchType != MOVE_CATCH_TYPE.NONE)
        {
            // During a move-catch the ball may leave before the throw motion has played, so
            // TimeCorrect is the time the motion would have finished. If ThrowActionStartTime is
            // 10.0, the chosen action time 0.5 and CurTime 10.7, fTimeDiff is 0.2 and is added to
            // fForceTimeDiff; an early throw gives a negative difference.
            float TimeCorrect = ThrowActionStartTime;  //모션이 실행되지 않고 공을 던진 경우 모션이 실행된 시간으로 보정
            int fThrowMotion = pThrowPlayer.FastThrowMotion;
            if (fThrowMotion == DefenseConst_No_TBL.GP_INFIELD_POSE_FASTTOSS_FRONT)
            {
                TimeCorrect += DefenseConst_No_TBL.Toss_Action_Time;
            }
            else if (fThrowMotion == 611 || fThrowMotion == 205)
            {
                // Motion ids 611 and 205 use the fast-throw duration; every other motion that is
                // not the front toss uses the normal one.
                TimeCorrect += DefenseConst_No_TBL.Fast_Throw_Action_Time;
            }
            else
            {
                TimeCorrect += DefenseConst_No_TBL.Normal_Throw_Action_Time;
            }
            float fTimeDiff = CurTime - TimeCorrect;   //모션시간보정에 의한 시간차
            fForceTimeDiff += fTimeDiff;
            Debug.LogFormat("ThrowActionStartTime : {0}  /  CurTime : {1}    /  TimeDiff : {2}", TimeCorrect, CurTime, fTimeDiff);
        }

        BallPhysics bPhysics = ballMgr.ballPhysics;
        // The same offset is passed to both the alive time and the action time of the ball's
        // physics.
        bPhysics.SetAliveTime(fForceTimeDiff);
        bPhysics.SetActionTime(fForceTimeDiff);

        // In the Control state the defender camera is checked with whether the batter's target
        // base is beyond first; otherwise the camera follows the ball object.
        if (gameMgr.GetGameState() == Match.StateType.Control)
        {
            gameMgr.gameCamera.CheckDefenderCamera(1 < playerMgr.batter.aiAttack.targetBase);
        }
        else
        {
            gameMgr.gameCamera.SetTarget(ballMgr.ballObject, false);
        }

        // The length of dir is the throw distance, so dir is expected to be unnormalized.
        float fTargetDist = Vector3.Distance(Vector3.zero, dir);
        // Flight time to a point Base_Catch_Dist short of the target, less the offset already
        // applied, then made absolute. If GetZPosTime returns 1.4, fForceTimeDiff is 0.2 and
        // CurTime is 10.7, CatchTargetTime becomes 11.9.
        float fCatchTime = ballMgr.ballPhysics.GetZPosTime(fTargetDist - DefenseConst_No_TBL.Base_Catch_Dist) - fForceTimeDiff;
        CatchTargetTime = fCatchTime + CurTime;
        CatchPlayerPosition = ThrowTargetPlayer;

        // Only High and LeftRight errors are judged as an error throw; any other error type is
        // judged as a normal throw.
        if (ThrowError == THROW_ERROR_TYPE.High || ThrowError == THROW_ERROR_TYPE.LeftRight)
            m_CatchType_ForJudge = BALL_CATCH_TYPE.ThrowBall_Error;
        else
            m_CatchType_ForJudge = BALL_CATCH_TYPE.ThrowBall;
        ThrowPlayer = throwPlayerRole;
        m_CatchPlayer_ForJudge = ThrowTargetPlayer;

        // List index j is treated as position value j + 1; every fielder except the intended
        // catcher, the thrower included, gets Event_BallThrow.
        for (int j = 0; j < m_DefensePlayerList.Length; j++)
        {
            if (j + 1 != (int)m_CatchPlayer_ForJudge)
            {
                m_DefensePlayerList[j].Event_BallThrow();
            }
        }

        // The judgement wait is keyed by the integer value of the receiver's ActionBase.
        playerMgr.SetJudgementWait((int)GetDefensePlayer(ThrowTargetPlayer).ActionBase);
        gameMgr.commentaryMgr.PlayCommentary(CommentatorSoundType.DefenderThrow, 0);

        if (ThrowTargetPlayer == E_PLAYER_POSITION.NONE)
            return;

        DefenseAI target = GetDefensePlayer(ThrowTargetPlayer);
        if (target == null)
            return;

        // For the base the receiver covers, the runner heading there is told the remaining flight
        // time through IsCompete and is limited to that base. A runner that is not forced, or is
        // returning to that base, and has neither reached it nor completed its move, is given the
        // throw reach motion.
        switch (target.ActionBase)
        {
            case DEFENSE_ACTION_BASE.Base1:
                {
                    E_PLAYER_POSITION RunningAttackAhead = playerMgr.runnerMgr.GetRunnerAheadToBase(1);
                    PlayerAIAttack RunningRunner = playerMgr.runnerMgr.GetRunner(RunningAttackAhead);
                    if (RunningRunner != null)
                    {
                        RunningRunner.IsCompete(CatchTargetTime - CurTime);
                        playerMgr.runnerMgr.SetLimitBaseRun(RunningRunner.m_Player.playerRole, 1);
                    }
                    if (RunningRunner != null && (!RunningRunner.isForce || RunningRunner.m_Player.runState == E_RUN_STATE.Return1B))
                    {
                        E_RUN_STATE runState = RunningRunner.m_Player.runState;
                        // At first base a runner still in RunTo1B is left alone; at second and
                        // third, RunTo counts toward the reached check instead.
                        if (runState != E_RUN_STATE.RunTo1B)
                        {
                            //러너가 도착한 상태에서 송구결정
                            bool bReached = (runState == E_RUN_STATE.OnBase1B || runState == E_RUN_STATE.Return1B) && RunningRunner.GetActionStatus() == AttackStatus.reach;
                            if (!bReached && !RunningRunner.m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()))
                            {
                                RunningRunner.SetThrowBaseReachMotion();
                            }
                        }
                    }
                }
                break;
            case DEFENSE_ACTION_BASE.Base2:
                {
                    E_PLAYER_POSITION RunningAttackAhead = playerMgr.runnerMgr.GetRunnerAheadToBase(2);
                    PlayerAIAttack RunningRunner = playerMgr.runnerMgr.GetRunner(RunningAttackAhead);
                    if (RunningRunner != null)
                    {
                        RunningRunner.IsCompete(CatchTargetTime - CurTime);
                        playerMgr.runnerMgr.SetLimitBaseRun(RunningRunner.m_Player.playerRole, 2);
                    }
                    if (RunningRunner != null && (!RunningRunner.isForce || RunningRunner.m_Player.runState == E_RUN_STATE.Return2B))
                    {
                        E_RUN_STATE runState = RunningRunner.m_Player.runState;
                        //러너가 도착한 상태에서 송구결정
                        bool bReached = (runState == E_RUN_STATE.RunTo2B || runState == E_RUN_STATE.OnBase2B || runState == E_RUN_STATE.Return2B) && RunningRunner.GetActionStatus() == AttackStatus.reach;
                        if (!bReached && !RunningRunner.m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()))
                        {
                            RunningRunner.SetThrowBaseReachMotion();
                        }
                    }
                }
                break;
            case DEFENSE_ACTION_BASE.Base3:
                {
                    E_PLAYER_POSITION RunningAttackAhead = playerMgr.runnerMgr.GetRunnerAheadToBase(3);
                    PlayerAIAttack RunningRunner = playerMgr.runnerMgr.GetRunner(RunningAttackAhead);
                    if (RunningRunner != null)
                    {
                        RunningRunner.IsCompete(CatchTargetTime - CurTime);
                        playerMgr.runnerMgr.SetLimitBaseRun(RunningRunner.m_Player.playerRole, 3);
                    }
                    if (RunningRunner != null && (!RunningRunner.isForce || RunningRunner.m_Player.runState == E_RUN_STATE.Return3B))
                    {
                        E_RUN_STATE runState = RunningRunner.m_Player.runState;
                        //러너가 도착한 상태에서 송구결정
                        bool bReached = (runState == E_RUN_STATE.RunTo3B || runState == E_RUN_STATE.OnBase3B || runState == E_RUN_STATE.Return3B) && RunningRunner.GetActionStatus() == AttackStatus.reach;
                        if (!bReached && !RunningRunner.m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()))
                        {
                            playerMgr.runnerMgr.SetLimitBaseRun(RunningRunner.m_Player.playerRole, 3);
                            RunningRunner.SetThrowBaseReachMotion();
                        }
                    }
                }
                break;
            case DEFENSE_ACTION_BASE.BaseH:
                {
                    // Home looks the runner up by its current target base rather than by the
                    // runner ahead, and only a non-forced runner can get the reach motion.
                    PlayerAIAttack RunningRunner = playerMgr.runnerMgr.GetRunnerByCurrentTargetBase(4, false);
                    if (RunningRunner != null)
                    {
                        RunningRunner.IsCompete(CatchTargetTime - CurTime);
                        playerMgr.runnerMgr.SetLimitBaseRun(RunningRunner.m_Player.playerRole, 4);
                    }
                    if (RunningRunner != null && !RunningRunner.isForce)
                    {
                        //러너가 도착한 상태에서 송구결정
                        bool bReached = RunningRunner.m_Player.runState == E_RUN_STATE.RunToH && RunningRunner.GetActionStatus() == AttackStatus.reach;
                        if (!bReached && !RunningRunner.m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()))
                        {
                            RunningRunner.SetThrowBaseReachMotion();
                        }
                    }
                }
                break;
        }

        // Without a move-catch the receiver's action follows the throw error: a jump catch for
        // High, a moving catch for LeftRight, otherwise a plain catch timed to CatchTargetTime.
        if (CurMoveCatchType == MOVE_CATCH_TYPE.NONE)
        {
            if (ThrowError == THROW_ERROR_TYPE.High)
            {
                target.SetAction(DEFENSE_ACTION.eDR_JUMP_CATCH_THROW_ERROR_BALL, Vector3.zero, CatchTargetTime, DEFENSE_ACTION.eDR_NONE);
            }
            else if (ThrowError == THROW_ERROR_TYPE.LeftRight)
            {
                target.SetAction(DEFENSE_ACTION.eDR_MOVE_CATCH_THROW_ERROR_BALL, Vector3.zero, CatchTargetTime, DEFENSE_ACTION.eDR_NONE);
            }
            else if (target.CurAction == DEFENSE_ACTION.eDR_ON_BASE
                || target.ActionBase == DEFENSE_ACTION_BASE.Relay
                || target.ActionBase == DEFENSE_ACTION_BASE.CutMan
                || !target.OnBaseCatch)
            {
                // A receiver already on base, acting as relay or cut-man, or not catching on base,
                // switches action at once.
                target.SetAction(DEFENSE_ACTION.eDR_CATCH_THROW_BALL, Vector3.zero, CatchTargetTime, DEFENSE_ACTION.eDR_NONE);
            }
            else
            {
                // Otherwise the catch is queued as the next action with a window opening 0.8
                // seconds before CatchTargetTime.
                target.ForceNextAction(DEFENSE_ACTION.eDR_CATCH_THROW_BALL, Vector3.zero, CatchTargetTime - 0.8f, CatchTargetTime, DEFENSE_ACTION_BASE.None);
            }
        }
        else
        {
            // During a move-catch the time is recomputed to the full target distance without
            // Base_Catch_Dist; the runner checks above already used the earlier, shorter value.
            fCatchTime = ballMgr.ballPhysics.GetZPosTime(fTargetDist) - fForceTimeDiff;
            CatchTargetTime = fCatchTime + CurTime;
        }

        // Throwers ordered before ePP_LF in the enum stop here.
        if (ThrowPlayer < E_PLAYER_POSITION.ePP_LF)
            return;

        // A relay player or home cut-man who is not the receiver of this throw is switched to just
        // watching the ball.
        E_PLAYER_POSITION relayPlayer = FindRelayPlayer(DEFENSE_ACTION.eDR_RELAY);
        if (relayPlayer != E_PLAYER_POSITION.NONE && relayPlayer != ThrowTargetPlayer)
        {
            GetDefensePlayer(relayPlayer).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
        }

        E_PLAYER_POSITION cutManPlayer = FindRelayPlayer(DEFENSE_ACTION.eDR_HOME_CUT_MAN);
        if (cutManPlayer != E_PLAYER_POSITION.NONE && cutManPlayer != ThrowTargetPlayer)
        {
            GetDefensePlayer(cutManPlayer).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
        }
    }
}
