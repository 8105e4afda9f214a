/*
 * Shows a scrollable list of team uniform items for a selected roster, with one combo box that
 * filters by equip state and another that sets the sort order by remaining time or acquisition.
 * Apply, Refresh and a filter change rebuild the list: rows go back to the pool, items are
 * gathered from the uniform manager, then filtered, sorted and added as pooled rows whose click
 * and expiry callbacks route back here. A click toggles the selection held in itemUID, which
 * drives row highlighting and the Equip and Delete buttons, and those buttons pass itemUID to the
 * onEquipUniform and onDeleteUniform callbacks. Init must run first to set up the pool, labels,
 * default filters and disabled buttons.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TeamUniformListInfoUI : UIBase
{
    [SerializeField]
    Unit.StringUIs stringUIs;
    [SerializeField]
    UIScrollView sv;
    [SerializeField]
    UIGrid grid;
    [SerializeField]
    GameObjectPool goPool;
    [SerializeField]
    GameObject goPrefab;
    [SerializeField]
    GameObject goNone;
    [SerializeField]
    UIButton button_TimeSortType;
    [SerializeField]
    UIButton button_UsedSortType;
    [SerializeField]
    UIButton button_Equip;
    [SerializeField]
    UIButton button_Delete;
    [SerializeField]
    ComboSelectBoxUI uiComboBox_Time;
    [SerializeField]
    ComboSelectBoxUI uiComboBox_Used;

    /// <summary>
    /// Values start at 1 and are cast to and from byte when passed to and from the time combo box,
    /// so the numbers must match that box's entries.
    /// </summary>
    public enum TeamUniformTimeFilterType : int
    {
        ExpireTime_Long = 1,// 남은 기간이 긴 순서
        ExpireTime_Short,   // 남은 기간이 짧은 순서
        Get                 // 획득 순서
    }
    /// <summary>
    /// Also cast through byte for the used combo box. Used keeps items whose equip state is Keep,
    /// and NotUsed keeps items whose state is Unused.
    /// </summary>
    public enum TeamUniformUsedFilterType : int
    {
        All = 1,            // 전체
        Used,               // 착용
        NotUsed             // 착용 안 함
    }

    /// <summary>
    /// Roster whose uniforms are listed; isLockRoster and the default-row check both read it.
    /// </summary>
    int selectedRosterNo;
    /// <summary>
    /// Selection state: -1 means nothing is selected, 0 means the default row is selected, and any
    /// other value is the selected item's nUniqueID.
    /// </summary>
    int itemUID;
    /// <summary>
    /// Filled by GatherUniformItems. It can be replaced by the filtered list that
    /// CompareByUsedFilter builds.
    /// </summary>
    List<ItemData> lstItem = new List<ItemData>();
    TeamUniformUsedFilterType currUsedFilterType;
    TeamUniformTimeFilterType currTimeFilterType;

    /// <summary>
    /// True when RosterManager reports the selected roster number as invalid; clicks on rows are
    /// then ignored.
    /// </summary>
    public bool isLockRoster { get { return !Singleton<RosterManager>.Inst.IsValidRoster(selectedRosterNo); } }

    public Action<int> onEquipUniform { get; set; }
    public Action<int> onDeleteUniform { get; set; }
    public Action<ItemData> onExpireUniform { get; set; }


    #region Initialize
    public override void Init()
    {
        base.Init();

        // A pool is created from goPrefab only when the inspector left this empty.
        if (goPool == null)
        {
            goPool = GameObjectPool.MakeComponent(this.gameObject, goPrefab, 10, 2);
        }

        Unit.StringUIs.SetLabel(stringUIs, 0, 929118);
        Unit.StringUIs.SetLabel(stringUIs, 1, 929119);
        Unit.StringUIs.SetLabel(stringUIs, 2, 929011);

        currTimeFilterType = TeamUniformTimeFilterType.ExpireTime_Long;
        SetSelectTimeSortType(currTimeFilterType);

        // Clearing the selection before SetButtonActive disables both Equip and Delete.
        itemUID = -1;
        SetButtonActive(itemUID);

        currUsedFilterType = TeamUniformUsedFilterType.All;
        SetSelectUsedSortType(currUsedFilterType);
    }
    public override void Clear()
    {
        base.Clear();
    }
    void ClearPool()
    {
        // Grid repositioning happens only when the pool's Remove reports true.
        if (goPool.Remove(grid.gameObject))
        {
            grid.Reposition();
        }
    }
    /// <summary>
    /// Builds the list immediately; Init must already have created the pool and set the filters.
    /// </summary>
    public void Apply(int rosterNo = 1)
    {
        selectedRosterNo = rosterNo;

        SetUniformList();
    }
    public void Refresh()
    {
        SetUniformList();
    }
    /// <summary>
    /// Stores the new roster, but the list is rebuilt only when that roster counts as locked.
    /// </summary>
    public void RefreshRosterNo(int rosterNo)
    {
        selectedRosterNo = rosterNo;

        if (isLockRoster)
        {
            SetUniformList();
        }
    }
    #endregion

    #region AddItems
    /// <summary>
    /// Any selection is dropped on every rebuild, so the Equip and Delete buttons start disabled.
    /// </summary>
    void SetUniformList()
    {
        itemUID = -1;
        SetButtonActive(itemUID);
        ClearPool();
        Manage.App.Uniform.GatherUniformItems(ref lstItem);

        // The default row is added only when nothing was gathered; if the used filter later
        // removes every item, the list stays empty with no default row.
        if (lstItem.Count < 1)
        {
            AddDefaultItem();
            return;
        }
        SortUniformItems(ref lstItem);

        foreach (var data in lstItem)
        {
            AddItem(data);
            // The grid is repositioned after each added row, not once at the end.
            if (grid != null) grid.Reposition();
        }
        if (sv != null)
        {
            sv.ResetPosition();
        }
    }
    void AddItem(ItemData data)
    {
        GameObject go = goPool.AddChild(grid.gameObject);
        TeamUniformListItemUI scr_Item;
        if (go != null)
        {
            scr_Item = go.GetComponent<TeamUniformListItemUI>();
            if (scr_Item != null)
            {
                scr_Item.Apply(data);
                scr_Item.onClickSelect = OnClickUniform;
                scr_Item.onExpireItem = OnExpireItem;
            }
        }
    }
    /// <summary>
    /// Unlike normal rows, the default row gets no expiry callback.
    /// </summary>
    void AddDefaultItem()
    {
        GameObject goDefault = goPool.AddChild(grid.gameObject);
        TeamUniformListItemUI scr_Item;
        if (goDefault != null)
        {
            scr_Item = goDefault.GetComponent<TeamUniformListItemUI>();
            if (scr_Item != null)
            {
                scr_Item.ApplyDefault();
                scr_Item.onClickSelect = OnClickUniform;
            }
        }
    }
    #endregion

    #region RefreshList
    void SetSelectTimeSortType(TeamUniformTimeFilterType type)
    {
        currTimeFilterType = type;

        // Stays 0 if the type matches no case, for example a byte from the combo box outside the
        // enum range.
        int stringIndex = 0;
        if (type == TeamUniformTimeFilterType.ExpireTime_Long)
        {
            stringIndex = 929115;       // 남은 기간이 긴 순서
        }
        else if (type == TeamUniformTimeFilterType.ExpireTime_Short)
        {
            stringIndex = 929116;       // 남은 기간이 짧은 순서
        }
        else if (type == TeamUniformTimeFilterType.Get)
        {
            stringIndex = 929117;       // 획득 순서
        }
        UIUtil.SetButton(button_TimeSortType, true, stringIndex);
    }
    void SetSelectUsedSortType(TeamUniformUsedFilterType type)
    {
        currUsedFilterType = type;

        int stringIndex = 0;
        if (type == TeamUniformUsedFilterType.All)
        {
            stringIndex = 929142;   // 전체
        }
        else if (type == TeamUniformUsedFilterType.NotUsed)
        {
            stringIndex = 929113;   // 착용 안 함
        }
        else if (type == TeamUniformUsedFilterType.Used)
        {
            stringIndex = 929145;   // 착용 함
        }
        UIUtil.SetButton(button_UsedSortType, true, stringIndex);
    }
    /// <summary>
    /// The handler is reassigned on every open, so the latest assignment always points back here.
    /// </summary>
    void SetUsedFilterComboBox(bool bActive, TeamUniformUsedFilterType type)
    {
        if (uiComboBox_Used != null)
        {
            uiComboBox_Used.Apply((byte)type);
            uiComboBox_Used.SetActive(bActive);
            uiComboBox_Used.onSelectCombo = OnUsedFilterSelect;
        }
    }
    void SetTimeFilterComboBox(bool bActive, TeamUniformTimeFilterType type)
    {
        if (uiComboBox_Time != null)
        {
            uiComboBox_Time.Apply((byte)type);
            uiComboBox_Time.SetActive(bActive);
            uiComboBox_Time.onSelectCombo = OnTimeFilterSelect;
        }
    }
    #endregion

    #region Comparer
    /// <summary>
    /// Filtering has to run first because it can replace the list reference; sorting then orders
    /// whatever is left.
    /// </summary>
    void SortUniformItems(ref List<ItemData> items)
    {
        CompareByUsedFilter(ref items);
        items.Sort(CompareByTimeFilter);
    }
    void CompareByUsedFilter(ref List<ItemData> items)
    {
        // All keeps the list as it is, including null entries, which the other filters drop.
        if(currUsedFilterType == TeamUniformUsedFilterType.All) { return; }

        List<ItemData> tmpItems = new List<ItemData>();
        foreach (var item in items)
        {
            if (item == null) { continue; }
            ItemData.EquipItemState equipState = Manage.App.Uniform.GetEquipItemState(item);
            if (currUsedFilterType == TeamUniformUsedFilterType.NotUsed && equipState == ItemData.EquipItemState.Unused)
            {
                tmpItems.Add(item);
            }
            else if (currUsedFilterType == TeamUniformUsedFilterType.Used && equipState == ItemData.EquipItemState.Keep)
            {
                tmpItems.Add(item);
            }
            else
            {
                continue;
            }
        }
        items = tmpItems;
        return;
    }
    /// <summary>
    /// The tie-breakers run in order: expiry, then stack count, then nUniqueID ascending. Get sorts
    /// by nUniqueID alone. Passing right before left in ExpireTime_Long reverses both comparisons,
    /// so longer expiry and larger stacks come first.
    /// </summary>
    int CompareByTimeFilter(ItemData left, ItemData right)
    {
        switch (currTimeFilterType)
        {
        case TeamUniformTimeFilterType.ExpireTime_Long:
            {
                int nResult = CompareUnUsedExpireTimeByItemData(right, left);
                if (nResult != 0) { return nResult; }
                nResult = CompareStackCountByItemData(right, left);
                if (nResult != 0) { return nResult; }
            }
            break;
        case TeamUniformTimeFilterType.ExpireTime_Short:
            {
                int nResult = CompareUnUsedExpireTimeByItemData(left, right);
                if (nResult != 0) { return nResult; }
                nResult = CompareStackCountByItemData(left, right);
                if (nResult != 0) { return nResult; }
            }
            break;
        case TeamUniformTimeFilterType.Get:
            break;
        default:
            return 0;
        }

        if (left.nUniqueID > right.nUniqueID) { return 1; }
        if (left.nUniqueID < right.nUniqueID) { return -1; }
        return 0;
    }
    /// <summary>
    /// An expire time of 0 ranks above any positive time. With left 0 and right 50 the result is 1,
    /// so in ExpireTime_Short the zero item goes last, and in ExpireTime_Long, called as (50, 0),
    /// the result is -1, so it goes first. Negative times fall through to the plain numeric
    /// comparison.
    /// </summary>
    int CompareUnUsedExpireTimeByItemData(ItemData left, ItemData right)
    {
        if (left.nExpireTime == 0)
        {
            if (0 < right.nExpireTime) { return 1; }
        }
        else if (0 < left.nExpireTime)
        {
            if (right.nExpireTime == 0) { return -1; }
        }
        if (left.nExpireTime < right.nExpireTime) { return -1; }
        if (left.nExpireTime > right.nExpireTime) { return 1; }
        return 0;
    }
    int CompareStackCountByItemData(ItemData left, ItemData right)
    {
        if (left.nStackCount < right.nStackCount) { return -1; }
        if (left.nStackCount > right.nStackCount) { return 1; }
        return 0;
    }
    #endregion

    #region Apply
    /// <summary>
    /// Toggles between the default selection (0) and none (-1). The default row's highlight is
    /// flipped from its own isSelect flag, and every other row is cleared.
    /// </summary>
    void ApplyDefualtUniform(int _itemUID)
    {
        if (itemUID != _itemUID)
        {
            itemUID = 0;
        }
        else
        {
            itemUID = -1;
        }

        for (int i = 0; i < grid.transform.childCount; i++)
        {
            TeamUniformListItemUI scr_Item = grid.GetChild(i).GetComponent<TeamUniformListItemUI>();
            if (scr_Item != null)
            {
                if (scr_Item.itemData.nUniqueID == 0)
                {
                    scr_Item.RefreshSelectedUI(!scr_Item.isSelect);
                }
                else
                {
                    scr_Item.RefreshSelectedUI(false);
                }
            }
        }
    }
    /// <summary>
    /// Clicking the already-selected item deselects it (-1); any other click selects the clicked
    /// UID. Every row then updates against the new itemUID.
    /// </summary>
    void ApplyNormalUniform(int _itemUID)
    {
        if (itemUID != _itemUID)
        {
            itemUID = _itemUID;
        }
        else
        {
            itemUID = -1;
        }

        for (int i = 0; i < grid.transform.childCount; i++)
        {
            TeamUniformListItemUI scr_Item = grid.GetChild(i).GetComponent<TeamUniformListItemUI>();
            if (scr_Item != null)
            {
                scr_Item.SetSelected(itemUID);
            }
        }
    }
    #endregion

    #region OnClick
    /// <summary>
    /// Both buttons are enabled only when the clicked UID is still the selection after the toggle.
    /// For example, a second click on UID 7 sets itemUID to -1, which disables both buttons. No
    /// caller here passes isLockedRoster.
    /// </summary>
    void SetButtonActive(int _itemUID, bool isLockedRoster = false)
    {
        bool bEquipButton = true;
        if (itemUID == -1 || itemUID != _itemUID || isLockedRoster)
        {
            bEquipButton = false;
        }

        bool bDeleteButton = true;
        if (itemUID == -1 || itemUID != _itemUID || isLockedRoster)
        {
            bDeleteButton = false;
        }

        UIUtil.SetButtonEnable(button_Equip, bEquipButton);
        UIUtil.SetButtonEnable(button_Delete, bDeleteButton);
    }
    public void OnClickUsedComboBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        SetUsedFilterComboBox(true, currUsedFilterType);
    }
    public void OnClickTimeComboBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        SetTimeFilterComboBox(true, currTimeFilterType);
    }
    public void OnUsedFilterSelect(byte type)
    {
        if (uiComboBox_Used != null)
        {
            uiComboBox_Used.SetActive(false);
        }
        // The combo box is closed before this check, so choosing the current value just closes it
        // without rebuilding.
        if ((byte)currUsedFilterType == type)
        {
            return;
        }
        SetSelectUsedSortType((TeamUniformUsedFilterType)type);
        SetUniformList();
    }
    public void OnTimeFilterSelect(byte type)
    {
        if (uiComboBox_Time != null)
        {
            uiComboBox_Time.SetActive(false);
        }
        if ((byte)currTimeFilterType == type)
        {
            return;
        }
        SetSelectTimeSortType((TeamUniformTimeFilterType)type);
        SetUniformList();
    }
    /// <summary>
    /// Passes itemUID as it stands, so the callback can receive 0 for the default row.
    /// </summary>
    public void OnClickChange()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (onEquipUniform != null)
        {
            onEquipUniform(itemUID);
        }
    }
    public void OnClickDelete()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (onDeleteUniform != null)
        {
            onDeleteUniform(itemUID);
        }
    }
    void OnClickUniform(int _itemUID)
    {
        if (isLockRoster)
        {
            return;
        }

        // The default row can be selected only when ItemManager returns a uniform for the selected
        // roster; otherwise the click does nothing.
        if (_itemUID == 0)      // 기본 선택 UniformItem은 UID가 0
        {
            if (Singleton<ItemManager>.Inst.GetUniformItemByRosterNo(selectedRosterNo) == null)
            {
                return;
            }
            ApplyDefualtUniform(_itemUID);
        }
        else
        {
            ApplyNormalUniform(_itemUID);
        }
        SetButtonActive(_itemUID);
    }
    void OnExpireItem(ItemData data)
    {
        if (onExpireUniform != null)
        {
            onExpireUniform(data);
        }
    }
    public void OnClickShop()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        ShopPopUp.Open(4, 0);
    }
    /// <summary>
    /// Unlike the other combo-box methods, this has no null checks on the two boxes.
    /// </summary>
    public void OnCloseBoxs()
    {
        uiComboBox_Time.OnClose();
        uiComboBox_Used.OnClose();
    }
    #endregion
}
