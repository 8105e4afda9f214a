/*
 * Renders one entry of a scout list, either from a static table row alone (ApplyDefault) or from a
 * live Scouter record (Apply), which first looks up the table row matching its kind. Both entry
 * points run the same sequence: reset fixed labels, set title and icon, toggle the active or cost
 * group, then fill the overall range, cost, free-event and sale banners from the scout manager's
 * event info, and finally the card emblem list. scoutKind and scouterTBLInfo are shared state that
 * every setter reads, so they are assigned first. Callers refresh the countdown and cost text
 * later through the public setters, and clicks report the kind through onClickScout. The nested
 * CardEmblemInfo fills pooled emblem items into a grid or a wrap container and scrolls them from
 * Update.
 */
using Object_Internal=UnityEngine.Object;
using System;
using LitJson;
using System.Collections.Generic;
using Manage;
using UnityEngine;
using System.Linq;
using DG.Tweening;


public class ScouterListItem : UIBase
{
    /// <summary>
    /// Invoked by OnClickScout with this item's scout kind; while it is null, clicks do nothing.
    /// </summary>
    public dgOnClickScouter onClickScout;

    [SerializeField]
    private UILabel label_Title;
    [SerializeField]
    private UILabel label_Overall;
    [SerializeField]
    private UILabel label_Value;
    [SerializeField]
    private UISprite sprite_Body;
    [SerializeField]
    private UISprite sprite_ScoutIcon;

    [SerializeField]
    private GameObject go_CostGroup;
    [SerializeField]
    private UILabel label_Cost;
    [SerializeField]
    private UISprite sprite_CostIcon;
    
    [SerializeField]
    private GameObject go_ActiveGroup;
    [SerializeField]
    private GameObject go_TimeGroup;
    [SerializeField]
    private UILabel label_TimeTitle;
    [SerializeField]
    private UILabel label_Time;
    [SerializeField]
    private UILabel label_Complete;

    [SerializeField]
    private GameObject go_SpecialGroup;
    [SerializeField]
    private UILabel label_SpecialDesc;

    [SerializeField]
    private GameObject go_FreeEventGroup;
    [SerializeField]
    private UILabel label_FreeTitle;
    [SerializeField]
    private UILabel label_FreeRefreshTime;

    [SerializeField]
    private GameObject go_OverallEventGroup;
    [SerializeField]
    private UILabel label_OverallEvent;
    [SerializeField]
    private UILabel label_OverallEventDesc;

    [SerializeField]
    private GameObject go_ScouterEventGroup;
    [SerializeField]
    private UILabel label_ScouterEvent;
    [SerializeField]
    private UILabel label_ScouterEventDesc;

    [SerializeField]
    private CardEmblemInfo uiCardEmblemInfo;

    /// <summary>
    /// Table row for the current kind; SetOverall and SetCostInfo read its overall range, send cost
    /// and cost kind from it.
    /// </summary>
    private ManageScoutSendData scouterTBLInfo;
    /// <summary>
    /// Assigned only by Apply; ApplyDefault leaves it as it was.
    /// </summary>
    private Scouter scouterInfo;

    private byte scoutKind;

    public byte SCOUT_KIND { get { return scoutKind; } }

    // Extensions
    private ScoutManager scoutMgr { get { return Singleton<ScoutManager>.Inst; } }


    /// <summary>
    /// Forwards every frame to the emblem list so it can advance its auto-scroll.
    /// </summary>
    public void Update()
    {
        if (uiCardEmblemInfo != null)
            uiCardEmblemInfo.Update();
    }

    /// <summary>
    /// A null row returns before any UI is touched, leaving the previous contents visible.
    /// </summary>
    public void ApplyDefault(ManageScoutSendData data)
    {
        if(data == null) return;

        scouterTBLInfo = data;
        scoutKind = (byte)data.nScoutKind;
        SetDefaultUI();

        SetTitle();
        SetScoutIcon();
        // Must run before SetCostInfo, which returns early while the active group is shown;
        // passing false here keeps the cost group visible.
        SetActiveInfo(false);

        ScoutEventInfo info = scoutMgr.GetEventInfo();

        if(info != null)
        {
            SetOverall(info.IsActiveScoutOverallEvent(scoutKind)
                , info.GetEventScoutOverallMinByType(scoutKind)
                , info.GetEventScoutOverallMaxByType(scoutKind));
            SetCostInfo(info.IsActiveFreeEventByKind(scoutKind)
                , info.GetFreeEventExpireTimeByKind(scoutKind));
            SetFreeEventInfo(info.IsActiveFreeEventByKind(scoutKind));
            // The sale banner shows only for a positive sale value, and the same value is handed
            // on for its description text.
            SetScouterEventInfo((info.GetEventScoutDispatchSale(scoutKind) > 0) ? true : false
                , info.GetEventScoutDispatchSale(scoutKind));
        }
        else
        {
            // With no event info, every event banner is hidden and the cost falls back to the
            // table cost less any manager reduction.
            SetOverall(false);
            SetCostInfo(false);
            SetFreeEventInfo(false);
            SetScouterEventInfo(false);
        }

        SetSpecialInfo(false);

        SetCardEmblemInfo();
    }

    /// <summary>
    /// A record counts as active while nExpireSecond is above zero; active entries hide the cost
    /// group and dim the icon.
    /// </summary>
    public void Apply(Scouter info)
    {
        if(info == null) 
            return;

        scouterInfo = info;
        scoutKind = info.btScoutKind;

        // Must precede every setter that reads scouterTBLInfo; if no table row matches the kind,
        // the field keeps whatever an earlier call stored.
        SetScoutTBLInfo();
        SetDefaultUI();
        SetTitle();
        SetScoutIcon();
        SetActiveInfo((scouterInfo.nExpireSecond > 0) ? true : false);

        ScoutEventInfo eventInfo = scoutMgr.GetEventInfo();

        if(eventInfo != null)
        {
            SetOverall(eventInfo.IsActiveScoutOverallEvent(scoutKind)
                , eventInfo.GetEventScoutOverallMinByType(scoutKind)
                , eventInfo.GetEventScoutOverallMaxByType(scoutKind));
            SetCostInfo(eventInfo.IsActiveFreeEventByKind(scoutKind)
                , eventInfo.GetFreeEventExpireTimeByKind(scoutKind));
            SetFreeEventInfo(eventInfo.IsActiveFreeEventByKind(scoutKind));
            SetScouterEventInfo((eventInfo.GetEventScoutDispatchSale(scoutKind) > 0) ? true : false
                , eventInfo.GetEventScoutDispatchSale(scoutKind));
        }
        else
        {
            SetOverall(false);
            SetCostInfo(false);
            SetScouterEventInfo(false);
            SetFreeEventInfo(false);
        }

        SetSpecialInfo(false);
        
        SetCardEmblemInfo();
    }

    /// <summary>
    /// Fixed captions are rewritten on every apply, so a recycled item never shows stale text.
    /// </summary>
    void SetDefaultUI()
    {
        UIUtil.SetLabel(label_Overall,     Utility.GetString(931006));
        UIUtil.SetLabel(label_Complete,    Utility.GetString(931005));
        UIUtil.SetLabel(label_ScouterEvent, Module1.kf<String>(1467836549));
        UIUtil.SetLabel(label_FreeTitle,   Utility.GetString(931028));
        UIUtil.SetLabel(label_OverallEvent, Module1.kf<String>(1467836549));
        UIUtil.SetLabel(label_SpecialDesc, Utility.GetString(931009));
        UIUtil.SetLabel(label_TimeTitle,   Utility.GetString(931015));
    }

    /// <summary>
    /// Linear scan of the table; the first row whose kind matches wins and ends the search.
    /// </summary>
    void SetScoutTBLInfo()
    {
        List<ManageScoutSendData> Scouter = ManageScoutSendTBL.GetDataList();
        foreach(var ClsScouter in Scouter)
        {
            if ((byte)ClsScouter.nScoutKind != scoutKind)
                continue;
            else
            {
                scouterTBLInfo = ClsScouter;
                return;
            }
        }
    }

    /// <summary>
    /// Kinds 1 to 4 each map to a text id; any other kind leaves the title empty.
    /// </summary>
    void SetTitle()
    {
        string title = string.Empty;
        byte kind = scoutKind;

        switch (kind) {
            case 1:
                title = Utility.GetString(931001);
                break;
            case 2:
                title = Utility.GetString(931002);
                break;
            case 3:
                title = Utility.GetString(931003);
                break;
            case 4:
                title = Utility.GetString(931004);
                break;
        }
        
        UIUtil.SetLabel(label_Title, title);
    }

    /// <summary>
    /// Same kind mapping as SetTitle; an unmatched kind passes an empty sprite name.
    /// </summary>
    void SetScoutIcon()
    {
        byte kind = scoutKind;
        string icon = string.Empty;

        switch (kind)
        {
            case 1:
                icon = Module1.kg<String>(716407904);
                break;
            case 2:
                icon = Module1.ke<String>(1342644345);
                break;
            case 3:
                icon = Module1.ke<String>(37384797);
                break;
            case 4:
                icon = Module1.kh<String>(2520231773);
                break;
        }

        UIUtil.SetSprite(sprite_ScoutIcon, icon);
    }

    /// <summary>
    /// The value label adds the event bonus to the table range, e.g. table 60–80 with event min 5
    /// and max 5 yields 65 and 85; with no event both offsets stay 0.
    /// </summary>
    void SetOverall(bool isEvent, int eventMin = 0, int eventMax = 0)
    {
        go_OverallEventGroup.SetActive(isEvent);
        
        if(isEvent == true)
            UIUtil.SetLabel(label_OverallEventDesc, Utility.GetStringFormat(931027));

        UIUtil.SetLabel(label_Value, string.Format(Module1.kg<String>(3883995987), scouterTBLInfo.nOverallMin + eventMin, scouterTBLInfo.nOverallMax + eventMax));
    }

    /// <summary>
    /// Does nothing while the active group is shown, so an item whose scout is running keeps its
    /// cost untouched.
    /// </summary>
    public void SetCostInfo(bool isFreeScouter, int time = 0)
    {
        if(go_ActiveGroup.activeSelf == true)
            return;

        string sCost = string.Empty;

        // The free text appears only when the free flag is set and time is zero or below; a
        // positive time falls through to the priced branch.
        if(isFreeScouter == true && 0 >= time)
        {
            sCost = Utility.GetString(931028);
        }
        else
        {
            int nCost = scouterTBLInfo.nSendCosts;

            byte nCostReductionPer = scoutMgr.GetScoutDispatchSaleByKind(scoutKind);
            // The reduction comes from the scout manager, not from the event info shown in the
            // sale banner; truncation favours a higher cost, e.g. 999 at 10% gives 999 - 99 = 900.
            if(0 < nCostReductionPer)
                nCost -= (int)(nCost * (nCostReductionPer / 100.0f));

            sCost = Utility.GetMoneyText(nCost);
        }

        UIUtil.SetLabel(label_Cost, sCost);
        // The cost icon sprite name is built from the table's cost kind.
        UIUtil.SetSprite(sprite_CostIcon, string.Format(Module1.kf<String>(533144017), scouterTBLInfo.nCostsKind));
    }
    
    /// <summary>
    /// Ignored for zero or negative timers and while the active group is hidden; e.g. 125 seconds
    /// passes 2 and 5 into the format.
    /// </summary>
    public void SetScouterTimeInfo(int nTimer)
    {
        if(0 >= nTimer)
            return;

        if(go_ActiveGroup.activeSelf == false)
            return;

        UIUtil.SetLabel(label_Time, string.Format(Module1.kf<String>(3564655484), nTimer / 60, nTimer % 60));
    }

    /// <summary>
    /// Swaps the active and cost groups and fades the icon to 0.2 alpha while active.
    /// </summary>
    void SetActiveInfo(bool isActive)
    {
        go_ActiveGroup.SetActive(isActive);

        go_CostGroup.SetActive(!isActive);

        sprite_ScoutIcon.alpha = (isActive == true) ? 0.2f : 1.0f;
    }

    void SetScouterEventInfo(bool isEvent, int value = 0)
    {
        go_ScouterEventGroup.SetActive(isEvent);

        if(isEvent == true)
        {
            string desc = Utility.GetStringFormat(933025, value);
            UIUtil.SetLabel(label_ScouterEventDesc, desc);
        }
    }

    void SetSpecialInfo(bool isSpecial)
    {
        go_SpecialGroup.SetActive(isSpecial);
    }

    void SetFreeEventInfo(bool isFreeEvent)
    {
        go_FreeEventGroup.SetActive(isFreeEvent);
    }

    void SetCardEmblemInfo()
    {
        if(uiCardEmblemInfo == null)
            return;

        uiCardEmblemInfo.Init();
        ManageScoutSendData data = ManageScoutSendTBL.GetData(scoutKind);
        uiCardEmblemInfo.Apply(data);
    }

    /// <summary>
    /// Zero still updates the label; only negative values return. Under a day shows hours, minutes
    /// and seconds, e.g. 3661 gives 1, 1, 1; a day or more shows days, hours and minutes, e.g.
    /// 90061 gives 1, 1, 1.
    /// </summary>
    public void RefreshFreeEventTime(int nTimer)
    {
        string strTimer = string.Empty;

        if(nTimer < 0)
            return;

        if(go_FreeEventGroup.activeSelf == false)
            return;

        TimeSpan time = TimeSpan.FromSeconds((double)nTimer);

        if(1 > time.Days)
            strTimer = Utility.GetStringFormat(931033, time.Hours, time.Minutes, time.Seconds);
        else
            strTimer = Utility.GetStringFormat(931032, time.Days, time.Hours, time.Minutes);

        UIUtil.SetLabel(label_FreeRefreshTime, strTimer);
    }


    /// <summary>
    /// Tints the body one colour while pressed and another on release.
    /// </summary>
    private void RefreshUIByMouseClickEvent(bool isPress)
    {
        UIUtil.SetColor(sprite_Body, (isPress == true) ? new UIColor(1, 84, 255, 150) : new UIColor(0, 0, 0, 150));
    }

    public void OnClickScout()
    {
        if(onClickScout != null)
            onClickScout(this.SCOUT_KIND);
    }

    public void OnPressScoutItem()
    {
        RefreshUIByMouseClickEvent(true);
    }

    public void OnReleaseScoutItem()
    {
        RefreshUIByMouseClickEvent(false);
    }

    /// <summary>
    /// Serialized helper owned by the list item; the item calls Init, then Apply, and forwards
    /// Update each frame.
    /// </summary>
    [Serializable]
    public class CardEmblemInfo
    {
        [SerializeField]
        private GameObject go_CardEmblemGroup;
        [SerializeField]
        private UILabel label_All;
        [SerializeField]
        private UIScrollView uiScrollView;
        [SerializeField]
        private UIWrapContent uiWrapContent;
        [SerializeField]
        private UIGrid uiGrid;

        [SerializeField]
        private UIBase prefab_ListItem;
        private GameObjectPool pool_ListItem;

        /// <summary>
        /// Must run before Apply, because Apply and ClearListItem use the pool; the pool is created
        /// once and later calls only reset the label.
        /// </summary>
        public void Init()
        {
            if(pool_ListItem == null)
                pool_ListItem = GameObjectPool.MakeComponent(go_CardEmblemGroup, UIManager.LoadOBJ(new UIResc(prefab_ListItem)), 10, 5);
            
            UIUtil.SetLabel(label_All, 900401);
        }

        /// <summary>
        /// Scrolls by half the frame time while both views are active; RefreshScrollUI disables the
        /// scroll view for a grid with three or fewer children, which stops this.
        /// </summary>
        public void Update()
        {
            if(uiScrollView.isActiveAndEnabled == false)
                return;

            if(uiWrapContent.isActiveAndEnabled == false)
                return;

            float val = Time.deltaTime / 2;
            uiScrollView.Scroll(val);
        }

        public void Apply(ManageScoutSendData data)
        {
            // An all-emblem flag of 1 shows the single label and hides both containers instead of
            // building items.
            UIUtil.SetActive(label_All, (data.btAllEmblem == 1) ? true : false);

            if(data.btAllEmblem == 1)
            {
                UIUtil.SetActive(uiGrid, false);
                UIUtil.SetActive(uiWrapContent, false);

                return;
            }

            List<string> lstCardEmblems = data.lstCardEmblemName;

            GameObject listObj = null;

            // An empty list hides the whole emblem group.
            if(0 == lstCardEmblems.Count)
                UIUtil.SetActive(go_CardEmblemGroup, (0 < lstCardEmblems.Count) ? true : false);

            // Returns previously pooled items from both containers before refilling.
            ClearListItem();

            ScouterCardEmblemItemUI clsItem;
            int index = 0;
            for( ; index < lstCardEmblems.Count; ++index)
            {
                // Three or fewer emblems go into the static grid, more into the wrap container;
                // e.g. five emblems use the wrap container.
                if(3 >= lstCardEmblems.Count)
                {
                    UIUtil.SetActive(uiGrid, true);
                    UIUtil.SetActive(uiWrapContent, false);
                    listObj = pool_ListItem.AddChild(uiGrid.gameObject);
                }
                else
                {
                    UIUtil.SetActive(uiGrid, false);
                    UIUtil.SetActive(uiWrapContent, true);
                    listObj = pool_ListItem.AddChild(uiWrapContent.gameObject);
                }

                if(listObj == null)
                    continue;

                clsItem = listObj.GetComponent<ScouterCardEmblemItemUI>();

                if(clsItem == null)
                    continue;

                // An entry equal to a fixed marker string is not applied or renamed, but its
                // pooled object stays attached.
                if(lstCardEmblems[index].Equals(Module1.kh<String>(3541404818)))
                    continue;

                clsItem.Apply(lstCardEmblems[index]);
                // Names derived from the index are what the alphabetical sort in RefreshScrollUI
                // orders by.
                clsItem.name = string.Format(Module1.kf<String>(3227358709), index);
            }

            RefreshScrollUI();
        }

        /// <summary>
        /// Each container is laid out again only when the pool reports that it removed something.
        /// </summary>
        private void ClearListItem()
        {
            if(pool_ListItem.Remove(uiGrid.gameObject) == true)
                uiGrid.Reposition();

            if(pool_ListItem.Remove(uiWrapContent.gameObject) == true)
                uiWrapContent.SortBasedOnScrollMovement();
        }
        
        /// <summary>
        /// Re-lays out only containers that have children, so an empty one is left as it is.
        /// </summary>
        private void RefreshScrollUI()
        {
            if(uiWrapContent != null)
            {
                if(0 < uiWrapContent.transform.childCount)
                    uiWrapContent.SortAlphabetically();
            }

            if(uiGrid != null)
            {
                if(0 < uiGrid.transform.childCount)
                {
                    uiGrid.repositionNow = true;
                    // The scroll view is enabled only when the grid holds more than three
                    // children.
                    uiScrollView.enabled = (3 < uiGrid.transform.childCount) ? true : false;
                }
            }
        }
    }
}
