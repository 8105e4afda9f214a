/*
 * Shows a match-history record panel with three sub-views: team, batter and pitcher. Apply fills
 * all three from one VersusInfo. A tab callback then only switches which sub-view is visible. Init
 * must run first so that the tab control's callback is wired to this class.
 */
using Versus;

public class HistoryRecordTabUI : UIBase
{
    [UnityEngine.SerializeField]
    VersusHistoryRecordTabUI uiHistoryRecordTab;
    [UnityEngine.SerializeField]
    VersusHistoryRecordTeamInfoUI uiHistoryTeamInfo;
    [UnityEngine.SerializeField]
    VersusHistoryRecordBatterInfoUI uiHistoryRecordBatterInfo;
    [UnityEngine.SerializeField]
    VersusHistoryRecordPitcherInfoUI uiHistoryRecordPitcherInfo;

    public dgOnIndexEvent onChangeRecordTab;

    public override void Init()
    {
        base.Init();

        if(null != uiHistoryRecordTab)
        {
            uiHistoryRecordTab.Init();
            // Tab clicks from the child tab control come back here, so the panel visibility below
            // follows the selected tab.
            uiHistoryRecordTab.onChangeRecordTab = OnChangeRecordTab;
        }

        if (null != uiHistoryTeamInfo)
            uiHistoryTeamInfo.Init();

        if (null != uiHistoryRecordBatterInfo)
            uiHistoryRecordBatterInfo.Init();

        if (null != uiHistoryRecordPitcherInfo)
            uiHistoryRecordPitcherInfo.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(VersusInfo vsInfo)
    {
        // Unlike Init, this uses all four child references without null checks, so they must all
        // be assigned.
        uiHistoryRecordTab.Apply(VersusHistoryRecordTabUI.eTabType.History);

        // 팀 전적
        uiHistoryTeamInfo.Apply(vsInfo);
        // 선수 전적 - 타자
        uiHistoryRecordBatterInfo.Apply(vsInfo.userRecords);
        // 선수 전적 - 투수
        uiHistoryRecordPitcherInfo.Apply(vsInfo.userRecords);

        // All three panels already hold their data at this point, so switching tabs later only
        // toggles visibility. Tab index 0 is then applied, which re-applies the tab control after
        // the History call above.
        OnChangeRecordTab(0);
    }

    private void OnChangeRecordTab(int curTab)
    {
        // The index is cast straight to the enum, so it must match eTabType's numeric values. An
        // index equal to none of History, Batter or Pitcher hides all three panels.
        VersusHistoryRecordTabUI.eTabType eBatterOrPitcherTab = (VersusHistoryRecordTabUI.eTabType)curTab;
        uiHistoryRecordTab.Apply(eBatterOrPitcherTab);

        // 팀 전적
        UIUtil.SetActive(uiHistoryTeamInfo, eBatterOrPitcherTab == VersusHistoryRecordTabUI.eTabType.History);
        // 선수 전적 - 타자
        UIUtil.SetActive(uiHistoryRecordBatterInfo, eBatterOrPitcherTab == VersusHistoryRecordTabUI.eTabType.Batter);
        // 선수 전적 - 투수
        UIUtil.SetActive(uiHistoryRecordPitcherInfo, eBatterOrPitcherTab == VersusHistoryRecordTabUI.eTabType.Pitcher);
    }
}
