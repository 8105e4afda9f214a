/*
 * Holds three tab toggles with their title labels and turns clicks on them into one index event.
 * Each click handler casts its SeasonMainMissionUI.TabType value to int and passes it to
 * OnChangeTab. OnChangeTab plays the menu sound, then raises onChangeMissionTab only while this
 * component is enabled and a handler is set.
 */
using UnityEngine;

public class SeasonMainMissionTabUI : UIBase
{
    [SerializeField] private UIToggleEx[] uiToggleTab = new UIToggleEx[3];
    [SerializeField] private UILabel[]    uiToggleTitle = new UILabel[3];

    //===============================================================
    //
    //  Event interface
    //
    //===============================================================

    public dgOnIndexEvent onChangeMissionTab;

    //===============================================================
    //
    //  UIBase overriding
    //
    //===============================================================

    public override void Init()
    {
        base.Init();

        SetDefaultUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    void SetDefaultUI()
    {
        // Toggles and titles use the same three string IDs at indexes 0 to 2, in the team,
        // pitcher, batter order that ActivePage maps to.
        UIUtil.SetToggle(this.uiToggleTab[0], true, Manage.Utility.GetString(911070));
        UIUtil.SetToggle(this.uiToggleTab[1], true, Manage.Utility.GetString(911301));
        UIUtil.SetToggle(this.uiToggleTab[2], true, Manage.Utility.GetString(911302));

        UIUtil.SetLabel(this.uiToggleTitle[0], 911070);
        UIUtil.SetLabel(this.uiToggleTitle[1], 911301);
        UIUtil.SetLabel(this.uiToggleTitle[2], 911302);
    }

    //===============================================================
    //
    //  External func
    //
    //===============================================================

    public void ActivePage(SeasonMainMissionUI.TabType type)
    {
        // TabType starts TeamMission at 1, so subtracting one gives indexes 0 to 2. Type must be
        // one of the three mission tabs for the index to stay inside the array.
        UIToggle tabToggle = this.uiToggleTab[((int)type - 1)];

        if (tabToggle != null)
        {
            tabToggle.value = true;
        }
    }

    //===============================================================
    //
    //  Event Callback
    //
    //===============================================================

    public void OnClickTeamMissionTab()
    {
        OnChangeTab((int)SeasonMainMissionUI.TabType.TeamMission);
    }

    public void OnClickPitcherMissionTab()
    {
        OnChangeTab((int)SeasonMainMissionUI.TabType.PitcherMission);
    }

    public void OnClickBatterMissionTab()
    {
        OnChangeTab((int)SeasonMainMissionUI.TabType.BatterMission);
    }

    void OnChangeTab(int tab)
    {
        // The sound plays on every click, even when the event is not raised.
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (this.enabled == true)
        {
            if (this.onChangeMissionTab != null)
            {
                this.onChangeMissionTab(tab);
            }
        }
    }
}
