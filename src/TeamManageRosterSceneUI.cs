/*
 * Drives a roster-management screen that switches between player lineups (Pitcher, Batter) and
 * staff lineups (Manager and coach types), and hands every button press to delegates that an
 * outside controller assigns, rather than changing roster data itself. Init must run first: it
 * sets up the child groups, registers the four step panels at indices 0 to 3, and wires the sort
 * and filter boxes so that closing them clears their highlight sprites. Apply rebuilds the top
 * toggles, the pitcher tooltip, the lineup group and whichever inventory group matches the lineup
 * type from a TeamManage.SetInfo. Adjust refreshes the lineup and inventory but leaves the top
 * toggles alone. Sort and filter highlights come in two parallel sets, one for the player
 * inventory and one for the staff inventory.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TeamManageRosterSceneUI : UIManager
{
    /// <summary>
    /// Top row of toggles: pitcher/batter selection plus a DH on/off pair, all filled from a
    /// SetInfo by Apply.
    /// </summary>
    [System.Serializable]
    public class TopToggleGroupUI
    {
        [SerializeField] private UIToggle toggle_Pitcher;
        [SerializeField] private UIToggle toggle_Batter;
        [SerializeField] private UIToggle toggle_DHo;               //DH 사용 ("O")
        [SerializeField] private UIToggle toggle_DHx;               //DH 사용 ("X")

        public void Apply(TeamManage.SetInfo setInfo)
        {
            toggle_Pitcher.value = (setInfo.lineupType == TeamManage.Roster.LineupType.Pitcher);
            toggle_Batter.value = (setInfo.lineupType == TeamManage.Roster.LineupType.Batter);
            // For Manager, both DH toggles are shown unless isPitcherCoach is set. For every other
            // type they are shown only for Batter or Coach_Batter, and only while
            // Config.isWithoutDH is true. For example, a Pitcher lineup hides both whatever the
            // config says.
            if (setInfo.lineupType == TeamManage.Roster.LineupType.Manager)
            {
                UIUtil.SetActive(toggle_DHo, !setInfo.isPitcherCoach);
                UIUtil.SetActive(toggle_DHx, !setInfo.isPitcherCoach);
            }
            else
            {
                UIUtil.SetActive(toggle_DHo, ((setInfo.lineupType == TeamManage.Roster.LineupType.Batter || setInfo.lineupType == TeamManage.Roster.LineupType.Coach_Batter) && Config.isWithoutDH));
                UIUtil.SetActive(toggle_DHx, ((setInfo.lineupType == TeamManage.Roster.LineupType.Batter || setInfo.lineupType == TeamManage.Roster.LineupType.Coach_Batter) && Config.isWithoutDH));
            }
            // The DH pair's values are written even when the toggles were just hidden, so they are
            // already correct if shown later.
            SetToggleDH(setInfo.isDH);
        }

        public void SetStaticUI()
        {
            UIUtil.SetLabel(toggle_Pitcher.transform, "Label", 925201);
            UIUtil.SetLabel(toggle_Batter.transform, "Label", 925202);
            UIUtil.SetLabel(toggle_DHo.transform, "Label", 925203);
            UIUtil.SetLabel(toggle_DHx.transform, "Label", 925204);
        }


        private void SetToggleDH(bool bDH)
        {
            // Group is cleared to 0 before the values are assigned so the two toggles can be set
            // directly, one on and one off. Group 12 is then restored so they act as a pair again
            // for user clicks.
            toggle_DHo.group = 0;
            toggle_DHx.group = 0;
            toggle_DHo.value = bDH;
            toggle_DHx.value = !bDH;
            toggle_DHo.group = 12;
            toggle_DHx.group = 12;
        }

        public bool GetValue_TogglePitcher()
        {
            // With no pitcher toggle this returns true, so auto lineup falls back to the pitcher
            // side.
            return (toggle_Pitcher != null) ? toggle_Pitcher.value : true;
        }
    }

    /// <summary>
    /// None of the calls in this class pass the forced flag, so it is always false from here.
    /// </summary>
    public delegate void dgOnChangeLineupType(TeamManage.Roster.LineupType type, bool forced = false);
    public dgOnChangeLineupType onChangeLineupType;

    public delegate bool dgOnIsEvent();
    /// <summary>
    /// Its bool result is ignored by OnClick_Back.
    /// </summary>
    public dgOnIsEvent onBackScene;

    public delegate void dgOnChangeDH(bool isDHo, bool forced = false);
    public dgOnChangeDH onChangeDH;

    public dgOnUIEvent onPreview;
    public System.Action<bool> onAutoLineup;
    public dgOnUIEvent onClickSort;
    public dgOnUIEvent onClickFilter;

    public dgOnUIEvent onClickStaffSort;
    public dgOnUIEvent onClickStaffFilter;

    // 스테이터스 그룹
    public TeamManageLineupGroupUI uiLineupGroup;
    public TeamManageInvenGroupUI uiInvenGroup;
    public TeamManageStaffInvenGroupUI uiStaffInvenGroup;
    public TopToggleGroupUI uiTopButtonGroup;
    public PositionFilterBoxUI uiPosFilterBox;
    public RosterInvenSortBoxUI uiSortBox;
    public UISprite sprite_SortSelectBG;
    public UISprite sprite_FilterSelectBG;

    private StaffManager staffMgr {
        get {
            return Singleton<StaffManager>.Inst;
        }
    }

    // 이동단계
    public RosterWaitStepUI uiWaitStep;
    public RosterSelectStepUI uiSelectStep;
    public RosterChangeStepUI uiChangeStep;
    public RosterChangeStaffStepUI uiChangeStaffStep;

    public RosterStaffFilterBoxUI uiStaffFilterBox;
    public RosterStaffSortBoxUI uiStaffSortBox;
    public UISprite sprite_StaffSortSelectBG;
    public UISprite sprite_StaffFilterSelectBG;

    public GameObject goPitcherToolTip;

    public UISprite sprite_Player;
    public UISprite sprite_Staff;

    /// <summary>
    /// Read by CheckLineupType. When it is unassigned, the lineup counts as non-player and the
    /// staff sprite is shown.
    /// </summary>
    public dgOnIsEvent isPlayerLineupType;

    public dgOnUIEvent onClickSwap;
    public override void Init()
    {
        // The 4 matches the four Active calls below, which use indices 0 to 3.
        NewBases(4);

        SetActiveAll(false);

        // Child groups and boxes are null-checked because any of them may be left unassigned in
        // the scene.
        base.Init();
        if (uiLineupGroup != null)
            uiLineupGroup.Init();
        
        if (uiInvenGroup != null)
            uiInvenGroup.Init();
        
        if (uiStaffInvenGroup != null)
            uiStaffInvenGroup.Init();

        if (uiPosFilterBox != null)
        {
            uiPosFilterBox.Init();
            uiPosFilterBox.onCloseEvent = OnSortFilterCloseEvent;
        }

        if (uiSortBox != null)
        {
            uiSortBox.Init();
            uiSortBox.onCloseEvent = OnSortFilterCloseEvent;
        }

        Active<RosterWaitStepUI>(0, new UIResc(uiWaitStep), null, true, false);
        Active<RosterSelectStepUI>(1, new UIResc(uiSelectStep), null, true, false);
        Active<RosterChangeStepUI>(2, new UIResc(uiChangeStep), null, true, false);
        Active<RosterChangeStaffStepUI>(3, new UIResc(uiChangeStaffStep), null, true, false);

        if (uiStaffFilterBox != null)
        {
            uiStaffFilterBox.Init();
            uiStaffFilterBox.onCloseEvent = OnStaffSortFilterCloseEvent;
        }

        if (uiStaffSortBox != null)
        {
            uiStaffSortBox.Init();
            uiStaffSortBox.onCloseEvent = OnStaffSortFilterCloseEvent;
        }

        // Clears both sets of highlight sprites at start-up so no sort or filter button appears
        // selected before a box is opened.
        OnSortFilterCloseEvent();
        OnStaffSortFilterCloseEvent();

        // Needs uiTopButtonGroup to be assigned, since SetStaticUI uses it without a null check.
        SetStaticUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Expects uiLineupGroup and whichever inventory group the lineup type picks to be assigned.
    /// SetInvenGroup runs before the group's Apply, so the visible group is the one that gets
    /// filled.
    /// </summary>
    public void Apply(TeamManage.SetInfo setInfo, List<PlayerBase> lineupList, List<PlayerBase> invenList)
    {
        SetTopGroupUI(setInfo);
        SetActivePitcherToolTip(setInfo.isPitcherType);
        SetInvenGroup(setInfo);
        uiLineupGroup.Apply(setInfo, lineupList);
        
        TeamManage.Roster.LineupType type = setInfo.lineupType;
        // Only Pitcher and Batter use invenList. The staff types rebuild uiStaffInvenGroup from
        // setInfo alone, and any type not listed fills neither inventory.
        switch (type)
        {
            case TeamManage.Roster.LineupType.Pitcher:
                uiInvenGroup.Apply(setInfo, invenList);
                break;
         
            case TeamManage.Roster.LineupType.Batter:
                uiInvenGroup.Apply(setInfo, invenList);
                break;
          
            case TeamManage.Roster.LineupType.Manager:
            case TeamManage.Roster.LineupType.Coach_Pitcher:
            case TeamManage.Roster.LineupType.Coach_Batter:
            case TeamManage.Roster.LineupType.Manager_Coach:
                uiStaffInvenGroup.Apply(setInfo);
                break;
        }
        // Shows the player swap sprite only for Pitcher and Batter. Every other type shows the
        // staff sprite.
        SetSwapSprite(setInfo.lineupType == TeamManage.Roster.LineupType.Pitcher || setInfo.lineupType == TeamManage.Roster.LineupType.Batter);
    }

    public void Adjust(TeamManage.SetInfo setInfo, List<PlayerBase> lineupList, List<PlayerBase> invenList)
    {
        SetInvenGroup(setInfo);
        uiLineupGroup.Adjust(setInfo, lineupList);

        TeamManage.Roster.LineupType type = setInfo.lineupType;
        // Unlike Apply's switch, any type other than these four staff types falls to
        // uiInvenGroup.Adjust.
        if (type == TeamManage.Roster.LineupType.Manager ||
            type == TeamManage.Roster.LineupType.Coach_Pitcher ||
            type == TeamManage.Roster.LineupType.Coach_Batter ||
            type == TeamManage.Roster.LineupType.Manager_Coach)
        {
            uiStaffInvenGroup.Adjust(setInfo);
        }
        else
        {
            uiInvenGroup.Adjust(setInfo, invenList);
        }
    }

    private void SetInvenGroup(TeamManage.SetInfo setInfo)
    {   // 선수/스태프 인벤 그룹 변경 (보직에 따라 나오는 인벤 그룹 달라짐)

        // Starts false, so Manager_Coach and any unlisted type show the staff inventory. For
        // example, Coach_Batter leads to false, which hides uiInvenGroup and shows
        // uiStaffInvenGroup.
        bool bInvenGroup = false;
        TeamManage.Roster.LineupType type = setInfo.lineupType;
        switch (type)
        {
            case TeamManage.Roster.LineupType.Pitcher:
                bInvenGroup = true;
                break;               
            case TeamManage.Roster.LineupType.Batter:
                bInvenGroup = true;
                break; 

            case TeamManage.Roster.LineupType.Manager:
                bInvenGroup = false;
                break;
            case TeamManage.Roster.LineupType.Coach_Pitcher:
                bInvenGroup = false;
                break;
            case TeamManage.Roster.LineupType.Coach_Batter:
                bInvenGroup = false;
                break;
        }

        // Exactly one of the two inventory groups is visible after this.
        UIUtil.SetActive(uiInvenGroup, bInvenGroup);
        UIUtil.SetActive(uiStaffInvenGroup, !bInvenGroup);
    }

    public void Refresh()
    {
    }

    public void CloseSortBox()
    {
        // Closes only a box that is both present and currently active.
        if(uiSortBox != null)
        {
            if (uiSortBox.isActive)
                uiSortBox.CloseSortUI();
        }
    }

    public void CloseFilterBox()
    {
        if(uiPosFilterBox != null)
        {
            if (uiPosFilterBox.isActive)
                uiPosFilterBox.CloseFiterUI();
        }
    }

    public void SetTopGroupUI(TeamManage.SetInfo setInfo)
    {
        if(uiTopButtonGroup != null)
            uiTopButtonGroup.Apply(setInfo);
    }

    private void SetStaticUI()
    {
        // Numeric arguments are text IDs passed to UIUtil.SetLabel for the named child labels.
        UIUtil.SetLabel(this.transform, "Label_Position", 925205);    // 보직
        UIUtil.SetLabel(this.transform, "Label_DH", 925206);    // DH
        uiTopButtonGroup.SetStaticUI();
    }

    public void OnClickPitcher()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (this.onChangeLineupType != null)
        {
            // The staff-select close and the tooltip run only when the delegate is assigned.
            // OnClickBatter does them before its null check instead.
            this.onChangeLineupType.Invoke(TeamManage.Roster.LineupType.Pitcher);
            uiLineupGroup.CloseStaffSelectObject();
            SetActivePitcherToolTip(true);
        }
    }

    public void OnClickBatter()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        SetActivePitcherToolTip(false);
        uiLineupGroup.CloseStaffSelectObject();
        if (this.onChangeLineupType != null)
        {
            this.onChangeLineupType.Invoke(TeamManage.Roster.LineupType.Batter);
        }
    }

    public void OnClick_DHo()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        // Both delegates must be assigned, or neither is called. The DH value is sent first, then
        // the lineup is switched to Batter.
        if (onChangeLineupType != null && onChangeDH != null)
        {
            onChangeDH.Invoke(true);
            onChangeLineupType.Invoke(TeamManage.Roster.LineupType.Batter);
        }
    }

    public void OnClick_DHx()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (onChangeDH != null && onChangeLineupType != null)
        {
            onChangeDH.Invoke(false);
            onChangeLineupType.Invoke(TeamManage.Roster.LineupType.Batter);
        }
    }

    public void OnClickSort()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onClickSort != null)
            onClickSort();
    }

    public void OnClickFilter()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onClickFilter != null)
            onClickFilter();
    }


    private void OnFilterByInven()
    {

    }

    public void OnSelectSortType()
    {
        // Only moves the highlight background to the sort button. The player sort box itself is
        // not opened or closed here.
        OnSortFilterOpenEvent(TeamManage.Roster.SortFilterOpenType.SortType);
    }

    public void OnSelectFilterType()
    {
        OnSortFilterOpenEvent(TeamManage.Roster.SortFilterOpenType.FilterType);
    }

    private void OnSortFilterOpenEvent(TeamManage.Roster.SortFilterOpenType type)
    {
        // At most one of the two backgrounds is active, chosen by the open type.
        UIUtil.SetActive(sprite_SortSelectBG, TeamManage.Roster.SortFilterOpenType.SortType == type);
        UIUtil.SetActive(sprite_FilterSelectBG, TeamManage.Roster.SortFilterOpenType.FilterType == type);
    }

    private void OnSortFilterCloseEvent()
    {
        UIUtil.SetActive(sprite_SortSelectBG, false);
        UIUtil.SetActive(sprite_FilterSelectBG, false);
    }

    public void OnClickPreview()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onPreview != null)
            onPreview();
    }

    public void OnClickAutoLineup()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onAutoLineup != null)
            onAutoLineup(uiTopButtonGroup == null || uiTopButtonGroup.GetValue_TogglePitcher());
    }

    public void OnClick_Back()
    {
        if(onBackScene != null)
        {
            // Called only when assigned; the returned bool is discarded.
            onBackScene();
        }
    }

    private void SetActivePitcherToolTip(bool bActive)
    {
        UIUtil.SetActive(goPitcherToolTip, bActive);
    }
    public void OnClickStaffSort()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onClickStaffSort != null)
            onClickStaffSort();
    }

    public void OnClickStaffFilter()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onClickStaffFilter != null)
            onClickStaffFilter();
    }
    public void OnSelectStaffSortType()
    {
        // Staff counterpart of OnSelectSortType; it uses the staff highlight sprites, so the
        // player highlights are left as they are.
        OnStaffSortFilterOpenEvent(TeamManage.Roster.SortFilterOpenType.SortType);
    }

    public void OnSelectStaffFilterType()
    {
        OnStaffSortFilterOpenEvent(TeamManage.Roster.SortFilterOpenType.FilterType);
    }

    private void OnStaffSortFilterOpenEvent(TeamManage.Roster.SortFilterOpenType type)
    {
        UIUtil.SetActive(sprite_StaffSortSelectBG, TeamManage.Roster.SortFilterOpenType.SortType == type);
        UIUtil.SetActive(sprite_StaffFilterSelectBG, TeamManage.Roster.SortFilterOpenType.FilterType == type);
    }

    private void OnStaffSortFilterCloseEvent()
    {
        UIUtil.SetActive(sprite_StaffSortSelectBG, false);
        UIUtil.SetActive(sprite_StaffFilterSelectBG, false);
    }

    public void CloseStaffSortBox()
    {
        // Unlike CloseSortBox, there is no isActive check, so CloseSortUI is called whenever the
        // box exists.
        if (uiStaffSortBox != null)
        {
            uiStaffSortBox.CloseSortUI();
        }
    }

    public void CloseStaffFilterBox()
    {
        // Likewise calls CloseFilterUI without checking whether the staff filter box is open.
        if (uiStaffFilterBox != null)
        {
            uiStaffFilterBox.CloseFilterUI();
        }
    }

    public void OnClickSwap()
    {
        // Unlike the other click handlers, this plays no UI sound before forwarding.
        if (onClickSwap != null)
            onClickSwap();
    }

    public void SetSwapSprite(bool isPlayerLineup)
    {
        // Exactly one of the player and staff sprites is active after this.
        UIUtil.SetActive(sprite_Player, isPlayerLineup);
        UIUtil.SetActive(sprite_Staff, !isPlayerLineup);
    }

    private void CheckLineupType()
    {
        // Defaults to the staff sprite when no isPlayerLineupType delegate is assigned.
        bool isPlayer = false;

        if (isPlayerLineupType != null)
        {
            isPlayer = isPlayerLineupType();
        }

        SetSwapSprite(isPlayer);
    }
}
