using System;
using System.Collections.Generic;
using UnityEngine;
using Staff;

/// <summary>
/// Trade screen for spare managers or coaches: keeps the unassigned staff of one type, a set of
/// picked staff that all share one grade, and the current filter and sort.
/// </summary>
public class StaffTradeUI : UIBase
{
    public System.Action<List<int>, byte[], long, byte>    onClickStaffTrade;

    [SerializeField]
    private StaffTradeRosterListUI  uiRoster;
    [SerializeField]
    private StaffTradeTargetListUI  uiTarget;
    [SerializeField]
    private PlayerTradeSortUI       uiSort;
    [SerializeField]
    private StaffTradeInfoUI        uiInfo;

    List<StaffBase> rosterStaffs                    = new List<StaffBase>();                                    // 명패 스태프 리스트
    List<StaffBase> targetStaffs                    = new List<StaffBase>();                                    // 매물 스태프 리스트

    TeamManage.StyleFilterType      filterType      = TeamManage.StyleFilterType.All;                           // 색상 필터
    TeamManage.StaffSortType        sortType        = TeamManage.StaffSortType.HighGrade;                       // 정렬 타입
    Trade.StateType                 stateType       = Trade.StateType.Manager;                                  // 매물 타입

    int                             tradeMaxCount   = StaffTradeCountTBL.MAX_COUNT;                             // 매물 최대 갯수
    int                             tradeMinCount   = StaffTradeCountTBL.MIN_COUNT;                             // 매물 최소 갯수

    public override void Init()
    {
        base.Init();

        if (null != uiRoster)
        {
            uiRoster.Init();
            uiRoster.onClickCard    = OnClick_RosterCard;
        }

        if (null != uiTarget)
        {
            uiTarget.Init();
            uiTarget.onClickCard    = OnClick_TargetCard;
            uiTarget.onClickCancel  = OnClick_Cancel;
            uiTarget.onClickAutoSelect = OnClick_AutoSelect;
        }

        if (null != uiSort)
        {
            uiSort.onClickFilter    = OnClick_Filter;
            uiSort.onClickSort      = OnClick_Sort;

            uiSort.Init(stateType);
        }

        if (null != uiInfo)
        {
            uiInfo.Init();
            uiInfo.onClickStaffTrade = OnClick_StaffTrade;
        }
    }

    public override void Clear()
    {
        base.Clear();

        ClearData();

        if (null != uiRoster)
            uiRoster.Clear();
    }

    public override bool Shuts()
    {
        return false;
    }

    void ClearData()
    {
        rosterStaffs.Clear();
        targetStaffs.Clear();
    }

    /// <summary>
    /// 트레이드 UI 적용
    /// </summary>
    /// <param name="type">매물 타입</param>
    public void Apply(Trade.StateType type)
    {
        // Picks from the previous type must not carry over, so both lists are emptied before the
        // new type is loaded.
        ClearData();

        // Set the field before SetStaffList, because that method reads the field and ignores its
        // own argument.
        stateType   = type;

        SetStaffList(stateType);

        ApplyRosterUI();
        ApplyTargetUI();
        uiInfo.Apply(stateType);
        // With no spare staff of this type, sorting and filtering are disabled.
        uiSort.SetEnable(0 < rosterStaffs.Count);
    }

    /// <summary>
    /// Roster UI 적용
    /// </summary>
    void ApplyRosterUI()
    {
        uiRoster.Apply(GetRosterStaffList(), stateType);
    }

    /// <summary>
    /// Target UI 적용 
    /// </summary>
    void ApplyTargetUI()
    {
        uiTarget.Apply(rosterStaffs.Count);
    }
    
    /// <summary>
    /// 명패에 카드 적용
    /// </summary>
    /// <param name="UID">스태프 고유 ID</param>
    void ApplyRosterCard(int UID)
    {
        // Clicks give only a UID; a UID not in the roster does nothing.
        StaffBase staff = GetRosterStaffBase(UID);

        if (null == staff)
            return;

        // All picked staff must share the grade of the first pick; other grades are ignored.
        if (false == CheckTargetListGrade(staff.grade))
            return;

        // 선택한 스태프 정보 가지기
        SetTargetList(staff);
        uiTarget.SetCardUI(targetStaffs);

        uiRoster.SetSelectCard(UID);
        uiInfo.SetInfoUI(targetStaffs);

        // The first pick fixes the grade, so the roster hides every other grade from then on.
        if (1 == targetStaffs.Count && null != targetStaffs[0])
            uiRoster.SetBlindCard(targetStaffs[0].grade);

        // Once the last pick is removed, the roster card state is reset and every grade can be
        // chosen again.
        if (0 >= targetStaffs.Count)
            uiRoster.InitCardUI();
    }

    /// <summary>
    /// 자동 선택 적용
    /// </summary>
    /// <param name="grade">블라인드 적용</param>
    void ApplyAutoSelect(byte grade)
    {
        for(int i = 0; i < targetStaffs.Count; i++)
        {
            uiRoster.SetSelectCard(targetStaffs[i].uniqueID);
        }

        uiRoster.SetBlindCard(grade);
        uiTarget.SetCardUI(targetStaffs);
        uiInfo.SetInfoUI(targetStaffs);
    }

    /// <summary>
    /// 스태프 리스트 적용
    /// </summary>
    /// <param name="type">매물 타입</param>
    void SetStaffList(Trade.StateType type)
    {
        if (Trade.StateType.Manager == stateType)
            rosterStaffs = Singleton<StaffManager>.Inst.GetNonRosterManagers();
        else if (Trade.StateType.Coach == stateType)
            rosterStaffs = Singleton<StaffManager>.Inst.GetNonRosterCoachs();
    }

    /// <summary>
    /// 선택한 스태프 리스트 적용
    /// </summary>
    /// <param name="staff">스태프</param>
    void SetTargetList(StaffBase staff)
    {
        if (null == staff)
            return;
        
        // A click toggles the pick: a staff already picked is removed, otherwise a clone is added.
        if (true == GetTargetListValid(staff.uniqueID))
            targetStaffs.Add(staff.Clone());
    }

    /// <summary>
    /// 선택한 스태프 리스트 체크
    /// </summary>
    /// <param name="UID">스태프 고유 ID</param>
    bool GetTargetListValid(int UID)
    {
        // 타켓 리스트가 있을 경우 가지고 있으면 삭제
        for (int i = 0; i < targetStaffs.Count; i++)
        {
            if(UID == targetStaffs[i].uniqueID)
            {
                // The method returns right after removing, so the index shift from the removal is
                // never reached.
                targetStaffs.Remove(targetStaffs[i]);

                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 정렬된 스태프 리스트 가져오기
    /// </summary>
    List<StaffBase> GetRosterStaffList()
    {
        List<StaffBase> staffs = new List<StaffBase>();

        for (int i = 0; i < rosterStaffs.Count; i++)
        {
            if (TeamManage.StyleFilterType.All == filterType)
            {
                // With ALL, the returned list is rosterStaffs itself, so the sort below reorders
                // the roster in place. An empty roster skips the loop and returns a new empty
                // list.
                staffs = rosterStaffs;
                break;
            }

            if (GetPlayStyle(filterType) != rosterStaffs[i].staffStyle) continue;
            
            staffs.Add(rosterStaffs[i]);
        }

        SortStaffList(sortType, staffs);

        return staffs;
    }

    /// <summary>
    /// 스태프 리스트 가져오기
    /// </summary>
    /// <param name="UID">스태프 고유 ID</param>
    StaffBase GetRosterStaffBase(int UID)
    {
        for (int i = 0; i < rosterStaffs.Count; i++)
        {
            // 스태프의 UID 검사
            if (UID != rosterStaffs[i].uniqueID)
                continue;

            return rosterStaffs[i];
        }

        return null;
    }

    /// <summary>
    /// 자동 선택 등급 가져오기
    /// </summary>
    /// <param name="staffs">스태프 리스트</param>
    byte GetAutoSelectGrade(List<StaffBase> staffs)
    {
        // The list must already be sorted by grade. Returns the first grade whose run of unlocked
        // staff reaches tradeMinCount; if none does, returns the last grade seen. Example with min
        // 3: grades 1,1,2,2,2 return 2; grades 1,1,1,2 return 1.
        byte grade = 0;
        int count = 0;
        if (null == staffs || 0 == staffs.Count)
            return 0;

        // The starting grade comes from the first entry even if it is locked, but only unlocked
        // entries add to the count.
        grade = staffs[0].grade;
        for (int i = 0; i < staffs.Count; i++)
        {
            if (null == staffs[i] || true == staffs[i].isLock)
                continue;

            if (grade != staffs[i].grade)
            {
                if (count >= tradeMinCount)
                    return grade;

                count = 0;
                grade = staffs[i].grade;
            }

            count++;
        }

        return grade;
    }

    /// <summary>
    /// 필터 타입 가져오기
    /// </summary>
    /// <param name="type">필터 타입</param>
    PlayStyle GetPlayStyle(TeamManage.StyleFilterType type)
    {
        switch (type)
        {
            case TeamManage.StyleFilterType.GREEN:  return PlayStyle.GREEN;
            case TeamManage.StyleFilterType.RED:    return PlayStyle.RED;
            case TeamManage.StyleFilterType.YELLOW: return PlayStyle.YELLOW;
            case TeamManage.StyleFilterType.BLUE:   return PlayStyle.BLUE;
        }

        // ALL and any unmapped value give None.
        return PlayStyle.None;
    }

    /// <summary>
    /// 타겟 리스트 등급 체크하기 
    /// </summary>
    /// <param name="grade">등급</param>
    bool CheckTargetListGrade(byte grade)
    {
        // An empty selection accepts any grade.
        if (0 < targetStaffs.Count)
        {
            if (grade != targetStaffs[0].grade)
                return false;
        }
        else
        {
            return true;
        }

        return true;
    }

    /// <summary>
    /// 스태프 리스트 정렬
    /// </summary>
    /// <param name="type">정렬 타입</param>
    /// <param name="staffs">스태프 리스트</param>
    void SortStaffList(TeamManage.StaffSortType type, List<StaffBase> staffs)
    {
        switch (type)
        {
            case TeamManage.StaffSortType.HighGrade:   staffs.Sort(SortByGrade);                               break;          // 내림차순
            case TeamManage.StaffSortType.LowGrade:    staffs.Sort(SortByDeGrade);                             break;          // 오름차순
            case TeamManage.StaffSortType.NewStaff:    staffs.Sort(Staff.StaffUtility.DesCompareByUniqueID);   break;          // 최신 스태프
            case TeamManage.StaffSortType.OldStaff:    staffs.Sort(Staff.StaffUtility.CompareByUniqueID);      break;          // 고참 스태프
        }
    }

    /// <summary>
    /// 등급순 정렬
    /// </summary>
    /// <param name="left">리스트 A</param>
    /// <param name="right">리스트 B</param>
    int SortByGrade(StaffBase left, StaffBase right)
    {
        // 등급으로 비교
        int result = Staff.StaffUtility.CompareByGrade(left, right);
        // Equal grades fall back to the shared tie-break, which ends at the unique ID, so distinct
        // staff get a fixed order.
        if (0 == result)
        {
            result = SortByCommon(left, right);
        }

        return result;
    }

    /// <summary>
    /// 역등급순 정렬
    /// </summary>
    /// <param name="left">리스트 A</param>
    /// <param name="right">리스트 B</param>
    int SortByDeGrade(StaffBase left, StaffBase right)
    {
        // 등급으로 비교
        int result = Staff.StaffUtility.DesCompareByGrade(left, right);
        if (0 == result)
        {
            result = SortByCommon(left, right);
        }

        return result;
    }

    /// <summary>
    /// 공용 정렬
    /// </summary>
    /// <param name="left">리스트 A</param>
    /// <param name="right">리스트 B</param>
    int SortByCommon(StaffBase left, StaffBase right)
    {
        // 실제 포지션
        int result = Staff.StaffUtility.CompareByPosition(left, right);
        // Tie-break order is position, then staff ID, then unique ID.
        if (0 != result)
        {
            return result;
        }

        // 동일 아이템 ID 비교
        result = Staff.StaffUtility.CompareByStaffID(left, right);
        if (0 != result)
        {
            return result;
        }

        // 고유 아이템 ID
        result = Staff.StaffUtility.CompareByUniqueID(left, right);
        if (0 != result)
        {
            return result;
        }

        return (0);
    }

    /// <summary>
    /// 필터 타입 클릭시 호출
    /// </summary>
    /// <param name="type">필터 타입</param>
    public void OnClick_Filter(int type)
    {
        // The int comes from the sort widget and is cast to the enum unchecked.
        filterType = (TeamManage.StyleFilterType)type;

        ApplyRosterUI();
    }

    /// <summary>
    /// 정렬 타입 클릭시 호출
    /// </summary>
    /// <param name="type">정렬 타입</param>
    public void OnClick_Sort(int type)
    {
        sortType = (TeamManage.StaffSortType)type;

        ApplyRosterUI();
    }

    /// <summary>
    /// 명패 카드 클릭시 호출
    /// </summary>
    /// <param name="UID">스태프 고유 ID</param>
    /// <param name="bSelect">선택여부</param>
    public void OnClick_RosterCard(int UID, bool bSelect)
    {
        // When the selection is full, new picks are blocked, but bSelect true still lets a click
        // go through so a picked card can be removed.
        if (tradeMaxCount <= targetStaffs.Count && false == bSelect)
            return;

        ApplyRosterCard(UID);
    }

    /// <summary>
    /// 매물 카드 클릭시 호출
    /// </summary>
    /// <param name="UID">UID</param>
    public void OnClick_TargetCard(int UID)
    {
        // Clicking a picked card always removes it, so it passes bSelect true to get past the
        // full-selection check.
        OnClick_RosterCard(UID, true);
    }

    /// <summary>
    /// 매물 취소 버튼 클릭시 호출
    /// </summary>
    public void OnClick_Cancel()
    {
        targetStaffs.Clear();

        // Clearing the picks also resets the grade hiding on the roster.
        uiRoster.InitCardUI();
        uiInfo.SetInfoUI(targetStaffs);
        uiTarget.Apply(rosterStaffs.Count);
    }

    /// <summary>
    /// 매물 자동 선택 버튼 클릭시 호출
    /// </summary>
    public void OnClick_AutoSelect()
    {
        byte grade                      = 0;
        // Auto-select starts from an empty selection, so earlier picks are dropped first.
        OnClick_Cancel();
        // Follows the current filter, so auto-select only considers staff that are visible.
        List<StaffBase> staffs          = GetRosterStaffList();

        // Ascending grade order, so GetAutoSelectGrade reaches the lowest qualifying grade first.
        staffs.Sort(SortByDeGrade);

        grade = GetAutoSelectGrade(staffs);

        for (int i = 0; i < staffs.Count; i++)
        {
            if (null == staffs[i])
                continue;

            // Stops at tradeMaxCount even if more staff of the grade are left.
            if (tradeMaxCount <= targetStaffs.Count)
                break;

            // Locked staff are never auto-picked.
            if (grade != staffs[i].grade || true == staffs[i].isLock)
                continue;

            targetStaffs.Add(staffs[i]);
        }

        // Auto-select is kept only if it reaches tradeMinCount; otherwise every pick is dropped
        // and message 941022 is shown.
        if (targetStaffs.Count >= tradeMinCount)
        {
            ApplyAutoSelect(grade);
        }
        else
        {
            OnClick_Cancel();

            MessageUI.Active(941022, -1f, true, false, null, true);
        }
    }

    /// <summary>
    /// 스태프 조각 교환 버튼 클릭시 호출
    /// </summary>
    /// <param name="lstUID">스태프 고유 ID</param>
    /// <param name="lstProb">확률</param>
    /// <param name="costCash">상금</param>
    /// <param name="kindID">매물 타입</param>
    public void OnClick_StaffTrade(List<int> lstUID, byte[] lstProb, long costCash, byte kindID)
    {
        // The incoming UID list is replaced; the request always lists the picked staff in their
        // order of selection.
        lstUID = new List<int>(targetStaffs.Count);

        for (int i = 0; i < targetStaffs.Count; i++)
        {
            lstUID.Add(targetStaffs[i].uniqueID);
        }

        // The incoming kindID is ignored and the current trade type is sent instead.
        if(null != onClickStaffTrade) onClickStaffTrade(lstUID, lstProb, costCash, (byte)stateType);
    }
}
