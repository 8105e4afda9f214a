/*
 * Runs a single-player home run derby: the user bats against a fixed pitcher while an AI
 * opponent's home runs are paced out on a second clock. The base module's state machine calls the
 * OnEnter/OnUpdate/OnExit overrides. A round goes MatchInfo, Wait, then repeated pitches:
 * PitchAndSteal, ThrowWait, ThrowStart, Throw, then Hit or ThrowEnd, then TurnEnd and back to
 * PitchAndSteal. The remaining time and focus live in the shared hrDerby data, so other code sees
 * the same values. Each throw, hit result and the round's start and end are reported through
 * GameKeeper.
 */
namespace Match
{
    using System;
    using UnityEngine;
    using Season;

    public class HomerunDerbyModule : SinglePlayModule
    {
        /// <summary>
        /// The remainTime value at which the next pitch is due. Each turn moves it down by one
        /// throwTime slot, and a home run resets it from the current remainTime.
        /// </summary>
        protected float nextThrowTime;
        protected bool isCyclingHomerun;
        protected HomerunDir hrDir;
        public HR_POINT hrPoint;
        /// <summary>
        /// Seconds of countdown each pitch slot takes in the nextThrowTime schedule.
        /// </summary>
        protected float throwTime = 3;
        /// <summary>
        /// Seconds added to remainTime for a home run longer than hrBonusDistance. Initialize
        /// overwrites this default from the season table.
        /// </summary>
        protected float hrBonusTime = 2;
        /// <summary>
        /// While true, OnUpdate counts both clocks down at full speed. While false, remainTime is
        /// frozen and the AI clock runs at one fifth speed. It is cleared during match info and
        /// after a home run, and set again when the next pitch starts.
        /// </summary>
        protected bool isCalcTime = true;
        protected float hrBonusDistance = 130;
        /// <summary>
        /// -1 means no combo buff. OnEnterMatchInfo sets it from the effect of buff ID 1. A
        /// non-homer hit without a shield resets it to -1, and OnHomerun counts a combo only while
        /// it is above 0.
        /// </summary>
        protected int hrCombo = -1;
        /// <summary>
        /// Time at which a contacted ball is struck. -1 means none is scheduled yet for the current
        /// pitch.
        /// </summary>
        protected float hitEventTime = -1;

        /// <summary>
        /// Backed by the shared derby info, so the countdown survives in the data manager and other
        /// code reads the same value.
        /// </summary>
        protected float remainTime {
            get { return Instance.dataMgr.hrDerby.info.playTime; }
            set { Instance.dataMgr.hrDerby.info.playTime = value; }
        }

        protected int concentrate
        {
            get { return Instance.dataMgr.hrDerby.info.concentrate; }
            set { Instance.dataMgr.hrDerby.info.concentrate = value; }
        }

        /// <summary>
        /// Separate clock for the AI opponent, so it can keep advancing at a reduced rate while the
        /// user's clock is paused.
        /// </summary>
        protected float aiRemainTime { get; set; }
        protected HRDerby hrDerby { get { return Instance.dataMgr.hrDerby; } }

        public HRDerbyRound hrRound { get; protected set; }
        public HRDerbyPlayerEx userPlayer { get { return hrRound != null ? hrRound.GetUserPlayer() : null; } }
        public HRDerbyPlayerEx aiPlayer { get { return hrRound != null ? hrRound.GetAIPlayer() : null; } }

        /// <summary>
        /// Loads the bonus values, gives the user the away team, queues match info and builds the
        /// players.
        /// </summary>
        public override bool Initialize()
        {
            hrBonusTime = SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.BonusTime);
            hrBonusDistance = SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.BonusTime_Distance);
            
            gameMgr.awayTeam.controlType = ControlType.Player;
            gameMgr.homeTeam.controlType = ControlType.AI;
            // Queued: the match info reads the players that CreatePlayer makes below.
            gameMgr.SetGameState(StateType.MatchInfo, true);

            hrPoint = new HR_POINT();
            hrDir = new HomerunDir();

            CreatePlayer();

            return true;
        }

        public override void Destroy()
        {
        }

        public override PlayModuleType GetModuleType()
        {
            return PlayModuleType.HomerunDerby;
        }

        /// <summary>
        /// Only the play states move the clocks. The base update runs afterwards in every state.
        /// </summary>
        public override void OnUpdate(StateType state)
        {
            // This relies on the StateType enum order: the states from PitchAndSteal up to (not
            // including) Pause count as play, and only they drive the clocks.
            if (state >= StateType.PitchAndSteal && state < StateType.Pause)
            {
                #region PLAY
                if (isCalcTime)
                {
                    // The unscaled frame time is real time, so the countdown runs at wall-clock
                    // speed through slow-motion replays.
                    remainTime -= Time.unscaledDeltaTime;
                    aiRemainTime -= Time.unscaledDeltaTime;
                    hrDerby.hrInfo.UpdateBurning();

                    #region AI
                    if (aiPlayer != null && hrRound != null)
                    {
                        // Once the AI has reached its simulated home run count, it gets no more.
                        if (aiPlayer.totalCount < aiPlayer.simulCount)
                        {
                            float playTime = hrDerby.info.isDrawRound
                                ? SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.PlayTime_Rematch)
                                : SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.PlayTime);

                            // Spreads the AI's simulated home runs evenly over the round. For
                            // example, with playTime 60 and simulCount 5 the step is 60/6 = 10.
                            // The first home run comes when aiRemainTime drops below 50, the next
                            // below 40, and the fifth below 10, before the AI clock runs out.
                            if (aiRemainTime < (playTime / (aiPlayer.simulCount + 1)) * (aiPlayer.simulCount - aiPlayer.totalCount))
                            {
                                aiPlayer.AddHomerun(1, 0, 0, 0);
                                // Reports the AI home run with result 1, flagged as home or away
                                // by comparing it with the round's home player.
                                GameKeeper.OnSend_N_SEASON_HRDERBY_HITRESULT(aiPlayer == hrRound.homePlayer, (int)remainTime, concentrate, aiPlayer.maxDistance, 1);
                            }
                        }
                    }
                    #endregion
                }
                else
                {
                    // While the user's clock is paused, the AI clock still creeps down at 0.2 of
                    // real time.
                    aiRemainTime -= Time.unscaledDeltaTime * 0.2f;
                }
                #endregion
            }

            base.OnUpdate(state);
        }
        #region OVERRIDE FUNCTIONS
        /// <summary>
        /// Once the derby is marked as ending, it exits instead of starting another round.
        /// Otherwise it simulates the AI's result first so OnUpdate can pace it, then asks the
        /// server to start the match.
        /// </summary>
        protected override void OnEnterWait()
        {
            if (hrDerby.info.isEnding)
            {
                gameMgr.SetGameState(StateType.GameExit);
                return;
            }

            CalcAISimul();

            GameKeeper.OnSend_R_SEASON_HRDERBY_MATCHSTART();
        }
        // The round's start answered (R_SEASON_HRDERBY_MATCHSTART marks it under way): the pitching begins.
        protected override void OnUpdateWait()
        {
            if (hrRound != null && hrRound.isPlaying)
            {
                // The batter at bat, chosen once the order was rebuilt, steps in.
                playerMgr.CreateBatter();
                gameMgr.SetGameState(StateType.PitchAndSteal);
            }
        }
        protected override void OnExitWait() { }


        /// <summary>
        /// Prepares the round: adjusts the AI for the round number, picks up the combo buff, and
        /// starts both clocks at the user's remaining time.
        /// </summary>
        protected override void OnEnterMatchInfo()
        {
            //라운드에 맞는 데이터 처리
            hrDerby.AdjustAIPlayer(gameMgr, hrDerby.roundNumber);

            if (hrDerby != null)
            {
                if (hrDerby.hrInfo != null)
                {
                    // Only the first buff with ID 1 counts. Its effect value becomes the combo
                    // state.
                    foreach (HomerunBuffItemData buff in hrDerby.hrInfo.buffs)
                    {
                        if(buff.buffID == 1)
                        {
                            hrCombo = buff.buffEffect;
                            break;
                        }
                    }
                }
            }

            float hrPlayTime = userPlayer.remainTime;
            remainTime = hrPlayTime;
            aiRemainTime = hrPlayTime;

            // The first pitch slot ends throwTime seconds after the clock starts. For example,
            // remainTime 60 gives nextThrowTime 57.
            nextThrowTime = remainTime - throwTime;
            concentrate = (int)userPlayer.concentrate;
            hrRound = hrDerby.GetPlayerRound();

            // A round that is already playing skips the info display and goes straight to Wait.
            if (hrRound.isPlaying) gameMgr.SetGameState(StateType.Wait);

            gameInterface.RefreshPlayerStatus();

            gameSound.PlaySound(EffectSoundType.CrowdIdle);
            // Keeps the clocks stopped while the match info is shown. OnExitMatchInfo restarts
            // them.
            isCalcTime = false;
        }

        // A new round's match info is shown for its time, then the round is asked to start (Wait).
        protected override void OnUpdateMatchInfo()
        {
            if (SinglePlayModule.timer.Time > infoTime)
                gameMgr.SetGameState(StateType.Wait);
        }
        protected override void OnExitMatchInfo()
        {
            isCalcTime = true;
            gameInterface.OnReset();
        }

        /// <summary>
        /// Starts one pitch: camera, ball and batter reset, then focus is clamped and turned into
        /// the batter's hit probability. If the time is up, the round is closed here.
        /// </summary>
        protected override void OnEnterPitchAndSteal()
        {
            isCalcTime = true;

            gameCamera.ActiveBatterCamera(attackTeam.curBatter.isLeftHand);
            gameCamera.camera.nearClipPlane = 2f;

            ballMgr.Reset();
            gameInterface.OnReset();
            playerMgr.ActiveSetItemEffect(false, true, true);
            ballMgr.CatchTheBall(defenseTeam.pitcher.playerThrowHand);

            // Clamps focus to the range 0 to Focus_Max before it is used.
            if (concentrate < 0)
            {
                concentrate = 0;
            }
            if (concentrate > SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.Focus_Max))
            {
                concentrate = SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.Focus_Max);
            }

            // Starts from 100 and subtracts the define entry at enum value 15-i for each threshold
            // 20+10i that focus does not exceed. For example, focus 45 is below the thresholds 50
            // through 100 (i = 3..8), so entries 12 down to 7 are subtracted. Focus 100 subtracts
            // only entry 7, and focus 0 subtracts all nine.
            int simul = 100;
            for(int i = 0; i < 9; i++)
            {
                if(concentrate <= 20 + i * 10)
                {
                    simul -= SeasonHomerunDefineTBL.GetData((SeasonHomerunDefine)(15 - i));
                }
            }
            attackTeam.curBatter.playerStatus.SetHomerunDerbyStatProbability(simul);

            // Time is up: fills in the other rounds, finishes this one and reports the match end.
            // Returning here keeps any further pitch from starting.
            if (0 >= remainTime)
            {
                CalcOtherAISimul();
                hrDerby.rounds.RoundFinish(hrDerby.roundNumber);

                GameKeeper.OnSend_R_SEASON_HRDERBY_MATCHEND();
                return;
            }

            gameInfo.ResetResult();
            gameMgr.SetGameState(StateType.ThrowWait);
        }

        protected override void OnUpdatePitchAndSteal() { }

        /// <summary>
        /// Chooses the pitch: the pitcher's first pitch type, aimed within 0.1 of the strike zone
        /// centre. The table speed is scaled by 0.001 into the flight duration that OnUpdateThrow
        /// compares the timer against.
        /// </summary>
        protected override void OnExitPitchAndSteal()
        {
            gameInfo.pitchID = defenseTeam.pitcher.playerStatus.GetFirstPitchID();
            gameInfo.pitchRelease = PitchRelease.Normal;
            aiFunc.CalcPitching(defenseTeam.pitcher, false);

            gameInfo.pitchPos = gameInfo.pitchIndicatorPos = (Vector2)Utility.strikeZoneCenter + UnityEngine.Random.insideUnitCircle * 0.1f;
            gameInfo.ballSpeed = SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.BallSpeed) * 0.001f;
        }

        /// <summary>
        /// Builds a sample path for the windup, triggers the pitcher's throw animation, and reports
        /// the throw with the whole seconds left (the cast truncates) and the current focus.
        /// </summary>
        protected override void OnEnterThrowStart()
        {
            BallData ballData = BallDataTBL.GetBallData(gameInfo.pitchID, defenseTeam.isAI);
            ballMgr.BuildSplinePoint_Sample(ballData, gameInfo.ballMovement, defenseTeam.pitcher.playerThrowHand.transform.position, gameInfo.pitchPos, false);

            if (defenseTeam.pitcher != null)
                defenseTeam.pitcher.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bPitcherThrow.ToString(), 1);

            GameKeeper.OnSend_N_SEASON_HRDERBY_THROW((int)remainTime, concentrate);
        }

        // The pitcher's release event: once the windup has run, the game's own handler lets the ball go.
        protected override void OnUpdateThrowWait()
        {
            if (SinglePlayModule.timer.Time > SinglePlayModule.throwTime)
                gameMgr.SetGameState(StateType.ThrowStart);
        }
        protected override void OnUpdateThrowStart()
        {
            if (SinglePlayModule.timer.Time > SinglePlayModule.throwTime)
                playerMgr.OnPitcherThrow(defenseTeam.pitcher);
        }
        /// <summary>
        /// Puts the batter in the ready pose once the throw phase ends.
        /// </summary>
        protected override void OnExitThrowStart()
        {
            attackTeam.curBatter.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bReady.ToString(), 1);
        }

        /// <summary>
        /// Clears any hit time left over from the last pitch, then builds the real flight path.
        /// </summary>
        protected override void OnEnterThrow()
        {
            base.OnEnterThrow();
            hitEventTime = -1;

            BallData ballData = BallDataTBL.GetBallData(gameInfo.pitchID, defenseTeam.isAI);
            ballMgr.BuildSplinePoint(ballData, gameInfo.ballMovement, defenseTeam.pitcher.playerThrowHand.transform.position, gameInfo.pitchPos, false);
        }

        // The ball's share of its flight so far is where a swing (PlayerManager.OnSwing) meets it. A swing that
        // made contact is the batter's hit event once the bat reaches the ball (hitMotionTime later); any other
        // pitch ends in the catcher's glove after ballSpeed seconds.
        protected override void OnUpdateThrow()
        {
            // Fraction of the flight completed. For example, a ballSpeed of 0.5 at timer 0.25
            // gives 0.5.
            gameInfo.hitRatio = SinglePlayModule.timer.Time / gameInfo.ballSpeed;

            if (gameInfo.isHit)
            {
                // Scheduled only once per pitch, so later frames wait for the same moment instead
                // of pushing it back.
                if (hitEventTime < 0)
                    hitEventTime = SinglePlayModule.timer.Time + Singleton<GameGlobal>.Inst.hitMotionTime;
                if (SinglePlayModule.timer.Time >= hitEventTime)
                    playerMgr.HitBall(attackTeam.curBatter);
            }
            else if (SinglePlayModule.timer.Time >= gameInfo.ballSpeed)
                gameMgr.SetGameState(StateType.ThrowEnd);
        }

        /// <summary>
        /// Picks effect, sound and camera by impact distance, then scores the hit: a foul ends the
        /// turn, other non-homers are recorded, and home runs are recorded and pause the clock.
        /// </summary>
        protected override void OnEnterHit()
        {
            #region EFFECT
            // On low graphics quality every hit uses the normal effect, whatever its distance.
            if (GameSetting.gQuality == GameSetting.GrapicQuality.Low)
            {
                gameMgr.effectMgr.PlayEffectByPos(EffectType.HitNormal, gameInfo.hitPos);
            }
            else if (!gameInfo.isFoul && Singleton<GameGlobal>.Inst.bigHitDistance < gameInfo.impactDistance)
            {
                gameMgr.effectMgr.PlayEffectByPos(EffectType.HitCritical, gameInfo.hitPos);
                gameMgr.effectMgr.PlayEffect(EffectType.HitCritical_UI);
            }
            else if (Singleton<GameGlobal>.Inst.outFieldDistance < gameInfo.impactDistance)
            {
                gameMgr.effectMgr.PlayEffectByPos(EffectType.HitNormal, gameInfo.hitPos);
            }
            else
            {
                gameMgr.effectMgr.PlayEffectByPos(EffectType.HitLow, gameInfo.hitPos);
            }
            #endregion

            #region SOUND
            if (Singleton<GameGlobal>.Inst.outFieldDistance < gameInfo.impactDistance)
                gameSound.PlaySound(EffectSoundType.Hit3);
            else if (Singleton<GameGlobal>.Inst.inFieldDistance < gameInfo.impactDistance)
                gameSound.PlaySound(EffectSoundType.Hit2);
            else
                gameSound.PlaySound(EffectSoundType.Hit1);
            #endregion

            // Shakes the camera only for big hits by the controlled side.
            if (Singleton<GameGlobal>.Inst.bigHitDistance < gameInfo.impactDistance && attackTeam.isControl)
            {
                gameCamera.Shake();
            }

            // After Reset all parts are 0 and burningMult is 1, so totalPoint is 0 until the parts
            // are filled in.
            hrPoint.Reset();

            #region RESULT
            // The clock runs again for fouls and ordinary hits.
            isCalcTime = true;

            if (gameInfo.isFoul)
            {
                gameMgr.SetGameState(StateType.TurnEnd);
                return;
            }

            if (gameInfo.hitResult != HitResult.Homerun)
            {
                OnHit();
                // Reports a non-homer hit with result 0 and the user's best distance.
                GameKeeper.OnSend_N_SEASON_HRDERBY_HITRESULT(userPlayer == hrRound.homePlayer, (int)remainTime, concentrate, userPlayer.maxDistance, 0);
                gameMgr.SetGameState(StateType.TurnEnd);
                return;
            }

            GameSetting.PlayVibrate();
            gameSound.PlaySound(EffectSoundType.CrowdCheerHit_Home);

            gameInfo.turnResult = TurnResult.Homerun;
            gameInterface.OnTurnResult(gameInfo.turnResult, attackTeam.curBatter);
            OnHomerun();

            GameKeeper.OnSend_N_SEASON_HRDERBY_HITRESULT(userPlayer == hrRound.homePlayer, (int)remainTime, concentrate, userPlayer.maxDistance, 1);
            // Stops the user's clock for the home run sequence. It resumes at the next pitch.
            isCalcTime = false;
            #endregion

            #region CAMERA
            // Home runs up to the bonus distance follow the ball. Longer ones switch to a fixed
            // camera chosen by batter hand and by LRValue past +10 or at -10 and below.
            if (gameInfo.impactDistance <= hrBonusDistance)
            {
                gameCamera.SetTarget(ballMgr.ballObject, gameInfo.LHValue > 10);
                gameCamera.SetTargetPos();
            }
            else if (attackTeam.curBatter.isLeftHand)
            {
                if (gameInfo.LRValue > 10)
                    gameCamera.ActiveCamera(CameraType.BigHomeRun_L_01);
                else if (gameInfo.LRValue > -10)
                    gameCamera.ActiveCamera(CameraType.BigHomeRun_L_02);
                else
                    gameCamera.ActiveCamera(CameraType.BigHomeRun_L_03);
            }
            else
            {
                if (gameInfo.LRValue > 10)
                    gameCamera.ActiveCamera(CameraType.BigHomeRun_R_01);
                else if (gameInfo.LRValue <= -10)
                    gameCamera.ActiveCamera(CameraType.BigHomeRun_R_03);
                else
                    gameCamera.ActiveCamera(CameraType.BigHomeRun_R_02);
            }
            #endregion
        }

        /// <summary>
        /// When the ball's flight reaches the first bounce's over-fence time, the HomeRun state
        /// starts, and that state passes straight to TurnEnd.
        /// </summary>
        protected override void OnUpdateHit()
        {
            // The ball clears the fence: the home run's own state, then the turn's end.
            if (gameInfo.hitResult == HitResult.Homerun && ballMgr.ballPhysics.GetAliveTime() >= ballMgr.ballPhysics.GetBallBounceItem(0).GetOverFenceTime())
                gameMgr.SetGameState(StateType.HomeRun);

            if (!SinglePlayModule.timer.Active)
                return;

            // For home runs, the trace camera is set up once, at least 1 second into the hit.
            if (gameInfo.hitResult == HitResult.Homerun)
            {
                if (SinglePlayModule.timer.Time < 1)
                    return;

                if (gameInfo.impactDistance <= hrBonusDistance)
                {
                    gameCamera.OnHitCamera(CameraType.TraceCamera_01);
                    gameCamera.SetMove();
                    gameCamera.SetTraceBall(false);
                }
                else
                {
                    if (gameInfo.LRValue > 10)
                        gameCamera.ActiveCamera(CameraType.TraceCamera_03);
                    else if (gameInfo.LRValue <= -10)
                        gameCamera.ActiveCamera(CameraType.TraceCamera_05);
                    else
                        gameCamera.ActiveCamera(CameraType.TraceCamera_04);

                    gameCamera.SetTarget(ballMgr.ballObject, true);
                    gameCamera.SetTargetPos();
                }
            }

            // Turning the timer off makes the camera step above run only once. Non-homers turn it
            // off on the first active frame.
            SinglePlayModule.timer.Active = false;
        }
        /// <summary>
        /// Every contacted swing, fair or foul, costs Focus_Swing focus.
        /// </summary>
        protected override void OnExitHit()
        {
            concentrate -= SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.Focus_Swing);
        }

        /// <summary>
        /// A pitch that reached the catcher: a taken pitch cancels the hit pose. A swing and miss
        /// costs Focus_Swing focus, and a pitch taken without a swing adds Focus_Looking.
        /// </summary>
        protected override void OnEnterThrowEnd()
        {
            gameSound.PlaySound(EffectSoundType.CatcherCatch);

            Player batter = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
            if (batter != null)
                batter.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHitCancel.ToString(), gameInfo.isSwing == false ? 1 : 0);

            gameMgr.SetGameState(StateType.TurnEnd);

            if (gameInfo.isSwing)
                concentrate -= SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.Focus_Swing);
            else
                concentrate += SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.Focus_Looking);
        }

        protected override void OnUpdateThrowEnd() { }
        protected override void OnExitThrowEnd() { }

        /// <summary>
        /// A non-homer hit normally records the result and ends the combo. A remaining shield keeps
        /// both and only shows the shield. A pitch with no contact clears the point breakdown.
        /// </summary>
        protected override void OnEnterTurnEnd()
        {
            if (gameInfo.isHit)
            {
                if (gameInfo.hitResult != HitResult.Homerun)
                {
                    if(0 < hrDerby.hrInfo.shieldCount)
                    {
                        gameInterface.OnShield();
                    }
                    else
                    {
                        userPlayer.SetHomerun(userPlayer.totalCount, gameInfo.impactDistance, userPlayer.curPoint, 0);
                        hrCombo = -1;
                    }
                }
            }
            else
            {
                hrPoint.Reset();
            }
        }

        /// <summary>
        /// A home run pitches again at once and reschedules from the new remainTime. Otherwise the
        /// next pitch waits for the current throwTime slot to end.
        /// </summary>
        protected override void OnUpdateTurnEnd()
        {
            if (gameInfo.hitResult == HitResult.Homerun)
            {
                // Long home runs add bonus time, except in a draw (rematch) round.
                if (gameInfo.impactDistance > hrBonusDistance && !hrDerby.info.isDrawRound)
                    remainTime += hrBonusTime;

                nextThrowTime = remainTime - throwTime;
                gameMgr.SetGameState(StateType.PitchAndSteal);
            }
            else
            {
                // The clock is still within the slot, so the pitch comes early only when the clock
                // is paused and more than 1 second has passed. For example, remainTime 50 and
                // nextThrowTime 47 waits until remainTime drops below 47, then moves the mark to
                // 44.
                if (remainTime >= nextThrowTime)
                {
                    if (!isCalcTime && SinglePlayModule.timer.Time > 1)
                    {
                        nextThrowTime -= throwTime;
                        gameMgr.SetGameState(StateType.PitchAndSteal);
                    }
                }
                else
                {
                    // The slot is over, so the next pitch starts now. The mark moves down one slot
                    // even if the clock is several slots behind.
                    nextThrowTime -= throwTime;
                    gameMgr.SetGameState(StateType.PitchAndSteal);
                }
            }
        }

        protected override void OnExitTurnEnd()
        {
            gameMgr.effectMgr.StopEffect();
        }

        /// <summary>
        /// The home run state has no work of its own and passes straight to TurnEnd.
        /// </summary>
        protected override void OnEnterHomeRun()
        {
            gameMgr.SetGameState(StateType.TurnEnd);
        }

        protected override void OnUpdateHomeRun() { }
        protected override void OnExitHomeRun() { }
        protected override void OnEnterGameEnd() { }
        protected override void OnUpdateGameEnd() { }
        protected override void OnExitGameEnd() { }

        protected override void OnEnterGameExit()
        {
            base.OnEnterGameExit();
        }
	    protected override void OnUpdateGameExit() { }
        protected override void OnExitGameExit() { }
        #endregion

        /// <summary>
        /// Creates the pitcher, fielders and up to nine batters. It then moves the user's player
        /// into batting slot 0 and renumbers the order.
        /// </summary>
        private void CreatePlayer()
        {
            playerMgr.CreatePitcher();
            playerMgr.CreateDefender();

            for (int i = 0; i < attackTeam.batters.Length; ++i)
            {
                if (i >= 9)
                {
                    break;
                }

                if (attackTeam.batters[i] != null)
                {
                    playerMgr.CreateBatter();
                }

                // Each of the first nine batters starts in normal condition with its stats
                // refreshed.
                attackTeam.batters[i].playerBase.condition = ConditionState.Normal;
                attackTeam.batters[i].playerStatus.RefreshStatus();
            }

            if (hrDerby != null)
            {
                hrRound = hrDerby.GetPlayerRound();
            }

            defenseAIMgr.SetDefensePlayer();
            // The fielders (only the pitcher is shown) take the stadium's formation.
            gameMgr.AdjustDefenseFormation();

            if (defenseTeam.pitcher != null)
                defenseTeam.pitcher.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bHomerunDerbyMode.ToString(), 1);

            // Looks for the user's player among the first nine batters and swaps it with the first
            // batter so it leads off.
            for (int i = 0; i < 9; ++i)
            {
                if (attackTeam.batters[i].playerID == userPlayer.player.playerID)
                {
                    attackTeam.ChangePlayer(attackTeam.batters[0].playerID, attackTeam.batters[i].playerID);
                    attackTeam.SetBattingOrder(0);
                    break;
                }
            }

            for (int i = 0; i < attackTeam.batters.Length; ++i)
                attackTeam.SetBattingOrder(i);
        }

        /// <summary>
        /// Records a non-homer hit: home run count 0, with distance and points, both in the round
        /// and in the player's record.
        /// </summary>
        protected virtual void OnHit()
        {
            if (userPlayer != null)
            {
                userPlayer.AddHomerun(0, gameInfo.impactDistance, hrPoint.totalPoint, 0);
                userPlayer.player.AddRecord(0, gameInfo.impactDistance, hrPoint.totalPoint, 0);
            }
        }

        /// <summary>
        /// Records a home run, with a combo count of 1 while the combo buff is active.
        /// </summary>
        protected virtual void OnHomerun()
        {
            if (userPlayer != null)
            {
                userPlayer.AddHomerun(1, gameInfo.impactDistance, hrPoint.totalPoint, hrCombo > 0 ? 1 : 0);
            }
        }

        /// <summary>
        /// Refreshes the round, then asks the season simulation for the AI's home run count and
        /// distance at the current season level, taking the draw round flag into account. OnUpdate
        /// paces AddHomerun calls against aiPlayer.simulCount.
        /// </summary>
        private void CalcAISimul()
        {
            if (aiPlayer == null)
            {
                return;
            }

            hrRound = hrDerby.GetPlayerRound();

            int simul = 0;
            float dist = 0;
            SeasonSetInfo sInfo = Singleton<SeasonManager>.Inst.seasonSetInfo;
            Season.HRDerbyManager.GetSimulResult(sInfo.seasonLevel , aiPlayer.player, out simul, out dist, hrDerby.info.isDrawRound);
            aiPlayer.SetSimul(simul, dist);
        }

        private void CalcOtherAISimul()
        {
            // This fills in results for rounds the user is not playing. Rounds that already have
            // a result keep it.
            var rounds = hrDerby.GetOhterRounds();
            if (rounds == null)
                return;

            foreach (var round in rounds)
            {
                // A round of another type is logged as an error and skipped.
                HRDerbyRound hrRound = round as HRDerbyRound;
                if (hrRound == null)
                {
                    Debug.LogErrorFormat("{0} no = {1} playIndesx = {2}", ERROR_CODE.SEASON_HRDERBY_ROUND_NULL.ToLogString(), null, null);
                    continue;
                }

                int awayResult = 0;
                float awayDist = 0;

                int homeResult = 0;
                float homeDist = 0;

                if (!round.isResult)
                {
                    SeasonSetInfo sInfo = Singleton<SeasonManager>.Inst.seasonSetInfo;
                    // SetSimul is applied only when the simulation reports success. SetHomerun is
                    // always called with the out values and zero points.
                    if (Season.HRDerbyManager.GetSimulResult(sInfo.seasonLevel , hrRound.awayPlayer.player, out awayResult, out awayDist, false))
                        hrRound.awayPlayer.SetSimul(awayResult, awayDist);

                    hrRound.awayPlayer.SetHomerun(awayResult, awayDist, 0, 0);

                    if (Season.HRDerbyManager.GetSimulResult(sInfo.seasonLevel , hrRound.homePlayer.player, out homeResult, out homeDist, false))
                        hrRound.homePlayer.SetSimul(homeResult, homeDist);

                    hrRound.homePlayer.SetHomerun(homeResult, homeDist, 0, 0);
                }
            }
        }
        #region CLASSES
        /// <summary>
        /// Tracks which fields (left, centre, right) have had a home run.
        /// </summary>
        public class HomerunDir
        {
            public bool left;
            public bool center;
            public bool right;

            /// <summary>
            /// True only when left, centre and right are all set.
            /// </summary>
            public bool cycling
            {
                get
                {
                    if(left)
                    {
                        if(center)
                        {
                            return right;
                        }
                    }

                    return false;
                }
            }

            public void Reset()
            {
                left = false;
                center = false;
                right = false;
            }
        }

        /// <summary>
        /// Point breakdown of the current hit. A new instance has burningMult 0, so totalPoint is 0
        /// until Reset sets the multiplier to 1.
        /// </summary>
        public class HR_POINT
        {
            public int hitPoint;
            public int homerunPoint;
            public int distancePoint;
            public int comboPoint;
            public int objectPoint;
            public int cyclingPoint;
            public int aimHomerunPoint;
            public int burningMult;

            public int totalPoint
            {
                get
                {
                    // Sums the parts and multiplies by the burning multiplier. For example, hit 10
                    // and homerun 20 with burningMult 2 gives 60.
                    return (hitPoint + homerunPoint + distancePoint + comboPoint + objectPoint + cyclingPoint + aimHomerunPoint) * burningMult;
                }
            }

            public void Reset()
            {
                hitPoint = 0;
                homerunPoint = 0;
                distancePoint = 0;
                comboPoint = 0;
                objectPoint = 0;
                cyclingPoint = 0;
                aimHomerunPoint = 0;
                burningMult = 1;
            }
        }
        #endregion
    }
}
