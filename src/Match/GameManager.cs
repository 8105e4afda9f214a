/*
 * Applies the outcome of plays to the match in this part of the game manager: it rules base
 * runners out or safe, records steal choices and their start delays, rebuilds runners whose player
 * IDs no longer match, and re-sends match status for the current game state. OnJudgeRunnerOut
 * reads gameInfo flags such as isSteal, holdBase, hitResult and stealInfo, which SetStealToggle
 * and other play code fill in. The same gameInfo feeds the score board, the turn result UI, effect
 * sounds and commentary. Only after the calls to sound, UI and commentary does it hand the
 * runner's movement to playerMgr and tell defenseAIMgr.
 */
using UnityEngine;

namespace Match
{
    /// <summary>
    /// 게임 매니저
    /// </summary>
    public partial class GameManager
    {
        /// <summary> 베이스런너 판정 </summary>
        public void OnJudgeRunnerOut(E_PLAYER_POSITION position, bool isOut)
        {
            // An unknown position or a base with no runner ends the call with no state change, so
            // no out is counted and no sound is played.
            PlayerAIAttack runner = playerMgr.runnerMgr.GetRunner(position);
            if (runner == null)
                return;

            if (runner.isOut == true)
                Debug.LogError("");

            // The flag is set before any other step, so playerMgr.GetOutRunnerCount below already
            // includes this runner when it counts.
            runner.SetOut(isOut);

            if (isOut == true)  //아웃
            {
                //응원가 정지  
                gameSound.StopCheer(1f);

                // The out count is raised before the score board is refreshed, so the board shows
                // the new count.
                gameInfo.IncOutCount();
                gameInterface.OnRefreshScoreBoard();
                gameInfo.turnResult = TurnResult.Out;
                gameInterface.OnTurnResult(gameInfo.turnResult, null);

                // Base 4 is home, so a play at the plate gets its own umpire call sound.
                if (runner.targetBase == 4)    //타겟베이스가 홈
                {
                    gameSound.PlaySound(EffectSoundType.CallHomeOut);
                }
                else
                {
                    gameSound.PlaySound(EffectSoundType.CallOut);
                }

                // The count includes this runner, so 1 means the first out of the play and 2 means
                // a second runner was also put out, which gets the double play commentary.
                int outRunnerCount = playerMgr.GetOutRunnerCount();
                if (outRunnerCount == 1)
                {
                    // Only the first matching case plays. A failed steal wins over a hold
                    // judgement, and FlyOut only counts when isFoul is also set. Other first-out
                    // plays get no commentary.
                    if (gameInfo.isSteal == true)
                    {
                        commentaryMgr.PlayCommentary(CommentatorSoundType.StealFail);
                    }
                    else if (gameInfo.holdBase != BaseType.Max)
                    {
                        commentaryMgr.PlayCommentary(CommentatorSoundType.HoldJudge);
                    }
                    else if (gameInfo.hitResult == HitResult.FlyOut && gameInfo.isFoul == true)
                    {
                        commentaryMgr.PlayCommentary(CommentatorSoundType.FoulFlyOut);//파울
                    }
                    else if (gameInfo.hitResult == HitResult.GroundBall)
                    {
                        commentaryMgr.PlayCommentary(CommentatorSoundType.DefenderThrowResult);
                    }
                }
                else if (outRunnerCount == 2)  //더블 플레이 
                {
                    Debug.LogWarningFormat("", gameInfo.inning, gameInfo.inningType != 0 ? "" : "", gameInfo.outCount);
                    commentaryMgr.PlayCommentary(CommentatorSoundType.DoublePlay);
                }
            }
            else //세이프
            {
                // On a safe call the out count is left as is.
                gameInfo.turnResult = TurnResult.Safe;

                Player runnerPlayer = null;
                // Commentary is played only while no runner on this play has been put out.
                if (playerMgr.GetOutRunnerCount() == 0)
                {
                    if (gameInfo.isSteal == true)
                    {
                        // Success commentary plays only if the runner's own base has its steal
                        // flag set in stealInfo. Only then is the player passed to OnTurnResult;
                        // in every other case null is passed.
                        if ((position == E_PLAYER_POSITION.ePP_RUNNER_1B && gameInfo.stealInfo.steal1Bto2B == true)
                            || (position == E_PLAYER_POSITION.ePP_RUNNER_2B && gameInfo.stealInfo.steal2Bto3B == true)
                            || (position == E_PLAYER_POSITION.ePP_RUNNER_3B && gameInfo.stealInfo.steal3BtoHome == true))
                        {
                            commentaryMgr.PlayCommentary(CommentatorSoundType.StealSuccess);
                            runnerPlayer = runner.m_Player;
                        }
                    }
                    else if (gameInfo.holdBase != BaseType.Max)
                    {
                        commentaryMgr.PlayCommentary(CommentatorSoundType.HoldJudge);
                    }
                }

                gameInterface.OnTurnResult(gameInfo.turnResult, runnerPlayer);

                if (runner.targetBase == 4)    //타겟베이스가 홈
                {
                    gameSound.PlaySound(EffectSoundType.CallHomeSafe);
                }
                else
                {
                    gameSound.PlaySound(EffectSoundType.CallSafe);
                }
            }

            // The turn result and sounds come first, and then movement starts toward targetBase;
            // isCompete is passed through as read from the runner.
            playerMgr.JudgeRunnerOut(isOut, runner.targetBase, runner.isCompete);    // 이동 시작

            //대기로 변경해서 baserun을 catch하지 않도록 한다.
            defenseAIMgr.OnRunnerOut(isOut);
        }

        /// <summary> 도루 토글 </summary>
        public void SetStealToggle(E_PLAYER_POSITION position, bool steal)
        {
            // Stays 0 when steal is false, so a cleared toggle also clears the stored delay for
            // that base.
            float delayTime = 0f;

            if (steal == true)
            {
                Player stealer = playerMgr.GetPlayer(position);

                if (stealer != null)
                {
                    // The base delay comes from Utility and depends on whether the attacking team
                    // is AI and on the stealer's speed.
                    delayTime = Utility.GetRandomStealDelayTime(attackTeam.isAI, stealer.playerStatus.GetStatus(PlayerStatusType.C_Speed));

                    if (defenseTeam.catcher != null)
                    {
                        // Positive when the catcher's defense is above the runner's speed.
                        // Example: defense 80 and speed 60 give 20.
                        float statRate = defenseTeam.catcher.playerStatus.GetStatus(PlayerStatusType.C_Defense) - stealer.playerStatus.GetStatus(PlayerStatusType.C_Speed);

                        // The catcher's edge must be greater than StatCompareMin before any offset
                        // is added. A runner as fast as the catcher or faster keeps the base
                        // delay.
                        if (statRate > GameConfigTBL.GetData(GameConfigType.StatCompareMin))
                        {
                            statRate = Mathf.Min(statRate, GameConfigTBL.GetData(GameConfigType.StatCompareMax));
                            // Caps the edge at StatCompareMax and turns it into a 0..1 rate. With
                            // an edge of 20 and a max of 40, the rate is 0.5, so the offset lands
                            // halfway between StatCompareOffsetMin and StatCompareOffsetMax.
                            statRate = statRate / GameConfigTBL.GetData(GameConfigType.StatCompareMax);

                            float timeOffset = Mathf.Lerp(GameConfigTBL.GetData(GameConfigType.StatCompareOffsetMin), GameConfigTBL.GetData(GameConfigType.StatCompareOffsetMax), statRate);

                            delayTime += timeOffset;

                            if (attackTeam.isAI == true)
                            {
                                // The sum is then held to at most the AI or non-AI
                                // StealStartTimeMin value, depending on which side is attacking.
                                delayTime = Mathf.Min(delayTime, GameConfigTBL.GetData(GameConfigType.StealStartTimeMinAI));
                            }
                            else
                            {
                                delayTime = Mathf.Min(delayTime, GameConfigTBL.GetData(GameConfigType.StealStartTimeMin));
                            }
                        }
                    }
                }

                // When gameForce is active, its runForce delay replaces the whole computed value,
                // even when there is no stealer.
                if (gameForce.isActive == true)
                {//라이트닝 돌입
                    delayTime = gameForce.runForce.StealDelayTime;
                }
            }

            // Only the three runner positions store anything. Any other position computes a delay
            // and then drops it.
            if (position == E_PLAYER_POSITION.ePP_RUNNER_1B)
            {
                gameInfo.stealInfo.steal1Bto2B = steal;
                gameInfo.stealInfo.stealDelayTime1Bto2B = delayTime;
            }
            else if (position == E_PLAYER_POSITION.ePP_RUNNER_2B)
            {
                gameInfo.stealInfo.steal2Bto3B = steal;
                gameInfo.stealInfo.stealDelayTime2Bto3B = delayTime;
            }
            else if (position == E_PLAYER_POSITION.ePP_RUNNER_3B)
            {
                gameInfo.stealInfo.steal3BtoHome = steal;
                gameInfo.stealInfo.stealDelayTime3BtoHome = delayTime;
            }
        }

        /// <summary> 주루 애니매이션 동기화 </summary>
        public void SynchRunner(int runnerID1, int runnerID2, int runnerID3)
        {
            // Each ID is the player expected on first, second and third. Zero means the base is
            // not checked.
            int[] runnerID = new int[3] { runnerID1, runnerID2, runnerID3 };
            for (int i = 0; i < 3; ++i)
            {
                if (runnerID[i] == 0)
                    continue;

                // The position enum is taken as three runner values in a row, so adding i steps
                // from first to third.
                Player runner = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B + i);
                // One mismatch on any checked base rebuilds all three bases, not just that one.
                if (runner == null || runner.playerID != runnerID[i])
                {
                    playerMgr.DestoyPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
                    playerMgr.DestoyPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
                    playerMgr.DestoyPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);

                    // Every base is recreated from the given IDs, including bases whose ID is zero
                    // and were skipped in the check.
                    playerMgr.CreateRunner(E_PLAYER_POSITION.ePP_RUNNER_1B, runnerID1);
                    playerMgr.CreateRunner(E_PLAYER_POSITION.ePP_RUNNER_2B, runnerID2);
                    playerMgr.CreateRunner(E_PLAYER_POSITION.ePP_RUNNER_3B, runnerID3);
                    return;
                }
            }
        }

        /// <summary> 주루 애니매이션 동기화 </summary>
        public void SynchRunner(E_PLAYER_POSITION eRunner, int runnerId)
        {
            // Positions outside the first-to-third runner range are ignored.
            if (eRunner < E_PLAYER_POSITION.ePP_RUNNER_1B || eRunner > E_PLAYER_POSITION.ePP_RUNNER_3B)
                return;

            Player runner = playerMgr.GetPlayer(eRunner);
            // A base is rebuilt only when it is empty or holds a different player. A match leaves
            // the runner and its animation alone.
            if (runner == null || runner.playerID != runnerId)
            {
                playerMgr.DestoyPlayer(eRunner);
                playerMgr.CreateRunner(eRunner, runnerId);
            }
        }

        public void OnSynchMatchState()
        {
            // Each state re-sends the message that would have been sent on leaving it, so the peer
            // or server can carry on from the same point.
            StateType eState = GetGameState();
            switch (eState)
            {
                case StateType.None:
                    // Goes to Wait only while neither team's matchPlayerState is End. Otherwise it
                    // reports InPlayEnd.
                    if (homeTeam.matchPlayerState != MatchPlayerStatus.End && awayTeam.matchPlayerState != MatchPlayerStatus.End)
                        SetGameState(StateType.Wait, true);
                    else
                        Instance.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
                    break;
                case StateType.Wait: Instance.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd); break;
                case StateType.DefenseLineupInfo:
                    // Most cases re-send a completion status only if gameInfo.matchStatus already
                    // shows that step was reached, so no step is reported early.
                    if (gameInfo.matchStatus == MatchStatus.IntroComplete)
                        Instance.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.IntroComplete);
                    break;
                case StateType.BatterAdmission:
                    if (gameInfo.matchStatus == MatchStatus.BatterAdmissionComplete)
                        Instance.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.BatterAdmissionComplete);
                    break;
                // Re-enters the same state with the true flag instead of sending a message.
                case StateType.PitchAndSteal: SetGameState(StateType.PitchAndSteal, true); break;
                case StateType.ThrowWait:
                    // Picks a pitch type, then reports both the pitcher and the batter as ready to
                    // throw.
                    OnSelectPitchType();
                    Instance.matchProtocol.OnSend_N_MATCH_PREPARE2THROW_PITCHER_COMPLETE();
                    Instance.matchProtocol.OnSend_N_MATCH_PREPARE2THROW_BATTER_COMPLETE();
                    break;
                case StateType.Throw:
                    // Only sets the flag here; no message is sent in this state.
                    gameInfo.isAttackThrowEnd = true;
                    break;
                case StateType.ThrowEnd:
                case StateType.ControlEnd:
                case StateType.HomeRun:
                    if (gameInfo.matchStatus == MatchStatus.InPlayEnd)
                        Instance.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
                    break;
                case StateType.TurnEnd:
                    if (gameInfo.matchStatus == MatchStatus.TurnEndComplete)
                        Instance.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.TurnEndComplete);
                    break;
                case StateType.Score:
                    if (gameInfo.matchStatus == MatchStatus.ScoreComplete)
                        Instance.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ScoreComplete);
                    break;
                case StateType.ChangeInningEnd:
                    Instance.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ChangeInningComplete);
                    break;
                case StateType.ChangePlayer:
                    if (gameInfo.matchStatus == MatchStatus.ChangePlayerComplete)
                        Instance.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ChangePlayerComplete);
                    break;
                case StateType.Pause:
                    // Only a pause this client started is lifted: the flag is cleared first and
                    // then the unpause is sent.
                    if (gameInfo.isMyPause == true)
                    {
                        gameInfo.isMyPause = false;
                        Instance.matchProtocol.OnSend_N_MATCH_PAUSE(false, false); 
                    }
                    break;
            }
        }

    }

}
