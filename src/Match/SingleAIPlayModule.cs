/*
 * Runs a match in which both teams are AI-controlled, moving each at-bat through game states with
 * no user input. Initialize puts both teams under AI and sets the simulation speed. Each at-bat
 * then runs through pitcher admission, batter admission, pitch and steal, and throw, with most
 * states moving on at once to the next. During the throw, each frame moves the ball along its path
 * and fires the queued AI swing or bunt once the timing target is reached. The mode's own time
 * scale comes from the simulation speed saved in gameInfo.
 */
using UnityEngine;

namespace Match
{
    public class SingleAIPlayModule : SinglePlayModule
    {
        public override bool Initialize()
        {
            base.Initialize();

            gameMgr.awayTeam.controlType = ControlType.AI;
            gameMgr.homeTeam.controlType = ControlType.AI;

            gameInfo.simulaionSpeed = GameSetting.simulGameSpeed;

            // Subclasses that report a different module type stop here and skip the season
            // difficulty and play-type steps below.
            if (GetModuleType() != PlayModuleType.SingleAI)
            {
                return true;
            }

            // A CakeWalk level is raised to VeryEasy only when the season's AI sensitivity is
            // zero; every other level is left as it is.
            if (Season.Utility.GetSeasonDifficultAISensitive(Singleton<SeasonManager>.Inst.seasonLevel) == 0)
            {
                if (GlobalConstTBL.level == GlobalConstLevel.CakeWalk)
                {
                    GlobalConstTBL.SetLevel(GlobalConstLevel.VeryEasy);
                }
            }

            if (gameInfo.playStyle == PlayPart.All)
            {
                GameKeeper.OnSend_INGAME_PLAYTYPE(PlayType.Simul);
            }

            return true;
        }

        public override void Destroy()
        {

        }

        public override PlayModuleType GetModuleType()
        {
            return PlayModuleType.SingleAI;
        }

        public override float CalcTimeScale(StateType state)
        {
            switch (state)
            {
                case StateType.MatchInfo:
                case StateType.AttackLineupInfo:
                case StateType.DefenseLineupInfo:
                    // The match and lineup info screens always run at a fixed 1.25 scale, whatever
                    // the simulation speed.
                    return 1.25f;

                default:
                    // The simulation speed is offset by 9 into GameSpeedType: speed 0 reads entry
                    // 9, and speed 2 reads entry 11.
                    return GameSpeedTBL.GetData((GameSpeedType)(9 + gameInfo.simulaionSpeed));
            }
        }

        protected override void OnEnterPitcherAdmission()
        {
            // There is no separate pitcher step in this mode, so it moves straight to batter
            // admission.
            gameMgr.SetGameState(StateType.BatterAdmission, false);
        }

        protected override void OnUpdatePitcherAdmission()
        {

        }

        protected override void OnEnterBatterAdmission()
        {
            gameCamera.ActiveCamera(CameraType.SingleAIPlayCamera);
            gameCamera.SetLock(true);

            playerMgr.CreateBatter();
            GameRecorder.OnEnterAtBat(attackTeam.curBatter, defenseTeam.pitcher);

            gameMgr.skillCasting.RefreshGamePlayers();
            gameMgr.teamAbilityCasting.RefreshGamePlayers();

            gameInterface.OnReset();
            gameInterface.RefreshPlayerStatus();
            gameInterface.RefreshPlayerRecord();
        }

        protected override void OnUpdateBatterAdmission()
        {
            // Moves on at the first update, so batter admission lasts a single frame after its
            // setup.
            gameMgr.SetGameState(StateType.PitchAndSteal, false);
        }

        protected override void OnEnterPlayerStatusView()
        {
            gameMgr.SetGameState(StateType.PitchAndSteal, false);
        }

        protected override void OnEnterPitchAndSteal()
        {
            gameCamera.ActiveCamera(CameraType.SingleAIPlayCamera);
            gameCamera.SetLock(true);

            // When a player change is pending, switching off the timer keeps OnUpdatePitchAndSteal
            // from moving to ThrowWait, and the AI pitch setup below is skipped.
            if (gameMgr.CheckPlayerChange() == true)
            {
                timer.Active = false;
                return;
            }

            playerMgr.ActiveSetItemEffect(false, true, false);
            gameInterface.RefreshPlayerRecord();

            gameMgr.skillCasting.RefreshGamePlayers();
            gameMgr.teamAbilityCasting.RefreshGamePlayers();

            gameMgr.CalcAIPitchAndSteal();
            ballMgr.CatchTheBall(defenseTeam.pitcher.playerThrowHand);
        }

        protected override void OnUpdatePitchAndSteal()
        {
            if (timer.Active == true)
            {
                gameMgr.SetGameState(StateType.ThrowWait, false);
            }
        }

        protected override void OnEnterThrowStart()
        {
            if (defenseTeam.pitcher != null)
            {
                defenseTeam.pitcher.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bPitcherThrow.ToString(), true);
            }

            // ActiveSteal(false) is called only when the defense AI is not time-based.
            if (Singleton<GameGlobal>.Inst.gameMgr.defenseAIMgr.SIMULATION_TIME_BASE == false)
            {
                playerMgr.ActiveSteal(false);
            }
        }
        
        protected override void OnEnterThrow()
        {
            ballMgr.SetBallType(BallType.PitchBall);

            gameSound.PlaySound(EffectSoundType.PitchBall);

            // The release point is stored globally for use outside this class.
            GameUtil.aiSimulPitchStart = defenseTeam.pitcher.playerThrowHand.transform.position;

            if (gameInfo.aiBunt == true)
            {
                gameInterface.OnPressBunt(gameInfo.buntType);
            }
            
            defenseTeam.pitcher.IncPitchCount();
        }

        protected override void OnUpdateThrow()
        {
            float hitRatio = 0.0f;

            if (ballMgr.splineBall != null && ballMgr.pitchRatio < 1.0f)
            {
                // Keeps the time given to UpdateBallLocation at 0.05 or more.
                if(timer.Time < 0.05f)
                {
                    timer.Time = 0.05f;
                }

                ballMgr.UpdateBallLocation(timer.Time, gameInfo.ballSpeed);
            }
            else if (gameInfo.isHit == false)
            {
                if (ballMgr.ballType == BallType.PitchBall)
                {
                    ballMgr.DestroyBall();
                }

                gameMgr.SetGameState(StateType.ThrowEnd, false);
            }

            if (gameInfo.aiSwing == true)
            {
                // This is the share of the ball's flight that has passed when the swing motion
                // would finish. With Time 0.3, hitMotionTime 0.2 and ballSpeed 1.0, it is 0.5.
                hitRatio = (timer.Time + Singleton<GameGlobal>.Inst.hitMotionTime) / gameInfo.ballSpeed;
            }

            if (gameInfo.aiBunt == true)
            {
                // If both flags are set, the bunt timing replaces the swing timing.
                hitRatio = (timer.Time + Singleton<GameGlobal>.Inst.buntTiming) / gameInfo.ballSpeed;
            }

            // The method waits while the projected ratio is still at or below the target and the
            // ball is in flight. Once the ratio passes the target, or the ball reaches the end of
            // its path, the queued action fires. If neither flag is set, the ratio stays at zero
            // and nothing fires.
            if (hitRatio <= gameInfo.hitRatio && ballMgr.pitchRatio < 1.0f)
            {
                return;
            }

            if (gameInfo.aiSwing == true)
            {
                // The flag is cleared before the call, so the swing fires only once per pitch.
                gameInfo.aiSwing = false;
                gameInterface.OnSwing(true);
            }
            else if (gameInfo.aiBunt == true)
            {
                gameInfo.aiBunt = false;
                gameInterface.OnBunt(true);
            }
        }

        protected override void OnEnterTurnEnd()
        {
            base.OnEnterTurnEnd();
        }
    }
}
