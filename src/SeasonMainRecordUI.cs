/*
 * Hosts the season record screen and owns the tab bar and the team, pitcher and batter pages. Init
 * initializes each child and subscribes OnClickChangeTab to the tab bar, so Init must run before
 * Apply. Apply fills every page and then selects the team tab, and OnClickChangeTab shows one page
 * per valid tab index.
 */
using UnityEngine;
using Manage;


public class SeasonMainRecordUI : UIBase
{
    #region 타입 선언
    public enum TabType
    {
        None = -1,
        TeamRecord = 0,
        PitcherRecord,
        BatterRecord,
        Max
    };

    /// <summary>
    /// Pages opened from outside: Player opens on the team tab (the standings and the team's record),
    /// the tab Apply selects on the tab bar.
    /// </summary>
    public enum Tab
    {
        Player = TabType.TeamRecord,
    };
    #endregion

    #region 내부 변수
    [SerializeField]
    SeasonMainRecordTabUI uiRecordTab = null;
    [SerializeField]
    SeasonMainTeamRecordUI uiTeamRecord = null;
    [SerializeField]
    SeasonMainPitcherRecordUI uiPitcherRecord = null;
    [SerializeField]
    SeasonMainBatterRecordUI uiBatterRecord = null;

    /// <summary>
    /// Tab indices from the tab bar are cast directly to TabType, so TeamRecord, PitcherRecord and
    /// BatterRecord must keep the values 0, 1 and 2.
    /// </summary>
    TabType currentType = TabType.None;  
    #endregion

    #region 외부 함수

    public override void Init()
    {
        base.Init();
        uiRecordTab.Init();
        uiTeamRecord.Init();
        uiPitcherRecord.Init();
        uiBatterRecord.Init();

        uiRecordTab.onChangeRecordTab = OnClickChangeTab;
    }
    public override void Clear()
    {
        uiRecordTab.Clear();
        uiTeamRecord.Clear();
        uiPitcherRecord.Clear();
        uiBatterRecord.Clear();

        base.Clear();
    }
    bool Initialize()
    {

        return true;
    }
    public void Apply(SeasonManager seasonMgr)
    {
        uiTeamRecord.Apply(seasonMgr);
        uiPitcherRecord.Apply(seasonMgr.userTeam.recordInfo);
        uiBatterRecord.Apply(seasonMgr.userTeam.recordInfo);

        // Simulating the click routes through the tab bar's callback into OnClickChangeTab and
        // shows the team page. If the tab bar already records the team tab, no callback fires and
        // the visible page stays as it was.
        uiRecordTab.OnClickTeamRecordTab();
        // Sets the team toggle on so the tab bar's highlight matches the page shown.
        uiRecordTab.ActivePage(SeasonMainRecordTabUI.eTabType.TeamRecord);
    }
    #endregion

    #region 내부 함수
    public void OnClickChangeTab(int tab)
    {
        // Repeating the current tab is ignored. An index outside 0 to 2, such as Max, is stored
        // but changes no page's visibility.
        if (currentType == (TabType)tab)
            return;

        currentType = (TabType)tab;
        switch (currentType)
        {
            case TabType.TeamRecord:
                uiTeamRecord.SetActive(true);
                uiPitcherRecord.SetActive(false);
                uiBatterRecord.SetActive(false);
                break;
            case TabType.PitcherRecord:
                uiTeamRecord.SetActive(false);
                uiPitcherRecord.SetActive(true);
                uiBatterRecord.SetActive(false);
                break;
            case TabType.BatterRecord:
                uiTeamRecord.SetActive(false);
                uiPitcherRecord.SetActive(false);
                uiBatterRecord.SetActive(true);
                break;
            default:
                break;
        }
    }
    #endregion
}
