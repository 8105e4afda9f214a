/*
 * Drives the three-tab bar of the season record screen. Init labels each toggle and title from
 * string IDs, and each click handler routes through OnChangeTab, which plays the select sound and
 * reports a newly chosen index through onChangeRecordTab.
 */
using UnityEngine;
using Manage;


public class SeasonMainRecordTabUI : UIBase
{
    #region 타입선언

    public enum eTabType
    {
        None = -1,
        TeamRecord = 0,
        PitcherRecord = 1,
        BatterRecord = 2
    }
    #endregion

    #region 외부 변수
    public dgOnIndexEvent onChangeRecordTab = null;
    #endregion

    #region 내부 변수
    /// <summary>
    /// Both arrays are indexed by the eTabType values 0 to 2, so None cannot be used as an index.
    /// </summary>
    [SerializeField]
    UIToggleEx[] uiToggleTab = new UIToggleEx[3];
    [SerializeField]
    UILabel[] uiToggleTitle = new UILabel[3];
    /// <summary>
    /// Starting at None means the first click on any tab always fires the callback.
    /// </summary>
    int currentTab = (int)eTabType.None;
    #endregion
    
    #region 외부 함수

    public override void Init()
    {
        base.Init();
        SetDefaultUI();
    }
    public override void Clear()
    {
        base.Clear();
    }
    private void SetDefaultUI()
    {
        UIUtil.SetToggle(uiToggleTab[(int)eTabType.TeamRecord], true, Utility.GetString(911070));
        UIUtil.SetToggle(uiToggleTab[(int)eTabType.PitcherRecord], true, Utility.GetString(911301));
        UIUtil.SetToggle(uiToggleTab[(int)eTabType.BatterRecord], true, Utility.GetString(911302));

        UIUtil.SetLabel(uiToggleTitle[(int)eTabType.TeamRecord], 911070);
        UIUtil.SetLabel(uiToggleTitle[(int)eTabType.PitcherRecord], 911301);
        UIUtil.SetLabel(uiToggleTitle[(int)eTabType.BatterRecord], 911302);
    }

    /// <summary>
    /// Only sets the toggle's value. The type must be one of the three real tabs, since None would
    /// index outside the array.
    /// </summary>
    public void ActivePage(eTabType type)
    {
        UIToggleEx tab = uiToggleTab[(int)type];
        if (tab != null)
        {
            tab.value = true;
        }
    }
    #endregion

    #region 내부 함수
    public void OnClickTeamRecordTab()
    {
        OnChangeTab(0);
    }
    public void OnClickPitcherRecordTab()
    {
        OnChangeTab(1);
    }
    public void OnClickBatterRecordTab()
    {
        OnChangeTab(2);
    }

    void OnChangeTab(int tab)
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        // The sound plays on every click, but the callback fires only while the component is
        // enabled and the index differs from the last reported one.
        if (this.enabled && currentTab != tab)
        {
            currentTab = tab;
            if (onChangeRecordTab != null)
                onChangeRecordTab(tab);
        }
    }
    #endregion
}
