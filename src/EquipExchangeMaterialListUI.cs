/*
 * Shows exchange material candidates as a scrolling list of rows, each holding up to four pieces
 * of equipment, with filter and sort controls and a point tooltip. Apply stores the SetInfo and
 * the full equipment list. RefreshFilter then keeps the items that pass Equip.Utility.IsFilter,
 * RefreshSort orders them, and ApplyList splits them into groups of four that the wrap content
 * pages through the pooled rows. Row, filter and sort picks are only forwarded through the public
 * actions; the owner updates SetInfo and calls back into RefreshFilter or SetSelected. Init must
 * run first, since ApplyList and SetSelected use the rows it creates.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Equip;
using SetInfo = EquipUpgrade.SetInfo;
using TeamManage.Equip;
using Net;


public class EquipExchangeMaterialListUI : UIBase
{
    [SerializeField] UIButton     button_Shop    = null;
    [SerializeField] UIPanel      uiPanel        = null;
    [SerializeField] UIScrollView uiScrollView   = null;
    [SerializeField] UIGrid       uiGrid         = null;
    [SerializeField] UIWrapContent uiWrapContent = null;
    [SerializeField] UILabel       label_EmptyDesc = null;


    [SerializeField] EquipExchangeToolTipUI uiToolTip = null;

    public Action<int>      onEquipSelect = null;
    public Action<EquipBase> onSelectEquip = null;

    GameObjectPool                             goPoolWrap        = null;
    /// <summary>
    /// Serves as both the pool size and the number of items per row: Init builds this many rows and
    /// ApplyList cuts the data into groups of this size.
    /// </summary>
    int                                        wrapItemMaxCount  = 4;
    public List<EquipSelectEquipInfosWrapItemsUI> equipInfosWrapItems { get; private set; } = null;
    public List<EquipBase> itemListDatas                              { get; private set; } = null;
    /// <summary>
    /// Filtered subset of itemListDatas that is actually shown; GetSortList sorts it in place.
    /// </summary>
    public List<EquipBase> customDatas                                { get; private set; } = null;
    /// <summary>
    /// One list per row of the scroll view, each holding up to wrapItemMaxCount items; ApplyList
    /// rebuilds it and SetWrapContent indexes it by the negated wrap realIndex.
    /// </summary>
    public List<List<EquipBase>> lstGroupDatas                        { get; private set; } = null;
    public SetInfo setInfoClone { get; private set; } = null;


    /////////////////
    //  필 터 / 정 렬 
    /////////////////

    public dgOnUIEvent      onClickFilterBox;
    public dgOnUIEvent      onClickSortBox;

    public Action<EquipFilterType>   onFilterType;
    public Action<EquipSortType>     onSortType;

    [SerializeField] UILabel              label_CurFilterName           = null;
    [SerializeField] UILabel              label_CurSortName             = null;

    public EquipManageEquipmentFilterBoxUI  uiEquipFilterBox       = null;
    public EquipManageEquipmentSortBoxUI    uiEquipSortBox         = null;

    public override void Init() { 
        // [ 쇼 1.0R ] 2017.01.23 장비 관련 UI 리스트 스태틱 UI 개선
        base.Init();

        SetStaticUI();

#region ## 아이템 그룹 풀 ##
        // The pool and lists are only created when null, so they persist across repeated Init
        // calls.
        if (null == goPoolWrap)
        {
            goPoolWrap = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("Equipment/EquipSelectEquipInfoWrapItemsUI")), wrapItemMaxCount, wrapItemMaxCount);
        }
        if (null == equipInfosWrapItems)
            equipInfosWrapItems = new List<EquipSelectEquipInfosWrapItemsUI>();
        if (null == lstGroupDatas)
            lstGroupDatas = new List<List<EquipBase>>();
        for (int i = 0; i < wrapItemMaxCount; ++i)
        {
            // Each row is parented under the wrap content, starts hidden, and is wired so that an
            // item tap in it reaches OnSelectEquip and then the onSelectEquip action.
            equipInfosWrapItems.Add(goPoolWrap.AddChild(uiWrapContent.gameObject).GetComponent<EquipSelectEquipInfosWrapItemsUI>());
            equipInfosWrapItems[i].Init();
            equipInfosWrapItems[i].gameObject.SetActive(false);
            equipInfosWrapItems[i].onSelectEquip = new Action<EquipBase>(OnSelectEquip);
        }
#endregion
        /////////////////
        //  필 터 / 정 렬 
        /////////////////
        if (null != uiEquipFilterBox) {
            uiEquipFilterBox.Init();
            uiEquipFilterBox.onClickEquipmentFilter = OnEquipFilter;
        }

        if (null != uiEquipSortBox) {
            uiEquipSortBox.Init();
            uiEquipSortBox.onClickEquipmentSort = OnEquiprSort;
        }

        if(uiToolTip != null)
        {
            uiToolTip.Init();
            // Starts the tooltip with its info group hidden; it is shown only while the tips
            // button is held.
            uiToolTip.OnDisable();
        }

    }
    public void Apply(SetInfo setInfo, List<EquipBase> lstData) 
    {
        // Only creates the row list when it is null; existing rows are kept.
        ClearPool();

        setInfoClone    = setInfo;
        itemListDatas   = lstData;
        customDatas     = GetFilterDatas(setInfo);

        RefreshFilter(setInfo);

        if(uiToolTip != null)
        {
            // Refills the tooltip's point rows from the exchange point table each time the list is
            // applied.
            uiToolTip.Apply(true);
        }
    }

    public void SetSelected(SetInfo setInfo)
    {
        // Lets every pooled row, hidden ones included, update its selection marks from the shared
        // SetInfo.
        foreach (var _item in equipInfosWrapItems) {
            _item.SetSelected(setInfo);
        }
    }
    void ClearPool()
    {
        if(null == equipInfosWrapItems)
        {
            equipInfosWrapItems = new List<EquipSelectEquipInfosWrapItemsUI>();
        }

    }

    // ========================================
    // UI Control
    // ========================================
    void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_EquipListDesc", 929131);
    }
    void SetEmptyDesc(SetInfo setInfo)
    {
        // Stays true, which shows the empty message, when the full list is null, is empty or has
        // no item that passes the current filter; it checks itemListDatas directly rather than
        // customDatas.
        bool b = true;
        if(null != itemListDatas && 0 < itemListDatas.Count)
        {
            foreach(var _item in itemListDatas)
            {
                if(true == Equip.Utility.IsFilter(setInfo, _item))
                {
                    b = false;
                    break;
                }
            }
        }

        UIUtil.SetActive(label_EmptyDesc, b);
        UIUtil.SetLabel(label_EmptyDesc, 932151); // 표시할 장비가 없습니다.
    }
    void ApplyList()
    {
        if(null != customDatas)
        {
            // 총 그룹
            int groupCount      = 0;
            int remainCount     = 0;

            // 데이터 그룹을 나누기 위한 처리
            if (null != customDatas && 0 < customDatas.Count)
            {
                // Example: 10 items give groupCount 2 and remainCount 2, so three groups of 4, 4
                // and 2 items are built.
                groupCount      = customDatas.Count / wrapItemMaxCount;
                remainCount     = customDatas.Count % wrapItemMaxCount;
            }

            // 데이터 그룹을 나누기 위한 처리
            int curCount        = 0;
            // lstGroupDatas is cleared before each rebuild; curCount is passed by ref so
            // SetMinimumItem continues at the index where SetMaximumItem stopped.
            lstGroupDatas.Clear();
            // 나누어진 그룹중 최대 갯수까지 데이터 넣기
            SetMaximumItem(groupCount, ref curCount, customDatas);
            // 남은갯수를 그룹화해서 리스트에 넣기
            SetMinimumItem(remainCount, ref curCount, customDatas);

            // 자식 리스트 설정하기
            uiWrapContent.onInitializeItem  = SetWrapContent;
            // The wrap content counts realIndex down from 0, so with three groups minIndex is -2,
            // and realIndex 0, -1 and -2 map to groups 0, 1 and 2.
            uiWrapContent.minIndex          = -(lstGroupDatas.Count - 1);

            for (int i = 0; i < wrapItemMaxCount; ++i)
            {
                // 그룹이 최대 갯수가 적으면 하이드 시키기
                if(lstGroupDatas.Count <= i)
                {
                    // Rows beyond the group count are hidden; with two groups, for example, only
                    // rows 0 and 1 stay visible.
                    equipInfosWrapItems[i].gameObject.SetActive(false);
                    uiGrid.Reposition();
                    continue;
                }
                else
                {
                    equipInfosWrapItems[i].gameObject.SetActive(true);
                    // 그룹이 최대 갯수보다 많으면 데이터 세팅
                    if (lstGroupDatas.Count > i)
                    {
                        // Visible rows are filled directly with their groups so the first screen
                        // is correct before any scrolling.
                        equipInfosWrapItems[i].Apply(lstGroupDatas[i]);
                    } 
                    uiGrid.Reposition();
                }
            }

            // After the rows change, re-sorts the wrap children for the current scroll position
            // and snaps the scroll view back to its start.
            uiWrapContent.SortBasedOnScrollMovement();
            uiScrollView.ResetPosition();

            // Scrolling is switched off when there are fewer than three groups, which means at
            // most eight items at four per row.
            uiScrollView.enabled = (3 > lstGroupDatas.Count ? false : true);

            // Resets the panel position and clip offset so the list starts from its origin after a
            // rebuild.
            uiPanel.transform.localPosition = Vector3.zero;
            uiPanel.clipOffset = Vector2.zero;
            uiPanel.Refresh();
            uiGrid.Reposition();
        }
    }

    /// <summary>
    /// onInitializeItem callback: when the wrap content moves a row to a new realIndex, the row
    /// gets that group's items and selection marks are reapplied to all rows; an out-of-range index
    /// leaves the row untouched.
    /// </summary>
    void SetWrapContent(GameObject go, int wrapIndex, int realIndex)
    {
        if(true == IsVilidWrapItem(realIndex))
        {
            go.GetComponent<EquipSelectEquipInfosWrapItemsUI>().Apply(lstGroupDatas[-realIndex]);
            SetSelected(setInfoClone);
        }
    }

    bool IsVilidWrapItem(int realIndex)
    {
        // Example: realIndex -1 gives group 1, which is valid only when at least two groups exist;
        // any positive realIndex gives a negative group index and fails.
        int _nGroupIndex = -realIndex;
        if(0 <= _nGroupIndex && lstGroupDatas.Count > _nGroupIndex)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Builds groupCount full rows of wrapItemMaxCount items, reading lstData from curCount onward;
    /// the caller computes groupCount so that the reads stay in range.
    /// </summary>
    void SetMaximumItem(int groupCount, ref int curCount, List<EquipBase> lstData)
    {
        if (0 < groupCount)
        {
            for (int i = 0; i < groupCount; ++i)
            {
                List<EquipBase> groupData = new List<EquipBase>();
                for (int j = 0; j < wrapItemMaxCount; ++j)
                {
                    (groupData as List<EquipBase>).Add(lstData[curCount++]);
                }
                lstGroupDatas.Add(groupData);
            }
        }
    }
    /// <summary>
    /// Adds the leftover items, fewer than wrapItemMaxCount, as one final shorter row; nothing is
    /// added when remainCount is 0.
    /// </summary>
    void SetMinimumItem(int remainCount, ref int curCount, List<EquipBase> lstData)
    {
        if (0 < remainCount)
        {
            List<EquipBase> groupData = new List<EquipBase>();
            for (int j = 0; j < remainCount; ++j)
            {
                (groupData as List<EquipBase>).Add(lstData[curCount++]);
            }
            lstGroupDatas.Add(groupData);
        }
    }

    // ========================================
    // Input Event
    // ========================================
    public void OnSelectEquip(EquipBase _eqBase)
    {
        // Forwards a row's item tap to the owner; nothing happens when no handler is set.
        if (null != onSelectEquip)
        {
            onSelectEquip(_eqBase);
        }
    }
    public void OnEquipSelect(int uID)
    {
        if (null != onEquipSelect)
        {
            onEquipSelect(uID);
        }
    }
    public void OnClickMoveShop()
    {
        ShopPopUp.Open(3, 1);
    }

    /////////////////
    //  필 터 / 정 렬 
    /////////////////
    public void RefreshSort(SetInfo setInfo)
    {
        // Updates the filter and sort labels, orders customDatas, rebuilds the rows and then sets
        // the empty message; ApplyList must come after the sort because it reads the sorted list.
        SetCurrFilterSort(setInfo);
        GetSortList(setInfo);

        ApplyList();
        SetEmptyDesc(setInfo);
    }

    public void RefreshFilter(SetInfo setInfo)
    {
        ClearPool();

        // Rebuilds customDatas from itemListDatas under the current filter, so each call
        // re-filters the full list before sorting.
        customDatas = GetFilterDatas(setInfo);
        RefreshSort(setInfo);

        // Selection marks are reapplied after the rows have been refilled with new data.
        SetSelected(setInfo);
    }

    public void OpenFilterBox(SetInfo setInfo)
    {
        // Hands the box the filter type currently held in SetInfo.
        uiEquipFilterBox.Apply(setInfo.equipFilterType);
    }

    public void OpenSortBox(SetInfo setInfo)
    {
        uiEquipSortBox.Apply(setInfo.equipSortType);
    }

    // =======================================================
    //  Filter
    // =======================================================
    public void OnEquipFilter(EquipFilterType type)
    {
        // Only reports the chosen filter; the owner stores it in SetInfo and calls RefreshFilter.
        if ( null != onFilterType )
        {
            onFilterType(type);
        }
    }

    public void OnEquiprSort(EquipSortType type)
    {
        if ( null != onSortType )
        {
            onSortType(type);
        }
    }

    // =======================================================
    //  Sort 
    // =======================================================
    void SetCurrFilterSort(SetInfo setInfo)
    {
        UIUtil.SetLabel(label_CurFilterName,    Equip.Utility.GetCurFilterName(setInfo));
        UIUtil.SetLabel(label_CurSortName,      Equip.Utility.GetCurSortName(setInfo));
    }

    void GetSortList( SetInfo setInfo ) {
        // With no source items, customDatas keeps whatever order it already has.
        if (null == itemListDatas || itemListDatas.Count <= 0) {
            return;
        }
        
        // Low reuses CompareHigh and reverses the result; any other sort type leaves the filtered
        // order unchanged.
        switch (setInfo.equipSortType) {
        case EquipSortType.High: customDatas.Sort(EquipBase.CompareHigh); break;
        case EquipSortType.Low:
            customDatas.Sort(EquipBase.CompareHigh);
            customDatas.Reverse();
            break;
        case EquipSortType.Latest: customDatas.Sort(EquipBase.CompareLatest); break;
        }
    }

    List<EquipBase> GetFilterDatas(SetInfo setInfo)
    {
        // Always returns a new list, empty when itemListDatas is null or empty; items keep their
        // source order until GetSortList runs.
        List<EquipBase> _cusList = new List<EquipBase>();
        if (null != itemListDatas && 0 < itemListDatas.Count) {
            foreach (var _item in itemListDatas) {
                if(true == Equip.Utility.IsFilter(setInfo, _item))
                {
                    _cusList.Add(_item);
                }
            }
        }

        return _cusList;
    }

    // ========================================
    // Button Event
    // ========================================
    public void OnClickFilterBoxOpen()
    {
        // Plays the menu sound even when no handler is attached.
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (null != onClickFilterBox)
        {
            onClickFilterBox();
        }
    }

    public void OnClickSortBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (null != onClickSortBox) {
            onClickSortBox ();
        }
    }

    public void OnCloseBox()
    {
        // Called by the owner when its selection is reset, closing both boxes.
        uiEquipFilterBox.CloseFilterUI();
        uiEquipSortBox.CloseSortUI();
    }
}
