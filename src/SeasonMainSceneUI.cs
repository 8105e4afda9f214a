/*
 * Builds the season main scene from four UI slots: the tab bar and three pages, each indexed by
 * the UI enum. The owning SeasonMainScene calls one Active…Page method per page switch, and each
 * method hides every slot before showing the page it needs. The info page's button events come
 * back through the private and public On… relays. Those relays pass each event to the matching
 * public delegate only when that delegate has been assigned.
 */
using System.Collections.Generic;
using UnityEngine;

public class SeasonMainSceneUI : UIManager
{
    /// <summary>
    /// Values double as slot indexes for Active and SetActive, so their order must match the slot
    /// count passed to NewBases.
    /// </summary>
    public enum UI
    {
        MainTab    = 0,
        SeasonInfo,
        SeasonRecord,
        SeasonMission,
        Max
    }

    public dgOnUIEvent      onMatchStart;
    public dgOnUIEvent      onSeasonExit;
    public dgOnUIEvent      onSeasonProgressInfo;
    public dgOnChangePlayRoster onRosterChange;

    public System.Action<List<int> , int>   onRecoveryStamina = null; 
    public System.Action<List<int> , int>   onRecoveryCondition = null;

    /// <summary>
    /// NewBases runs before base.Init so the slots exist when the base class sets up; 4 covers
    /// MainTab through SeasonMission.
    /// </summary>
    public override void Init()
    {
        NewBases(4);
        base.Init();
    }


    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Points the tab bar's page-change event at the scene's handler, then selects the given page's
    /// toggle.
    /// </summary>
    public void ActiveMainTab(SeasonMainScene scene, SeasonMainScene.Page page)
    {        
        var tab = Active<SeasonMainTabUI>((int)UI.MainTab, new UIResc("UI_season_tab_00"));

        if (tab != null)
        {            
            tab.onChangePage = scene.OnChangePage;
            tab.ActivePage(page);
        }        
    }

    public void ActiveMainInfoPage(SeasonMainScene scene, SeasonMainScene.Mode mode)
    {        
        // Hides everything first so the previous page does not stay visible, then turns the tab
        // bar back on.
        SetActiveAll(false);
        SetActive(true, (int)UI.MainTab);   //Main Tab.

        var info = Active<SeasonMainInfoUI>((int)UI.SeasonInfo, new UIResc("UI_season_info_00"));
        if (info != null)
        {
            // Apply fills the page before the handlers are wired, so events cannot reach this
            // class until Apply has returned.
            info.Apply(scene.seasonMgr, mode);
            info.onMatchStart   = OnMatchStart;
            info.onSeasonExit   = OnSeasonExit;
            info.onRosterChange = OnClickRosterChange;
            info.onSeasonProgressInfo = OnSeasonProgressInfo;

            info.onRecoveryCondition = OnRecoveryCondition;
            info.onRecoveryStamina = OnRecoveryStamina; 
        }
    }


    public void ActiveMainRecordPage(SeasonMainScene scene)
    {
        SetActiveAll(false);

        // Unlike the other pages, the tab bar is shown again only when the record page is
        // obtained.
        var record = Active<SeasonMainRecordUI>((int)UI.SeasonRecord, new UIResc("UI_season_record_00"));
        if (record)
        {
            record.Apply(scene.seasonMgr);
            // Opens on the Player tab every time the page is shown.
            record.OnClickChangeTab((int)SeasonMainRecordUI.Tab.Player);            
            SetActive(true, (int)UI.MainTab);           
        }
    }

    public void ActiveMainMissionPage(SeasonMainScene scene)
    {
        SetActiveAll(false);
        SetActive(true, (int)UI.MainTab);   //Main Tab.

        var mission = Active<SeasonMainMissionUI>((int)UI.SeasonMission, new UIResc("UI_season_mission_00"));
        if (mission)
        {
            mission.Apply(scene.seasonMgr);
            mission.OnClickChangeTab((int)SeasonMainMissionUI.Tab.Week);

            // Asks the server for the mission list only while the mission manager reports its data
            // as not valid.
            if(false == scene.seasonMgr.missionMgr.isValid)
                scene.sceneProtocol.OnSend_R_SEASON_MISSION_LIST();
        }
    }

    /// <summary>
    /// Goes through the same Active call used to show the page and then refreshes it with the given
    /// manager.
    /// </summary>
    public void RefreshMainInfo(SeasonManager sMgr)
    {        
        var info = Active<SeasonMainInfoUI>((int)UI.SeasonInfo, new UIResc("UI_season_info_00"));
        if (info != null)
        {
            info.Refresh(sMgr);
        }
    }

    public void OnMatchStart()
    {
        if(null != onMatchStart)
            onMatchStart();
    }

    public void OnSeasonExit()
    {
        if (null != onSeasonExit)
            onSeasonExit();
    }

    public void OnSeasonProgressInfo()
    {
        if (onSeasonProgressInfo != null)
            onSeasonProgressInfo();
    }

    public void OnClickRosterChange(int roster)
    {
        if (null != onRosterChange)
            onRosterChange(roster);
    }

    /// <summary>
    /// Private because only the info page's recovery events reach it, forwarding the id list and
    /// single id unchanged.
    /// </summary>
    private void OnRecoveryCondition(List<int> uIDs , int _uID)
    {
        if (onRecoveryCondition != null)
            onRecoveryCondition(uIDs, _uID);
    }

    private void OnRecoveryStamina(List<int> uIDs, int _uID)
    {
        if (onRecoveryStamina != null)
            onRecoveryStamina(uIDs, _uID);
    }
}
