/*
 * Runs a networked match in which both teams are AI-controlled, by overriding the enter and update
 * hooks of each game state. Only the client with gameInfo.mainClient set advances the state
 * machine and sends match protocol messages, such as batter admission, ball count, defense form
 * and throw readiness. Every client plays the visuals: camera, ball spline, sound and the pitcher
 * throw parameter. During the throw, the main client times the AI swing or bunt against the ball's
 * progress. Several update hooks only run the base logic on the main client.
 */
using UnityEngine;
using System;
using DG.Tweening;

namespace Match
{
    public class NetAIPlayModule : NetPlayModule
    {
        /// <summary>
        /// Reads the protocol from Instance on every access rather than caching it.
        /// </summary>
        private MatchProtocol matchProtocol { get { return Instance.matchProtocol; } }

        public NetAIPlayModule() : base() { }

        #region -------------- Public BaseSingle Interface --------------
        /// <summary>
        /// Sets both teams to AI control and always reports success.
        /// </summary>
        public override bool Initialize()
        {
            gameMgr.awayTeam.controlType = ControlType.AI;
            gameMgr.homeTeam.controlType = ControlType.AI;

            return true;
        }

        public override void Destroy()
        {
        }

        public override PlayModuleType GetModuleType()
        {
            return PlayModuleType.NetworkAI;
        }

        public override float CalcTimeScale(StateType state)
        {
            switch (state)
            {
                // The waiting and info states run at a fixed 1.25 scale, and every other state
                // uses the simulation default speed from GameSpeedTBL.
                case StateType.StartWait:
                case StateType.Wait:
                case StateType.MatchInfo:
                case StateType.AttackLineupInfo:
                case StateType.DefenseLineupInfo:
                    return 1.25f;
                default:
                    return GameSpeedTBL.GetData(GameSpeedType.SimulationDefaultSpeed);
            }
        }
        #endregion

        #region -------------- Private Type Event --------------
        protected override void OnEnterBatterAdmission()
        {
            gameCamera.ActiveCamera(CameraType.SingleAIPlayCamera);
            // The camera stays locked through play until OnEnterGameEnd unlocks it.
            gameCamera.SetLock(true);

            playerMgr.CreateBatter();

            GameRecorder.OnEnterAtBat(attackTeam.curBatter, defenseTeam.pitcher);

            // 라인업 구성 시간
            gameInterface.OnReset();
            gameInterface.RefreshPlayerStatus();
            gameInterface.RefreshPlayerRecord();
        }

        protected override void OnUpdateBatterAdmission()
        {
            // 라인업 구성 시간
            if (timer.Active == true)
            {
                if (gameInfo.mainClient == true)
                {
                    // Clearing the timer first means the completion message is sent once rather
                    // than on every update.
                    timer.Active = false;
                    matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.BatterAdmissionComplete);
                }
            }
        }
        #endregion

        #region -------------- Private Type Event(Pitch&Steal) --------------
        protected override void OnEnterPitchAndSteal()
        {
            gameCamera.ActiveCamera(CameraType.SingleAIPlayCamera);
            gameCamera.SetLock(true);

            if (gameInfo.mainClient == true)
            {
                // A pending player change makes the main client stop the timer and return early,
                // which also skips CatchTheBall.
                if (gameMgr.CheckPlayerChange() == true)
                {
                    timer.Active = false;
                    return;
                }

                gameInterface.RefreshPlayerRecord();

                gameMgr.CalcAIPitchAndSteal();

                // 카운트
                matchProtocol.OnSend_N_MATCH_BALL_COUNT(true);

                // 수비측 폼 변경
                matchProtocol.OnSend_N_MATCH_SWITCH_DEFFORM();
            }

            // Reached on non-main clients and on a main client with no player change.
            ballMgr.CatchTheBall(defenseTeam.pitcher.playerThrowHand);
        }

        protected override void OnUpdatePitchAndSteal()
        {
            if (timer.Active == true)
            {
                if (gameInfo.mainClient == true)
                {
                    // While the timer is active, the main client requests ThrowWait.
                    gameMgr.SetGameState(StateType.ThrowWait);
                }
            }
        }
        #endregion

        #region -------------- Private Type Event(Throw) --------------
        protected override void OnEnterThrowWait()
        {
            if (gameInfo.mainClient == true)
            {
                // The main client reports both pitcher and batter readiness, since neither side
                // has a human to do it.
                matchProtocol.OnSend_N_MATCH_PREPARE2THROW_PITCHER_COMPLETE();
                matchProtocol.OnSend_N_MATCH_PREPARE2THROW_BATTER_COMPLETE();
            }
        }

        protected override void OnUpdateThrowWait()
        {
        }

        protected override void OnEnterThrowStart()
        {
            if (defenseTeam.pitcher != null)
            {
                defenseTeam.pitcher.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bPitcherThrow.ToString(), 1);
            }

            // Non-main clients refresh skill and team ability casting here.
            if (gameInfo.mainClient == false)
            {
                gameMgr.skillCasting.RefreshGamePlayers();

                gameMgr.teamAbilityCasting.RefreshGamePlayers();
            }

            if (Singleton<GameGlobal>.Inst.gameMgr.defenseAIMgr.SIMULATION_TIME_BASE == false)
            {
                playerMgr.ActiveSteal(false);
            }
        }

        protected override void OnEnterThrow()
        {
            ballMgr.SetBallType(BallType.PitchBall);
            BallData data = BallDataTBL.GetBallData(gameInfo.pitchID, defenseTeam.isAI);
            // The spline starts at aiSimulPitchStart, which is only updated after building, so
            // each pitch starts from the hand position stored on the previous pitch.
            ballMgr.BuildSplinePoint(data, gameInfo.ballMovement, GameUtil.aiSimulPitchStart, gameInfo.pitchPos);

            GameUtil.aiSimulPitchStart = defenseTeam.pitcher.playerThrowHand.transform.position;

            gameSound.PlaySound(EffectSoundType.PitchBall);

            // 스윙 및 번트 업데이트
            if (gameInfo.aiBunt == true) gameInterface.OnPressBunt(gameInfo.buntType);
        }

        protected override void OnUpdateThrow()
        {
            if (ballMgr.splineBall != null && ballMgr.pitchRatio < 1f)
            {
                // 기믹 해제
                if (timer.Time < 0.05f) timer.Time = 0.05f;

                ballMgr.UpdateBallLocation(timer.Time, gameInfo.ballSpeed);
            }
            else if (gameInfo.isHit == false)
            {
                if (gameInfo.mainClient == true)
                {
                    if (ballMgr.ballType == BallType.PitchBall) ballMgr.DestroyBall();
                    gameMgr.SetGameState(StateType.ThrowEnd);
                }
            }

            if (gameInfo.mainClient == true)
            {
                // Example: timer.Time 0.3, hitMotionTime 0.2 and ballSpeed 1 give a spinTime of
                // 0.5, which exceeds a hitRatio of 0.45 and triggers the swing. If neither flag is
                // set, spinTime stays 0 and only a finished pitch can pass the check.
                float spinTime = 0f;

                // 해당 볼에 맞추어 타이밍 적용
                if (gameInfo.aiSwing == true)
                    spinTime = (timer.Time + Singleton<GameGlobal>.Inst.hitMotionTime) / gameInfo.ballSpeed;

                // If both flags are set, the bunt timing overwrites the swing timing, but the
                // swing branch below still takes priority.
                if (gameInfo.aiBunt == true)
                    spinTime = (timer.Time + Singleton<GameGlobal>.Inst.buntTiming) / gameInfo.ballSpeed;

                // Once the pitch finishes, the check passes regardless of timing.
                if ((spinTime > gameInfo.hitRatio) || (ballMgr.pitchRatio >= 1f))
                {
                    if (gameInfo.aiSwing == true)
                    {
                        // The flag is cleared so the swing fires only once per pitch.
                        gameInfo.aiSwing = false;
                        gameInterface.OnSwing(true);
                    }
                    else if (gameInfo.aiBunt == true)
                    {
                        gameInfo.aiBunt = false;
                        gameInterface.OnBunt(true);
                    }
                }
            }
        }

        protected override void OnUpdateThrowEnd()
        {
            // Only the main client runs the base logic, and the other clients follow its protocol
            // messages.
            if (gameInfo.mainClient == true)
            {
                base.OnUpdateThrowEnd();
            }
        }
        #endregion

        #region -------------- Private Type Event(ResultWait) --------------
        protected override void OnEnterTurnEnd()
        {
            // Both a strike and a ball log the same text before the base handling runs.
            if (gameInfo.hitResult == HitResult.Strike || gameInfo.hitResult == HitResult.Ball)
            {
                Debug.Log("Strike");
            }

            base.OnEnterTurnEnd();
        }

        protected override void OnUpdateTurnEnd()
        {
            if (gameInfo.mainClient == true)
            {
                base.OnUpdateTurnEnd();
            }
        }

        protected override void OnUpdateControl()
        {
            if (gameInfo.mainClient == true)
            {
                base.OnUpdateControl();
            }
        }

        protected override void OnUpdateHomeRun()
        {
            if (gameInfo.mainClient == true)
            {
                base.OnUpdateHomeRun();
            }
        }

        protected override void OnUpdateScore()
        {
            if (gameInfo.mainClient == true)
            {
                base.OnUpdateScore();
            }
        }

        protected override void OnUpdateChangeInningEnd()
        {
            if (gameInfo.mainClient == true)
            {
                base.OnUpdateChangeInningEnd();
            }
        }

        protected override void OnEnterGameEnd()
        {
            base.OnEnterGameEnd();
            // Releases the camera lock set when each at-bat and pitch began.
            gameCamera.SetLock(false);
        }
        #endregion
    }
}
