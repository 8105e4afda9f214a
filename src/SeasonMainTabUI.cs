/*
 * Tab bar for the season scene with one toggle per page. Init loads the three tab captions from
 * text ids. The click handlers turn a tab press into onChangePage(page, false) for the scene.
 * ActivePage sets a toggle's value to show the page as selected.
 */
using UnityEngine;

public class SeasonMainTabUI : UIBase
{
    public dgOnChangePage       onChangePage;

    /// <summary>
    /// Indexed by SeasonMainScene.Page, so the inspector order must follow that enum.
    /// </summary>
    [SerializeField] private UIToggle[]         uiToggleTab = new UIToggle[(int)SeasonMainScene.Page.Max];
    [SerializeField] UILabel    label_SeasonInfoTab;
    [SerializeField] UILabel    label_SeasonRecordTab;
    [SerializeField] UILabel    label_SeasonMissionTab;
    
    public override void Init()
    {
        base.Init();
        UIUtil.SetLabel(label_SeasonInfoTab, (int)eText.SeasonTabInfo);
        UIUtil.SetLabel(label_SeasonRecordTab, (int)eText.SeasonTabRecord);
        UIUtil.SetLabel(label_SeasonMissionTab, (int)eText.SeasonTabMission);
    }


    public override void Clear()
    {
        base.Clear();
    }

    bool Initialize()
    {              
        return true;
    }

    public void OnClickSeasonInfoTab()
    {
        // Of the three tabs, only the info tab plays the menu-select sound.
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        OnChangePage(SeasonMainScene.Page.MainInfo);
    }

    public void OnClickSeasonRecordTab()
    {
        OnChangePage(SeasonMainScene.Page.Record);
    }

    public void OnClickSeasonMissionTab()
    {
        OnChangePage(SeasonMainScene.Page.Mission);
    }


    public void OnChangePage(SeasonMainScene.Page selPage)
    {
        Debug.LogFormat("\t\t<color=lime> [ Event - OnChangePage ]( {0} )</color> ", selPage.ToString());

        // The second argument is always false from the tab bar.
        if (onChangePage != null)
            onChangePage(selPage , false);       
    }

    public void ActivePage(SeasonMainScene.Page page)
    {
        // page must be below Page.Max or the array lookup throws.
        UIToggle tabToggle = uiToggleTab[(int)page];
        if(tabToggle != null)
        {
            tabToggle.value = true;
        }
    }
}
