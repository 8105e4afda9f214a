/*
 * Builds the scrollable synergy list for a roster and handles year filtering and single selection.
 * Apply fetches the roster's synergies, keeps those matching the current year filter, sorts them,
 * and fills the wrap content with at most eight pooled rows. As the view scrolls, the wrap content
 * recycles those rows through OnUpdataSynergyData. A row click toggles the selection, recolors the
 * rows and notifies onClickSynergy, while a filter box choice rebuilds the list only when the
 * filter changes and then clears the selection.
 */
using System.Collections.Generic;
using UnityEngine;

public class SynergyListUI : UIBase {
    public int rosterNo { get; private set; }
    public int curfilter { get; private set; }
    public List<SynergyData> lstSynergyDatas { get; private set; }
    public List<SynergyData> filterDatas { get; private set; }
    public List<SynergyListItemUI> lstSynergyItems { get; private set; }
    public GameObjectPool goPool { get; private set; }
    public SynergyData selSynergyData { get; private set; }
    public int selSynergyID { get { return selSynergyData == null ? 0 : selSynergyData.uID; }}
    /// <summary>
    /// Only a positive uID counts as a selection; with nothing selected the ID is 0, so this is
    /// false.
    /// </summary>
    public bool isSelSynersy { get { return 0 >= selSynergyID ? false : true; }}

    public dgOnUIEvent onClickFilterOpen = null;
    public SynergyListItemUI.dgOnClickSynergy onClickSynergy = null;
    private const int wrapPrefabCount = 7;

    [SerializeField]
    UIScrollView uiScrollView = null;
    [SerializeField]
    UIGrid uiGrid = null;
    [SerializeField]
    UIWrapContent uiWrapContent = null;
    [SerializeField]
    SynergyListItemUI prefab_SynergyItem = null;
    [SerializeField]
    SynergyFilterBoxUI uiFilterBox = null;
    [SerializeField]
    UISprite sprite_FilterSelectBG = null;

    public override void Init() {
        base.Init();

        Initialize();
    }

    private bool Initialize() {
        goPool = GameObjectPool.MakeComponent(this.gameObject, UIManager.LoadOBJ(new UIResc(prefab_SynergyItem)), 10, 10);

        if (null != uiWrapContent) {
            uiWrapContent.onInitializeItem = OnUpdataSynergyData;
        }

        if(null != uiFilterBox) {
            uiFilterBox.Init();
            uiFilterBox.onClickFilter = OnClickFilterType;
            uiFilterBox.onCloseEvent = OnCloseFilterBox;

            // Hides the filter highlight background so the list starts with the filter box closed.
            OnCloseFilterBox();
            UIUtil.SetActive(uiFilterBox, false);
        }

        SetStaticUI();
        return true;
    }

    private void SetStaticUI() {
        UIUtil.SetLabel(this.transform, "label_EmptyMsg", 925421);
        UIUtil.SetLabel(this.transform, "label_FilterName", 925422);
    }

    private void ClearPool() {
        // The scroll and grid reset runs only when the pool reports a removal from the wrap
        // content. The item list is cleared either way, so wrapIndex lookups start fresh.
        if(goPool.Remove(uiWrapContent.gameObject)) {
            uiScrollView.ResetPosition();
            uiGrid.repositionNow = true;
            uiWrapContent.SortAlphabetically();
            uiScrollView.ResetPosition();
        }

        if (null != lstSynergyItems) {
            lstSynergyItems.Clear();
        }
    }

    public void Apply(int _rosterNo, int _curFilter) {
        rosterNo        = _rosterNo;
        curfilter       = _curFilter;

        ClearPool();

        if (null == lstSynergyItems) {
            lstSynergyItems = new List<SynergyListItemUI>();
        }

        filterDatas = GetFilterDatas(rosterNo, curfilter);

        if (null != filterDatas && 0 < filterDatas.Count) {
            ApplyWrapContent();
            OnSort(filterDatas);

            int idx = 0;
            foreach (var item in filterDatas) {
                // idx counts only rows that got a SynergyListItemUI, so the loop stops after eight
                // of them (idx 0 through 7) even when more data exists. Those rows are recycled
                // for the rest.
                if (7 < idx) {
                    break;
                }

                GameObject go = goPool.AddChild(uiWrapContent.gameObject);
                if (null == go) {
                    continue;
                }

                SynergyListItemUI obj = go.GetComponent<SynergyListItemUI>();
                if (null != obj) {
                    obj.Init();
                    obj.Apply(item);
                    obj.onClickSynergy = OnClick_SynergyItem;
                    lstSynergyItems.Add(obj);
                    ++idx;
                }
            }
        }
        uiScrollView.ResetPosition();
        uiGrid.Reposition();
        uiWrapContent.SortBasedOnScrollMovement();
    }

    private void OnSort(List<SynergyData> lstData) {
        lstData.Sort(SynergyData.CompareOrderNoEx);
    }

    List<SynergyData> GetFilterDatas (int rosterNo, int curFilter) {
        lstSynergyDatas = Synergy.Utility.GetApplySynergyList(rosterNo);
        List<SynergyData> lstFilterSynergyData = new List<SynergyData>();

        if (null != lstSynergyDatas && 0 < lstSynergyDatas.Count) {
            foreach ( var data in lstSynergyDatas ) {
                // A data whose year equals the filter is added and then skipped by continue, so
                // the ALL check below never adds it a second time.
                if (data.year == curFilter) {
                    lstFilterSynergyData.Add(data);
                    continue;
                }

                if (curFilter == (int)CharYearType.ALL) {
                    lstFilterSynergyData.Add(data);
                }
            }
        }
        
        return lstFilterSynergyData;
    }

    public void SetSelected(int uID) {
        foreach (SynergyListItemUI item in lstSynergyItems) {
            item.SetSelected(item.synergyData.uID == uID);
        }
    }

    public bool SetFilter (int filterID) {
        // Returns false when the filter repeats the current one, which lets OnClickFilterType skip
        // a rebuild.
        if (curfilter == filterID) {
            return false;
        }
        curfilter = filterID;
        return true;
    }

    private void OnClick_SynergyItem (SynergyData data) {
        // Clicking the already selected synergy clears the selection; any other click, including
        // null, makes the clicked data the selection.
        if(isSelSynersy) {
            if (data != null && selSynergyID == data.uID) {
                selSynergyData = null;
            } else {
                selSynergyData = data;
            }
        } else {
            selSynergyData = data;
        }
        SetSelected(selSynergyID);

        if (onClickSynergy != null ) {
            onClickSynergy(data);
        }
    }

    private void OnClick_FilterOpen() {
        if(null != uiFilterBox) {
            uiFilterBox.Apply(curfilter);
            UIUtil.SetActive(sprite_FilterSelectBG, true);
        }
    }

    private void OnCloseFilterBox() {
        UIUtil.SetActive(sprite_FilterSelectBG, false);
    }

    private void OnClickFilterType(int selFilter) {
        if( SetFilter(selFilter) ) {
            Apply(rosterNo, curfilter);
            // Passing null clears the selection and also sends null to onClickSynergy.
            OnClick_SynergyItem(null);
        }
    }

    private void ApplyWrapContent () {
        // Indices run from 0 down to a negative bound; for 20 filtered datas minIndex is -19, so
        // realIndex spans -19 to 0.
        uiWrapContent.minIndex      = -(filterDatas.Count - 1);
        uiWrapContent.maxIndex      = 0;
        uiWrapContent.onInitializeItem = OnUpdataSynergyData;
    }

    void OnUpdataSynergyData (GameObject go, int wrapIndex, int realIndex) {
        // Turns the negative real index into a list position, e.g. realIndex -5 shows
        // filterDatas[5]. wrapIndex picks which pooled row is reused.
        if (0 > realIndex) {
            realIndex *= -1;
        }

        if (realIndex < filterDatas.Count) {
            if (null != lstSynergyItems[wrapIndex]) {
                lstSynergyItems[wrapIndex].Apply(filterDatas[realIndex]);
                lstSynergyItems[wrapIndex].onClickSynergy = OnClick_SynergyItem;
                // Apply resets the row to unselected, so the highlight is restored here from the
                // stored selection.
                lstSynergyItems[wrapIndex].SetSelected(lstSynergyItems[wrapIndex].synergyData.uID == selSynergyID);
            }
        }
    }
}
