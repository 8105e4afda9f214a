/*
 * Shows the owned staff as a scrollable list of selectable cards, with sort buttons, a select-all
 * toggle and two card info modes. Init builds the sort buttons, the comparer table and the card
 * pool, so it has to run before Apply. Apply takes the list, sorts it by grade and creates at most
 * wrapCount cards. It then gives the full count to the scroll view, whose wrap callback refills
 * recycled cards from staffs by index. Selection is kept as a list of unique IDs, not on the
 * cards, so it survives recycling and resorting. Every selection change ends in RefreshButton,
 * which updates the all toggle and reports lock, unlock and roster availability through
 * onSetButton.
 */
using UnityEngine;
using System.Collections.Generic;


// 스태프 카드 리스트 클래스

public class StaffListGroupUI : UIBase
{
    [SerializeField]
	GameObject[] goSortList;
	/// <summary>
	/// Built in Init from goSortList. SetSortButton lights the entry whose index equals the
	/// StaffSortType cast to int, so each position here lines up with an enum value.
	/// </summary>
	PlayerListSortType[] uiSortList;
    [SerializeField]
    Unit.ScrollViewUI uiScrollView;
    [SerializeField]
    UIToggle toggle_All;
    [SerializeField]
    UISprite sprite_Option;

    /// <summary>
    /// RefreshButton invokes this with three flags. The first is true if any selected staff is
    /// unlocked, the second if any is locked, and the third if any selected staff is in the roster
    /// or nothing is selected.
    /// </summary>
    public System.Action<bool, bool, bool> onSetButton;

    /// <summary>
    /// Keyed by uiSortList index, not by enum value; SortStaffs maps each sort type to its key.
    /// Indices 6 and 7 have no entry, so those types must never reach a lookup.
    /// </summary>
    Dictionary<int, Staff.StaffUtility.ListSort> dicSort;

    TeamManage.PlayerInven.StaffSortType sortType = TeamManage.PlayerInven.StaffSortType.None;
    TeamManage.PlayerInven.CardInfoGroup    cardInfoGroup = TeamManage.PlayerInven.CardInfoGroup.TypeA;
    List<StaffBase>                         staffs = new List<StaffBase>();
    List<ListTypeStaffCardUI>               lstCard = new List<ListTypeStaffCardUI>();
    List<int>                               lstSelectIdx = new List<int>();
    /// <summary>
    /// True means the next SortStaffs reverses the sorted list. The flag flips after every sort,
    /// and it resets to true when the sort type changes, so pressing the same button again
    /// alternates the direction.
    /// </summary>
    bool                                    bSortRevers = true;
    /// <summary>
    /// Both the pool size passed to the scroll view and the maximum number of card objects
    /// SetCardUI creates. Rows beyond this count reuse those cards through SetWrapContent.
    /// </summary>
    int                                     wrapCount = 10;

    // Lock상태로 변경가능한가?
    bool bLock      { get { return CheckLockCard(false); } }
    // Lock상태를 해제가능한가?
    bool bUnLock    { get { return CheckLockCard(true); } }
    // 로스터 포함 해제가능한가?
    bool bRoster    { get { return CheckRosterCard(); } }


	public override void Init ()
	{
		base.Init();

        // 버튼 초기화

        int idxList = 0;

		// The array size follows goSortList, but indices 0 to 8 are written below, so goSortList
		// needs at least nine objects or an index exception is thrown.
		uiSortList = new PlayerListSortType[goSortList.Length];

		// Sort

		// 팀
		uiSortList[0] = new PlayerListSortType(goSortList[idxList++], Manage.Utility.GetString(925804));
		// 포지션
		uiSortList[1] = new PlayerListSortType(goSortList[idxList++], Manage.Utility.GetString(925831));
		// 이름
		uiSortList[2] = new PlayerListSortType(goSortList[idxList++], Manage.Utility.GetString(925832));
		// 스타일
		uiSortList[3] = new PlayerListSortType(goSortList[idxList++], Manage.Utility.GetString(925835));
		// 등급
		uiSortList[4] = new PlayerListSortType(goSortList[idxList++], Manage.Utility.GetString(925834));
		// 정렬
		uiSortList[5] = new PlayerListSortType(goSortList[idxList++], Manage.Utility.GetString(925833));
		// 트랜스포트
		uiSortList[6] = new PlayerListSortType(goSortList[idxList++], Manage.Utility.GetString(925836));
		// 스탯
		uiSortList[7] = new PlayerListSortType(goSortList[idxList++], Manage.Utility.GetString(925837));
		// 잠금
        uiSortList[8] = new PlayerListSortType(goSortList[idxList++], Manage.Utility.GetString(925813));

        // 정렬방식

        dicSort = new Dictionary<int, Staff.StaffUtility.ListSort>(goSortList.Length);
        // Every entry pairs its primary comparer with CompareByPriority. Keys are added out of
        // order, but only the key values matter for the lookups in SortStaffs.
        dicSort.Add(0,new Staff.StaffUtility.ListSort(Staff.StaffUtility.CompareByTeam,CompareByPriority));
        dicSort.Add(3,new Staff.StaffUtility.ListSort(Staff.StaffUtility.CompareByStyle,CompareByPriority));
        dicSort.Add(1,new Staff.StaffUtility.ListSort(Staff.StaffUtility.CompareByPosition,CompareByPriority));
        dicSort.Add(2,new Staff.StaffUtility.ListSort(Staff.StaffUtility.DesCompareByName,CompareByPriority));
        dicSort.Add(4,new Staff.StaffUtility.ListSort(Staff.StaffUtility.DesCompareByGrade,CompareByPriority));
        dicSort.Add(5,new Staff.StaffUtility.ListSort(Staff.StaffUtility.CompareByRoster,CompareByPriority));
        dicSort.Add(8,new Staff.StaffUtility.ListSort(Staff.StaffUtility.CompareByLocked,CompareByPriority));


        // The pool is created only when a scroll view is assigned. Later methods use uiScrollView
        // without this check.
        if (uiScrollView != null)
            uiScrollView.MakeGameObjectPool(wrapCount, 5);
    }
	//============================================================================
	// 리소스 클리어
	//============================================================================
	public override void Clear ()
	{
		base.Clear ();

        // Removing the cards and clearing lstCard together keeps lstCard from holding references
        // to destroyed or recycled items. Selection is dropped too; staffs stays until Apply
        // replaces it.
        uiScrollView.ResetPos();
        uiScrollView.RemoveAll();
        lstCard.Clear();
        lstSelectIdx.Clear();
    }
	//============================================================================
	// 불러온 데이타를 이용하여 UI사용 준비하기
	//---
    // input : List<StaffBase> staffs    : 보유한 스태프 모델 리스트
	//============================================================================
	public void Apply(List<StaffBase> staffs)
	{
        // The null check comes before Clear, so a null list leaves the current content on screen
        // untouched.
        if (staffs == null)
            return;

        Clear();

        // The caller's list reference is kept, not copied, and List.Sort works in place, so the
        // caller's list is reordered by every sort here.
        this.staffs = staffs;
        // sortType is set to Grade before SortStaffs(Grade) is called, so SortStaffs sees no type
        // change and uses the true flag set on the next line. The grade-sorted list is therefore
        // reversed, and the flag ends up false.
        sortType = TeamManage.PlayerInven.StaffSortType.Grade;
        bSortRevers = true;
        toggle_All.value = false;
        cardInfoGroup = TeamManage.PlayerInven.CardInfoGroup.TypeA;

        // Sorting has to happen before SetCardUI so the first cards created show the sorted order.
        SortStaffs(sortType);

        SetCardUI(staffs);
        SetInfoUI(cardInfoGroup);

        ApplyWrapContent(staffs.Count);

        // Scrolling is enabled only when the grid has more than six children. For example, 4 staff
        // give 4 cards and scrolling stays off, while 20 staff give 10 cards and scrolling is on.
        uiScrollView.scrollView.enabled = uiScrollView.grid.transform.childCount > 6 ? true : false;
    }
    //============================================================================
    // 갱신
    //---
    // input : List<int> lstStaffUID    : 갱신할 대상
    //============================================================================
    public void Adjust(List<int> lstStaffUID)
    {
        // Any refresh drops the whole selection, then rebinds only the cards whose current
        // uniqueID is in the given list. Staff scrolled off screen are not touched here.
        lstSelectIdx.Clear();
        for(int i = 0; i < lstCard.Count; i++ )
        {
            if (lstCard[i].bSelect)
                lstCard[i].SetSelect(false);

            if (lstStaffUID.Contains(lstCard[i].uniqueID))
                lstCard[i].Adjust();
        }

        RefreshButton();
    }
    //============================================================================
    // 정렬
    //---
    // input : List<StaffBase> staffs    : 정렬된 데이타 리스트
    //============================================================================
    public void RefreshSort(List<StaffBase> staffs)
    {
        // Rebinds cards in order, so card i shows staffs[i], and restores each card's selection
        // from lstSelectIdx. It stops early when there are fewer staffs than cards, for example 3
        // staff and 10 cards.
        for(int i = 0 ; i < lstCard.Count;i++)
        {
            if ( staffs.Count <= i )
                return;

            lstCard[i].Apply(staffs[i], lstSelectIdx.Contains(staffs[i].uniqueID));
        }
    }
    //============================================================================
    // 카드 갯수 설정
    //---
    // input : int length    : 카드수
    //============================================================================
    void ApplyWrapContent(int length)
    {
        uiScrollView.SetWrapContents(length);
        // The callback is set after the count is given, so refills triggered from here on go
        // through SetWrapContent.
        uiScrollView.onWrapUpdate = SetWrapContent;
        uiScrollView.SortBasedOnScrollMovement();
    }
    //============================================================================
    // 카드 갯신
    //---
    // input : GameObject go    : 교체될 카드 (재활용)
    // input : int wrapIndex    : 카드 위치 번호
    // input : int realIndex    : 카드가 보여줄 정보 번호
    //============================================================================
    void SetWrapContent(GameObject go, int wrapIndex, int realIndex)
    {
        // realIndex can run past the data near the end of the list; such slots are skipped and
        // keep their old content.
        if(staffs.Count <= realIndex)
            return;

        // wrapIndex selects the recycled card and realIndex selects the staff. The card is bound
        // unselected first, and SetSelectedUI then restores the selection state on every card from
        // the ID list.
        lstCard[wrapIndex].Apply(staffs[realIndex],false);
        SetSelectedUI();
    }
    //============================================================================
    // 카드 선택 상태 갱신
    //============================================================================
    void SetSelectedUI()
    {
        bool bSelect = false;

        for( int i = 0 ; i < lstCard.Count; i ++ )
        {
            // A card's selection comes only from whether its current uniqueID is in lstSelectIdx,
            // so a recycled card never carries over the previous staff's highlight.
            bSelect = lstSelectIdx.Contains(lstCard[i].uniqueID);
            lstCard[i].SetSelect(bSelect);
        }    

    }
    //============================================================================
    // UID 데이타 리턴
    //---
    // input : int UID        : 본인인지 확인할 UID
    //============================================================================
    public StaffBase GetStaffData(int UID)
    {
        // A linear search that returns null when no staff has that UID. The lock and roster checks
        // call it once per selected ID.
        for (int i = 0; i < staffs.Count; i++)
        {
            if (UID == staffs[i].uniqueID)
                return staffs[i];
        }
        return null;
    }
    //============================================================================
    // 리스트 보유 스태프 UIDList로 출력
    //---
    // input : bool bLock        : lock UID만 따로 볼지
    //============================================================================
    public List<int> GetListResultUID(bool bLock)
    {
        // Example: with selected IDs {5, 9} where staff 5 is locked and 9 is not,
        // GetListResultUID(true) returns [5] and GetListResultUID(false) returns [9]. IDs that are
        // no longer in staffs are skipped.
        int i = 0;
        StaffBase tmp;

        List<int> results = new List<int>();

        for (i = 0; i < lstSelectIdx.Count; i++)
        {
            tmp = GetStaffData(lstSelectIdx[i]);
            if ( tmp == null )
                continue;

            if ( bLock == tmp.isLock )
                results.Add(tmp.uniqueID);
        }

        return results;
    }
    //============================================================================
    // 카드 출력
    //---
    // input : List<StaffBase> staffs    : 보유한 스태프 모델 리스트
    //============================================================================
    public void SetCardUI(List<StaffBase> staffs)
    {
        if (staffs == null)
            return;

        // Creates min(count, wrapCount) cards. For example, 3 staff give 3 cards and 25 staff give
        // 10 cards.
        int length = staffs.Count < wrapCount ? staffs.Count : wrapCount;

        ListTypeStaffCardUI card;
        for (int i = 0; i < length; i++)
        {
            card = uiScrollView.AddItem<ListTypeStaffCardUI>();
            // A failed AddItem is skipped, so lstCard can end up shorter than length.
            if (card == null)
                continue;

            //카드 초기값
            card.Init();

            //카드 정보 수정
            card.Apply(staffs[i],false);

            //카드 선택 설정
            card.onClickUID = OnClickCard;

            lstCard.Add(card);
        }

        uiScrollView.ResetPosition();
        uiScrollView.Reposition();
    }
    //============================================================================
    // 카드 정보 변경
    //---
    // input : true media , false player
    //============================================================================
    void SetInfoUI(TeamManage.PlayerInven.CardInfoGroup group)
    {
        bool    bMode = false;

        // TypeA gives bMode false and any other group gives true.
        if(group == TeamManage.PlayerInven.CardInfoGroup.TypeA)
            bMode = false;
        else
            bMode = true;


        // In TypeA mode the option sprite and sort button 7 are shown and button 6 is hidden. The
        // other mode does the reverse, and every card is told the same mode.
        UIUtil.SetActive((MonoBehaviour)sprite_Option, !bMode);

        UIUtil.SetActive(uiSortList[6].gameObject, bMode);
        UIUtil.SetActive(uiSortList[7].gameObject, !bMode);

        for (int i = 0; i < lstCard.Count; i++)
        {
            lstCard[i].SetInfoGroup(bMode);
        }
    }
    //============================================================================
    // 정렬 버튼 색상 변경
    //---
    // input : 정렬 내용
    //============================================================================
    void SetSortButton(TeamManage.PlayerInven.StaffSortType type)
    {
        for (int i = 0; i < uiSortList.Length; i++)
        {
            if ((int)type == i)
            {
                // SortStaffs calls this after it has flipped bSortRevers, so the flag shown is the
                // one the next press of the same button will use.
                uiSortList[i].Apply(true, bSortRevers);    // 버튼 켜짐 상태
                continue;
            }
            else
            {
                uiSortList[i].Apply(false, false);  // 버튼 꺼짐 상태 
                continue;
            }
        }
    }
    //============================================================================
    // 버튼 색상 변경
    //============================================================================
    void RefreshButton()
    {
        bool bAll = false;
        // With no cards the toggle is forced off. Otherwise it is on only when the selected count
        // equals the staff count, which holds because OnClickCard never adds an ID twice.
        if ( lstCard.Count != 0 )
            bAll = staffs.Count == lstSelectIdx.Count ? true : false;

        toggle_All.value = bAll;

        if (onSetButton != null)
            onSetButton(bLock,bUnLock,bRoster);
    }
    //============================================================================
    // 선택스태프 잠금 상태 체크
    // output      bool    출력 상태true : 선택된 스태프 중 bLock 상태인 스태프가 있음
    //============================================================================
    bool CheckLockCard(bool bLock)
    {
        int i = 0;
        StaffBase staff;

        // An empty selection gives false. Otherwise the result is true on the first selected staff
        // whose isLock equals the argument.
        if ( lstSelectIdx.Count == 0 )
            return false;

        for (i = 0; i < lstSelectIdx.Count; i++)
        {
            staff = GetStaffData(lstSelectIdx[i]);

            if (staff != null)
            {
                if (bLock == staff.isLock)
                    return true;
            }
        }

        return false;
    }
    //============================================================================
    // 로스터 포함 확인
    // output      bool    출력 상태true : 로스터에 포함된 스태프가 있거나 선택이 없음
    //============================================================================
    bool CheckRosterCard()
    {
        int i = 0;
        StaffBase staff;

        for (i = 0; i < lstSelectIdx.Count; i++)
        {
            staff = GetStaffData(lstSelectIdx[i]);

            if (staff != null)
            {
                if (staff.IsIncludeToRoster())
                    return true;
            }
        }

        // The result is reached only when no selected staff is in the roster. It is true for an
        // empty selection and false otherwise; for example, two selected staff with neither in the
        // roster give false.
        if ( lstSelectIdx.Count > 0 )
            return false;

        return true;
    }
    //============================================================================
    // 후보 유닛들에서 중복 확인
    // input : int cardID
    // output      bool
    //============================================================================
    bool CheckSelectCardList(int UID)
    {
        int i = 0;

        // If the UID is already selected, it is removed and the method returns true, which works
        // as a deselect. An empty list or an unknown UID returns false.
        for( i = 0 ; i < lstSelectIdx.Count; i++)
        {
            if (lstSelectIdx.Contains(UID))
            {
                lstSelectIdx.Remove(UID);
                return true;
            }
        }

        return false;
    }
    //============================================================================
    //============================================================================
    // 정렬 양식
    //============================================================================
    //============================================================================
    // 스태프 리스트를 특정 스타일로 정렬
    //---
    // input : StaffSortType type       : 정렬 방식
    //============================================================================
    void SortStaffs(TeamManage.PlayerInven.StaffSortType type)
    {
        // 정렬 조건이 변경되었을 경우 역순 상태를 초기화한다.
        if (sortType != type)
            bSortRevers = true;

        sortType = type;
        // Stat, TeamEffect and unknown types leave the order unchanged, but the list is still
        // reversed when the flag is set, and the flag still flips.
        switch (type)
        {
            case TeamManage.PlayerInven.StaffSortType.Team: //팀
                staffs.Sort(dicSort[0].Compare);
                break;
            case TeamManage.PlayerInven.StaffSortType.Position: //포지션
                staffs.Sort(dicSort[1].Compare);
                break;
            case TeamManage.PlayerInven.StaffSortType.Name:    //이름
                staffs.Sort(dicSort[2].Compare);
                break;
            case TeamManage.PlayerInven.StaffSortType.Style: //스타일
                staffs.Sort(dicSort[3].Compare);
                break;
            case TeamManage.PlayerInven.StaffSortType.Grade: //등급
                staffs.Sort(dicSort[4].Compare);
                break;
            case TeamManage.PlayerInven.StaffSortType.Roster: //로스터
                staffs.Sort(dicSort[5].Compare);
                break;
            case TeamManage.PlayerInven.StaffSortType.Lock: //잠김
                staffs.Sort(dicSort[8].Compare);
                break;

            case TeamManage.PlayerInven.StaffSortType.Stat:
            case TeamManage.PlayerInven.StaffSortType.TeamEffect:
            default:
                break;
        }

        // 역순 상태이면 순서를 뒤집는다.
        if (bSortRevers)
            staffs.Reverse();

        // The flag flips after reversing, so pressing the same button again sorts the list and
        // then uses the opposite direction.
        bSortRevers = !bSortRevers;
        uiScrollView.Reposition();
        uiScrollView.ResetPosition();

        // The sort buttons are updated only after sortType and bSortRevers hold their final values
        // for this sort.
        SetSortButton(type);
    }
    //============================================================================
    // 통합정렬 (포지션, 이름, 등급, UID 순 비교)
    //---
    // input : StaffBase left, StaffBase right      : 정렬할 두 객체
    // output : int                                 : 순서
    //============================================================================
    int CompareByPriority(StaffBase left, StaffBase right)               
    {

        // Tie-breakers run in this order: position, name, grade, then unique ID. The result is 0
        // only when all four compare equal.
        int result = Staff.StaffUtility.CompareByPosition(left, right);    // 다음 정렬 조건
        if (result != 0)
            return result;

        result = Staff.StaffUtility.CompareByName(left, right);   // 다음 정렬 조건
        if (result != 0)
            return result;

        result = Staff.StaffUtility.CompareByGrade(left, right);               // 다음 정렬 조건
        if (result != 0)
            return result;

        result = Staff.StaffUtility.CompareByUniqueID(left, right);
        if (result != 0)
            return result;

        return result;
    }
    //============================================================================
    // 이벤트 양식
    //============================================================================
    //============================================================================
    // 카드 클릭 이벤트
    //---
    // input : int UID     : 카드 UID
    //============================================================================
    void OnClickCard(int UID)
    {
        // A click on a selected UID removes it, and a click on any other UID adds it, so each UID
        // appears at most once in the list.
        if(!CheckSelectCardList(UID))
            lstSelectIdx.Add(UID);

        RefreshButton();
    }
    //============================================================================
    // 정보 변경 이벤트
    //============================================================================
    public void OnClickCardInfoGroup()
    {
        // Only the info mode changes here; sorting and selection stay as they are.
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true, .0f, .0f);

        // Switches between TypeA and TypeB on each click.
        cardInfoGroup = cardInfoGroup == TeamManage.PlayerInven.CardInfoGroup.TypeA ? TeamManage.PlayerInven.CardInfoGroup.TypeB : TeamManage.PlayerInven.CardInfoGroup.TypeA;
        SetInfoUI(cardInfoGroup);
    }
    //============================================================================
    // 전체 선택 이벤트
    //============================================================================
    public void OnClickAll()
    {
        int i = 0 ;
        // Does nothing while there are no cards. The toggle value is read as the new state of the
        // all toggle.
        if ( lstCard.Count == 0 )
            return;

        // ALL 선택 가능
        if ( toggle_All.value )
        {
            lstSelectIdx.Clear();

            // Adds the ID of every staff, including staff not shown on any card, so later recycled
            // cards appear selected through SetSelectedUI.
            while(staffs.Count > i)
            {
                lstSelectIdx.Add(staffs[i].uniqueID);
                i++;
            }

            for (i = 0; i < lstCard.Count; i++)
                lstCard[i].SetSelect(toggle_All.value);
        }
        else
        {
            // Clearing the IDs is enough for offscreen staff; only the live cards need their
            // visuals reset.
            lstSelectIdx.Clear();

            for (i = 0; i < lstCard.Count; i++)
                lstCard[i].SetSelect(toggle_All.value);
        }

        RefreshButton();
    }
    //============================================================================
    // 팀으로 정렬
    //============================================================================
    public void OnClickTeam()
    {
        // SortStaffs only reorders the data and resets the scroll, so RefreshSort has to follow to
        // rebind the visible cards to the new order. Every sort button below follows the same
        // pattern.
        SortStaffs(TeamManage.PlayerInven.StaffSortType.Team);
		RefreshSort(staffs);
    }
    //============================================================================
    // 포지션으로 정렬
    //============================================================================
    public void OnClickPosition()
    {
        SortStaffs(TeamManage.PlayerInven.StaffSortType.Position);
		RefreshSort(staffs);
    }
    //============================================================================
    // 이름으로 정렬
    //============================================================================
    public void OnClickName()
    {
        SortStaffs(TeamManage.PlayerInven.StaffSortType.Name);
		RefreshSort(staffs);
    }
    //============================================================================
    // 스타일로 정렬
    //============================================================================
    public void OnClickStyle()
    {
        SortStaffs(TeamManage.PlayerInven.StaffSortType.Style);
		RefreshSort(staffs);
    }
    //============================================================================
    // 등급으로 정렬
    //============================================================================
    public void OnClickGrade()
    {
        SortStaffs(TeamManage.PlayerInven.StaffSortType.Grade);
		RefreshSort(staffs);
    }
	//============================================================================
	// 로스터으로 정렬
	//============================================================================
	public void OnClickRoster()
	{
        SortStaffs(TeamManage.PlayerInven.StaffSortType.Roster);
		RefreshSort(staffs);
    }
    //============================================================================
    // 잠금 해제으로 정렬
    //============================================================================
    public void OnClickLock()
    {
        // The Lock type sorts with the comparer stored under key 8.
        SortStaffs(TeamManage.PlayerInven.StaffSortType.Lock);
        RefreshSort(staffs);
    }

}
