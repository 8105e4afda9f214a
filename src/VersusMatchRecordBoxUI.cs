/*
 * Popup that shows a finished match's records in three tabbed panels: the game situation, a
 * pitcher list and a batter list. Open activates the popup through MainUI and fills it with Apply.
 * Apply passes data to each panel and wires the tab control. A tab click stores the tab in currTap
 * and then goes through Refresh to SetActiveTap, which shows only that panel. Init creates the
 * panels, and Apply skips any panel that is null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Match;

public class VersusMatchRecordBoxUI : UIBase {
    [SerializeField] MatchRecordTapUI uiTap;

    [SerializeField] GameObject goRoot_Situation;
    [SerializeField] MatchSituationRecordUI prefab_Situation;
    public MatchSituationRecordUI uiSituationRec { get; set; }

    [SerializeField] GameObject goRoot_PitcherRec;
    [SerializeField] MatchPlayerRecordListUI prefab_PitcherRec;
    public MatchPlayerRecordListUI uiPitcherRec { get; set; }

    [SerializeField] GameObject goRoot_BatterRec;
    [SerializeField] MatchPlayerRecordListUI prefab_BatterRec;
    public MatchPlayerRecordListUI uiBatterRec { get; set; }

    /// <summary>
    /// Selected tab. Apply does not reset it, so a repeated Apply keeps the last tab chosen; before
    /// any click it holds the enum's default value.
    /// </summary>
    private MatchRecordTapUI.Tap currTap;

    #region system

    public override void Init() {
        base.Init();
        uiSituationRec = MakeUI<MatchSituationRecordUI>(goRoot_Situation, new UIResc("UI/MatchPlay/Prefab/MatchSituationRecord", prefab_Situation));
        uiPitcherRec = MakeUI<MatchPlayerRecordListUI>(goRoot_PitcherRec, new UIResc("Social_Versus/List_Sit_Versus_PitcherRec", prefab_PitcherRec));
        uiBatterRec = MakeUI<MatchPlayerRecordListUI>(goRoot_BatterRec, new UIResc("Social_Versus/List_Sit_Versus_BatterRec", prefab_BatterRec));
    }

    public override void Clear() {
        base.Clear();
    }

    public override bool Shuts() {
        // Closes through the static Close and reports true.
        Close();
        return true;
    }
    #endregion

    #region data apply

    public void Apply(Match.GameSituation situation, TeamRecord teamRec, TeamRecord otherRec, string awayTeam, string homeTeam) {
        if (uiTap != null) {
            // The handler is assigned rather than added, so repeated Apply calls never stack
            // handlers.
            uiTap.onClickTap = new Action<MatchRecordTapUI.Tap>(OnClickTap);
            uiTap.Apply(currTap);

            SetActiveTap(currTap);
        }

        if (uiSituationRec != null) {
            uiSituationRec.Apply(situation, teamRec, otherRec, awayTeam, homeTeam, false);
        }

        if (uiPitcherRec != null) {
            // Only teamRec's players are listed; otherRec reaches only the situation panel.
            // GatherPitcherRecord fills the list passed by ref, and the list is sorted with
            // CompareByPotision before the panel gets it.
            List<PitcherRecord> pitcherRecList = new List<PitcherRecord>();
            teamRec.GatherPitcherRecord(ref pitcherRecList);
            pitcherRecList.Sort(PitcherRecord.CompareByPotision);
            uiPitcherRec.Apply(pitcherRecList);
        }

        if (uiBatterRec != null) {
            // Filled the same way as the pitchers, then ordered by lineup number.
            List<BatterRecord> batterRecList = new List<BatterRecord>();
            teamRec.GatherBatterRecord(ref batterRecList);
            batterRecList.Sort(BatterRecord.CompareByLineupNo);
            uiBatterRec.Apply(batterRecList);
        }
    }

    public void Refresh() {
        uiTap.Apply(currTap);
        SetActiveTap(currTap);
    }
    #endregion
    void OnClickTap(MatchRecordTapUI.Tap tap) {
        currTap = tap;
        Refresh();
    }

    void SetActiveTap(MatchRecordTapUI.Tap type) {
        // Hides all three panels first so that at most one is visible afterwards. A tap value
        // outside the three cases leaves every panel hidden.
        uiSituationRec.SetActive(false);
        uiPitcherRec.SetActive(false);
        uiBatterRec.SetActive(false);

        switch (type) {
            case MatchRecordTapUI.Tap.Situation: {
                uiSituationRec.SetActive(true);
                // Only the situation panel refreshes its text when it is shown.
                uiSituationRec.RefreshTextUI();
            }
            break;

            case MatchRecordTapUI.Tap.Pitcher: {
                uiPitcherRec.SetActive(true);
            }
            break;

            case MatchRecordTapUI.Tap.Batter: {
                uiBatterRec.SetActive(true);
            }
            break;
        }
    }

    #region static method
    /// <summary>
    /// 팝업 열기
    /// </summary>
    /// <param name="situation"></param>
    /// <returns> UI instance </returns>
    public static VersusMatchRecordBoxUI Open(Match.GameSituation situation, TeamRecord teamRec, TeamRecord otherRec, string awayTeam, string homeTeam) {
        // If ActiveUI returns null, Apply is skipped and null is returned to the caller.
        VersusMatchRecordBoxUI uiBox = MainUI.ActiveUI<VersusMatchRecordBoxUI>(UI.VersusMatchResultRecordBoxUI, new UIResc("Social_Versus/Popup_Sit_Versus_RecordResultGroup"));
        if (uiBox != null)
            uiBox.Apply(situation, teamRec, otherRec, awayTeam, homeTeam);

        return uiBox;
    }

    public static void Close() {
        // Static, so Shuts and OnClickClose both close the popup registered under
        // VersusMatchResultRecordBoxUI, each with a cancel sound.
        AppSound.PlayUISound(UIEffectSound.Cancel);
        MainUI.InactiveUI<VersusMatchRecordBoxUI>(UI.VersusMatchResultRecordBoxUI);
    }
    #endregion

    #region event
    public void OnClickClose() {
        Close();
    }
    #endregion
}
