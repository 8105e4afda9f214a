/*
 * Coordinates the season mission page: a tab bar picks the mission group, a list shows that
 * group's missions, and a reward panel shows the selected mission. Tab changes arrive through the
 * tab bar's event in OnClickChangeTab. That method refreshes the list, selects the group's first
 * mission and loads its rewards. List clicks reach OnClickSeasonMission and update only the reward
 * panel. Apply stores missionMgr, and every later tab change reads it.
 */
using UnityEngine;

public class SeasonMainMissionUI : UIBase
{
    public enum TabType
    {
        None = 0,
        TeamMission,
        PitcherMission,
        BatterMission,

        Max
    }

    /// <summary>
    /// Page opened from the main scene: the week's missions start on the first tab (team missions).
    /// </summary>
    public enum Tab
    {
        Week = TabType.TeamMission,
    }

    [SerializeField] private SeasonMainMissionTabUI uiMissionTab;
    [SerializeField] private SeasonMainMissionListUI uiMissionList;
    [SerializeField] private SeasonMainMissionRewardUI uiMissionReward;
    [SerializeField] private UILabel        label_MissionDesc;
    [SerializeField] private UILabel        label_MissionAchieve;
    [SerializeField] private UILabel        label_RewardAchieve;

    Season.MissionManager missionMgr;
    /// <summary>
    /// Is None until the first tab change after each Apply, so the first call to OnClickChangeTab always passes
    /// the same-tab check.
    /// </summary>
    TabType currentType = TabType.None;


    //===============================================================
    //
    //  UIBase overriding
    //
    //===============================================================
    public override void Init()
    {
        base.Init();

        this.uiMissionTab.Init();
        // Each child's Init runs before its delegate is wired, and all of this must happen before
        // Apply, whose tab switch depends on this handler.
        this.uiMissionTab.onChangeMissionTab = OnClickChangeTab;

        this.uiMissionList.Init();
        this.uiMissionList.onClickSeasonMission = OnClickSeasonMission;

        this.uiMissionReward.Init();

        SetDefaultUI();
    }

    public override void Clear()
    {
        this.uiMissionTab.Init();
        this.uiMissionList.Clear();
        this.uiMissionReward.Clear();

        base.Clear();
    }

    void SetDefaultUI()
    {
        UIUtil.SetLabel(this.label_MissionDesc, Manage.Utility.GetString(911079));
        UIUtil.SetLabel(this.label_MissionAchieve, Manage.Utility.GetString(911080));
        UIUtil.SetLabel(this.label_RewardAchieve, Manage.Utility.GetString(911081));
    }

    //===============================================================
    //
    //  External func
    //
    //===============================================================

    public void Apply(SeasonManager seasonMgr)
    {
        this.missionMgr = seasonMgr.missionMgr;
        {
            this.uiMissionList.Apply(SeasonMainMissionListUI.MissionGroup.TeamMission, seasonMgr.missionMgr);
            // Reset here so that reopening the page while the team tab is already current still
            // refreshes the list and the reward panel.
            this.currentType = TabType.None;
            // Goes through the tab's event, so it reaches OnClickChangeTab only while the tab
            // component is enabled.
            this.uiMissionTab.OnClickTeamMissionTab();
        }

        // Turns the team toggle on, so the visible tab matches the team missions loaded above.
        uiMissionTab.ActivePage(TabType.TeamMission);
    }

    //===============================================================
    //
    //  Event Callback
    //
    //===============================================================

    public void OnClickChangeTab(int tab)
    {
        // Repeated clicks on the tab already shown do nothing, so the list selection and the
        // reward panel stay as the user left them.
        if (this.currentType == (TabType)tab)
        {
            return;
        }

        this.currentType = (TabType)tab;

        // Defaults to team missions, so any value outside the three tab cases loads the team
        // group.
        SeasonMainMissionListUI.MissionGroup requestType = SeasonMainMissionListUI.MissionGroup.TeamMission;

        switch(this.currentType)
        {
            case TabType.TeamMission:
                requestType = SeasonMainMissionListUI.MissionGroup.TeamMission;
                break;
            case TabType.PitcherMission:
                requestType = SeasonMainMissionListUI.MissionGroup.PitcherMission;
                break;
            case TabType.BatterMission:
                requestType = SeasonMainMissionListUI.MissionGroup.BatterMission;
                break;
        }

        this.uiMissionList.Apply(requestType, this.missionMgr);

        // The first mission of the group is selected in the list and also drives the reward panel,
        // which keeps the two in step.
        int seasonMissionID = Season.Utility.GetFirstSeasonMissionByGroup((int)requestType);
        this.uiMissionList.OnClickSelectMission(seasonMissionID);
        this.uiMissionReward.Apply(Season.Utility.GetSeasonMissionInfoByID(seasonMissionID));
    }

    void OnClickSeasonMission(int missionID)
    {
        this.uiMissionReward.Apply(Season.Utility.GetSeasonMissionInfoByID(missionID));
    }
}
