/*
 * Builds and runs the home-run mode match HUD. Init loads each child panel into its MatchUI slot
 * from a resource path, adds every loaded panel that also implements IGameStateUI to a shared
 * GameStateUI collection, and then hides everything. The game's state machine drives this manager
 * through OnEnter, OnUpdate and OnExit, which pass each state on to the collected panels. A pause
 * request, from either the menu's time button or the game interface's PauseClick token, opens the
 * pause popup and reports the call of time to the game interface. The popup's config button opens
 * the options panel. Clear empties the collection and drops the panel references before the base
 * cleanup runs.
 */
using UnityEngine;
using Match;

public class GameHRModePlayUI : UIManager, IGameStateUI 
{
    /// <summary>
    /// These are slot indices for the child panels. Max is only the count passed to NewBases, so
    /// any new panel must be added before it.
    /// </summary>
    enum MatchUI
    {
        Start,
        GameMenu,
        Timer,
        Record,
        BuffItem,
        HitResult,
        HRHitResult,
        SpecialBall,
        BullsEye,
        Burning,
        BatterAdmission,
        Option,
        Pause,
        Ending,
        Max,
    }

    #region Property
    [HideInInspector] public GameHRModeStartUI startUI { get; private set; }
    [HideInInspector] public MatchGameMenuUI gameMenuUI { get; private set; }
    [HideInInspector] public GameHRTimerUI timerUI { get; private set; }
    [HideInInspector] public GameHRModeRecordUI recordUI { get; private set; }
    [HideInInspector] public GameHRModeBuffUI buffUI { get; private set; }
    [HideInInspector] public MatchHitResultUI hitResultUI { get; private set; }
    [HideInInspector] public GameHRModeHitResultUI hrHitResultUI { get; private set; }
    [HideInInspector] public GameHRModeSpecialBallUI specialBallUI { get; private set; }
    [HideInInspector] public GameHRModeBullsEyeUI bullsEyeUI { get; private set; }
    [HideInInspector] public GameHRModeBurningUI burningUI { get; private set; }
    [HideInInspector] public GameBatterAdmissionUI batterAdmissionUI { get; private set; }
    [HideInInspector] public MatchPausePopupUI pausePopupUI { get; private set; }
    [HideInInspector] public GameOptionUI optionUI { get; private set; }
    [HideInInspector] public GameHRModeEndingUI endingUI { get; private set; }

    // Data
    GameStateUI stateUIs { get; set; }
    /// <summary>
    /// This is resolved on every access through the Match singleton, so that instance must hold a
    /// game manager whenever it is read.
    /// </summary>
    GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    GameInfo gameInfo { get { return gameMgr.gameInfo; } }
    GameInterface gameInterface{ get { return gameMgr.gameInterface; } }
    #endregion
    
    #region IUIManager
    public override void Init()
	{
        // The collection must exist before the LoadUI calls below, because LoadUI skips
        // registering state panels while stateUIs is null.
        stateUIs = new GameStateUI();

        // Allocates one slot for each MatchUI value below Max, and every LoadUI index below must
        // fit in that range.
        NewBases((int)MatchUI.Max);
        startUI = LoadUI<GameHRModeStartUI>(MatchUI.Start, "UI/Match/Start/GameHRModeStartUI");
        gameMenuUI = LoadUI<MatchGameMenuUI>(MatchUI.GameMenu, "UI/Match/GameMenu/GameMenuUI");
        timerUI = LoadUI<GameHRTimerUI>(MatchUI.Timer, "UI/Match/Timer/GameHRTimerUI");
        recordUI = LoadUI<GameHRModeRecordUI>(MatchUI.Record, "UI/Match/Record/GameHRModeRecordUI");
        buffUI = LoadUI<GameHRModeBuffUI>(MatchUI.BuffItem, "UI/Match/BuffItem/GameHRModeBuffUI");
        hitResultUI = LoadUI<MatchHitResultUI>(MatchUI.HitResult, "UI/Match/HitResult/MatchHitResultUI");
        hrHitResultUI = LoadUI<GameHRModeHitResultUI>(MatchUI.HRHitResult, "UI/Match/HitResult/GameHRModeHitResultUI");
        specialBallUI = LoadUI<GameHRModeSpecialBallUI>(MatchUI.SpecialBall, "UI/Match/HitResult/GameHRModeSpecialBallUI");
        bullsEyeUI = LoadUI<GameHRModeBullsEyeUI>(MatchUI.BullsEye, "UI/Match/HitResult/GameHRModeBullsEyeUI");
        burningUI = LoadUI<GameHRModeBurningUI>(MatchUI.Burning, "UI/Match/GameCamera/GameHRModeBurningUI");
        batterAdmissionUI = LoadUI<GameBatterAdmissionUI>(MatchUI.BatterAdmission, "UI/Match/BatterAdmission/GameBatterAdmissionUI");
        pausePopupUI = LoadUI<MatchPausePopupUI>(MatchUI.Pause, "UI/Match/Pause/MatchPausePopupUI");
        optionUI = LoadUI<GameOptionUI>(MatchUI.Option, "UI/Match/Option/GameOptionUI");
        endingUI = LoadUI<GameHRModeEndingUI>(MatchUI.Ending, "UI/Match/Ending/GameHRModeEndingUI");

        base.Init();
        
        // All panels start hidden, and OnEnter later sets visibility for each state.
        SetActiveAll(false);
        
        // MenuUI
        if (gameMenuUI != null)
            gameMenuUI.onTime = OnTime;

        // Other
        if(pausePopupUI != null)
        {
            pausePopupUI.onClickConfig = OnOpenConfig;
        }
        // The params overload of OnTime lets the same pause handler be attached to the interface
        // delegate, so the menu button and PauseClick both end in the pause popup.
        gameMgr.gameInterface.AttachDelegate(InterfaceToken.PauseClick, OnTime);
    }
    public override void Clear()
    {
        stateUIs.Clear();

        startUI = null;
        gameMenuUI = null;
        timerUI = null;
        recordUI = null;
        buffUI = null;
        hitResultUI = null;
        hrHitResultUI = null;
        specialBallUI = null;
        burningUI = null;
        pausePopupUI = null;
        optionUI = null;
        stateUIs = null;

        base.Clear();
    }
    public void Update()
    {
    }
    /// <summary>
    /// Activates the panel in the given slot from the resource path. If the loaded object also
    /// carries an IGameStateUI component, it is added to stateUIs so that state callbacks reach it.
    /// A failed load returns null unchanged, which is why the panels are null-checked before use.
    /// </summary>
    T LoadUI<T>(MatchUI type, string path) where T : UIBase
    {
        var ui = Active<T>((int)type, new UIResc(path));
        var state = ui != null ? ui.GetComponent<IGameStateUI>() : null;
        if (stateUIs != null && ui != null)
        {
            if (state != null)
                stateUIs.Add(state);
        }
        return ui;
    }
    #endregion

    #region Action
    /// <summary>
    /// A pause request only shows the popup and reports the call of time when a pause popup was
    /// loaded; otherwise it does nothing.
    /// </summary>
    void OnTime()
    {
        if(pausePopupUI != null)
        {
            pausePopupUI.SetActive(true);
            gameInterface.OnTime(true);
        }
    }
    void OnTime(params object[] args)
    {
        OnTime();
    }
    void OnOpenConfig()
    {
        if (optionUI != null)
            optionUI.OnOpen();
    }
    #endregion

    #region IGameStateUI
    public void OnClickOKSound() { AppSound.PlayUISound(UIEffectSound.Ok); }
    public void OnClickCancelSound() { AppSound.PlayUISound(UIEffectSound.Cancel); }
    public void OnSelectSound() { AppSound.PlayUISound(UIEffectSound.MenuSelect); }
    public void OnTimeSound() { gameMgr.gameSound.PlaySound(EffectSoundType.CallTime); }

    /// <summary>
    /// SetActive decides visibility first. Child panels get OnEnter only while this manager is
    /// active, so outside home-run mode they never receive it.
    /// </summary>
    public void OnEnter(StateType state)
    {
        SetActive(state);
        if (isActive)
        {
            if (stateUIs != null)
                stateUIs.OnEnter(state);
        }
    }
    /// <summary>
    /// Unlike OnEnter, updates are passed to the child panels whether or not this manager is
    /// visible.
    /// </summary>
    public void OnUpdate(StateType state)
    {
        if (stateUIs != null)
            stateUIs.OnUpdate(state);
    }
    /// <summary>
    /// Exits are also passed on regardless of visibility, so panels can still close out a state
    /// they entered.
    /// </summary>
    public void OnExit(StateType state)
    {
        if (stateUIs != null)
            stateUIs.OnExit(state);
    }
    /// <summary>
    /// Every listed state gives the same result, gameMgr.isHomerunMode, and any state not listed
    /// hides the HUD. For example, Throw in home-run mode shows it, while Throw in any other mode
    /// hides it.
    /// </summary>
    public void SetActive(StateType state)
    {
        bool isActive = false;
        switch (state)
        {
            case StateType.None:
            case StateType.StartWait:
            case StateType.Wait:
            case StateType.MatchInfo:
            case StateType.AttackLineupInfo:
            case StateType.DefenseLineupInfo:
            case StateType.PitcherAdmission:
            case StateType.BatterAdmission:
            case StateType.PitchAndSteal:
            case StateType.ThrowWait:
            case StateType.ThrowStart:
            case StateType.Throw:
            case StateType.Hit:
            case StateType.ThrowEnd:
            case StateType.Hold:
            case StateType.Control:
            case StateType.ControlEnd:
            case StateType.TurnEnd:
            case StateType.HomeRun:
            case StateType.Score:
            case StateType.ChangeInning:
            case StateType.ChangeInningEnd:
            case StateType.ChangePlayer:
            case StateType.Pause:
            case StateType.GameEnd:
            case StateType.GameExit:
                isActive = gameMgr.isHomerunMode;
                break;
        }
        SetActive(isActive);
    }
    #endregion
}
