/*
 * Builds and drives the in-play UI for a relay match. Init loads every panel into a slot indexed
 * by MatchUI and wires menu and console callbacks. It also collects each panel that carries a
 * Match.IGameStateUI component into stateUIs and registers the presentation panels with the effect
 * manager. Game state callbacks then flow through OnEnter, OnUpdate and OnExit into stateUIs, with
 * OnEnter first deciding whether the whole UI is visible for that state. Clear drops every
 * reference, so state forwarding stops until Init runs again.
 */
using System;
using UnityEngine;

/// <summary>
/// 계투전 플레이중 UI
/// </summary>
public class MatchRelayPlayUI : UIManager, Match.IGameStateUI
{
    #region enum
    /// <summary>
    /// Each value is the slot index handed to Active through LoadUI, and Max is the slot count
    /// passed to NewBases rather than a panel, so a new panel must be added before Max.
    /// </summary>
    enum MatchUI
    {
        GameMenu,               //경기 메뉴
        ScoreBoard,             //경기 스코어 보드
        HitResult,              //안타 결과
        BallTrail,              //공 궤적
        Situation,              //현재 상황
        PitcherSituation,       //투수 상황
        BatterSituation,        //타자 상황
        GetScore,               //득점
        InningChange,           //이닝 교체
        ChangeView,             //음성 입력 교체
        Lineup,                 //라인업
        SimulMenu,              //시뮬 경기 메뉴
        GameOption,             //게임 설정
        PausePopup,             //정지 팝업 
        MiniMap,                //미니맵
        EffectManager,          //연출 처리 매니저
        Max,
    }
    #endregion

    #region property
    /// <summary>
    /// These panel properties are set only in Init and reset in Clear, and any of them may be null
    /// when LoadUI returned nothing, which is why the handlers below check before use.
    /// </summary>
    [HideInInspector]
    public MatchGameMenuUI gameMenuUI { get; private set; }             //경기 메뉴
    
    [HideInInspector]
    public GameRelayScoreBoardUI scoreBoardUI { get; private set; }     //스코어 보드
    [HideInInspector]
    public MatchRelayHitResultUI hitResultUI { get; private set; }      //안타 결과
    [HideInInspector]
    public MatchRelayBallTrailUI ballTrailUI { get; private set; }      //공 궤적
    [HideInInspector]
    public MatchRelaySituationUI situationUI { get; private set; }      //상황
    [HideInInspector]
    public MatchRelayPitcherSituationUI pitcherSituationUI { get; private set; }      //투수 상황
    [HideInInspector]
    public MatchRelayBatterSituationUI batterSituationUI { get; private set; }      //타자 상황
    [HideInInspector]
    public GameRelayGetScoreUI getScoreUI { get; private set; }         //득점 텍스트
    [HideInInspector]
    public GameRelayInningChangeUI inningChangeUI { get; private set; }      //이닝 교체 텍스트

    [HideInInspector]
    public GameSimulChangeViewUI changeViewUI { get; private set; }     //음성 교체
    [HideInInspector]
    public GameSimulLineupUI lineupUI { get; private set; }         //라인업
    [HideInInspector]
    public GameSimulMenuUI simulMenuUI { get; private set; }            //시뮬 경기 메뉴
    [HideInInspector]
    public MatchPausePopupUI pausePopupUI { get; private set; }         //정지 팝업
    [HideInInspector]
    public GameOptionUI optionUI { get; private set; }                  //게임 설정
    [HideInInspector]
    public MatchRelayMiniMapUI miniMapUI { get; private set; }          //미니맵
    [HideInInspector]
    public MatchRelayEffectManagerUI effectManageUI { get; private set; } //연출 매니저

    /// <summary>
    /// Holds every loaded panel that has an IGameStateUI component, in load order, and is null
    /// after Clear, which the forwarding methods check.
    /// </summary>
    Match.GameStateUI stateUIs { get; set; }        //기본 UI
    #endregion

    #region property shortcut
    /// <summary>
    /// These shortcuts go through Match.Instance on every access instead of caching, so they always
    /// reflect the managers the singleton holds at call time.
    /// </summary>
    Match.DataManager dataMgr
    {
        get { return Match.Instance.dataMgr; }
    }

    Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    Match.GameInfo gameInfo
    {
        get { return this.gameMgr.gameInfo; }
    }

    Match.GameInterface gameInterface
    {
        get { return this.gameMgr.gameInterface; }
    }

    Match.PlayModuleType playModule
    {
        get { return this.gameMgr.curModuleType; }
    }
    #endregion

    #region UIManager member
    public override void Init()
    {
        // stateUIs is created before any LoadUI call because LoadUI only records state panels when
        // the collection exists, and the slots are sized to Max before base.Init and the first
        // Active call.
        stateUIs = new Match.GameStateUI();
        NewBases((int)MatchUI.Max);

        base.Init();

        //경기 메뉴
        gameMenuUI = LoadUI<MatchGameMenuUI>(MatchUI.GameMenu, UIPathRes.MatchDir + "MatchGameMenuUI");
        // Menu callbacks are wired only when the panel actually loaded.
        if (gameMenuUI != null)
        {
            gameMenuUI.onReserve_Manual = OnChangeManual;
            gameMenuUI.onTime = OnTime;
        }

        scoreBoardUI = LoadUI<GameRelayScoreBoardUI>(MatchUI.ScoreBoard, UIPathRes.MatchDir + "RelayScoreBoardUI");
        hitResultUI = LoadUI<MatchRelayHitResultUI>(MatchUI.HitResult, UIPathRes.MatchDir + "RelayHitResultUI");
        ballTrailUI = LoadUI<MatchRelayBallTrailUI>(MatchUI.BallTrail, UIPathRes.MatchDir + "RelayBallTrailUI");

        //상황UI
        situationUI = LoadUI<MatchRelaySituationUI>(MatchUI.Situation, UIPathRes.MatchDir + "RelaySituationUI");
        pitcherSituationUI = LoadUI<MatchRelayPitcherSituationUI>(MatchUI.PitcherSituation, UIPathRes.MatchDir + "RelayPitcherSituationUI");
        batterSituationUI = LoadUI<MatchRelayBatterSituationUI>(MatchUI.BatterSituation, UIPathRes.MatchDir + "RelayBatterSituationUI");

        getScoreUI = LoadUI<GameRelayGetScoreUI>(MatchUI.GetScore, UIPathRes.MatchDir + "RelayGetScoreUI");
        inningChangeUI = LoadUI<GameRelayInningChangeUI>(MatchUI.InningChange, UIPathRes.MatchDir + "RelayInningChangeUI");
        changeViewUI = LoadUI<GameSimulChangeViewUI>(MatchUI.ChangeView, UIPathRes.MatchDir + "SimulChangeViewUI");

        //라인업
        lineupUI = LoadUI<GameSimulLineupUI>(MatchUI.Lineup, UIPathRes.MatchDir + "SimulLineupUI");

        //시뮬 경기 메뉴
        simulMenuUI = LoadUI<GameSimulMenuUI>(MatchUI.SimulMenu, UIPathRes.MatchDir + "SimulMenuUI");
        if (simulMenuUI != null)
            simulMenuUI.onLinup = OnLineup;

        pausePopupUI = LoadUI<MatchPausePopupUI>(MatchUI.PausePopup, UIPathRes.MatchDir + "MatchPausePopupUI");
        if (pausePopupUI != null)
        {
            pausePopupUI.onClickConfig = OnOpenConfig;
            // The console time delegate is attached inside the popup check, so a console time
            // request reaches OnTime(object[]) only when the pause popup exists.
            gameMgr.gameInterface.AttachDelegate(Match.GameInfo.Param.Console, OnTime);
        }

        optionUI = LoadUI<GameOptionUI>(MatchUI.GameOption, UIPathRes.MatchDir + "GameOptionUI");

        miniMapUI = LoadUI<MatchRelayMiniMapUI>(MatchUI.MiniMap, UIPathRes.MatchDir + "RelayMiniMapUI");

        effectManageUI = LoadUI<MatchRelayEffectManagerUI>(MatchUI.EffectManager, UIPathRes.MatchDir + "MatchRelayEffectManagerUI");

        // The five presentation panels are registered under their RelayEffectType keys by fetching
        // their RelayEffect component directly, so this step relies on each of those panels having
        // loaded and carrying that component.
        if (effectManageUI != null)
        {
            effectManageUI.Add(RelayEffectType.BatterSituation, batterSituationUI.GetComponent<RelayEffect>());
            effectManageUI.Add(RelayEffectType.BallTrail, ballTrailUI.GetComponent<RelayEffect>());
            effectManageUI.Add(RelayEffectType.HitResult, hitResultUI.GetComponent<RelayEffect>());
            effectManageUI.Add(RelayEffectType.Score, getScoreUI.GetComponent<RelayEffect>());
            effectManageUI.Add(RelayEffectType.MiniMap, miniMapUI.GetComponent<RelayEffect>());
        }
    }

    /// <summary>
    /// References are cleared before base.Clear, and stateUIs is emptied and then nulled, so later
    /// OnUpdate or OnExit calls forward to nothing.
    /// </summary>
    public override void Clear()
    {
        gameMenuUI = null;

        scoreBoardUI = null;
        hitResultUI = null;
        ballTrailUI = null;
        situationUI = null;
        pitcherSituationUI = null;
        batterSituationUI = null;
        getScoreUI = null;
        inningChangeUI = null;
        changeViewUI = null;
        lineupUI = null;
        simulMenuUI = null;
        pausePopupUI = null;
        optionUI = null;
        miniMapUI = null;

        stateUIs.Clear();
        stateUIs = null;

        base.Clear();
    }

    /// <summary>
    /// UI 로드
    /// </summary>
    /// <typeparam name="T">로드할 타입</typeparam>
    /// <param name="type">UI 타입</param>
    /// <param name="path">리소스 경로</param>
    /// <returns>로드한 UI</returns>
    T LoadUI<T>(MatchUI type, string path) where T : UIBase
    {
        // Calls Active with the slot index and a UIResc for the path. If a panel comes back, its
        // IGameStateUI component is looked up, and panels without one are still returned but never
        // receive state callbacks. The order of LoadUI calls in Init therefore sets the order of
        // entries in stateUIs.
        Match.IGameStateUI stateUI = null;

        T ui = Active<T>((int)type, new UIResc(path));
        if (ui != null)
        {
            stateUI = ui.GetComponent<Match.IGameStateUI>();
            if (stateUI != null && stateUIs != null)
                stateUIs.Add(stateUI);
        }

        return ui;
    }

    //음성 입력 변경
    void OnChangeManual()
    {
        // Forwards the menu's manual-mode reservation straight to the game interface.
        gameInterface.OnManualMode();
    }

    //타임
    void OnTime()
    {
        // Pauses the game through the interface and then shows the popup. Without a pause popup it
        // does nothing, so time can only be called when there is a popup on screen.
        if (pausePopupUI != null)
        {
            gameInterface.OnTime(true, true);      //정지
            pausePopupUI.SetActive(true);   //일시 정지 팝업
        }
    }

    /// <summary>
    /// This overload only adapts the object[] delegate signature used by AttachDelegate, and its
    /// arguments are ignored.
    /// </summary>
    void OnTime(object[] args)
    {
        OnTime();
    }

    //라인업 보기
    void OnLineup()
    {
        if (lineupUI != null)
        {
            // Visibility follows GameUISetting.isSimulLineup, and Refresh runs even when that
            // hides the panel.
            lineupUI.SetActive(GameUISetting.isSimulLineup);
            lineupUI.Refresh();
        }
    }

    //설정 창 보기
    void OnOpenConfig()
    {
        if (optionUI != null)
        {
            // Opens the option panel through its own OnOpen instead of toggling it active
            // directly.
            optionUI.OnOpen();
        }
    }

    //확인 버튼 클릭 사운드
    public void OnClickOKSound()
    {
        // The three button sounds are public so UI events can bind to them, and they all go
        // through AppSound with the same true flag.
        AppSound.PlayUISound(UIEffectSound.Ok, true);
    }

    //취소 버튼 클릭 사운드
    public void OnClickCancelSound()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel, true);
    }

    //선택 버튼 클릭 사운드
    public void OnSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true);
    }

    //타임 사운드
    public void OnTimeSound()
    {
        // Unlike the button sounds, the time call sound is played through the match's own sound
        // manager.
        gameMgr.gameSound.PlaySound(EffectSoundType.CallTime);
    }
    #endregion

    #region IGameStateUI member
    //상태 진입
    public void OnEnter(Match.StateType state)
    {
        // Visibility is decided first, and when the state hides this UI the child panels never get
        // OnEnter for it. OnUpdate and OnExit below are forwarded regardless of visibility.
        SetActive(state);

        if (!isActive)
            return;

        if (stateUIs != null)
            stateUIs.OnEnter(state);
    }
    
    //상태가 변하지 않을 때 매 프레임
    public void OnUpdate(Match.StateType state)
    {
        if (stateUIs != null)
            stateUIs.OnUpdate(state);
    }

    //상태 탈출
    public void OnExit(Match.StateType state)
    {
        if (stateUIs != null)
            stateUIs.OnExit(state);
    }

    //상태에 따라 활성/비활성 설정
    public void SetActive(Match.StateType state)
    {
        // Every listed state shows the UI, and any state not listed falls to default and hides it.
        // For example, with PlayerStatusView and isAIGame false, active stays false and OnEnter
        // returns before reaching the panels.
        bool active = false;
        switch (state)
        {
            //활성화
            case Match.StateType.None:          active = true; break;
            case Match.StateType.StartWait:     active = true; break;
            case Match.StateType.Wait:          active = true; break;
            case Match.StateType.MatchInfo:     active = true; break;
            case Match.StateType.AttackLineupInfo:  active = true; break;
            case Match.StateType.DefenseLineupInfo: active = true; break;
            case Match.StateType.PitcherAdmission:  active = true; break;
            case Match.StateType.BatterAdmission:   active = true; break;
            case Match.StateType.PitchAndSteal:     active = true; break;
            case Match.StateType.ThrowWait:         active = true; break;
            case Match.StateType.ThrowStart:        active = true; break;
            case Match.StateType.Throw:             active = true; break;
            case Match.StateType.Hit:               active = true; break;
            case Match.StateType.ThrowEnd:          active = true; break;
            case Match.StateType.Hold:              active = true; break;
            case Match.StateType.Control:           active = true; break;
            case Match.StateType.ControlEnd:        active = true; break;
            case Match.StateType.TurnEnd:           active = true; break;
            case Match.StateType.HomeRun:           active = true; break;
            case Match.StateType.Score:             active = true; break;
            case Match.StateType.ChangeInning:      active = true; break;
            case Match.StateType.ChangeInningEnd:   active = true; break;
            case Match.StateType.ChangePlayer:  active = true; break;
            case Match.StateType.Pause:             active = true; break;
            case Match.StateType.GameEnd:           active = true; break;
            case Match.StateType.GameExit:          active = true; break;

            //경기 날리기 모션이 있어서
            case Match.StateType.PlayerStatusView:  active = gameMgr.isAIGame; break;

            //비활성화
            default: break;
        }

        // This passes the computed bool to the inherited SetActive overload, which drives the
        // isActive flag checked in OnEnter.
        SetActive(active);
    }
    #endregion

    /// <summary>
    /// Reinitialises the ball trail every time this object is enabled. The null check covers an
    /// enable that happens before Init has loaded the panel.
    /// </summary>
    void OnEnable()
    {
        if (ballTrailUI != null)
        {
            ballTrailUI.Init();
        }
    }
}
