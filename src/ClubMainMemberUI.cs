/*
 * Builds the club member panel: the viewer's own row, a pooled and scrollable list of member rows,
 * a filter menu by member level and a sort menu. Init creates the SetInfo state and the item pool,
 * fills both menus, and sends every row's control callback to onMemeberControll. Picking a menu
 * entry stores the choice in SetInfo. The list is then rebuilt from SetInfo.customMembers, which
 * filters and sorts the ClubManager member data again on each read. Init must run before Apply,
 * because Apply reads setInfo, which stays null until Init creates it.
 */
using Club;
using System;
using System.Collections.Generic;
using Unit;
using UnityEngine;
using Utility = Club.Utility;

public class ClubMainMemberUI : UIBase
{
    /// <summary>
    /// Raised with the chosen control menu type and the target user key, from the viewer's own row
    /// or from any list row. When it is null, control actions are dropped.
    /// </summary>
    public System.Action<ClubMemberControllMenuType, int> onMemeberControll;


    [SerializeField]
    private ClubMemberControllItemUI myUserItem;

    [SerializeField]
    private MemberListUI uiMemberList;

    [SerializeField]
    private UIBase prefab_Item;

    [SerializeField]
    private MenuListUI unit_FilterMenu;

    [SerializeField]
    private MenuListUI unit_SortMenu;

    [SerializeField]
    private UILabel label_FiterType;
    [SerializeField]
    private UILabel label_SortType;


    ////-------------------------------------------------------------------
    //// Get, Set

    public ClubMainMemberUI.SetInfo setInfo { get; private set; }

    /// <summary>
    /// Shared row pool. It is created in Init and handed to uiMemberList, which draws rows from it
    /// and returns them on every rebuild.
    /// </summary>
    public GameObjectPool goPool { get; private set; }

    ////-------------------------------------------------------------------
    //// Public Method (Override)

    public override void Init()
    {
        base.Init();

        int filterIdx = 0;
        int sortIdx = 0;

        setInfo = new SetInfo();

        // The pool must exist before uiMemberList.Init below, which rejects a null pool.
        goPool = GameObjectPool.MakeComponent(this.gameObject, UIManager.LoadOBJ(new UIResc(prefab_Item)), 10, 10);

        unit_FilterMenu.Apply();
        filterIdx = 0;

        // Each entry carries its level cast to int, and OnFilter casts it back. A slot the menu
        // does not have is skipped quietly by InitFilterItem.
        InitFilterItem(filterIdx++, ClubMemberLevel.None);
        InitFilterItem(filterIdx++, ClubMemberLevel.Manager);       // 감독
        InitFilterItem(filterIdx++, ClubMemberLevel.HeadCoach);     // 단장
        InitFilterItem(filterIdx++, ClubMemberLevel.Coach);         // 코치
        InitFilterItem(filterIdx++, ClubMemberLevel.Athlete);       // 선수

        unit_SortMenu.Apply();
        sortIdx = 0;

        // Sort slots are filled in enum order, so each slot index equals its MemberSortType value,
        // 0 to 5.
        InitSortItem(sortIdx++, MemberSortType.High_WeekExp);
        InitSortItem(sortIdx++, MemberSortType.Low_WeekExp);
        InitSortItem(sortIdx++, MemberSortType.High_AccExp);
        InitSortItem(sortIdx++, MemberSortType.Low_AccExp);
        InitSortItem(sortIdx++, MemberSortType.High_Overall);
        InitSortItem(sortIdx++, MemberSortType.Low_Overall);

        this.myUserItem.Init();
        this.myUserItem.onControll = OnControll;

        // Both the own row and the list end in OnControll, so outside code only needs to hook
        // onMemeberControll.
        this.uiMemberList.Init(goPool);
        this.uiMemberList.onControll = OnControll;

    }

    public void Apply()
    {
        Refresh();
    }

    /// <summary>
    /// Rebuilds from current ClubManager data in this order: the own row, then the filtered and
    /// sorted list (customMembers recomputes on read), then the two option labels.
    /// </summary>
    public void Refresh()
    {
        myUserItem.Apply(setInfo.myInfo);
        uiMemberList.Apply(setInfo.customMembers);
        SetOptionName();
    }

    // 필터 아이템 초기화
    private void InitFilterItem(int index, ClubMemberLevel type)
    {
        ClubMenuListItemUI info = unit_FilterMenu.Get<ClubMenuListItemUI>(index);
        // Get can return null for a missing slot; that entry is then left without data or an
        // action.
        if (info != null)
        {
            info.Apply(new ClubMenuListItemUI.BaseMenuData((int)type, GetFilterName(type)));
            info.onAction = OnFilter;
        }
    }

    // 정렬 아이템 초기화
    private void InitSortItem(int index, MemberSortType type)
    {
        ClubMenuListItemUI info = unit_SortMenu.Get<ClubMenuListItemUI>(index);
        if (info != null)
        {
            info.Apply(new ClubMenuListItemUI.BaseMenuData((int)type, GetSortName(type)));
            info.onAction = OnSort;
        }
    }

    // 필터 액션
    private void OnFilter(ClubMenuListItemUI.IMenuItemData iMenu)
    {
        if (unit_FilterMenu != null)
            unit_FilterMenu.OnCloseMenu();

        // The data is the BaseMenuData built in InitFilterItem, so its type field holds the
        // ClubMemberLevel as an int.
        ClubMenuListItemUI.BaseMenuData info = iMenu as ClubMenuListItemUI.BaseMenuData;
        // SetFilter already filters and sorts makeMembers again. ApplyFilter then reads
        // customMembers, which rebuilds the same list once more from ClubManager.
        setInfo.SetFilter(info.type);
        ApplyFilter();
    }

    // 정렬 액션
    private void OnSort(ClubMenuListItemUI.IMenuItemData iMenu)
    {
        if (unit_SortMenu != null)
            unit_SortMenu.OnCloseMenu();

        ClubMenuListItemUI.BaseMenuData info = iMenu as ClubMenuListItemUI.BaseMenuData;
        setInfo.SetSort(info.type);
        ApplySort();
    }

    // 필터 명칭
    private string GetFilterName(ClubMemberLevel filter)
    {
        switch (filter)
        {
            // Each level maps to a localized string id. A value not listed here falls through to
            // an empty label.
            case ClubMemberLevel.None: return Manage.Utility.GetString(970308);
            case ClubMemberLevel.Manager: return Manage.Utility.GetString(970309);
            case ClubMemberLevel.HeadCoach: return Manage.Utility.GetString(970310);
            case ClubMemberLevel.Coach: return Manage.Utility.GetString(970311);
            case ClubMemberLevel.Athlete: return Manage.Utility.GetString(970312);
        }

        return string.Empty;
    }

    // 정렬 명칭
    private string GetSortName(MemberSortType sort)
    {
        switch (sort)
        {
            case MemberSortType.High_WeekExp: return Manage.Utility.GetString(970314);
            case MemberSortType.Low_WeekExp: return Manage.Utility.GetString(970313);
            case MemberSortType.High_AccExp: return Manage.Utility.GetString(970316);
            case MemberSortType.Low_AccExp: return Manage.Utility.GetString(970315);
            case MemberSortType.High_Overall: return Manage.Utility.GetString(970318);
            case MemberSortType.Low_Overall: return Manage.Utility.GetString(970317);
        }

        return string.Empty;
    }
    ////-------------------------------------------------------------------
    //// Private Method (Member)

    // 필터 적용 (List)
    private void ApplyFilter()
    {
        SetOptionName();
        uiMemberList.Apply(setInfo.customMembers);
    }

    // 정렬 적용
    private void ApplySort()
    {
        // Same steps as ApplyFilter: the labels first, then a full list rebuild, since
        // customMembers applies the filter and the sort together.
        SetOptionName();

        uiMemberList.Apply(setInfo.customMembers);
    }

    // 멤버 컨트롤 액션
    private void OnControll(ClubMemberControllMenuType menuType, int userKey)
    {
        if (onMemeberControll != null)
            onMemeberControll(menuType, userKey);
    }

    // 옵션 명칭 세팅
    private void SetOptionName()
    {
        // The labels follow the stored filter and sort values, so a value the name switches don't
        // list shows as empty text.
        UIUtil.SetLabel(label_FiterType, GetFilterName(setInfo.filterType));
        UIUtil.SetLabel(label_SortType, GetSortName(setInfo.sortType));
    }
    ////-------------------------------------------------------------------
    //// 타입 - 단체 정보 Setter

    public class SetInfo
    {
        /// <summary>
        /// Working list of filtered and sorted members. Each filter pass replaces it, and SetSort
        /// passes it to MultiCompare.
        /// </summary>
        private List<User> makeMembers;

        public ClubMemberLevel filterType { get; private set; }
        public MemberSortType sortType { get; private set; }

        /// <summary>
        /// Read live from the ClubManager singleton on each access, not cached.
        /// </summary>
        public User myInfo { get { return Singleton<ClubManager>.Inst.myMemberInfo; } }
        public Users members { get { return Singleton<ClubManager>.Inst.members; } }

        // 리스트로 변환
        private List<User> lstMembers
        {
            get
            {
                // A fresh list is made on each read, so the Users collection is only read here. A
                // null or empty members gives an empty list.
                List<User> lst = new List<User>();

                if (members != null && 0 < members.length)
                {
                    for (int i = 0; i < members.length; i++)
                    {
                        lst.Add(members[i]);
                    }
                }

                return lst;
            }
        }

        public List<User> customMembers
        {
            get
            {
                // Every read filters the current ClubManager members again and reapplies the
                // stored sort. The result tracks live data, but each access costs a full filter
                // and sort and overwrites makeMembers.
                makeMembers = Utility.FliterList(lstMembers, filterType);
                SetSort(sortType);

                return makeMembers;
            }
        }

        ////-------------------------------------------------------------------
        //// Constructor

        public SetInfo()
        {
            // 초기 세팅
            makeMembers = Utility.FliterList(lstMembers, filterType);
            // Filtering here uses the default value of filterType, since nothing has set it yet.
            // High_AccExp becomes the starting sortType.
            SetSort(MemberSortType.High_AccExp);
        }

        ////-------------------------------------------------------------------
        //// Public Method

        // 어떠한 조건에 대해 데이터를 리스트로 정리하여 반환
        public void SetFilter(int type)
        {
            // Lets the int carried by menu data select the level. An int outside the enum is still
            // stored and passed on to FliterList.
            SetFilter((ClubMemberLevel)type);
        }

        public void SetFilter(ClubMemberLevel type)
        {
            // The filter is stored first because the filter pass below reads it. The sort is
            // reapplied after it because the newly filtered list replaces the sorted one.
            filterType = type;

            // 정리된 데이터 
            makeMembers = Utility.FliterList(lstMembers, filterType);

            // 재정렬
            SetSort(sortType);
        }

        // 어떠한 조건에 대해 데이터를 리스트로 정리
        public void SetSort(int type)
        {
            SetSort((MemberSortType)type);
        }

        public void SetSort(MemberSortType type)
        {
            // The type is stored even when no case matches. makeMembers then keeps its filtered
            // order, and GetSortName returns an empty label.
            sortType = type;

            switch (sortType)
            {
                // Each High variant passes true and each Low variant passes false, with the same
                // key for each pair.
                case MemberSortType.High_WeekExp:
                    Utility.MultiCompare(makeMembers, Utility.SortType.WeekExp, true);
                    break;
                case MemberSortType.Low_WeekExp:
                    Utility.MultiCompare(makeMembers, Utility.SortType.WeekExp, false);
                    break;

                case MemberSortType.High_AccExp:
                    Utility.MultiCompare(makeMembers, Utility.SortType.AccExp, true);
                    break;
                case MemberSortType.Low_AccExp:
                    Utility.MultiCompare(makeMembers, Utility.SortType.AccExp, false);
                    break;

                case MemberSortType.High_Overall:
                    Utility.MultiCompare(makeMembers, Utility.SortType.Overall, true);
                    break;
                case MemberSortType.Low_Overall:
                    Utility.MultiCompare(makeMembers, Utility.SortType.Overall, false);
                    break;
            }
        }
    }

    ////-------------------------------------------------------------------
    //// 타입 - 멤버 리스트 UI

    [Serializable]
    public class MemberListUI
    {
        /// <summary>
        /// Set by ClubMainMemberUI.Init. Every row built here reports through OnControll to this
        /// delegate.
        /// </summary>
        public System.Action<ClubMemberControllMenuType, int> onControll;

        public UIScrollView uiScrollView;

        public UIGrid uiGrid;

        public GameObjectPool goPool { get; private set; }

        public List<ClubMemberControllItemUI> lstMemberItems { get; private set; }

        public List<User> clubMembers { get; private set; }

        private List<User> lstTempMembers = new List<User>();

        private bool isPool { get { return null != goPool; } }

        // 단체 멤버 정보 초기화
        public bool Init(GameObjectPool _itemPool)
        {
            // A null pool is rejected and any earlier pool is kept. The return value tells the
            // caller whether the pool was taken.
            if (null == _itemPool) return false;

            goPool = _itemPool;

            return true;
        }

        ////-------------------------------------------------------------------
        //// 단체 멤버 목록 정보 갱신

        public void Apply(Users members)
        {
            // Old rows go back to the pool, and both tracking lists are emptied, before any new
            // row is added.
            ClearPool();

            // Rows are built only with a pool and a non-empty collection. SortByRankAsc runs on
            // the passed collection before any row is made.
            if (members != null && isPool && 0 < members.length)
            {
                // 단체 내 랭킹에 대해 정렬
                members.SortByRankAsc();

                for (int i = 0; i < members.length; i++)
                {
                    GameObject goItem = goPool.AddChild(uiGrid.gameObject);
                    // A failed pool draw or a row without the item component skips that member.
                    // clubMembers and lstMemberItems can then be shorter than members, but they
                    // stay index-aligned because both are filled together.
                    if (null == goItem) continue;

                    ClubMemberControllItemUI item = goItem.GetComponent<ClubMemberControllItemUI>();
                    if (null != item)
                    {
                        item.Init();
                        item.Apply(members[i]);
                        item.onControll = OnControll;

                        clubMembers.Add(members[i]);
                        lstMemberItems.Add(item);
                    }
                }

                // The grid layout is recomputed once, after all rows exist.
                uiGrid.Reposition();
            }

            // Runs even when nothing was built, so an emptied list also scrolls back to its start.
            uiScrollView.ResetPosition();
        }

        // 커스텀으로 정리된 멤버 리스트로 재정렬
        public void Apply(List<User> lstUser)
        {
            // Same build as Apply(Users), but with no rank sort, so lstUser keeps its order. It
            // also does not fill clubMembers, which stays empty after this overload.
            ClearPool();

            if (lstUser != null && isPool && 0 < lstUser.Count)
            {
                foreach (User iUser in lstUser)
                {
                    GameObject goItem = goPool.AddChild(uiGrid.gameObject);
                    if (null == goItem) continue;

                    ClubMemberControllItemUI item = goItem.GetComponent<ClubMemberControllItemUI>();

                    if (null != item)
                    {
                        item.Init();
                        item.Apply(iUser);
                        item.onControll = OnControll;

                        lstMemberItems.Add(item);
                    }
                }

                uiGrid.Reposition();
            }

            uiScrollView.ResetPosition();
        }

        ////-------------------------------------------------------------------
        //// 단체 멤버 목록 초기화

        private void ClearPool()
        {
            this.uiScrollView.enabled = true;
            // repositionNow asks the grid to lay out again on its next update.
            this.uiGrid.repositionNow = true;

            // Both lists are created on first use here, so they stay null until the first Apply.
            if (null != lstMemberItems) lstMemberItems.Clear();
            else lstMemberItems = new List<ClubMemberControllItemUI>();

            if (null != clubMembers) clubMembers.Clear();
            else clubMembers = new List<User>();

            goPool.Remove(uiGrid.gameObject);
        }

        ////-------------------------------------------------------------------
        //// 단체 멤버 컨트롤 액션

        private void OnControll(ClubMemberControllMenuType menuType, int userKey)
        {
            if (onControll != null)
                onControll(menuType, userKey);
        }

        ////-------------------------------------------------------------------
        //// 단체 멤버 목록 정렬 (Table 에서 정렬)

        // 정렬 적용
        public void ApplySort(MemberSortType sort)
        {
            // 정렬 종류 체크
            switch (sort)
            {
                case MemberSortType.High_WeekExp:
                case MemberSortType.Low_WeekExp:
                case MemberSortType.High_AccExp:
                case MemberSortType.Low_AccExp:
                case MemberSortType.High_Overall:
                case MemberSortType.Low_Overall:                    
                    break;
                default:
                    return;
            }

            // The sort argument only decides whether sorting happens; the order comes from User's
            // default comparison. Only the data list is reordered, not the rows on screen.
            clubMembers.Sort();
        }

        ////-------------------------------------------------------------------
        //// 단체 멤버 목록 필터링

        // 단체 멤버 목록에서 필터링 (data에서 필터)
        public void ApplyFilter(ClubMemberLevel filter)
        {
            // Rows are shown or hidden in place and nothing is rebuilt. With a level filter, only
            // rows whose user's authLevel equals it stay active. Because the check reads
            // clubMembers, nothing changes after the List overload of Apply, which leaves it
            // empty.
            if(filter != ClubMemberLevel.None)
            {
                if(null != clubMembers && 0 < clubMembers.Count)
                {
                    switch (filter)
                    {
                        case ClubMemberLevel.Athlete:
                        case ClubMemberLevel.Coach:
                        case ClubMemberLevel.Manager:
                        case ClubMemberLevel.HeadCoach:
                            foreach (ClubMemberControllItemUI iMemberItem in lstMemberItems)
                            {
                                iMemberItem.SetActive(iMemberItem.currUser.authLevel == filter);
                            }
                            break;
                    }
                }

                // This return leaves the show-all loop below for the None case only. A level
                // outside the four listed cases changes nothing.
                return;
            }


            // 필터 타입이 없으면 전체 노출
            foreach (ClubMemberControllItemUI iMemberItem in lstMemberItems)
            {
                iMemberItem.SetActive(true);
            }
        }
    }

    /// <summary>
    /// These values match both the sort menu slots filled in Init and the ints carried by that
    /// menu's data.
    /// </summary>
    public enum MemberSortType
    {
        High_WeekExp = 0,
        Low_WeekExp = 1,
        High_AccExp = 2,
        Low_AccExp = 3,
        High_Overall = 4,
        Low_Overall = 5,
    }
}
