using System;
using UnityEngine;

/// <summary>
/// Match batter ui.
/// </summary>
public class MatchBatterUI : UIManager, Match.IGameStateUI
{
    /// <summary>
    /// The match U.
    /// </summary>
    private enum MatchUI : int
    {
        /// <summary>
        /// Each value is the slot index passed to LoadUI, and Max sizes the slot array in NewBases,
        /// so Max must stay last.
        /// </summary>
        Joystick = 0,
        StrikeZone,
        ControlButton,
        BattingPoint,
        BallPicker,
        FormShift,
        SwingTiming,
        Max,
    }

    /// <summary>
    /// Gets or sets the joystick U.
    /// </summary>
    [HideInInspector]
    public MatchJoystickUI joystickUI { get; private set; }

    /// <summary>
    /// Gets or sets the strike zone U.
    /// </summary>
    [HideInInspector]
    public MatchStrikeZoneUI strikeZoneUI { get; private set; }

    /// <summary>
    /// Gets or sets the control button U.
    /// </summary>
    /// <value>The control button U.</value>
    [HideInInspector]
    public MatchControlButtonUI controlButtonUI { get; private set; }

    /// <summary>
    /// Gets or sets the batter point U.
    /// </summary>
    /// <value>The batter point U.</value>
    [HideInInspector]
    public MatchBatterPointUI batterPointUI { get; private set; }

    /// <summary>
    /// Gets or sets the ball picker U.
    /// </summary>
    /// <value>The ball picker U.</value>
    [HideInInspector]
    public MatchBallPickerUI ballPickerUI { get; private set; }

    /// <summary>
    /// Gets or sets the form shift U.
    /// </summary>
    [HideInInspector]
    public GameFormShiftUI formShiftUI { get; private set; }

    /// <summary>
    /// Gets or sets the swing timing U.
    /// </summary>
    [HideInInspector]
    public GameSwingTimingUI swingTimingUI { get; private set; }

    /// <summary>
    /// スイング ボタン.
    /// </summary>
    public MatchControlButtonItem button_Swing { get { return controlButtonUI != null ? controlButtonUI[0] : null; } }

    /// <summary>
    /// ゾーン バッティング ボタン.
    /// </summary>
    public MatchControlButtonItem button_ZoneBatting { get { return controlButtonUI != null ? controlButtonUI[1] : null; } }

    /// <summary>
    /// ◀ バント ボタン.
    /// </summary>
    public MatchControlButtonItem button_LBunt { get { return controlButtonUI != null ? controlButtonUI[2] : null; } }

    /// <summary>
    /// バント ▶ ボタン.
    /// </summary>
    public MatchControlButtonItem button_RBunt { get { return controlButtonUI != null ? controlButtonUI[3] : null; } }

    /// <summary>
    /// Gets or sets the state I us.
    /// </summary>
    /// <value>The state I us.</value>
    private Match.GameStateUI stateUIs { get; set; }

    /// <summary>
    /// Gets the gameMgr.
    /// </summary>
    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private Match.GameInfo gameInfo { get { return gameMgr.gameInfo; } }
    private Match.GameInterface gameInterface { get { return gameMgr.gameInterface; } }
    /// <summary>
    /// Zones the batting.
    /// </summary>
    private bool isZoneBatting
    {
        get { return gameMgr.isAutoTracking; }
        set { GameSetting.UpdateSetting(SettingType.PlayOptionAutoTracking, value); }
    }

    /// <summary>
    /// True only while a finger is dragging the stick, not just because the stick is off center.
    /// </summary>
    private bool isJoystickMove { get { return joystickUI != null && joystickUI.isDraging; } }


    #region UIBase methods

    /// <summary>
    /// Init this instance.
    /// </summary>
    public override void Init()
    {
        // Created before any LoadUI call, because LoadUI registers a child panel for state
        // callbacks only while this list exists. Created later, no panel would get OnEnter,
        // OnUpdate or OnExit.
        stateUIs = new Match.GameStateUI();

        // One slot per MatchUI entry, so every LoadUI index below is in range.
        NewBases((int)MatchUI.Max);

        base.Init();

        // ジョイスティック.
        joystickUI = LoadUI<MatchJoystickUI>(MatchUI.Joystick, @"Align/Joystick");

        // ストライク ゾーン.
        strikeZoneUI = LoadUI<MatchStrikeZoneUI>(MatchUI.StrikeZone, @"StrikeZone");

        // 操作ボタン.
        controlButtonUI = LoadUI<MatchControlButtonUI>(MatchUI.ControlButton, @"Align/Buttons");

        // バッティング ポイント.
        batterPointUI = LoadUI<MatchBatterPointUI>(MatchUI.BattingPoint, @"BattingPoint");

        // ピッチャー チェンジ ボタン.
        ballPickerUI = LoadUI<MatchBallPickerUI>(MatchUI.BallPicker, @"Match_BallPicker");

        // フォーム シフト表示.
        formShiftUI = LoadUI<GameFormShiftUI>(MatchUI.FormShift, @"Match_FormShift");

        // スイング タイミング.
        swingTimingUI = LoadUI<GameSwingTimingUI>(MatchUI.SwingTiming, @"Match_SwingTiming");

        // ジョイスティック.
        if (joystickUI != null)
        {
            // Reads strikeZoneUI, so the strike zone has to be loaded before this block.
            joystickUI.sprite_StrikcZone = strikeZoneUI.sprite_Strike;
            joystickUI.onBeginEvent = OnStickPressed;
            joystickUI.onMoveEvent = OnStickDragging;
            joystickUI.onEndEvent = OnStickReleased;
            joystickUI.isReleaseReset = true;
        }


        // スイング ボタン.
        if(button_Swing != null)
        {
            // The swing fires on press, not on click.
            button_Swing.onPress = OnSwing;
            button_Swing.onActive = SetActive_ButtonSwing;
            button_Swing.SetLabel(910023);
        }

        // ゾーン バッティング ボタン.
        if(button_ZoneBatting != null)
        {
            button_ZoneBatting.onActive = SetActive_ButtonZoneBatting;
            // The toggle is assigned first and the refresh added after it, so OnZoneBattingChange
            // draws the value the click just set.
            button_ZoneBatting.onClick = OnZoneBattingSet;
            button_ZoneBatting.onClick += OnZoneBattingChange;
            button_ZoneBatting.SetLabel(910024);
            // Brings the button sprite, joystick and batting point in line with the stored setting
            // before the first click.
            OnZoneBattingChange();
        }

        // L バント ボタン.
        if(button_LBunt != null)
        {
            // A bunt lasts while the button is held: press starts it and release ends it.
            button_LBunt.onPress = OnLBuntPress;
            button_LBunt.onRelease = OnLBuntRelease;
            button_LBunt.onActive = SetActive_BuntButton;
            button_LBunt.SetLabel(910025);
        }

        // R バント ボタン.
        if(button_RBunt != null)
        {
            button_RBunt.onPress = OnRBuntPress;
            button_RBunt.onRelease = OnRBuntRelease;
            button_RBunt.onActive = SetActive_BuntButton;
            button_RBunt.SetLabel(910026);
        }
    }

    /// <summary>
    /// Clear this instance.
    /// </summary>
    public override void Clear()
    {
        // ジョイスティック.
        joystickUI = null;

        // ストライク ゾーン.
        strikeZoneUI = null;

        // 操作ボタン.
        controlButtonUI = null;

        // バッティング ポイント.
        batterPointUI = null;

        // ピッチャー チェンジ ボタン.
        ballPickerUI = null;

        // フォーム シフト表示.
        formShiftUI = null;

        stateUIs.Clear();
        stateUIs = null;

        base.Clear();
    }

    /// <summary>
    /// Sets the active.
    /// </summary>
    /// <param name="value">If set to <c>true</c> value.</param>
    public override void SetActive(bool value)
    {
        // OnEnter calls this on every state change, so an unchanged value skips the base call.
        if (isActive == value)
        {
            return;
        }

        base.SetActive(value);
    }

    public void Update()
    {
        if (joystickUI != null)
        {
            // The joystick is refreshed every frame.
            joystickUI.Refresh();
        }
    }

    /// <summary>
    /// Loads the UI.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="type">Type.</param>
    /// <param name="path">Path.</param>
    private T LoadUI<T>(MatchUI type, string path) where T : UIBase
    {
        // A panel that fails to load comes back as null and is never registered for state
        // callbacks.
        T t = Active<T>((int)type, new UIResc(path));
        if (t == null)
        {
            return t;
        }

        if (stateUIs != null)
        {
            // Only panels that implement IGameStateUI are sent state changes.
            Match.IGameStateUI iface = t.GetComponent<Match.IGameStateUI>();
            if (iface != null)
            {
                stateUIs.Add(iface);
            }
        }

        return t;
    }

    /// <summary>
    /// Ons the stick pressed.
    /// </summary>
    /// <param name="result">Result.</param>
    private void OnStickPressed(Joystick_N.Result result)
    {
        if (button_ZoneBatting != null)
        {
            // Hidden only while the stick is held. On release the normal rule for the current
            // state decides whether it returns.
            UIUtil.SetActive(button_ZoneBatting, false);
        }

        if (joystickUI != null)
        {
            joystickUI.MoveStick(result.deltaPosition);
        }

        batterPointUI.Refresh(result.deltaPosition);
    }

    /// <summary>
    /// Ons the stick dragging.
    /// </summary>
    /// <param name="result">Result.</param>
    private void OnStickDragging(Joystick_N.Result result)
    {
        // スティック移動.
        if (joystickUI != null)
        {
            joystickUI.MoveStick(result.deltaPosition);
        }

        batterPointUI.Refresh(result.deltaPosition);
    }

    /// <summary>
    /// Ons the stick released.
    /// </summary>
    /// <param name="result">Result.</param>
    public void OnStickReleased(Joystick_N.Result result)
    {
        if (button_ZoneBatting != null)
        {
            var state = gameMgr.GetGameState();
            // Puts the button back by the same rule that onActive uses, rather than just showing
            // it again.
            SetActive_ButtonZoneBatting(button_ZoneBatting, state);
        }

        var value = true;

        // スティック移動.
        if (joystickUI != null)
        {
            // A disabled joystick, for example after a swing or in zone batting, leaves the
            // batting point where it was instead of snapping it back to center.
            value = joystickUI.isEnable;
            joystickUI.MoveStick(Vector3.zero);
        }

        if (batterPointUI != null && value)
        {
            batterPointUI.Refresh(Vector2.zero);
        }
    }

    /// <summary>
    /// Ons the finish player setup timing.
    /// </summary>
    private void OnReady()
    {
        // 選手セットアップ終了.
        gameInterface.OnBatterReady();
    }

    /// <summary>
    /// Ons the swing.
    /// </summary>
    public void OnSwing()
    {
        // Stored before the swing is reported so the game reads this swing's aim point. It is
        // converted from UI world space to scene space, and is zero when there is no batting
        // point.
        gameInfo.hitIndicatorPos = batterPointUI != null ? Match.GameUtil.NGUIWorldToWorld(batterPointUI.transform.position) : Vector3.zero;

        gameInterface.OnSwing(false);

        // スイング.
        joystickUI.SetEnable(!gameInfo.isSwing && !isZoneBatting);
    }


    public void SetZoneBatting(bool btrue)
    {
        isZoneBatting = btrue;
        OnZoneBattingChange();
    }


    /// <summary>
    /// Ons the zone batting.
    /// </summary>
    private void OnZoneBattingSet()
    {
        // This only flips the setting. OnZoneBattingChange, chained after it on click, updates the
        // visuals.
        isZoneBatting = !isZoneBatting;
    }

    /// <summary>
    /// Ons the zone batting.
    /// </summary>
    private void OnZoneBattingChange()
    {
        if (button_ZoneBatting != null)
        {
            button_ZoneBatting.SetSprite(isZoneBatting ? "PlayMenu/STRIKE_button_on" : "PlayMenu/STRIKE_button_off");
        }

        if (joystickUI != null)
        {
            // Zone batting both locks and hides the stick. The batting point is then recentered.
            joystickUI.SetEnable(!isZoneBatting);
            joystickUI.SetActive(!isZoneBatting);
        }

        if (batterPointUI != null)
        {
            batterPointUI.SetZoneBatting(isZoneBatting);
            batterPointUI.Refresh(Vector2.zero);
        }
    }

    /// <summary>
    /// Ons the L bunt press.
    /// </summary>
    private void OnLBuntPress()
    {
        OnBuntPress(Match.BuntType.Left);
    }

    /// <summary>
    /// Ons the L bunt release.
    /// </summary>
    private void OnLBuntRelease()
    {
        OnBuntRelease(Match.BuntType.Left);
    }

    /// <summary>
    /// Ons the R bunt press.
    /// </summary>
    private void OnRBuntPress()
    {
        OnBuntPress(Match.BuntType.Right);
    }

    /// <summary>
    /// Ons the R bunt release.
    /// </summary>
    private void OnRBuntRelease()
    {
        OnBuntRelease(Match.BuntType.Right);
    }

    /// <summary>
    /// Ons the bunt press.
    /// </summary>
    /// <param name="type">Type.</param>
    private void OnBuntPress(Match.BuntType type)
    {
        gameInterface.OnPressBunt(type);

        // バッティング ポイント非表示.
        if (batterPointUI != null)
        {
            // The batting point is hidden while a bunt is held.
            batterPointUI.SetActive(false);
        }
    }

    /// <summary>
    /// Ons the bunt release.
    /// </summary>
    /// <param name="type">Type.</param>
    private void OnBuntRelease(Match.BuntType type)
    {
        gameInterface.OnReleaseBunt(type);

        // バッティング ポイント表示.
        if (batterPointUI != null)
        {
            // On release its visibility is worked out again for the current state rather than
            // simply turned back on.
            batterPointUI.SetActive(gameMgr.GetGameState());
        }
    }

    /// <summary>
    /// Ons the cam change.
    /// </summary>
    /// <param name="args">Arguments.</param>
    public void OnCamChange(object[] args)
    {
        if (strikeZoneUI != null)
        {
            // A camera change moves the screen positions, so the zone and the batting point are
            // laid out again.
            strikeZoneUI.Refresh();
        }

        if (batterPointUI != null)
        {
            batterPointUI.Reposition();
        }
    }

    #endregion


    #region Match.IGameStateUI functions

    /// <summary>
    /// When entering the state.
    /// </summary>
    /// <param name="state">State.</param>
    public void OnEnter(Match.StateType state)
    {
        SetActive(state);

        // Children get OnEnter only while this panel is shown. OnUpdate and OnExit reach them in
        // every state.
        if (!isActive)
        {
            return;
        }

        if (stateUIs != null)
        {
            stateUIs.OnEnter(state);
        }
    }

    /// <summary>
    /// Update the specified state.
    /// </summary>
    /// <param name="state">State.</param>
    public void OnUpdate(Match.StateType state)
    {
        if (stateUIs != null)
        {
            stateUIs.OnUpdate(state);
        }
    }

    /// <summary>
    /// When exiting the state.
    /// </summary>
    /// <param name="state">State.</param>
    public void OnExit(Match.StateType state)
    {
        if (stateUIs != null)
        {
            stateUIs.OnExit(state);
        }
    }


    /// <summary>
    /// Sets the active.
    /// </summary>
    /// <param name="state">State.</param>
    public void SetActive(Match.StateType state)
    {
        // Any state not listed below, Hit included, hides the whole batting UI. In the pitch
        // states it shows only when the player's team is batting.
        var value = false;

        switch (state)
        {
            case Match.StateType.PitchAndSteal:
            case Match.StateType.ThrowWait:
            case Match.StateType.ThrowStart:
            case Match.StateType.Throw:
            case Match.StateType.ThrowEnd:
                value = gameMgr.attackTeam.isMyTeam;
                break;

            case Match.StateType.Hit:
                break;
        }

        SetActive(value);
    }

    /// <summary>
    /// Sets the active_ button swing.
    /// </summary>
    /// <param name="item">Item.</param>
    /// <param name="state">State.</param>
    private void SetActive_ButtonSwing(MatchControlButtonItem item, Match.StateType state)
    {
        var value = false;

        switch (state)
        {
            // スイング OK.
            case Match.StateType.ThrowStart:
            case Match.StateType.Throw:
                // In ThrowStart and Throw, swinging is allowed unless the result is already Balls.
                value = (gameInfo.hitResult != Match.HitResult.Balls);
                break;
        }

        if (item != null)
        {
            item.SetActive(value);
        }
    }

    /// <summary>
    /// Sets the active_ button zone batting.
    /// </summary>
    /// <param name="item">Item.</param>
    /// <param name="state">State.</param>
    private void SetActive_ButtonZoneBatting(MatchControlButtonItem item, Match.StateType state)
    {
        var value = false;

        switch (state)
        {
            // Zone batting can be toggled freely before the pitch.
            case Match.StateType.PitchAndSteal:
                value = true;
                break;

            // While the pitcher winds up, the button stays only as long as the stick is not being
            // dragged.
            case Match.StateType.ThrowWait:
                value = true;

                // スティックを使った
                if (isJoystickMove)
                {
                    value = false;
                }
                break;

            case Match.StateType.ThrowStart:
                // スティックを使った
                if (isJoystickMove)
                {
                    value = false;
                }
                else
                {
                    value = (gameInfo.hitResult != Match.HitResult.Balls);
                }
                break;

            case Match.StateType.Throw:
                // Once the ball is thrown it appears only during a home run dash, and never while
                // the stick is dragged.
                value = gameMgr.isHomerun;

                // スティックを使った
                if (isJoystickMove)
                {
                    value = false;
                }
                break;

            case Match.StateType.ThrowEnd:
                // After the pitch it returns only on a Ball or Strike result that is also a home
                // run.
                if (gameInfo.hitResult == Match.HitResult.Ball || gameInfo.hitResult == Match.HitResult.Strike)
                {
                    value = gameMgr.isHomerun;
                }
                break;
        }

        if (item != null)
        {
            item.SetActive(value);
        }
    }

    /// <summary>
    /// Sets the active_ bunt button.
    /// </summary>
    /// <param name="item">Item.</param>
    /// <param name="state">State.</param>
    private void SetActive_BuntButton(MatchControlButtonItem item, Match.StateType state)
    {
        var value = false;

        switch (state)
        {
            case Match.StateType.ThrowStart:
            case Match.StateType.Throw:
                // ホームラン ダッシュ中はなし.
                if (!gameMgr.isHomerun)
                {
                    value = (gameInfo.hitResult != Match.HitResult.Balls);
                }
                break;
        }

        if (item != null)
        {
            item.SetActive(value);
        }
    }

    #endregion
}
