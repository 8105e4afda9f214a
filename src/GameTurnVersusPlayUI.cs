/*
 * Builds and drives the in-match UI for turn-based versus play. Init loads three child panels from
 * prefab paths into numbered slots and collects each one whose component implements
 * Match.IGameStateUI into a shared Match.GameStateUI. OnEnter, OnUpdate and OnExit pass state
 * events on to that collection, and OnEnter first decides from the state and the match mode
 * whether this UI is shown. The sound handlers play UI effects or the match's time call, and Clear
 * drops the panel references and the collection.
 */
using UnityEngine;

/// <summary>
/// ターン性対人戦の試合中に使用するUI基底
/// </summary>
public class GameTurnVersusPlayUI : UIManager, Match.IGameStateUI {

    /// <summary>
    /// Each value is the slot index passed to Active, and Max is the slot count given to NewBases,
    /// so a new panel needs a value placed before Max.
    /// </summary>
    private enum MatchUI {
        Start,          //開始
        Result,         //結果
        TurnResult,     //ターン結果
        Max,
    }

    #region UI

    [HideInInspector]
    public GameTurnVersusStartUI startUI { get; private set; }
    [HideInInspector]
    public GameTurnVersusResultUI resultUI { get; private set; }
    [HideInInspector]
    public GameTurnVersusTurnResultUI turnResultUI { get; private set; }

    /// <summary>
    /// Holds the child panels that receive the forwarded state events; it is null before Init and
    /// after Clear.
    /// </summary>
    Match.GameStateUI stateUIs { get; set; }

    #endregion    

    #region 変数

    /// <summary>
    /// These are read through Match.Instance on every access rather than being cached.
    /// </summary>
    private Match.DataManager dataMgr { get { return Match.Instance.dataMgr; } }
    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private Match.GameInfo gameInfo { get { return gameMgr.gameInfo; } }
    private Match.GameInterface gameInterface { get { return gameMgr.gameInterface; } }
    private Match.PlayModuleType playModule { get { return gameMgr.curModuleType; } }

    #endregion

    #region 基本処理

    /// <summary>
    /// 初期化
    /// </summary>
    public override void Init() {
        // The collection must exist before the panels load, because LoadUI only registers a panel
        // while stateUIs is non-null. Reversing the order would leave the child panels without
        // state events.
        this.stateUIs = new Match.GameStateUI();
        // Reserves one slot per MatchUI value below Max, which is three slots.
        this.NewBases( (int)MatchUI.Max );

        base.Init();

        this.startUI = LoadUI<GameTurnVersusStartUI>( MatchUI.Start, "UIPrefab/Match/Start" );
        this.resultUI = LoadUI<GameTurnVersusResultUI>( MatchUI.Result, "UIPrefab/Match/Result" );
        this.turnResultUI = LoadUI<GameTurnVersusTurnResultUI>( MatchUI.TurnResult, "UIPrefab/Match/TurnResult" );
    }

    /// <summary>
    /// 削除
    /// </summary>
    public override void Clear() {
        this.startUI = null;
        this.resultUI = null;

        if ( this.stateUIs != null ) {
            this.stateUIs.Clear();
            this.stateUIs = null;
        }
        base.Clear();
    }

    /// <summary>
    /// UIロード
    /// </summary>
    T LoadUI<T>( MatchUI type, string path ) where T : UIBase {

        var resc = new UIResc( path );
        // Active puts the panel in slot (int)type. A null result, or a panel without an
        // IGameStateUI component, is still returned but is not registered.
        var ui = Active<T>( (int)type, resc );

        if ( stateUIs != null ) {
            var i = ui != null ? ui.GetComponent<Match.IGameStateUI>() : null;
            if ( null != i ) {
                stateUIs.Add( i );
            }
        }

        return ui;
    }

    #endregion

    #region サウンド

    public void OnClickOKSound() {
        AppSound.PlayUISound( UIEffectSound.Ok );
    }

    public void OnClickCancelSound() {
        AppSound.PlayUISound( UIEffectSound.Cancel );
    }

    public void OnSelectSound() {
        AppSound.PlayUISound( UIEffectSound.MenuSelect );
    }

    public void OnTimeSound() {
        // Plays through the match's own sound player, unlike the AppSound calls above.
        gameMgr.gameSound.PlaySound( EffectSoundType.CallTime );
    }
    #endregion

    #region GameState

    /// <summary>
    /// GameStateイベント:開始
    /// </summary>
    public void OnEnter( Match.StateType state ) {
        // Visibility is set first so the isActive check below sees the new state. Enter events
        // reach the children only while this UI is shown, whereas update and exit events are
        // forwarded either way.
        SetActive( state );

        if ( isActive ) {
            if ( stateUIs != null ) {
                stateUIs.OnEnter( state );
            }
        }
    }

    /// <summary>
    /// GameStateイベント:更新
    /// </summary>
    public void OnUpdate( Match.StateType state ) {
        if ( stateUIs != null ) {
            stateUIs.OnUpdate( state );
        }
    }

    /// <summary>
    /// GameStateイベント:終了
    /// </summary>
    public void OnExit( Match.StateType state ) {
        if ( stateUIs != null ) {
            stateUIs.OnExit( state );
        }
    }

    /// <summary>
    /// Activeの切り替え
    /// </summary>
    public void SetActive( Match.StateType state ) {

        // Every listed state follows gameMgr.isTurnVersus, and any other StateType leaves the flag
        // false and hides the UI. For example, Throw in a match that is not turn-versus gives
        // false.
        var isActive = false;
        switch ( state ) {
            case Match.StateType.None:
            case Match.StateType.StartWait:
            case Match.StateType.Wait:
            case Match.StateType.MatchInfo:
            case Match.StateType.AttackLineupInfo:
            case Match.StateType.DefenseLineupInfo:
            case Match.StateType.PitcherAdmission:
            case Match.StateType.BatterAdmission:
            case Match.StateType.PlayerStatusView:
            case Match.StateType.PitchAndSteal:
            case Match.StateType.ThrowWait:
            case Match.StateType.ThrowStart:
            case Match.StateType.Throw:
            case Match.StateType.Hit:
            case Match.StateType.ThrowEnd:
            case Match.StateType.Hold:
            case Match.StateType.Control:
            case Match.StateType.ControlEnd:
            case Match.StateType.TurnEnd:
            case Match.StateType.HomeRun:
            case Match.StateType.Score:
            case Match.StateType.ChangeInning:
            case Match.StateType.ChangeInningEnd:
            case Match.StateType.ChangePlayer:
            case Match.StateType.Pause:
            case Match.StateType.GameEnd:
            case Match.StateType.GameExit:
                isActive = gameMgr.isTurnVersus;
                break;
        }

        SetActive( isActive );
    }
    #endregion
}
