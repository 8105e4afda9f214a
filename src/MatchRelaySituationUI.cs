/*
 * Drives the in-match panel that shows both teams' info, tooltips and team abilities, plus a
 * running list of play situations for the current half-inning. The match state machine calls
 * OnEnter, OnUpdate and OnExit. These calls switch the panel's visibility, redraw team data when a
 * batter comes up and append the newest situation when a turn ends. Situation entries go to the
 * away list in the top half and to the home list in the bottom half. Both lists are cleared when
 * the inning or half changes, which is tracked through curinning and curinningType. Clicking
 * either list opens a detail view, which closes through its own button callback.
 */
using UnityEngine;
using System;

using Unit;
using Manage;


public class MatchRelaySituationUI : UIBase, Match.IGameStateUI{
    [SerializeField] TeamInfoUI unit_AwayInfo;
    [SerializeField] GameSimulToolTipItem item_AwayTips;
    [SerializeField] TeamAbilityUnitUI[] unit_AwayTeamAbilitys;
    [SerializeField] MatchSituationListUI list_Away;

    [SerializeField] TeamInfoUI unit_HomeInfo;
    [SerializeField] GameSimulToolTipItem item_HomeTips;
    [SerializeField] TeamAbilityUnitUI[] unit_HomeTeamAbilitys;
    [SerializeField] MatchSituationListUI list_Home;

    [SerializeField] MatchSituationViewUI uiSituation;

    [SerializeField] GameObject go_Situation;

    /// <summary>
    /// Each accessor reads through Match.Instance on every call, so nothing is cached and the
    /// values follow whatever game manager is current.
    /// </summary>
    Match.GameManager   gameMgr {
        get { return Match.Instance.gameMgr; }
    }

    Match.GameSituation gameSituation {
        get { return gameMgr.gameSituation; }
    }

    Match.GameInfo      gameInfo {
        get { return gameMgr.gameInfo; }
    }

    Match.Team          awayTeam {
        get { return gameMgr.awayTeam; }
    }

    Match.Team          homeTeam {
        get { return gameMgr.homeTeam; }
    }

    Match.InningType    inningType {
        get { return gameInfo.gameScore.inningType; }
    }
    /// <summary>
    /// curinningType and curinning hold the half-inning the lists were last reset for;
    /// RefreshSituationUI compares them with the live score.
    /// </summary>
    Match.InningType    curinningType {
        get;
        set;
    }

    int                 inning {
        get { return gameInfo.gameScore.inning; }
    }

    int                 curinning {
        get;
        set;
    }

    /// <summary>
    /// Count of situations in the current half-inning already handed to a list; it is -1 until the
    /// first add, so the first non-empty list always passes the check in AddSituation.
    /// </summary>
    int lstCount = -1;
    bool isInit {
        get;
        set;
    }


    public override void Init() {
        curinningType = inningType;
        // -1 makes the first RefreshSituationUI see an inning change and reset both lists, for any
        // live inning other than -1.
        curinning = -1;

        if (uiSituation != null) {
            // Both lists open the detail view and the view's button closes it; the view starts
            // hidden.
            uiSituation.onClickButton = OnExitSitualtionViewUI;
            uiSituation.Init();
            UIUtil.SetActive(uiSituation.gameObject, false);
        }

        if (item_AwayTips != null) {
            item_AwayTips.Init();
        }

        if (item_HomeTips != null) {
            item_HomeTips.Init();
        }

        if (list_Home != null) {
            list_Home.Init();

            list_Home.onClickButton = OnOpenSituationViewUI;
        }
        if (list_Away != null) {
            list_Away.Init();

            list_Away.onClickButton = OnOpenSituationViewUI;
        }

        ApplyTeam();
    }


    public override void SetActive(bool value) {
        // Skips the base call when the panel is already in the requested state, since
        // SetActive(StateType) calls this for every state entered.
        if (isActive == value) {
            return;
        }

        base.SetActive(value);
    }

    public void OnNextBatter() {
        ApplyTeam();

        RefreshSituationUI();
    }

    public void OnTurnEnd() {
        AddSituation(true, true);
        RefreshSituationUI();
    }

    public void OnChangeInning() {
    }

    public void OnChangePlayer() {
    }

    public void Refresh() {
        if (IsNeedRefresh()) {
            ApplyTeam();
            RefreshSituationUI();
        }
    }

    private void RefreshSituationUI() {
        if (list_Home != null) {
            list_Home.Init();
            list_Home.RepositionSituation();
            // Only the batting side's list is shown: away in the top half, home in the bottom.
            UIUtil.SetActive(list_Home, inningType == Match.InningType.Bottom);
        }

        if (list_Away != null) {
            list_Away.Init();
            list_Away.RepositionSituation();
            UIUtil.SetActive(list_Away, inningType == Match.InningType.Top);
        }

        // When the live half-inning differs from the tracked one, both lists are cleared before
        // tracking moves on; going from top of 3 to bottom of 3, for example, empties both the
        // away and home lists.
        if (curinningType != inningType ||
            curinning != inning) {

            list_Home.ResetSituation();
            list_Away.ResetSituation();

            curinning = inning;
            curinningType = inningType;
        }
    }

    public void OnOpenSituationViewUI() {
        uiSituation.SetActiveNoticeScroll(true);
        UIUtil.SetActive(uiSituation, true);
    }

    /// <summary>
    /// The record argument is not used; any button on the view just hides it.
    /// </summary>
    public void OnExitSitualtionViewUI(MatchSituationRecordUI.Record type) {
        UIUtil.SetActive(uiSituation, false);
    }

    private void ApplyTeam() {
        if (unit_AwayInfo != null) {
            unit_AwayInfo.Apply(awayTeam.teamInfo);
        }
        if (unit_HomeInfo != null) {
            unit_HomeInfo.Apply(homeTeam.teamInfo);
        }

        if (item_AwayTips != null) {
            // All-star games hide both tooltips instead of filling them.
            if (gameMgr.isAllStar) {
                item_AwayTips.SetActive(false);
            } else {
                item_AwayTips.SetActive(true);
                item_AwayTips.Apply(awayTeam, true);
            }
        }
        if (item_HomeTips != null) {
            if (gameMgr.isAllStar) {
                item_HomeTips.SetActive(false);
            } else {
                item_HomeTips.SetActive(true);
                item_HomeTips.Apply(homeTeam, true);
            }
        }

        ApplyTeamAbility(unit_AwayTeamAbilitys, awayTeam.teamInfo.teamAbilityIDs, awayTeam.teamInfo.teamNo);
        ApplyTeamAbility(unit_HomeTeamAbilitys, homeTeam.teamInfo.teamAbilityIDs, homeTeam.teamInfo.teamNo);
    }

    private void ApplyTeamAbility(TeamAbilityUnitUI[] unit_TeamAbilitys, int[] teamAbilityIDs, int teamNo) {
        if (unit_TeamAbilitys != null) {
            // Every slot but the last takes one ability ID by index, with background category i +
            // 1; with four slots, slots 0 to 2 show IDs 0 to 2 in categories 1 to 3.
            for (int i = 0; i < unit_TeamAbilitys.Length - 1; i++) {
                var r = TeamAbilityTBL.GetData(teamAbilityIDs[i]);
                unit_TeamAbilitys[i].Apply(r);
                unit_TeamAbilitys[i].SetTeamAbilityBG((TEAM_ABILITY_EFFECT_CATEGORY)(i + 1));
            }

            // The last slot combines IDs 3 and 4 into one entry, only when there are at least four
            // slots, and shows the team icon when the first of the pair is in the AI list.
            if (unit_TeamAbilitys.Length >= 4 && unit_TeamAbilitys[unit_TeamAbilitys.Length - 1] != null) {
                var p = TeamAbilityTBL.GetData(teamAbilityIDs[3]);
                var c = TeamAbilityTBL.GetData(teamAbilityIDs[4]);

                unit_TeamAbilitys[unit_TeamAbilitys.Length - 1].Apply(p, c);

                if (p != null && TeamAbilityTBL.IsInAIList(p.teamAbilityID)) {
                    unit_TeamAbilitys[unit_TeamAbilitys.Length - 1].SetTeamIcon(teamNo);
                }
            }
        }
    }

    private void ApplySituationToView(Match.GameSituationInfo info) {
        if (info != null) {
            // Team names in the detail view are Japanese unless the CYVERA config is set, in which
            // case US English is used.
            UnitEnum.Language lng = UnitEnum.Language.Jp;
            if (Config.isCYVERA) {
                lng = UnitEnum.Language.EnUs;
            }

            if (uiSituation != null) {
                uiSituation.Apply(gameSituation, Manage.Utility.GetTeamNameFromID(gameMgr.awayTeam.teamInfo.teamID, 
                    lng, UnitEnum.Length.Full), Manage.Utility.GetTeamNameFromID(gameMgr.homeTeam.teamInfo.teamID, 
                    lng, UnitEnum.Length.Full), true);
            }
        }
    }

    public void AddSituation(bool bList, bool bView) {
        // Fetches the situations recorded for the current inning and half.
        var list = gameSituation.GetListToInning(gameInfo.gameScore.inning, inningType);
        if (list != null) {

            if (bList) {
                // Only the newest entry is appended, and only when the count has changed since the
                // last add, so repeated calls with no new play do not duplicate it.
                if (list.Count > 0 && list.Count != lstCount) {
                    lstCount = list.Count;

                    if (inningType == Match.InningType.Top) {
                        list_Away.Apply(list[list.Count - 1]);
                    } else {
                        list_Home.Apply(list[list.Count - 1]);
                    }
                }
            }

            // The detail view is refreshed whenever there is at least one entry, regardless of
            // lstCount.
            if (bView && list.Count > 0) {
                ApplySituationToView(list[list.Count - 1]);
            }
        }
    }

    private bool IsNeedRefresh() {
        // Refresh rebuilds only while isInit is false.
        if (!isInit) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Replays every recorded situation of the current half-inning into the batting side's list.
    /// </summary>
    public void UpdateSituation() {
        try {
            if (gameInfo != null && gameInfo.gameScore != null) {
                if (gameSituation != null) {
                    var lst = gameSituation.GetListToInning(gameInfo.gameScore.inning, inningType);
                    if (lst == null) {
                        return;
                    }

                    // lstCount is synced to the full count so a later AddSituation only appends
                    // entries beyond these.
                    lstCount = lst.Count;

                    var list = list_Away;
                    if (inningType == Match.InningType.Bottom) {
                        list = list_Home;
                    }

                    // Tracking is set to the live half-inning before RefreshSituationUI, so its
                    // change check does not reset the lists that were just filled.
                    curinningType = inningType;
                    curinning = inning;

                    if (list != null) {
                        foreach (var v in lst) {
                            if(v != null){
                                list.Apply(v);
                            }
                        }

                        RefreshSituationUI();
                    }
                }
            }
        } catch (Exception e) {
            // Any exception is logged and swallowed, leaving the lists as far as they got.
            Debug.LogError(e.ToString());
        }
    }

    public void OnEnter(Match.StateType state) {
        // Visibility is set before the per-state handlers run.
        SetActive(state);

        switch (state) {
            case Match.StateType.BatterAdmission:
                OnNextBatter();
                break;

            case Match.StateType.ChangePlayer:
                OnChangePlayer();
                break;

            case Match.StateType.ChangeInningEnd:
                OnChangeInning();
                break;
        }
    }

    public void OnUpdate(Match.StateType state) {
        if (isActive) {
            // Re-evaluated on every update while active, so toggling the simulated lineup setting
            // takes effect without a state change.
            UIUtil.SetActive(go_Situation, GameUISetting.isSimulLineup ? false : true);
        }
    }

    /// <param name="state">ステートタイプ</param>
    public void OnExit(Match.StateType state) {
        // A turn end adds the newest situation to both the list and the detail view.
        if (state == Match.StateType.TurnEnd) {
            OnTurnEnd();
        }
    }

    /// <summary>
    /// 表示の切り替え
    /// </summary>
    public void SetActive(Match.StateType state) {
        // Listed play states show the panel, with the situation area hidden during a simulated
        // lineup; inning changes and any state not listed hide the whole panel.
        bool bFlag = false;

        switch (state) {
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
            case Match.StateType.ChangePlayer:

                UIUtil.SetActive(go_Situation, GameUISetting.isSimulLineup ? false : true);
                bFlag = true;
                break;

            case Match.StateType.ChangeInning:
            case Match.StateType.ChangeInningEnd:
                break;
        }

        SetActive(bFlag);
    }
}
