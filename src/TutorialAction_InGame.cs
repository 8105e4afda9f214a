/*
 * Drives the in-game tutorial by turning each step id taken from the base class queue into actions
 * on the live match. It caches the pitcher, defender, batter and runner control UIs, moves buttons
 * over the tutorial overlay and issues game interface calls. Play handles one queued step per
 * call, while Update, OnSwing and OnStickReleased react to frames and player input, and OnSwing
 * can dequeue a step itself. Before a scripted pitch or swing, SetFroceHit copies a row of the
 * tutorial config table into the match's force settings so the outcome is fixed. The Init step
 * must run first, because the UI references and the module link are assigned only there.
 */
using System;
using UnityEngine;
using Manage;
using Match;

public class TutorialAction_InGame : TutorialAction
{
    /// <summary>
    /// Members are matched against the int step ids by ordinal, so adding or reordering members
    /// changes which step every later id selects; for example SelectPitch is 1, which Play also
    /// sends as its log code.
    /// </summary>
    public enum Type
    {
        Init,
        SelectPitch,
        StartThrow,
        PitchAndSteal,
        stealDefender,
        lead,
        Base2,
        Base1,
        InningChange,
        BatterStart,
        swingReady,
        swing,
        PitchAndSteal2,
        steal1,
        steal2,
        zoneAttack,
        swing2,
        field,
        PitchAndSteal3,
        homerun,
        homerunSwing,
        end
    }

    /// <summary>
    /// Linked in SetInit, where the module's tutorialAction is pointed back at this instance; later
    /// steps set its bTime flag.
    /// </summary>
    private TutorialModule tutorialmodule;
    /// <summary>
    /// These four control UIs are looked up from the GamePlayScene in SetInit and stay null until
    /// the Init step has run.
    /// </summary>
    private MatchPitcherUI pitcherUI;
    private MatchDefenderUI DefenderUI;
    private MatchBatterUI batterUI;
    private MatchRunnerUI RunnerUI;

    /// <summary>
    /// Set in SwingReady and cleared when the swing step starts or when Update sees the batter
    /// point reach the ball; while set, Update refreshes the batter joystick every frame.
    /// </summary>
    private bool bUpdateJoystick;
    /// <summary>
    /// The match's catcher-lead value, captured in SetInit before the tutorial changes catcher
    /// lead, and written to the PlayOptionCatcherLead setting in the Base2 step.
    /// </summary>
    private bool bCatcherLead;

    public TutorialAction_InGame(TutorialInfoTBL.TYPE type, TutorialUI parent) : base(type, parent) { }

    // 현재 인덱스 튜토리얼 실행
    public override void Play(int index)
    {
        // Consumes the next step id; OnSwing also dequeues, so a successful zone or homerun swing
        // consumes an id without going through this switch.
        currentType = queue.Dequeue();
        currentIndex = index;

        switch (currentType)
        {
            // Must be the first step, since SetInit assigns every UI reference that the other
            // cases use.
            case (int)Type.Init:
                SetInit();
                Pause();
                break;

            case (int)Type.lead:
                Lead();
                Pause();
                Log.LogSystem.OnSend_TutorialPlay_Log(3, Singleton<UserBase>.Inst.TeamNo);
                break;

            case (int)Type.stealDefender:
                SetStealDefender();
                Log.LogSystem.OnSend_TutorialPlay_Log(2, Singleton<UserBase>.Inst.TeamNo);
                break;

            case (int)Type.steal2:
                Stop();
                break;

            case (int)Type.Base1:
                SetBase(1);
                break;

            case (int)Type.BatterStart:
                SetPitchAndSteal();
                tutorialmodule.bTime = true;
                Stop();
                break;

            case (int)Type.Base2:
                SetBase(0);
                // Writes back the catcher-lead value saved at Init, because Init and Lead change
                // catcher lead on the pitcher UI.
                GameSetting.UpdateSetting(SettingType.PlayOptionCatcherLead, bCatcherLead);
                break;

            case (int)Type.SelectPitch:
                Pause();
                // Sends the enum ordinal, 1, while the other steps send literal codes 2 to 8.
                Log.LogSystem.OnSend_TutorialPlay_Log((int)Type.SelectPitch, Singleton<UserBase>.Inst.TeamNo);
                break;

            case (int)Type.PitchAndSteal3:
                SetPitchAndSteal();
                tutorialmodule.bTime = true;
                Pause();
                break;

            case (int)Type.field:
                parent.Hide(currentIndex);
                Match.Instance.gameMgr.gameInterface.OnTime();
                Match.Instance.gameMgr.gameInterface.OnRunAll(true);
                break;

            case (int)Type.PitchAndSteal:
                SetPitchAndSteal();
                Stop();
                break;

            case (int)Type.swingReady:
                SwingReady();
                break;

            case (int)Type.InningChange:
                parent.Hide(currentIndex);
                Log.LogSystem.OnSend_TutorialPlay_Log(4, Singleton<UserBase>.Inst.TeamNo);
                break;

            case (int)Type.zoneAttack:
                SetZonBtn();
                // Clears the first runner's steal toggle; the steal1 step sets it again when the
                // runner on first is sent.
                RunnerUI.stealCtrlUI.item_basePlayers[0].toggle_Object.value = false;
                Log.LogSystem.OnSend_TutorialPlay_Log(7, Singleton<UserBase>.Inst.TeamNo);
                break;

            case (int)Type.swing2:
                // Each swing step uses its own config row: 2 for swing, 3 for swing2 and 4 for
                // homerunSwing.
                Swing(3);
                parent.Hide(currentIndex);
                break;

            case (int)Type.swing:
                Match.Instance.gameMgr.gameInterface.OnTime();
                Swing(2);
                parent.Hide(currentIndex);
                bUpdateJoystick = false;
                Log.LogSystem.OnSend_TutorialPlay_Log(5, Singleton<UserBase>.Inst.TeamNo);
                break;

            case (int)Type.steal1:
                Match.Instance.gameMgr.gameInterface.OnSteal(E_PLAYER_POSITION.ePP_RUNNER_1B, true);
                Match.Instance.gameMgr.gameInterface.OnTime();
                parent.Hide(currentIndex);
                RunnerUI.stealCtrlUI.item_basePlayers[0].toggle_Object.value = true;
                Log.LogSystem.OnSend_TutorialPlay_Log(6, Singleton<UserBase>.Inst.TeamNo);
                break;

            case (int)Type.PitchAndSteal2:
                SetPitchAndSteal();
                tutorialmodule.bTime = true;
                Stop();
                break;

            case (int)Type.StartThrow:
                StartThrow(0);
                Pause();
                break;

            case (int)Type.homerun:
                Match.Instance.gameMgr.gameInterface.OnTime(false);
                parent.Hide(currentIndex);
                Log.LogSystem.OnSend_TutorialPlay_Log(8, Singleton<UserBase>.Inst.TeamNo);
                break;

            case (int)Type.homerunSwing:
                Swing(4);
                parent.Hide(currentIndex);
                break;

            case (int)Type.end:
                LoadingImageUI.Open();
                Stop();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Enables zone batting and moves the swing button under the tutorial UI so it can be used over
    /// the overlay, with ParentHasChanged letting the NGUI widget refresh after the move. Assigning
    /// onPress replaces the previous handler, so presses go to OnSwing.
    /// </summary>
    void SetZonBtn()
    {
        batterUI.SetZoneBatting(true);
        ((Component)batterUI.button_Swing).transform.parent = (parent as TutorialUI).transform;
        if(((Component)batterUI.button_Swing).GetComponent<UIWidget>() != null)
        {
            ((Component)batterUI.button_Swing).GetComponent<UIWidget>().ParentHasChanged();
        }
        
        batterUI.button_Swing.onPress = () => OnSwing();
        parent.Hide(currentIndex);
        Match.Instance.gameMgr.gameInterface.OnTime();
    }

    /// <summary>
    /// Public entry that lets other objects resume the tutorial through the base Resume.
    /// </summary>
    public void SetResume()
    {
        Resume();
    }

    /// <summary>
    /// Pauses with bUpdateJoystick set, so Update keeps refreshing the batter joystick and watches
    /// for the batter point reaching the ball.
    /// </summary>
    void SwingReady()
    {
        Match.Instance.gameMgr.gameInterface.OnTime();
        Pause();
        bUpdateJoystick = true;
    }

    void OnSwing()
    {
        // A press does nothing on two strikes or three balls; for example, one ball and two
        // strikes fails the strike test and the press is ignored.
        if(Match.Instance.gameMgr.gameInfo.strikeCount != 2 && Match.Instance.gameMgr.gameInfo.ballCount != 3)
        {
            if (currentType != (int)Type.homerun)
            {
                // Outside the homerun step the swing is forced with row 3 and actually performed;
                // without a hit the method returns before advancing, so the player can press
                // again.
                SetFroceHit(3);

                Match.Instance.gameMgr.gameInterface.OnSwing();

                if (!Match.Instance.gameMgr.gameInfo.isHit)
                    return;
            }
            else
            {
                // In the homerun step only row 4's force data is set here, without calling
                // OnSwing.
                SetFroceHit(4);
            }

            // After a hit, the next step id is consumed directly, the manager's sub index moves
            // two ahead and the swing button is hidden.
            currentType = queue.Dequeue();
            Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex += 2;
            ((Component)batterUI.button_Swing).gameObject.SetActive(false);
        }
    }

    public override void Update()
    {
        // During pitch selection and the throw, the pitcher joystick is refreshed every frame.
        if (currentType == (int)Type.SelectPitch || currentType == (int)Type.StartThrow)
        {
            if (this.pitcherUI != null)
                this.pitcherUI.joystickUI.ForceRefresh();
        }

        if (this.bUpdateJoystick)
        {
            if (this.batterUI != null)
                this.batterUI.joystickUI.ForceRefresh();
        }

        // The distance check runs only in the swingReady step while the game is stopped.
        if (currentType != (int)Type.swingReady)
            return;

        if (Match.Instance.gameMgr.gameInfo.isGameStop == false)
            return;

        var hitMotion = Singleton<GameGlobal>.Inst.hitMotionTime / Match.Instance.gameMgr.gameInfo.ballSpeed;
        var targetPos = (Vector3)Match.Instance.gameMgr.ballMgr.splineZeroPos;
        var currentPos = (Vector3)GameUtil.NGUIWorldToWorld(this.batterUI.batterPointUI.transform.position);

        // Vector2.Distance drops z, so only x and y count: a target of (0, 1, 5) and a batter
        // point of (0.03, 1.04, 2) are 0.05 apart, which advances the tutorial.
        if (Vector2.Distance(targetPos, currentPos) <= 0.05f)
        {
            parent.OnNextPlay();
            this.bUpdateJoystick = false;
        }
    }

    /// <summary>
    /// With force row index applied, samples the pitch spline hitMotionTime / ballSpeed ahead of
    /// pitchRatio and puts the hit indicator there; for example, hitMotionTime 0.3, ballSpeed 1.5
    /// and pitchRatio 0.6 sample the spline at 0.8.
    /// </summary>
    void Swing(int index)
    {
        SetFroceHit(index);

        UnityEngine.Vector3 worldPos = UnityEngine.Vector3.zero;
        float secHit = Singleton<GameGlobal>.Inst.hitMotionTime / Match.Instance.gameMgr.gameInfo.ballSpeed;
        worldPos = Match.Instance.gameMgr.ballMgr.splineBall.FindPosition(Match.Instance.gameMgr.ballMgr.pitchRatio + secHit);
        Match.Instance.gameMgr.gameInfo.hitIndicatorPos = new Vector2(worldPos.x, worldPos.y);

        // isSwing is cleared before OnSwing, and afterwards the batter joystick is enabled only if
        // no swing is recorded and auto tracking is off.
        if (Match.Instance.gameMgr.gameInfo.isSwing)
            Match.Instance.gameMgr.gameInfo.isSwing = false;

        Match.Instance.gameMgr.gameInterface.OnSwing();

        batterUI.joystickUI.SetEnable(!Match.Instance.gameMgr.gameInfo.isSwing && !Match.Instance.gameMgr.isAutoTracking);

        Match.Instance.gameMgr.gameInterface.OnTime();
        if(((Component)batterUI.button_Swing) != null)
        {
            ((Component)batterUI.button_Swing).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Saves the match's catcher-lead flag, caches the four control UIs, routes pitcher stick
    /// releases to OnStickReleased, turns catcher lead off, links the module back to this action,
    /// turns zone batting off and enters PitchAndSteal.
    /// </summary>
    void SetInit()
    {
        bCatcherLead = Match.Instance.gameMgr.isCatcherLead;
        var sceneUI = UnityEngine.Object.FindObjectOfType<GamePlayScene>();
        pitcherUI = sceneUI.sceneUI.At((int)GamePlaySceneUI.UI.PitcherControl) as MatchPitcherUI;
        DefenderUI = sceneUI.sceneUI.At((int)GamePlaySceneUI.UI.DefenderControl) as MatchDefenderUI;
        batterUI = sceneUI.sceneUI.At((int)GamePlaySceneUI.UI.BatterControl) as MatchBatterUI;
        RunnerUI = sceneUI.sceneUI.At((int)GamePlaySceneUI.UI.RunnerControl) as MatchRunnerUI;
        
        pitcherUI.joystickUI.onEndEvent = (e) => OnStickReleased(e);
        pitcherUI.SetCatcherLead(false);
        
        tutorialmodule = ActionObject as TutorialModule;
        tutorialmodule.tutorialAction = this;

        batterUI.SetZoneBatting(false);
        SetPitchAndSteal();
    }

    /// <summary>
    /// Used at Init and by the BatterStart and PitchAndSteal steps.
    /// </summary>
    void SetPitchAndSteal()
    {
        Match.Instance.gameMgr.SetGameState(StateType.PitchAndSteal, false);
    }

    /// <summary>
    /// Hides the pitch button, calls OnHold for first base and hides the step.
    /// </summary>
    void SetStealDefender()
    {
        pitcherUI.button_Pitch.gameObject.SetActive(false);
        Match.Instance.gameMgr.gameInterface.OnHold(BaseType.Base_1);
        parent.Hide(currentIndex);
    }

    void OnStickReleased(Joystick_N.Result result)
    {
        // Normal pitcher handling always runs first; the tutorial adds to it only in the
        // SelectPitch step.
        pitcherUI.OnReleseStick(result);

        if (currentType == (int)Type.SelectPitch)
        {
            // Completes the next item and resumes, then rewrites the first message label with the
            // selected pitch's name; a negative selectedIdx falls back to Pitch1.
            CompleteAction(currentIndex + 1);

            Resume();

            // 구종 셋팅 문구 수정
            PitchType idx = (pitcherUI.pitchSelecterUI.selectedIdx >= 0) ?
            (PitchType)pitcherUI.pitchSelecterUI.selectedIdx : PitchType.Pitch1;

            PlayerPitchStat stat = Match.Instance.gameMgr.defenseTeam.pitcher.playerStatus.GetPitch(idx);
            string itemName = Manage.Utility.GetPitchTypeString(stat.pitchID);

            UIUtil.SetLabel(parent.ItemList[(int)TutorialBase.TutorialItemType.Message1].currentLabel,
            Manage.Utility.GetStringFormat((int)StrTableBase.TxtID.ST_Menual_Message_Tutorial_5, itemName));
        }
    }



    /// <summary>
    /// Raises the pitch button to depth 10 and moves it under the tutorial UI, points both its
    /// release and the gauge finish at OnPitch, and applies force row index: 0 for the plain throw,
    /// 1 after Lead.
    /// </summary>
    void StartThrow(int index)
    {
        pitcherUI.button_Pitch.GetComponent<UIWidget>().depth = 10;
        pitcherUI.button_Pitch.transform.parent = (parent as TutorialUI).transform;

        if (pitcherUI.button_Pitch.GetComponent<UIWidget>() != null)
        {
            pitcherUI.button_Pitch.GetComponent<UIWidget>().ParentHasChanged();
        }

        pitcherUI.button_Pitch.onRelease = () => OnPitch();
        pitcherUI.pitchGaugeUI.onFinish = () => OnPitch();

        SetFroceHit(index);
    }

    /// <summary>
    /// Clicks catcher lead and turns it on, then prepares the throw with force row 1.
    /// </summary>
    void Lead()
    {
        pitcherUI.button_CatcherLead.OnActionClick();
        pitcherUI.SetCatcherLead(true);

        StartThrow(1);
    }

    /// <summary>
    /// Hides the next item and moves the pitch button back under the pitcher UI, reversing
    /// StartThrow's move, then releases the pitch and hides the button.
    /// </summary>
    void OnPitch()
    {
        parent.Hide(currentIndex + 1);

        pitcherUI.button_Pitch.transform.parent = (pitcherUI as MatchPitcherUI).transform;

        if (pitcherUI.button_Pitch.GetComponent<UIWidget>() != null)
        {
            pitcherUI.button_Pitch.GetComponent<UIWidget>().ParentHasChanged();
        }
        pitcherUI.OnReleasePitching();
        pitcherUI.button_Pitch.SetActive(false);
    }

    /// <summary>
    /// Index 0 calls OnThrow_SB (the Base2 step) and any other value calls OnThrow_FB (the Base1
    /// step passes 1), then OnTime is called and the step is hidden.
    /// </summary>
    void SetBase(int index)
    {
        if (index == 0)
            DefenderUI.throwCtrlUI.OnThrow_SB();
        else
            DefenderUI.throwCtrlUI.OnThrow_FB();

        Match.Instance.gameMgr.gameInterface.OnTime();
        parent.Hide(currentIndex);
    }

    /// <summary>
    /// Loads config row index, starts gameForce and forces both hit and pitch: hit force and values
    /// come from the row, the pitch is a Normal-release Pitch1 arriving at the row's x and y with z
    /// 0, and the row's steal delay goes to the run force.
    /// </summary>
    void SetFroceHit(int index)
    {
        TutorialGameConfingData forceHitData = TutorialGameConfigTBL.GetData(index);

        Match.Instance.gameMgr.gameForce.Start();

        Match.Instance.gameMgr.gameForce.hitForce.isForceHit = true;
        Match.Instance.gameMgr.gameForce.hitForce.hitForce = forceHitData.hitfroce;
        Match.Instance.gameMgr.gameForce.hitForce.LHValue = forceHitData.lhvalue;
        Match.Instance.gameMgr.gameForce.hitForce.LRValue = forceHitData.lrvalue;

        Match.Instance.gameMgr.gameForce.pitchForce.isForceRelease = true;
        Match.Instance.gameMgr.gameForce.pitchForce.pitchRelease = PitchRelease.Normal;
        Match.Instance.gameMgr.gameForce.pitchForce.pitchType = PitchType.Pitch1;
        Match.Instance.gameMgr.gameForce.pitchForce.pitchPosition = new Vector3(forceHitData.pitcharriveX, forceHitData.pitcharriveY, 0);
        Match.Instance.gameMgr.gameForce.pitchForce.isForcePitch = true;

        Match.Instance.gameMgr.gameForce.runForce.StealDelayTime = forceHitData.StealDelay;
    }
}
