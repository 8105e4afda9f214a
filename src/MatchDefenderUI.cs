/*
 * Builds the defending side's match HUD from five prefabs and passes game state calls on to those
 * that implement the state UI interface. Init loads each prefab into its enum slot and registers
 * the state-aware ones in a shared GameStateUI list. OnEnter, OnUpdate and OnExit forward through
 * that list, and Clear empties it and drops it. Whether the HUD shows depends on the state and on
 * whether the defending team is the local one.
 */
using UnityEngine;
using Net;

public class MatchDefenderUI : UIManager, Match.IGameStateUI {
    private enum MatchUI { 
        HoldControl,
        ThrowControl,
        Minimap,
        StealThrow,
        HoldMessage,
        Max,
    }

    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private Match.GameInfo gameInfo { get { return gameMgr.gameInfo; } }
    private Match.GameInterface gameInterface { get { return gameMgr.gameInterface; } }
    private Match.GameStateUI stateUIs { get; set; }

    [HideInInspector]
    public MatchBaseControlUI stealCtrlUI { get; private set; }
    [HideInInspector]
    public MatchThrowControlUI throwCtrlUI { get; private set; }
    [HideInInspector]
    public MatchMinimapUI minimapUI { get; private set; }
    [HideInInspector]
    public GameStealThrowUI stealThrowUI { get; private set; }
    [HideInInspector]
    public GameHoldMessageUI holdMsgUI { get; private set; }

    public override void Init() {
        // The list must exist before the LoadUI calls below, because LoadUI registers children
        // only while stateUIs is non-null.
        stateUIs = new Match.GameStateUI();
        NewBases((int)MatchUI.Max);
        base.Init();

        // load UIs
        stealCtrlUI = LoadUI<MatchBaseControlUI>(MatchUI.HoldControl, "Prefabs/UI/Match/Match_StealControlUI");
        throwCtrlUI = LoadUI<MatchThrowControlUI>(MatchUI.ThrowControl, "Prefabs/UI/Match/Match_ThrowControlUI");
        minimapUI = LoadUI<MatchMinimapUI>(MatchUI.Minimap, "Prefabs/UI/Match/Match_MinimapUI");
        stealThrowUI = LoadUI<GameStealThrowUI>(MatchUI.StealThrow, "Prefabs/UI/Match/Match_StealThrowUI");
        holdMsgUI = LoadUI<GameHoldMessageUI>(MatchUI.HoldMessage, "Prefabs/UI/Match/Match_RunnerHoldMessageUI");
    }
    public override void Clear() {
        stateUIs.Clear();
        // Once it is null, later state calls are skipped by the null checks below.
        stateUIs = null;

        stealCtrlUI = null;
        throwCtrlUI = null;
        minimapUI = null;
        stealThrowUI = null;
        holdMsgUI = null;

        base.Clear();
    }
    private T LoadUI<T>(MatchUI type, string path) where T : UIBase {
        // The enum value is used as the slot index. A loaded UI without an IGameStateUI component
        // is still returned but gets no state calls.
        var ret = this.Active<T>((int)type, new UIResc(path));
        if (ret != null) {
            var stateUI = ret.GetComponent<Match.IGameStateUI>();
            if (stateUIs != null && stateUI != null)
                stateUIs.Add(stateUI);
        }
        return ret;
    }

    public void OnEnter(Match.StateType state) {
        SetActive(state);
        // Children get OnEnter only while this panel is active, but OnUpdate and OnExit are
        // forwarded whether or not it is visible.
        if (stateUIs != null && isActive)
            stateUIs.OnEnter(state);
    }
    public void OnUpdate(Match.StateType state) {
        if (stateUIs != null)
            stateUIs.OnUpdate(state);
    }
    public void OnExit(Match.StateType state) {
        if (stateUIs != null)
            stateUIs.OnExit(state);
    }

    public void SetActive(Match.StateType state) {
        // In any state outside the listed cases, active stays false and the panel hides. In the
        // listed states it shows only when the defense team is the local player's team.
        var active = false;
        switch (state) {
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
            active = gameMgr.defenseTeam.isMyTeam;
            break;
        }
        SetActive(active);
    }
}
