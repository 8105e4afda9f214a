/*
 * Shows a scrollable list of equipment to pick from, laid out as rows of up to four items in an
 * NGUI wrap content that recycles its rows. Apply stores the full list and the current set info.
 * RefreshFilter then narrows that list with Equip.Utility.IsFilter, RefreshSort orders it by the
 * set's sort type, and ApplyList splits it into row groups and binds them to the pooled rows. Init
 * must run first, because it creates the row list and the pooled rows that every later step
 * indexes. Item clicks, filter and sort choices and box buttons are only reported outward through
 * the public delegates.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipmentEquipSelectEquipListUI :UIBase {
    public System.Action<EquipBase> onEquipSelect;
    public dgOnUIEvent onClickFilterBox;
    public dgOnUIEvent onClickSortBox;
    public System.Action<TeamManage.Equip.EquipFilterType> onFilterType;
    public System.Action<TeamManage.Equip.EquipSortType> onSortType;
    [UnityEngine.SerializeField] private UILabel label_CurFilterName;
    [UnityEngine.SerializeField] private UILabel label_CurSortName;
    [UnityEngine.SerializeField] private UIPanel uiPanel;
    [UnityEngine.SerializeField] private UIScrollView uiScrollView;
    [UnityEngine.SerializeField] private UIGrid uiGrid;
    [UnityEngine.SerializeField] private UIWrapContent uiWrapContent;
    [UnityEngine.SerializeField] private UnityEngine.GameObject uiNullGroup;
    public EquipManageEquipmentFilterBoxUI uiEquipPitcherFilterBox;
    public EquipManageEquipmentFilterBoxUI uiEquipBatterFilterBox;
    public EquipManageEquipmentSortBoxUI uiEquipSortBox;

    private GameObjectPool goPoolWrap;
    /// <summary>
    /// Serves three roles at once: the number of pooled rows, the number of rows shown and bound on
    /// the first pass, and the count of items packed into each row.
    /// </summary>
    private int wrapItemMaxCount = 4; //맥스 wrap 4


    /// <summary>
    /// The unfiltered list passed to Apply; every filtering pass starts again from it.
    /// </summary>
    public List<EquipBase> itemListDatas { get; private set; }
    public List<EquipSelectEquipInfosWrapItemsUI> equipInfosWrapItems { get; private set; }

    /// <summary>
    /// The filtered and sorted subset that is actually shown; ApplyList regroups it into rows.
    /// </summary>
    public List<EquipBase> customDatas { get; private set; }
    /// <summary>
    /// Rows of up to four items; index i here matches real index -i in the wrap content.
    /// </summary>
    public List<List<EquipBase>> lstGroupDatas { get; private set; }

    /// <summary>
    /// The set info last passed to Apply, reused to redraw selection when a row is recycled.
    /// </summary>
    public PlayerEquipManage.SetInfo setInfoClone { get; private set; }

    public override void Init() {
        base.Init();

        if (equipInfosWrapItems == null) {
            equipInfosWrapItems = new List<EquipSelectEquipInfosWrapItemsUI>();
        }

        if (lstGroupDatas == null) {
            lstGroupDatas = new List<List<EquipBase>>();
        }

        SetStaticUI();

        // The pool check keeps repeated Init calls from adding a second set of rows; rows start
        // hidden until ApplyList fills them.
        if (goPoolWrap == null) {
            goPoolWrap = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("WRAP_ITEM_RESOURCE")), wrapItemMaxCount, wrapItemMaxCount);

            for (int i = 0; i < wrapItemMaxCount; i++) {
                equipInfosWrapItems.Add(goPoolWrap.AddChild(uiWrapContent.gameObject).GetComponent<EquipSelectEquipInfosWrapItemsUI>());
                equipInfosWrapItems[i].Init();
                equipInfosWrapItems[i].onSelectEquip = OnSelectEquip;
                equipInfosWrapItems[i].gameObject.SetActive(false);
            }
        }

        if (uiEquipPitcherFilterBox != null) {
            uiEquipPitcherFilterBox.Init();
            uiEquipPitcherFilterBox.onClickEquipmentFilter = OnEquipFilter;
        }

        if (uiEquipBatterFilterBox != null) {
            uiEquipBatterFilterBox.Init();
            uiEquipBatterFilterBox.onClickEquipmentFilter = OnEquipFilter;
        }

        if (uiEquipSortBox != null) {
            uiEquipSortBox.Init();
            uiEquipSortBox.onClickEquipmentSort = OnEquiprSort;
        }
    }

    /// <summary>
    /// Only makes sure the row list exists; rows already created are kept.
    /// </summary>
    private void ClearPool() {
        if (equipInfosWrapItems == null) {
            equipInfosWrapItems = new List<EquipSelectEquipInfosWrapItemsUI>();
        }
    }

    public void Apply(PlayerEquipManage.SetInfo setInfo, List<EquipBase> lstData) {
        ClearPool();

        this.setInfoClone = setInfo;
        // itemListDatas must be assigned before filtering, because GetFilterDatas reads it.
        this.itemListDatas = lstData;
        this.customDatas = GetFilterDatas(setInfo);
        RefreshFilter(setInfo);
        // No other method updates the empty-state group, so calling RefreshFilter alone leaves it
        // as it was.
        SetNullGroup(customDatas);
    }

    private void ApplyList() {
        if (customDatas != null) {
            lstGroupDatas.Clear();

            int groupCount = 0;
            int remainCount = 0;

            // Example: 10 items give 2 full rows and a remainder of 2, so the rows are items 0-3,
            // 4-7 and 8-9.
            groupCount = customDatas.Count / wrapItemMaxCount;
            remainCount = customDatas.Count % wrapItemMaxCount;

            int curCount = 0;

            SetMaximumItem(groupCount, ref curCount, customDatas);
            SetMinimumItem(remainCount, ref curCount, customDatas);

            uiWrapContent.onInitializeItem = SetWrapContent;

            // Real indices run from 0 down to minIndex; with three rows minIndex is -2, so
            // SetWrapContent reads rows 0, 1 and 2.
            uiWrapContent.minIndex = -(lstGroupDatas.Count - 1);

            uiWrapContent.SortBasedOnScrollMovement();

            // All rows are hidden first so that rows from a longer earlier list do not stay
            // visible; with one group only row 0 is shown again.
            for (int i = 0; i < wrapItemMaxCount; i++) {
                equipInfosWrapItems[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < wrapItemMaxCount; i++) {
                if (lstGroupDatas.Count > i) {
                    equipInfosWrapItems[i].gameObject.SetActive(true);
                    equipInfosWrapItems[i].Apply(lstGroupDatas[i]);
                }
            }

            uiGrid.Reposition();
            uiScrollView.ResetPosition();
            // Scrolling is enabled only with three or more rows; one or two rows leave the view
            // fixed.
            uiScrollView.enabled = (3 > lstGroupDatas.Count ? false : true);
            uiPanel.clipOffset = Vector2.zero;
            uiPanel.cachedTransform.localPosition = Vector3.zero;
            uiGrid.Reposition();
            uiPanel.Refresh();
            uiGrid.Reposition();
        }
    }

    /// <summary>
    /// Called by the wrap content when it moves a row to a new position; an out-of-range index is
    /// ignored and the row keeps its old content.
    /// </summary>
    public void SetWrapContent(GameObject go, int wrapIndex, int realIndex) {
        if (IsVilidWrapItem(realIndex)) {
            go.GetComponent<EquipSelectEquipInfosWrapItemsUI>().Apply(lstGroupDatas[-realIndex]);
            // Selection is redrawn on every pooled row, not only on the recycled one.
            SetSelected(setInfoClone);
        }
    }

    /// <summary>
    /// Accepts real indices from 0 down to -(rows-1); with 3 rows, -3 gives index 3 and is
    /// rejected, and any positive index gives a negative index and is rejected too.
    /// </summary>
    private bool IsVilidWrapItem(int realIndex) {
        var index = -realIndex;
        if (index >= lstGroupDatas.Count)
            return false;
        if (0 > index)
            return false;

        return true;
    }

    /// <summary>
    /// curCount is passed by reference so that SetMinimumItem continues where the full rows
    /// stopped.
    /// </summary>
    private void SetMaximumItem(int groupCount, ref int curCount, List<EquipBase> lstData) {

        for (int i = 0; i < groupCount; i++) {
            var lstBaseCard = new List<EquipBase>();

            for (int j = 0; j < wrapItemMaxCount; j++) {
                lstBaseCard.Add(lstData[curCount++]);
            }

            lstGroupDatas.Add(lstBaseCard);
        }
    }

    /// <summary>
    /// A zero remainder adds no partial row, so 8 items give exactly two rows.
    /// </summary>
    private void SetMinimumItem(int remainCount, ref int curCount, List<EquipBase> lstData) {

        if (remainCount > 0) {
            var lstBaseCard = new List<EquipBase>();

            for (int i = 0; i < remainCount; i++) {
                lstBaseCard.Add(lstData[curCount++]);
            }

            lstGroupDatas.Add(lstBaseCard);
        }
    }

    /// <summary>
    /// Updates the labels, sorts customDatas in place and rebuilds the rows; customDatas must
    /// already be filtered.
    /// </summary>
    public void RefreshSort( PlayerEquipManage.SetInfo setInfo ) {
        SetCurrFilterSort(setInfo);
        GetSortList(setInfo);
        ApplyList();
    }

    public void RefreshFilter(PlayerEquipManage.SetInfo setInfo) {
        ClearPool();
        customDatas = GetFilterDatas(setInfo);
        RefreshSort(setInfo);
        SetSelected(setInfo);
    }

    private void GetSortList(PlayerEquipManage.SetInfo setInfo) {

        // Nothing is sorted when itemListDatas is null or empty, even though customDatas is the
        // list being sorted.
        if (itemListDatas != null) {
            TeamManage.Equip.EquipSortType sortType = setInfo.equipSortType;

            if (itemListDatas.Count > 0) {
                // High returns at once; Low sorts with the same comparer and then reverses the
                // result, and any other sort type keeps the filtered order.
                if (TeamManage.Equip.EquipSortType.High == sortType) {
                    customDatas.Sort(EquipBase.CompareHigh);
                    return;
                }

                if (TeamManage.Equip.EquipSortType.Latest == sortType) {
                    customDatas.Sort(EquipBase.CompareLatest);
                }
                else if( TeamManage.Equip.EquipSortType.Low == sortType )
                {
                    customDatas.Sort(EquipBase.CompareHigh);
                    customDatas.Reverse();
                }

            }
        }  
    }

    /// <summary>
    /// Returns a new list, never null, in the order of itemListDatas; it is empty when there is no
    /// source data.
    /// </summary>
    private List<EquipBase> GetFilterDatas( PlayerEquipManage.SetInfo setInfo ) {
        List<EquipBase> lstData = new List<EquipBase>();
        if (itemListDatas != null) {
            if (itemListDatas.Count > 0) {
                foreach (EquipBase data in itemListDatas) {
                    if (Equip.Utility.IsFilter(setInfo, data) == true) {
                        lstData.Add(data);
                    }
                }
            }
        }

        return lstData;
    }

	public void SetSelected(PlayerEquipManage.SetInfo setInfo) {
        // Every pooled row, visible or hidden, receives the set info.
        foreach (EquipSelectEquipInfosWrapItemsUI equipInfo in equipInfosWrapItems) {
            equipInfo.SetSelected( setInfo );
        }
    }

    private void SetStaticUI() {
        // Sets texts from localization keys; RefreshSort later replaces them with the current
        // filter and sort names.
        if (label_CurFilterName != null) UIUtil.SetLabel(label_CurFilterName, "929131".Locallization());
        if (label_CurSortName != null) UIUtil.SetLabel(label_CurSortName, "932150".Locallization());
    }

    private void SetNullGroup(List<EquipBase> lstData) {
        // The empty-state group is shown when the filtered list is null or has no items.
        bool isShow = (null == lstData || 0 >= lstData.Count) ? true : false;
        UIUtil.SetActive(uiNullGroup, isShow);
    }

    private void SetCurrFilterSort(PlayerEquipManage.SetInfo setInfo) {
        UIUtil.SetLabel(label_CurFilterName, Equip.Utility.GetCurFilterName(setInfo));
        UIUtil.SetLabel(label_CurSortName, Equip.Utility.GetCurSortName(setInfo));
    }

    /// <summary>
    /// Row clicks arrive here through the onSelectEquip hook set in Init and are passed on to
    /// onEquipSelect when it has a listener.
    /// </summary>
    public void OnSelectEquip(EquipBase eqListData) {
        if (null != onEquipSelect) {
            onEquipSelect(eqListData);
        }
    }

    public void OnClickMoveShop() {
        ShopPopUp.Open(UIShop.dgOnShopPurchase3.TYPE.eTYPE_EQUIP, 1); //장비 뽑기창 진입 
    }

    public void OnClickFilterBoxOpen() {
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true);

        if (null != onClickFilterBox) {
            onClickFilterBox();
        }
    }

    public void OnClickSortBoxOpen() {
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true);

        if (null != onClickSortBox) {
            onClickSortBox();
        }
    }

    public void OnCloseBox() {
        // Closes all three boxes, whichever one was open.
        uiEquipPitcherFilterBox.CloseFilterUI();
        uiEquipBatterFilterBox.CloseFilterUI();
        uiEquipSortBox.CloseSortUI();
    }

    public void OpenFilterBox( PlayerEquipManage.SetInfo setInfo ) {
        // Opens only the box that matches the selected player's role; with no selected player, no
        // box opens.
        if( setInfo.isSelPlayer == true ) {
            if( setInfo.selPlayer.isPitcher == true ) {
                uiEquipPitcherFilterBox.Apply(setInfo.equipFilterType);
            }
            else {
                uiEquipBatterFilterBox.Apply(setInfo.equipFilterType);
            }
        }
    }

    public void OpenSortBox( PlayerEquipManage.SetInfo setInfo ) {
        uiEquipSortBox.Apply(setInfo.equipSortType);
    }

    /// <summary>
    /// Only reports the chosen filter outward; the list is not filtered again here.
    /// </summary>
    public void OnEquipFilter(TeamManage.Equip.EquipFilterType type) {
        if (null != onFilterType) {
            onFilterType(type);
        }
    }

    /// <summary>
    /// Like OnEquipFilter, only reports the chosen sort; nothing is sorted again here.
    /// </summary>
    public void OnEquiprSort(TeamManage.Equip.EquipSortType type) {
        if (null != onSortType) {
            onSortType(type);
        }
    }
}
