/*
 * Builds a scrollable lineup of pooled player cards, plus one manager card and one coach card, and
 * turns connecting-line objects on or off by comparing staff and player styles. Init calls
 * Initialize, which creates the card pool, the player list and the two staff cards. Apply needs
 * that setup first. Each Apply clears the previous cards, adds one card per player to the grid,
 * repositions the layout, then fills the staff cards and lines from StaffManager for the roster
 * number. Card clicks and presses come back through OnClickCard and OnPressCard and reach the
 * public delegates with the card's unique ID.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 라인업 리스트UI컨트롤 스크립트
/// </summary>
public class AuctionLineupListUI : UIBase
{
    #region UIScrollView Variables
    /// <summary>
    /// 스크롤뷰
    /// </summary>
    #endregion
    [SerializeField] private UIScrollView uiScrollView;
    #region UIGrid Variables
    /// <summary>
    /// 프리팹이 자동배열되는 그리드
    /// </summary>
    #endregion
    [SerializeField] private UIGrid uiGrid;

    #region Card Variables
    /// <summary>
    /// 선수 카드 프리팹
    /// </summary>
    #endregion
    [SerializeField] private AuctionLineupCardItemUI cardPrefab;
    /// <summary>
    /// 스태프 카드 프리팹
    /// </summary>
    [SerializeField] private TeamManageStaffCardItem staffCardPrefab;
    /// <summary>
    /// 감독 게임오브젝트
    /// </summary>
    #region Staff Variables
    #endregion
    [SerializeField] private GameObject go_Manager;
    /// <summary>
    /// Parent object that receives the instantiated coach staff card.
    /// </summary>
    [SerializeField] private GameObject go_Coach;
    #region Line Variables
    /// <summary>
    /// 엔드라인, 엔드라인이 아닌거 게임오브젝트 가지고 있음
    /// </summary>
    #endregion
    [SerializeField, Header("Line")] private GameObject go_Manager_Line_On;
    /// <summary>
    /// ApplyLine always leaves exactly one object of each On/Off pair active.
    /// </summary>
    [SerializeField] private GameObject go_Manager_Line_Off;
    [SerializeField] private GameObject go_Coach_Line_On;
    [SerializeField] private GameObject go_Coach_Line_Off;

    /// <summary>
    /// Invoked with a card's unique ID when any lineup card is clicked; when it is null, the event
    /// is ignored.
    /// </summary>
    public dgOnUIEventArg1 onClickCard;
    public dgOnUIEventArg1 onPressCard;

    /// <summary>
    /// Created in Initialize; ClearPool and Apply use it without a null check.
    /// </summary>
    private GameObjectPool goPool;
    /// <summary>
    /// Instantiated once under go_Manager. It stays null when staffCardPrefab is unset, and
    /// SetStaffCard then logs an error instead of filling it.
    /// </summary>
    private TeamManageStaffCardItem staff_Manager;
    private TeamManageStaffCardItem staff_Coach;

    /// <summary>
    /// 키가 카드 고유ID, 밸류가 카드 인스턴스
    /// </summary>
    public Dictionary<int, AuctionLineupCardItemUI> dicCardList { get; private set; }
    /// <summary>
    /// Holds only the players whose card had the card component, in pList order, so it can be
    /// shorter than the list passed to Apply.
    /// </summary>
    public List<PlayerBase> lstPlayers { get; private set; }

    /// <summary>
    /// Looks up the singleton on every access rather than caching it.
    /// </summary>
    private StaffManager staffMgr { get { return Singleton<StaffManager>.Inst; } }

    #region Init & Clear
    public override void Init()
    {
        base.Init();
        Initialize();
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion


    #region Initialize
    /// <summary>
    /// 초기화 함수
    /// </summary>
    public bool Initialize()
    {
        // Without a prefab, Initialize returns false before creating the pool or the player list.
        if (cardPrefab == null)
        {
            Debug.LogError("[AuctionLineupListUI] CardPrefab is Null");
            { return false; }
        }

        lstPlayers = new List<PlayerBase>();

        goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(cardPrefab)), 15, 2);

        if (staffCardPrefab != null)
        {
            // The null checks stop a repeated Initialize from stacking duplicate staff cards.
            if (staff_Manager == null)
                staff_Manager = Instantiate(staffCardPrefab, go_Manager.transform);
            if (staff_Coach == null)
                staff_Coach = Instantiate(staffCardPrefab, go_Coach.transform);
        }

        return true;
    }

    /// <summary>
    /// 스크롤뷰, 그리드 찾음
    /// 각각 라인업 리스트가 어떻게 들어갈 지 결정하는 그리드
    /// 라인업 리스트가 Vertical이라 그리드는 Sorting Horizontal해야 하는 상태
    /// </summary>
    public void FindUIs()
    {
        // Replaces the serialized references with children found by their configured names.
        uiScrollView = GameObjectUtil.FindChildComponentByName<UIScrollView>(gameObject, AuctionStaticString.AuctionLineupListScrollView);
        uiGrid = GameObjectUtil.FindChildComponentByName<UIGrid>(gameObject, AuctionStaticString.AuctionLineupListGrid);
    }
    #endregion


    #region ClearPool
    /// <summary>
    /// 부모의 자식을 풀에 전달, 각 리스트 초기화
    /// </summary>
    public void ClearPool()
    {
        // The staff cards are hidden, and a grid reposition is forced, only when goPool.Remove
        // reports true.
        if (goPool.Remove(uiGrid.gameObject))
        {
            if (staff_Manager != null)
                staff_Manager.SetActive(false);
            if (staff_Coach != null)
                staff_Coach.SetActive(false);

            //UIGrid 활성화 시 UIGrid.Reposition()이 호출되지 않음
            //강제 호출
            uiGrid.repositionNow = true;
        }

        // dicCardList must already exist here; Apply only calls ClearPool after the dictionary has
        // been created.
        dicCardList.Clear();

        lstPlayers.Clear();
    }
    #endregion


    #region Apply
    /// <summary>
    /// 실제 데이터의 라인업 리스트를 읽어와 UI 조정
    /// </summary>
    public void Apply(LineupBoxSetInfo setInfo, List<PlayerBase> pList)
    {
        List<StaffBase> staffList;
        bool isSameStyle;
        int endUID;

        // The first Apply creates the dictionary. Later calls first remove the previous cards.
        if (dicCardList == null)
            dicCardList = new Dictionary<int, AuctionLineupCardItemUI>();
        else
            ClearPool();

        // This check runs after the clear, so a null list leaves the lineup empty and the staff
        // cards and lines are not refreshed.
        if (pList == null)
        {
            Debug.LogError("[AuctionLineupListUI] Team Roster 정보 에러!");
            return;
        }

        // The last entry marks the end of the lineup. An empty list has no end card.
        endUID = pList.Count > 0 ? pList[pList.Count - 1].uniqueID : 0;

        //감독과 선수가 같은 스타일인지 확인
        staffList = staffMgr.GetRosterManager(setInfo.rosterNo);
        // True only when both lists are non-empty and the first staff's staffStyle equals the
        // first player's playStyle. If the staff list is empty, it is false whatever the players
        // are.
        isSameStyle = staffList != null && staffList.Count > 0 && pList.Count > 0 ? staffList[0].staffStyle == pList[0].playStyle : false;

        foreach (var player in pList)
        {
            GameObject goCard = goPool.AddChild(uiGrid.gameObject);
            AuctionLineupCardItemUI selCommonUI;

            selCommonUI = goCard.GetComponent<AuctionLineupCardItemUI>();
            if (selCommonUI == null)
            {
                // A card without the component is destroyed rather than returned to the pool, and
                // its player is skipped.
                Destroy(goCard);
                Debug.LogError("[AuctionLineupListUI] 선수 카드를 찾을 수 없음!");
                continue;
            }

            //라인업 리스트에 데이터 추가
            lstPlayers.Add(player);

            selCommonUI.onClickCard = OnClickCard;
            selCommonUI.onPressCard = OnPressCard;
            // Every card gets SetEndLine. Only a card whose player uniqueID equals endUID also
            // gets SetLine, so duplicate IDs would mark more than one card.
            selCommonUI.SetEndLine(isSameStyle);

            if (player.uniqueID == endUID)
                selCommonUI.SetLine(isSameStyle);

            // The key is read from the card before Init and Apply run for this player.
            // Dictionary.Add throws if the key is already present.
            dicCardList.Add(selCommonUI.uniqueID, selCommonUI);

            // Init resets the card, Apply binds this player, and SetSelected then marks it against
            // the current selection.
            selCommonUI.Init();
            selCommonUI.Apply(setInfo, player);
            selCommonUI.SetSelected(setInfo);
        }

        //grid와 scrollview 조정
        uiGrid.Reposition();
        // Runs after Reposition so the scroll view resets against the new grid layout.
        uiScrollView.ResetPosition();

        // Staff cards and lines are refreshed even when pList is empty.
        ApplyManagerStaff(setInfo.rosterNo);
        ApplyCoachStaff(setInfo.isPitcherType, setInfo.rosterNo);
        ApplyLine(setInfo);
    }

    private void ApplyManagerStaff(int rosterNo)
    {
        List<StaffBase> lstStaff = staffMgr.GetRosterManager(rosterNo);

        // A null list logs an error and leaves the manager card in whatever state ClearPool left
        // it.
        if (lstStaff == null)
        {
            Debug.LogErrorFormat("[AuctionLineupListUI] StaffManager has no manager list!\nrosterNo : {0}", rosterNo);
            return;
        }

        if (lstStaff.Count > 1)
            DevLog.Write("[AuctionLineupListUI] There is multiple manager on list!!", LOG_LEVEL.WARNING);


        // Only the first manager is shown. An empty list passes null to the card's Apply.
        SetStaffCard(lstStaff.Count > 0 ? lstStaff[0] : null, Staff.Position.Manager, staff_Manager);       
    }

    private void ApplyCoachStaff(bool isPitcher, int rosterNo)
    {
        List<StaffBase> lstStaff = null;

        // The coach list comes from the pitcher or batter roster, chosen by isPitcher.
        if (isPitcher)
            lstStaff = staffMgr.GetRosterPitcher(rosterNo);
        else
            lstStaff = staffMgr.GetRosterBatter(rosterNo);

        if (lstStaff == null)
        {
            Debug.LogErrorFormat("[AuctionLineupListUI] Cannot find staff list\nrosterNo : {0}\nisPitcher : {1}", rosterNo, isPitcher.ToString());
            return;
        }

        if (lstStaff.Count > 1)
            DevLog.Write("[AuctionLineupListUI] There is multiple pitcher on list!!");

        SetStaffCard(lstStaff.Count > 0 ? lstStaff[0] : null, isPitcher ? Staff.Position.Pitcher : Staff.Position.Batter, staff_Coach);
    }

    /// <summary>
    /// With no manager, both lines are off. With a manager and a coach of the same staffStyle, both
    /// are on. Otherwise the manager line is on and the coach line is off.
    /// </summary>
    public void ApplyLine(LineupBoxSetInfo setInfo)
    {
        List<StaffBase> lstManager = staffMgr.GetRosterManager(setInfo.rosterNo);
        List<StaffBase> lstCoach;

        if (lstManager != null && lstManager.Count > 0)
        {
            UIUtil.SetActive(go_Manager_Line_On, true);
            UIUtil.SetActive(go_Manager_Line_Off, false);

            if (setInfo.isPitcherType)
                lstCoach = staffMgr.GetRosterPitcher(setInfo.rosterNo);
            else
                lstCoach = staffMgr.GetRosterBatter(setInfo.rosterNo);

            if (lstCoach != null && lstCoach.Count > 0)
            {
                // Only the first manager and the first coach are compared.
                if (lstManager[0].staffStyle == lstCoach[0].staffStyle)
                {
                    UIUtil.SetActive(go_Coach_Line_On, true);
                    UIUtil.SetActive(go_Coach_Line_Off, false);
                }
                else
                {
                    UIUtil.SetActive(go_Coach_Line_On, false);
                    UIUtil.SetActive(go_Coach_Line_Off, true);
                } // if (lstManager[0].staffStyle == lstCoach[0].staffStyle)
            }
            else
            {
                UIUtil.SetActive(go_Coach_Line_On, false);
                UIUtil.SetActive(go_Coach_Line_Off, true);
            } // if (lstCoach != null && lstCoach.Count > 0)
        }
        else
        {
            UIUtil.SetActive(go_Manager_Line_On, false);
            UIUtil.SetActive(go_Manager_Line_Off, true);
            UIUtil.SetActive(go_Coach_Line_On, false);
            UIUtil.SetActive(go_Coach_Line_Off, true);

        }// if (lstManager != null && lstManager.Count > 0)


    }

    private void SetStaffCard(StaffBase staffBase, Staff.Position position, TeamManageStaffCardItem cardUI)
    {
        // This is null when staffCardPrefab was missing at Initialize.
        if (cardUI == null)
        {
            Debug.LogErrorFormat("[AuctionLineupListUI] card UI is null\nposition : {0}", position.ToString());
            return;
        }

        // Activating the card first matters because ClearPool may have hidden it.
        cardUI.SetActive(true);
        cardUI.Init();
        cardUI.Apply(staffBase);
        cardUI.SetPosition(position);
    }
    #endregion

    /// <summary>
    /// 라인업 리스트에 선수 최신 순서에 따라 선택되었다 표시
    /// </summary>
    public void SetSelectActive(LineupBoxSetInfo setInfo)
    {
        // Before the first Apply, the dictionary is null and nothing is marked.
        if (dicCardList != null)
        {
            foreach (var item in dicCardList)
                item.Value.SetSelected(setInfo);
        }
    }

    #region Card Common Event Methods
    /// <summary>
    /// Assigned to every card in Apply; it forwards the ID to onClickCard.
    /// </summary>
    public void OnClickCard(int uID)
    {
        if (onClickCard != null)
            onClickCard.Invoke(uID);
    }

    public void OnPressCard(int uID)
    {
        if (onPressCard != null)
            onPressCard.Invoke(uID);
    }
    #endregion
}
