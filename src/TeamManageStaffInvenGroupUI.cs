/*
 * Builds the scrollable inventory of staff who are not in a given roster and manages its card
 * state. Apply empties the grid, fetches the staff list for the lineup type in SetInfo, sorts it,
 * creates one pooled card per staff entry, and then applies the style filter; the empty-state
 * group appears when the list has no entries. Adjust does a full Apply only when the lineup type
 * has changed or a card's change button has set isNeedApply; otherwise it only refreshes each
 * card's selection. Card clicks, presses and change requests are passed on through the public
 * Action fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using TeamManage;
using Staff;
using LineupType = TeamManage.Roster.LineupType;

public class TeamManageStaffInvenGroupUI : UIBase
{
    [SerializeField]
    private UIScrollView uiScrollView;
    [SerializeField]
    private UIGrid       uiGrid;

    [SerializeField]
    private NullGroupUI uiNullGroup;

    [SerializeField]
    private TeamManageStaffCardItem cardPrefab;

    /// <summary>
    /// Card instances come from this pool so that repeated calls to Apply reuse the card objects.
    /// </summary>
    private GameObjectPool goPool;

    /// <summary>
    /// Holds only the cards created by the latest SetStaff, in sorted order; FilterList and Adjust
    /// iterate over it.
    /// </summary>
    public List<TeamManageStaffCardItem> staffCards { get; private set; }
    public LineupType lineupType { get; private set; }

    private StaffManager staffMgr { get { return Singleton<StaffManager>.Inst; } }

    /// <summary>
    /// Holds the list for the current lineup; SortList sorts it in place and SetStaff reads it.
    /// </summary>
    private List<StaffBase> invenList;

    public Action<int> onClickCard;
    public Action<int> onPressCard;
    public Action onClickChange;
    public Action onMoveShop;

    /// <summary>
    /// Set by OnClickChange and cleared at the start of Apply, so the next Adjust rebuilds the
    /// whole list instead of only updating selection.
    /// </summary>
    public bool isNeedApply;

    #region UIBase
    public override void Init()
    {
        base.Init();

        // Because of this guard, a second call to Init keeps the existing pool. The card list,
        // however, is replaced on every Init.
        if (goPool == null)
        {
            goPool = GameObjectPool.MakeComponent(gameObject,
                                                  UIManager.LoadOBJ(new UIResc(cardPrefab)), 11, 11);
        }

        staffCards = new List<TeamManageStaffCardItem>();
        uiNullGroup.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion

    /// <summary>
    /// Returns all grid children to the pool. The grid is flagged for repositioning only when the
    /// pool reports that it removed something; the card references are dropped either way.
    /// </summary>
    private void ClearPool()
    {
        if (goPool.Remove(uiGrid.gameObject))
        {
            uiGrid.repositionNow = true;
        }

        staffCards.Clear();
    }

    /// <summary>
    /// Always rebuilds from scratch: clear, fetch by lineup type, sort, create cards, then filter.
    /// The steps depend on one another because FilterList works on the cards that SetStaff has just
    /// created.
    /// </summary>
    public void Apply(SetInfo setInfo)
    {
        isNeedApply = false;

        ClearPool();

        switch (setInfo.lineupType)
        {
            case LineupType.Manager:
                invenList = staffMgr.GetNonRosterManagers(setInfo.rosterNo);
                break;
            case LineupType.Coach_Pitcher:
                invenList = staffMgr.GetNonRosterPitchers(setInfo.rosterNo);
                break;
            case LineupType.Coach_Batter:
                invenList = staffMgr.GetNonRosterBatters(setInfo.rosterNo);
                break;
            // For a combined slot, the list starts with the non-roster managers and then gets
            // either the pitcher coaches or the batter coaches, chosen by isPitcherCoach. For
            // example, 2 managers plus 3 batter coaches give 5 entries before sorting.
            case LineupType.Manager_Coach:
                var nonRosterManagers = staffMgr.GetNonRosterManagers(setInfo.rosterNo);
                var nonRosterCoachs = (setInfo.isPitcherCoach == true)
                                           ? staffMgr.GetNonRosterPitchers(setInfo.rosterNo)
                                           : staffMgr.GetNonRosterBatters(setInfo.rosterNo);

                invenList = nonRosterManagers;

                foreach (var staff in nonRosterCoachs)
                {
                    invenList.Add(staff);
                }
                break;
            default:
                break;
        }

        // This value is stored before the null check, so Adjust compares against it even when no
        // list was produced.
        lineupType = setInfo.lineupType;


        if (invenList != null)
        {
            SortList(setInfo, ref invenList);

            // With an empty list, the scroll view is hidden and the empty-state group is shown
            // with its Null text, so no cards are created.
            if (invenList.Count > 0)
            {
                UIUtil.SetActive(uiScrollView, true);
                uiNullGroup.SetActive(false);
                SetStaff();
                FilterList(setInfo);
            }
            else
            {
                UIUtil.SetActive(uiScrollView, false);
                uiNullGroup.SetActive(true, NullGroupUI.UIType.Null);
            }
        }
        else
        {
            Debug.LogErrorFormat("not Staff Data... class {0} ", this );
        }
    }

    /// <summary>
    /// Creates one card per non-null staff entry. The card's callbacks are wired before Init and
    /// Apply so that every card reports back through this group.
    /// </summary>
    private void SetStaff()
    {
        foreach (var staff in invenList)
        {
            if (staff == null)
            {
                continue;
            }

            // When the pool returns no object, that staff entry is skipped and gets no card.
            var go = goPool.AddChild(uiGrid.gameObject);

            if (go == null)
            {
                continue;
            }

            var card = go.GetComponent<TeamManageStaffCardItem>();

            if (card != null)
            {                
                card.onClickCard = OnClickCard;
                card.onPressCard = OnPressCard;
                card.onClickChange = OnClickChange;
                staffCards.Add(card);
                uiGrid.Reposition();
                card.Init();
                card.Apply(staff);
                card.SetPosition(staff.staffPosition);
            }
        }

        // After all cards are added, the scroll view jumps back to its start so that the first
        // sorted card is in view.
        uiScrollView.ResetPosition();
    }

    /// <summary>
    /// Refreshes the cards cheaply when possible. A different lineup type or a pending change
    /// forces a full Apply, which also refetches and re-sorts the list.
    /// </summary>
    public void Adjust(SetInfo setInfo)
    {
        // 라인업 타입
        if (this.lineupType != setInfo.lineupType)
        {
            Apply(setInfo);
            return;
        }

        if (isNeedApply)
        {
            Apply(setInfo);
            return;
        }

        // In the cheap path, the cards are not filtered or re-sorted again; only their selection
        // state follows setInfo.
        foreach (var staffCard in staffCards)
        {
            staffCard.SetSelected(setInfo);
        }
    }

    /// <summary>
    /// Sorts the list in place. A sort type that has no case here leaves the current order
    /// unchanged.
    /// </summary>
    private void SortList(SetInfo setInfo, ref List<StaffBase> staffs)
    {
        switch(setInfo.staffSortType)
        {
            case StaffSortType.NewStaff: // 신규순(최초 순서)
                staffs.Sort(DesCompareByUniqueID);
                break;
            case StaffSortType.LowGrade: // 저등급순
                staffs.Sort(DesCompareByGrade);
                break;
            case StaffSortType.HighGrade: // 고등급순
                staffs.Sort(CompareByGrade);
                break;
            case StaffSortType.OldStaff: // 오래된순    
                staffs.Sort(CompareByUniqueID);
                break;
        }
    }

    /// <summary>
    /// Every comparator in this group orders by staff position first and uses grade or unique ID
    /// only to break ties. As a result, staff who share a position stay grouped together whatever
    /// sort is chosen.
    /// </summary>
    private int CompareByGrade(StaffBase left, StaffBase right)
    {
        int result = StaffUtility.CompareByPosition(left, right);

        if (result == 0)
        {
            result = StaffUtility.CompareByGrade(left, right);
        }

        return result;
    }

    private int DesCompareByGrade(StaffBase left, StaffBase right)
    {
        int result = StaffUtility.CompareByPosition(left, right);

        if (result == 0)
        {
            result = StaffUtility.DesCompareByGrade(left, right);
        }

        return result;
    }

    private int CompareByUniqueID(StaffBase left, StaffBase right)
    {
        int result = StaffUtility.CompareByPosition(left, right);

        if (result == 0)
        {
            result = StaffUtility.CompareByUniqueID(left, right);
        }

        return result;
    }

    private int DesCompareByUniqueID(StaffBase left, StaffBase right)
    {
        int result = StaffUtility.CompareByPosition(left, right);

        if (result == 0)
        {
            result = StaffUtility.DesCompareByUniqueID(left, right);
        }

        return result;
    }

    /// <summary>
    /// Shows or hides the cards by play style and updates each card's selection in the same pass.
    /// Hidden cards remain in staffCards.
    /// </summary>
    private void FilterList(SetInfo setInfo)
    {
        foreach(var staffCard in staffCards)
        {
            // The All filter shows every card, including cards whose staffBase is null.
            if(setInfo.staffFilterType == StyleFilterType.All)
            {
                UIUtil.SetActive(staffCard, true);
                staffCard.SetSelected(setInfo);
                continue;
            }

            bool isSame = false;

            // A card with no staffBase keeps isSame false, so any specific style filter hides it.
            if(staffCard.staffBase != null)
            {
                switch(setInfo.staffFilterType)
                {
                    case StyleFilterType.RED:
                        isSame = staffCard.staffBase.staffStyle == PlayStyle.RED;
                        break;
                    case StyleFilterType.BLUE:
                        isSame = staffCard.staffBase.staffStyle == PlayStyle.BLUE;
                        break;
                    case StyleFilterType.GREEN:
                        isSame = staffCard.staffBase.staffStyle == PlayStyle.GREEN;
                        break;
                    case StyleFilterType.YELLOW:
                        isSame = staffCard.staffBase.staffStyle == PlayStyle.YELLOW;
                        break;                
                }
            }

            UIUtil.SetActive(staffCard, isSame);
            staffCard.SetSelected(setInfo);
        }

        // The grid is repositioned after the visibility changes so that the visible cards close up
        // over the gaps left by hidden ones.
        uiGrid.Reposition();
        uiScrollView.ResetPosition();
    }
     
    public void OnClickCard(int uID)
    {
        if (onClickCard != null)
        {
            onClickCard(uID);
        }
    }

    public void OnPressCard(int uID)
    {
        if (onPressCard != null)
        {
            onPressCard(uID);
        }
    }

    /// <summary>
    /// The uID argument is not passed on. The handler only marks the list stale and notifies the
    /// listener.
    /// </summary>
    public void OnClickChange(int uID)
    {
        isNeedApply = true;

        if (onClickChange != null)
        {
            onClickChange();
        }
    }


    /// <summary>
    /// Plays the confirm sound and then opens the recruit shop on its staff tab.
    /// </summary>
    public void OnClickMoveShop()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        ShopPopUp.Open(Category.RECRUIT, (int)TabRecruit.TabType.STAFF);
    }

    /// <summary>
    /// Serialized group of widgets for the empty state, shown instead of the scroll view when there
    /// is no staff to list.
    /// </summary>
    [Serializable]
    public class NullGroupUI
    {
        public GameObject   goRoot;

        public UIButton     button_MoveShop;
        public UILabel      label_NullDesc;

        public enum UIType
        {
            Null,
            Filter
        }

        public void Init()
        {
            SetStaticUI();
        }

        /// <summary>
        /// Turns the root object on or off and sets the description text from the text ID that
        /// matches the given type. The text is updated even when the group is being hidden.
        /// </summary>
        public void SetActive(bool bActive, UIType type = UIType.Null)
        {
            UIUtil.SetActive(goRoot, bActive);

            switch(type)
            {
                case UIType.Null:
                    UIUtil.SetLabel(label_NullDesc, 941107);
                    break;
                case UIType.Filter:
                    UIUtil.SetLabel(label_NullDesc, 941108);
                    break;
            }
        }

        private void SetStaticUI()
        {
            UIUtil.SetButton(button_MoveShop, true, 925257, null);
        }
    }
}
