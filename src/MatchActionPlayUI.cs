/*
 * Builds and runs the on-screen interface for a match in action-play mode. Init loads fifteen
 * views into slots keyed by MatchUI and collects those that carry a Match.IGameStateUI component
 * into one GameStateUI group. It then wires menu, pause-popup and player-change callbacks to
 * gameInterface and gameMgr calls. Match state callbacks arrive through OnEnter, OnUpdate and
 * OnExit: OnEnter first shows or hides the whole interface for the state, then passes the state to
 * the group. Init must run before those callbacks for views to receive them; Clear drops the
 * references and the group.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Acts both as a UIManager that owns the views and as a state listener that relays match states to
/// them.
/// </summary>
public class MatchActionPlayUI : UIManager, Match.IGameStateUI
{
    //====================================================

    private enum MatchUI
    {
        /// <summary>
        /// Each member is cast to int in LoadUI and used as the slot index, starting at 0. Max is
        /// 16, the same value Init passes to NewBases, so adding a member before Max moves Max past
        /// that argument.
        /// </summary>
        GameMenu = 0,
        ScoreBoard,
        ChangePlayer,
        GameOption,
        PausePopup,
        HitResult,
        PitcherAdmission,
        BatterAdmission,
        PlayerInfo,
        GetScore,
        VersusTimer,
        InningChange,
        PlayerChangeView,
        Error,
        DetailView,
        Message,
        Max,
    }
    //====================================================
    #region UI정의
    [HideInInspector]
    public MatchGameMenuUI gameMenuUI { get; private set; }
    [HideInInspector]
    public MatchActionScoreBoardUI scoreBoardUI { get; private set; }
    [HideInInspector]
    public MatchPausePopupUI pausePopupUI { get; private set; }
    [HideInInspector]
    public MatchHitResultUI hitResultUI { get; private set; }
    [HideInInspector]
    public MatchPlayerChangeUI changePlayerUI { get; private set; }
    [HideInInspector]
    public GamePlayerInfoUI playerInfoUI { get; private set; }
    [HideInInspector]
    public GameGetScoreUI getScoreUI { get; private set; }
    [HideInInspector]
    public GamePitcherAdmissionUI pitcherAdmissionUI { get; private set; }
    [HideInInspector]
    public GameBatterAdmissionUI batterAdmissionUI { get; private set; }
    [HideInInspector]
    public GameActionInningChangeUI inningChangeUI { get; private set; }
    [HideInInspector]
    public GameOptionUI optionUI { get; private set; }
    [HideInInspector]
    public GamePlayerChangeViewUI changeViewUI { get; private set; }
    [HideInInspector]
    public GameErrorUI errorUI { get; private set; }
    [HideInInspector]
    public MatchDetailViewUI detailViewUI { get; private set; }
    [HideInInspector]
    public MatchMessageUI messageUI { get; private set; }
    #endregion
    #region 변수
    /// <summary>
    /// Created at the start of Init and set to null in Clear, which is why every state callback
    /// checks it for null.
    /// </summary>
    Match.GameStateUI stateUIs { get; set; }
    #endregion
    //====================================================
    #region 매니저
    Match.DataManager dataMgr { get { return Match.Instance.dataMgr; } }
    Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    Match.GameInfo gameInfo { get { return gameMgr.gameInfo; } }
    Match.GameInterface gameInterface { get { return gameMgr.gameInterface; } }
    Match.PlayModuleType playModule { get { return gameMgr.curModuleType; } }
    #endregion
    //====================================================
    // 초기화
    override public void Init()
    {
        // The group is created before any LoadUI call because LoadUI skips registration while
        // stateUIs is null.
        stateUIs = new Match.GameStateUI();
        NewBases(16);

        gameMenuUI = LoadUI<MatchGameMenuUI>(MatchUI.GameMenu, "Match/MatchActionPlay/UI_MatchGameMenu");
        scoreBoardUI = LoadUI<MatchActionScoreBoardUI>(MatchUI.ScoreBoard, "Match/MatchActionPlay/UI_MatchScoreBoard");
        changePlayerUI = LoadUI<MatchPlayerChangeUI>(MatchUI.ChangePlayer, "Match/MatchActionPlay/UI_GameMatchPlayerChange");
        playerInfoUI = LoadUI<GamePlayerInfoUI>(MatchUI.PlayerInfo, "Match/MatchActionPlay/UI_GameMatchPlayerInfo");
        getScoreUI = LoadUI<GameGetScoreUI>(MatchUI.GetScore, "Match/MatchActionPlay/UI_MatchHitScore");
        pausePopupUI = LoadUI<MatchPausePopupUI>(MatchUI.PausePopup, "Match/MatchActionPlay/UI_GameMatchPausePopup");
        hitResultUI = LoadUI<MatchHitResultUI>(MatchUI.HitResult, "Match/MatchActionPlay/UI_GameMatchHit");
        pitcherAdmissionUI = LoadUI<GamePitcherAdmissionUI>(MatchUI.PitcherAdmission, "Match/MatchActionPlay/UI_GameMatchPitcherAdmission");
        batterAdmissionUI = LoadUI<GameBatterAdmissionUI>(MatchUI.BatterAdmission, "Match/MatchActionPlay/UI_GameMatchBatterAdmission");
        inningChangeUI = LoadUI<GameActionInningChangeUI>(MatchUI.InningChange, "Match/MatchActionPlay/UI_GameMatchInningChange");
        optionUI = LoadUI<GameOptionUI>(MatchUI.GameOption, "Tornado/Game/UI/View/UI_GameOption");
        changeViewUI = LoadUI<GamePlayerChangeViewUI>(MatchUI.PlayerChangeView, "Match/MatchActionPlay/UI_GameMatchPlayerChangeView");
        errorUI = LoadUI<GameErrorUI>(MatchUI.Error, "Tornado/Game/UI/View/UI_GameError");
        detailViewUI = LoadUI<MatchDetailViewUI>(MatchUI.DetailView, "Match/MatchActionPlay/UI_MatchActionDetailView");
        messageUI = LoadUI<MatchMessageUI>(MatchUI.Message, "Match/MatchActionPlay/UI_MatchMessage");

        // A view may fail to load and come back null, so its callbacks are wired only when
        // present.
        if (gameMenuUI != null)
        {
            gameMenuUI.onPlayerChange = OnSendPlayerChange;
        }
        if (changePlayerUI != null)
        {
            changePlayerUI.onClose = OnClosePlayerChange;
        }


        if ( pausePopupUI != null )
        {
            pausePopupUI.onClickConfig = OnOpenConfig;
            pausePopupUI.onClickChange = OnOpenPlayerChange;
        }

        // The menu's mode buttons switch the play mode through gameInterface. The time button and
        // the interface event "callTime" both end in the same OnTime.
        gameMenuUI.onReserve_Manual = OnChangeManual;
        gameMenuUI.onReserve_View = OnChangeView;
        gameMenuUI.onReserve_Simul = OnChangeSimulation;
        gameMenuUI.onTime = OnTime;
        gameMenuUI.onCameraChange = OnChangeCamera;
        // AttachDelegate passes an object[] argument list, so the overload OnTime(object[]) is
        // registered here and ignores its arguments.
        gameMgr.gameInterface.AttachDelegate("callTime", OnTime);

        // The base Init runs only after every view has been loaded and wired.
        base.Init();
    }
    //----------------------------------------
    // 클리어
    override public void Clear()
    {
        gameMenuUI = null;
        scoreBoardUI = null;
        pausePopupUI = null;
        hitResultUI = null;
        changePlayerUI = null;
        playerInfoUI = null;
        getScoreUI = null;
        pitcherAdmissionUI = null;
        batterAdmissionUI = null;
        inningChangeUI = null;
        optionUI = null;
        changeViewUI = null;
        errorUI = null;
        detailViewUI = null;

        // Once the group is emptied and released, OnEnter, OnUpdate and OnExit stop reaching any
        // child view.
        stateUIs.Clear();
        stateUIs = null;

        base.Clear();
    }
    //----------------------------------------
    // UI 로드 (래핑)
    T LoadUI<T>(MatchUI type, string path) where T : UIBase
    {
        // Active is given the slot index and resource path and may return null, which the check
        // below handles.
        var ui = Active<T>((int)type, new UIResc(path));

        if (ui != null)
        {
            // Only views with an IGameStateUI component on the same object join the group; the
            // others never get state callbacks.
            var iui = ui.GetComponent<Match.IGameStateUI>();

            if (iui != null)
            {
                if (stateUIs != null)
                    stateUIs.Add(iui);
            }
        }
        return ui;
    }
    //----------------------------------------
    // 매뉴얼전환
    void OnChangeManual()
    {
        gameInterface.OnManualMode();
    }
    //----------------------------------------
    // 뷰전환
    void OnChangeView()
    {
        gameInterface.OnViewMode();        
    }
    //----------------------------------------
    // 시뮬전환
    void OnChangeSimulation()
    {
        gameInterface.OnSimulataionMode();        
    }
    //----------------------------------------
    //---------------------------------------
    //타임호출
    void OnTime()
    {
        // Time cannot be called during a tutorial: any tutorial type other than NONE returns
        // before the pause popup opens.
        if (Singleton<TutorialManager>.Inst.CurrentTutorial != TutorialInfoTBL.TYPE.NONE)
            return;

        if (pausePopupUI != null)
        {
            // The interface is told about the time-out before the pause popup is shown.
            gameMgr.gameInterface.OnTime(true);
            pausePopupUI.SetActive(true);
        }
    }
    //---------------------------------------
    //타임호출
    void OnTime(object[] args)
    {
        OnTime();
    }
    //----------------------------------------
    // 카메라전환
    void OnChangeCamera()
    {
    }
    //----------------------------------------
    // 설정호출
    void OnOpenConfig()
    {
        if (optionUI != null)
        {
            optionUI.OnOpen();
        }
    }

    //----------------------------------------
    // 선수교체 호출
    void OnOpenPlayerChange()
    {
        if (pausePopupUI != null)
        {
            // The pause popup is closed first, so it does not stay open over the pause state
            // entered below.
            pausePopupUI.Close();
        }
        if (changePlayerUI != null)
        {
            // The pause is marked as this player's own before the state change. Nothing happens
            // here when the player-change view did not load.
            gameInfo.isMyPause = true;
            gameMgr.SetGameState(Match.StateType.Pause);
        }
    }
    //----------------------------------------
    // 선수교체 닫기
    void OnClosePlayerChange()
    {
        // The cancel is always sent. Only in a local game does this method also reopen the pause
        // popup and return the state to PitchAndSteal, and the popup is skipped while a tutorial
        // runs. Other games keep their current state here.
        gameInterface.OnChangePlayerCancel();

        if (gameMgr.isLocalGame)
        {
            OnTime();
            gameMgr.SetGameState(Match.StateType.PitchAndSteal);
        }
    }
    //----------------------------------------
    // 플레이어 변경
    void OnSendPlayerChange()
    {
        gameInterface.OnChangePlayer();
    }
    //====================================================
    #region UI 사운드
    //----------------------------------------
    public void OnClickOKSound()
    {
        // The three UI sounds pass the same fixed arguments and differ only in the effect.
        // OnTimeSound uses the match's own game sound instead.
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0.0f, 0.0f);
    }
    public void OnClickCancelSound()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel, true, 0.0f, 0.0f);
    }
    public void OnSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0.0f, 0.0f);
    }
    public void OnTimeSound()
    {
        gameMgr.gameSound.PlaySound(EffectSoundType.CallTime);
    }
    #endregion
    //====================================================
    #region IGameStateUI

    public void OnEnter(Match.StateType state)
    {
        // Visibility is decided first, and children receive OnEnter only if the interface is
        // active afterward. OnUpdate and OnExit below reach children whether or not it is active.
        SetActive(state);

        if( isActive && stateUIs != null ) stateUIs.OnEnter(state);        
    }

    public void OnUpdate(Match.StateType state)
    {
        if (stateUIs != null) stateUIs.OnUpdate(state);
    }

    public void OnExit(Match.StateType state)
    {
        if (stateUIs != null) stateUIs.OnExit(state);
    }

    public void SetActive(Match.StateType state)
    {
        // Starts hidden, so a state absent from the switch keeps the interface hidden.
        bool active = false;

        // Every listed state uses the same rule: visible in a manual or view game. For example, a
        // game where both isManualGame and isViewGame are false gets false for PitchAndSteal, so
        // OnEnter sends nothing to the child views.
        switch (state)
        {
            case Match.StateType.None: active = gameMgr.isManualGame || gameMgr.isViewGame; break;
            case Match.StateType.StartWait: active = gameMgr.isManualGame || gameMgr.isViewGame; break;
            case Match.StateType.Wait: active = gameMgr.isManualGame || gameMgr.isViewGame; break;
            case Match.StateType.MatchInfo: active = gameMgr.isManualGame || gameMgr.isViewGame; break;
            case Match.StateType.AttackLineupInfo: active = gameMgr.isManualGame || gameMgr.isViewGame; break;
            case Match.StateType.DefenseLineupInfo: active = gameMgr.isManualGame || gameMgr.isViewGame; break;
            case Match.StateType.PitcherAdmission: active = gameMgr.isManualGame || gameMgr.isViewGame; break;
            case Match.StateType.BatterAdmission: active = gameMgr.isManualGame || gameMgr.isViewGame; break;
            case Match.StateType.PlayerStatusView: active = gameMgr.isManualGame || gameMgr.isViewGame; break;
            case Match.StateType.PitchAndSteal: active = gameMgr.isManualGame || gameMgr.isViewGame; break;
            case Match.StateType.ThrowWait: active = gameMgr.isManualGame || gameMgr.isViewGame; break;
            case Match.StateType.ThrowStart: active = gameMgr.isManualGame || gameMgr.isViewGame; break;
            case Match.StateType.Throw: active = gameMgr.isManualGame || gameMgr.isViewGame; break;
            case Match.StateType.Hit: active = gameMgr.isManualGame || gameMgr.isViewGame; break;
            case Match.StateType.ThrowEnd: active = gameMgr.isManualGame || gameMgr.isViewGame; break;
            case Match.StateType.Hold: active = gameMgr.isManualGame || gameMgr.isViewGame; break;
            case Match.StateType.Control: active = gameMgr.isManualGame || gameMgr.isViewGame; break;
            case Match.StateType.ControlEnd: active = gameMgr.isManualGame || gameMgr.isViewGame; break;
            case Match.StateType.TurnEnd: active = gameMgr.isManualGame || gameMgr.isViewGame; break;
            case Match.StateType.HomeRun: active = gameMgr.isManualGame || gameMgr.isViewGame; break;
            case Match.StateType.Score: active = gameMgr.isManualGame || gameMgr.isViewGame; break;
            case Match.StateType.ChangeInning: active = gameMgr.isManualGame || gameMgr.isViewGame; break;
            case Match.StateType.ChangeInningEnd: active = gameMgr.isManualGame || gameMgr.isViewGame; break;
            case Match.StateType.ChangePlayer: active = gameMgr.isManualGame || gameMgr.isViewGame; break;
            case Match.StateType.Pause: active = gameMgr.isManualGame || gameMgr.isViewGame; break;
            case Match.StateType.GameEnd: active = gameMgr.isManualGame || gameMgr.isViewGame; break;
            case Match.StateType.GameExit: active = gameMgr.isManualGame || gameMgr.isViewGame; break;
        }

        // Calls the base bool overload, which sets the isActive that OnEnter checks.
        SetActive(active);
    }
    #endregion
    //====================================================
}
