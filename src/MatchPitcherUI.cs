using System;
using UnityEngine;

/// <summary>
/// Match pitcher ui. The stick first picks the pitch (its direction on release), then aims it;
/// holding the pitch button runs the gauge and letting go throws.
/// </summary>
public class MatchPitcherUI : UIManager, Match.IGameStateUI
{
    private enum MatchUI : int
    {
        Joystick = 0,
        StrikeZone,
        ControlButton,
        PitchSelecter,
        PitchGauge,
        Max,
    }

    [HideInInspector]
    public MatchJoystickUI joystickUI { get; private set; }

    [HideInInspector]
    public MatchStrikeZoneUI strikeZoneUI { get; private set; }

    [HideInInspector]
    public MatchControlButtonUI controlButtonUI { get; private set; }

    [HideInInspector]
    public MatchPitchSelecterUI pitchSelecterUI { get; private set; }

    [HideInInspector]
    public MatchPitchGaugeUI pitchGaugeUI { get; private set; }

    /// <summary>
    /// Pitch button.
    /// </summary>
    public MatchControlButtonItem button_Pitch { get { return controlButtonUI != null ? controlButtonUI[0] : null; } }

    /// <summary>
    /// Catcher lead button.
    /// </summary>
    public MatchControlButtonItem button_CatcherLead { get { return controlButtonUI != null ? controlButtonUI[1] : null; } }

    private Match.GameStateUI stateUIs { get; set; }

    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private Match.GameInfo gameInfo { get { return gameMgr.gameInfo; } }

    /// <summary>
    /// True once the pitch is picked; the stick then aims it.
    /// </summary>
    private bool isPitchSelected { get { return pitchSelecterUI != null && pitchSelecterUI.isLock; } }

    private bool isThrown { get; set; }

    #region UIBase methods

    public override void Init()
    {
        stateUIs = new Match.GameStateUI();

        NewBases((int)MatchUI.Max);

        base.Init();

        joystickUI = LoadUI<MatchJoystickUI>(MatchUI.Joystick, @"Align/Joystick");
        strikeZoneUI = LoadUI<MatchStrikeZoneUI>(MatchUI.StrikeZone, @"StrikeZone");
        controlButtonUI = LoadUI<MatchControlButtonUI>(MatchUI.ControlButton, @"Align/Buttons");
        pitchSelecterUI = LoadUI<MatchPitchSelecterUI>(MatchUI.PitchSelecter, @"Match_PitchSelecter");
        pitchGaugeUI = LoadUI<MatchPitchGaugeUI>(MatchUI.PitchGauge, @"Match_PitchGauge");

        if (joystickUI != null)
        {
            joystickUI.sprite_StrikcZone = strikeZoneUI != null ? strikeZoneUI.sprite_Strike : null;
            joystickUI.onBeginEvent = OnStickMoved;
            joystickUI.onMoveEvent = OnStickMoved;
            joystickUI.onEndEvent = OnReleseStick;
        }

        if (pitchGaugeUI != null)
        {
            // The gauge running out throws as a release would.
            pitchGaugeUI.onFinish = OnReleasePitching;
        }

        if (button_Pitch != null)
        {
            button_Pitch.onPress = OnPressPitching;
            button_Pitch.onRelease = OnReleasePitching;
            button_Pitch.onActive = SetActive_ButtonPitch;
        }

        if (button_CatcherLead != null)
        {
            button_CatcherLead.onClick = OnCatcherLeadSet;
            button_CatcherLead.onActive = SetActive_ButtonCatcherLead;
            RefreshCatcherLead();
        }
    }

    public override void Clear()
    {
        joystickUI = null;
        strikeZoneUI = null;
        controlButtonUI = null;
        pitchSelecterUI = null;
        pitchGaugeUI = null;

        if (stateUIs != null)
        {
            stateUIs.Clear();
            stateUIs = null;
        }

        base.Clear();
    }

    public override void SetActive(bool value)
    {
        if (isActive == value)
            return;

        base.SetActive(value);
    }

    public void Update()
    {
        if (joystickUI != null)
            joystickUI.Refresh();
    }

    private T LoadUI<T>(MatchUI type, string path) where T : UIBase
    {
        T t = Active<T>((int)type, new UIResc(path));
        if (t == null)
            return t;

        if (stateUIs != null)
        {
            Match.IGameStateUI iface = t.GetComponent<Match.IGameStateUI>();
            if (iface != null)
                stateUIs.Add(iface);
        }

        return t;
    }

    #endregion

    #region Controls

    /// <summary>
    /// Catcher lead picks the pitch for the user: the picker is locked on its choice.
    /// </summary>
    public void SetCatcherLead(bool value)
    {
        GameSetting.UpdateSetting(SettingType.PlayOptionCatcherLead, value);
        RefreshCatcherLead();
    }

    private void OnCatcherLeadSet()
    {
        SetCatcherLead(!gameMgr.isCatcherLead);
    }

    private void RefreshCatcherLead()
    {
        if (button_CatcherLead != null)
            button_CatcherLead.SetSprite(gameMgr.isCatcherLead ? "PlayMenu/LEAD_button_on" : "PlayMenu/LEAD_button_off");
    }

    private void OnStickMoved(Joystick_N.Result result)
    {
        if (joystickUI != null)
            joystickUI.MoveStick(result.deltaPosition);

        // The aim is taken in the judge's units: the drawn zone's half size (in screen pixels) is 1.
        if (isPitchSelected)
        {
            Rect zone = Match.GameUtil.GetStrikeZoneSize();
            gameInfo.pitchPos = new Vector2(result.deltaPosition.x / Mathf.Abs(zone.width), result.deltaPosition.y / zone.height) * 2f / Match.GameUtil.resolutionToNGUI;
        }
    }

    /// <summary>
    /// Before the pitch is picked, the direction the stick is let go in picks it; after, the
    /// stick stays where it aimed. In the tutorial a release that picks none takes the default
    /// pitch (Pitch1), as its pick step goes on with it.
    /// </summary>
    public void OnReleseStick(Joystick_N.Result result)
    {
        if (pitchSelecterUI == null || isPitchSelected)
            return;

        if (result.deltaPosition != Vector2.zero)
            pitchSelecterUI.OnSeletected(ToDirection(result.deltaPosition));
        if (pitchSelecterUI.selectedIdx < 0 && !gameMgr.isTutorial)
            return;

        pitchSelecterUI.SetLock(true);
        pitchSelecterUI.ChangeStep(true);

        if (joystickUI != null)
            joystickUI.MoveStick(Vector3.zero);
        gameInfo.pitchPos = Vector2.zero;
    }

    /// <summary>
    /// Eight directions clockwise from Up, each a 45 degree sector.
    /// </summary>
    private static StickDirections ToDirection(Vector2 delta)
    {
        float angle = (float)(System.Math.Atan2(delta.x, delta.y) * 180.0 / System.Math.PI);
        if (angle < 0f)
            angle += 360f;

        return (StickDirections)(Mathf.RoundToInt(angle / 45f) % 8);
    }

    private void OnPressPitching()
    {
        if (isThrown || !isPitchSelected)
            return;

        if (pitchGaugeUI != null)
            pitchGaugeUI.OnStart();
    }

    /// <summary>
    /// Throws the picked pitch where the stick aimed, with the release the gauge judged.
    /// </summary>
    public void OnReleasePitching()
    {
        if (isThrown || !isPitchSelected)
            return;

        isThrown = true;

        if (pitchGaugeUI != null)
        {
            pitchGaugeUI.OnStop();
            gameInfo.pitchRelease = pitchGaugeUI.pitchRelease;
        }

        Match.Player pitcher = gameMgr.defenseTeam.pitcher;
        var pitchStat = pitcher != null ? pitcher.playerStatus.GetPitch(pitchSelecterUI.selectType) : null;
        if (pitchStat != null)
            gameInfo.pitchID = pitchStat.pitchID;

        if (button_Pitch != null)
            button_Pitch.SetActive(false);

        gameMgr.SetGameState(Match.StateType.ThrowWait);
    }

    private void SetActive_ButtonPitch(MatchControlButtonItem item, Match.StateType state)
    {
        if (item != null)
            item.SetActive(state == Match.StateType.PitchAndSteal);
    }

    private void SetActive_ButtonCatcherLead(MatchControlButtonItem item, Match.StateType state)
    {
        if (item != null)
            item.SetActive(state == Match.StateType.PitchAndSteal && !isPitchSelected);
    }

    #endregion

    #region Game interface

    /// <summary>
    /// A new ball: the pick, the aim and the gauge start over.
    /// </summary>
    public void OnPitch(object[] args)
    {
        isThrown = false;

        if (pitchSelecterUI != null)
            pitchSelecterUI.Reset();

        if (pitchGaugeUI != null)
            pitchGaugeUI.Reset();

        if (joystickUI != null)
            joystickUI.MoveStick(Vector3.zero);
    }

    public void OnCamChange(object[] args)
    {
        if (strikeZoneUI != null)
            strikeZoneUI.Refresh();

        if (pitchSelecterUI != null)
            pitchSelecterUI.Reposition();

        if (pitchGaugeUI != null)
            pitchGaugeUI.Reposition();
    }

    #endregion

    #region Match.IGameStateUI

    public void OnEnter(Match.StateType state)
    {
        SetActive(state);

        if (state == Match.StateType.PitchAndSteal)
            OnPitch(null);

        if (!isActive)
            return;

        if (stateUIs != null)
            stateUIs.OnEnter(state);
    }

    public void OnUpdate(Match.StateType state)
    {
        if (stateUIs != null)
            stateUIs.OnUpdate(state);
    }

    public void OnExit(Match.StateType state)
    {
        if (stateUIs != null)
            stateUIs.OnExit(state);
    }

    /// <summary>
    /// In the pitch states the panel shows only when the player's team is in the field.
    /// </summary>
    public void SetActive(Match.StateType state)
    {
        var value = false;

        switch (state)
        {
            case Match.StateType.PitchAndSteal:
            case Match.StateType.ThrowWait:
            case Match.StateType.ThrowStart:
            case Match.StateType.Throw:
                value = gameMgr.defenseTeam.isMyTeam && gameMgr.isManualGame;
                break;
        }

        SetActive(value);
    }

    #endregion
}
