/*
 * Builds a scrollable grid of lineup player cards, plus a manager card and a coach card, for a
 * pitcher or batter view. Initialize must run first: it creates the card pool, the player list and
 * the two staff cards. Each Apply overload clears the previous cards through ClearPool, then takes
 * one pooled card per player and fills it with that player's record. It marks cards whose play
 * style matches the manager's style, and gives the last card an end line instead of a normal line.
 * It then fills the staff cards through ApplyStaff and sets the manager and coach line indicators.
 * Card click and press events are forwarded by uID to the public onClickCard and onPressCard
 * delegates.
 */
using System.Collections.Generic;
using UnityEngine;

public class LineupViewPlayerListUI : UIBase
{
    public dgOnUIEventArg1 onClickCard;
    public dgOnUIEventArg1 onPressCard;

    [SerializeField] UIScrollView uiScrollView;
    [SerializeField] UIGrid uiGrid;

    [SerializeField] LineupViewCardItemUI cardPrefab;
    [SerializeField] TeamManageStaffCardItem staffCardPrefab;

    [SerializeField] GameObject go_Manager;
    [SerializeField] GameObject go_Coach;

    [Header("Line")]
    [SerializeField] GameObject go_Manager_Line_On;
    [SerializeField] GameObject go_Manager_Line_Off;

    [SerializeField] GameObject go_Coach_Line_On;
    [SerializeField] GameObject go_Coach_Line_Off;

    /// <summary>
    /// Pool that supplies card objects under uiGrid; created in Initialize and emptied by
    /// ClearPool.
    /// </summary>
    GameObjectPool goPool;

    /// <summary>
    /// Created once from staffCardPrefab and reused across Apply calls; null if the prefab is
    /// unassigned.
    /// </summary>
    TeamManageStaffCardItem staff_Manager;
    TeamManageStaffCardItem staff_Coach;

    /// <summary>
    /// Cards keyed by their uniqueID; stays null until the first Apply, so ClearPool only runs once
    /// this exists.
    /// </summary>
    public Dictionary<int, LineupViewCardItemUI> dicCardList { get; private set; }
    /// <summary>
    /// Players in the order their cards were added; players whose pooled object or card component
    /// was missing are not included.
    /// </summary>
    public List<PlayerBase> lstPlayers { get; private set; }

    StaffManager staffMgr { get { return StaffManager.Inst; } }

    public override void Init()
    {
        base.Init();
        // The bool result of Initialize is discarded here, so a missing cardPrefab is seen only in
        // the error log.
        Initialize();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public bool Initialize()
    {
        if (cardPrefab == null)
        {
            Debug.LogError("Prefab is Not Assigned");
            return false;
        }

        lstPlayers = new List<PlayerBase>();

        // The null checks on staff_Manager and staff_Coach below keep repeated Initialize calls
        // from adding more staff cards.
        goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(cardPrefab)), 15, 5);

        if (staffCardPrefab != null)
        {
            if (staff_Manager == null) staff_Manager = Instantiate(staffCardPrefab, go_Manager.transform);
            if (staff_Coach == null) staff_Coach = Instantiate(staffCardPrefab, go_Coach.transform);
        }

        return true;
    }

    public void ClearPool()
    {
        // Children are returned to the pool; the grid is flagged for repositioning only when
        // Remove reports that something changed.
        if(goPool.Remove(uiGrid.gameObject))
        {
            uiGrid.repositionNow = true;
        }

        dicCardList.Clear();
        lstPlayers.Clear();

        // The staff cards are only hidden here; SetStaffCard shows them again on the next Apply.
        if (staff_Manager != null) staff_Manager.SetActive(false);
        if (staff_Coach != null) staff_Coach.SetActive(false);
    }

    public void Apply(LineupBoxSetInfo setInfo, List<PlayerBase> pList, List<StaffBase> staffList, Season.Team team, bool bClickable)
    {
        if (dicCardList != null)
        {
            ClearPool();
        }
        else
        {
            dicCardList = new Dictionary<int, LineupViewCardItemUI>();
        }

        if (pList == null)
        {
            Debug.LogError("pMgr is NULL");
            return;
        }

        // Example: for players with uniqueIDs 7, 3, 12, tempStarterNo becomes 12, so only the card
        // for 12 gets SetEndLine. An empty list leaves it at 0.
        int tempStarterNo = 0;
        if (pList != null && pList.Count > 0)
        {
            tempStarterNo = pList[pList.Count - 1].uniqueID;
        }

        StaffBase staffSkillInfo = null;

        // If several managers are listed, the last non-null one is used for style matching.
        foreach (StaffBase tStaff in staffList)
        {
            if (tStaff != null && tStaff.staffPosition == Staff.Position.Manager)
            {
                staffSkillInfo = tStaff;
            }
        }

        foreach (var pb in pList)
        {
            GameObject go = goPool.AddChild(uiGrid.gameObject);

            if (go != null)
            {
                LineupViewCardItemUI card = go.GetComponent<LineupViewCardItemUI>();

                if (card != null)
                {
                    bool bSelectType = setInfo.isPitcherType;

                    bool bLinePlayer = false;

                    if (staffSkillInfo != null)
                    {
                        // Example: if the manager's staffStyle equals this player's playStyle, the
                        // card's line is drawn on; with no manager, every card gets false.
                        if (staffSkillInfo.staffStyle == pb.playStyle)
                        {
                            bLinePlayer = true;
                        }
                    }

                    if (bSelectType)
                    {
                        // Records come from the team's season record with 0 as the second
                        // argument. This overload always passes true as the season flag to
                        // card.Apply.
                        LineupView.PitcherInfo pInfo = new LineupView.PitcherInfo(pb, pb.pitcherIndex, team.recordInfo.FindPitcherRecord(pb.uniqueID, 0), setInfo.starterNo);
                        card.Apply(setInfo, pInfo, true, bClickable);
                    }
                    else
                    {
                        LineupView.BatterInfo bInfo = new LineupView.BatterInfo(pb, pb.batterIndex, team.recordInfo.FindBatterRecord(pb.uniqueID, 0));
                        card.Apply(setInfo, bInfo, true, bClickable);
                    }

                    card.SetSelected(setInfo);
                    card.onClickCard = OnClickCard;
                    card.onPressCard = OnPressCard;

                    if (pb.uniqueID != tempStarterNo)
                    {
                        card.SetLine(bLinePlayer);
                    }
                    else
                    {
                        card.SetEndLine(bLinePlayer);
                    }

                    // Dictionary.Add throws if two cards share a uniqueID, so duplicate players in
                    // pList stop the loop partway.
                    dicCardList.Add(card.uniqueID, card);

                    lstPlayers.Add(pb);
                }
            }

            // Repositioning runs after every player, including ones whose card could not be set
            // up.
            uiGrid.Reposition();
        }

        uiScrollView.ResetPosition();

        // The loop body runs exactly once, so ApplyStaff is called a single time after the cards
        // are built.
        while(true)
        {
            ApplyStaff(staffList, setInfo.isPitcherType);
            break;
        }
    }

    /// <summary>
    /// Same flow as the other overload, but each record is looked up by uID in the given
    /// TeamRecord. The caller's bSeason flag is passed through to each card.
    /// </summary>
    public void Apply(LineupBoxSetInfo setInfo, List<PlayerBase> pList, List<StaffBase> staffList, TeamRecord tRecord, bool bSeason, bool bClickable)
    {
        if (dicCardList != null)
        {
            ClearPool();
        }
        else
        {
            dicCardList = new Dictionary<int, LineupViewCardItemUI>();
        }

        if (pList == null)
        {
            Debug.LogError("pMgr is NULL");
            return;
        }

        int tempStarterNo = 0;
        if (pList != null && pList.Count > 0)
        {
            tempStarterNo = pList[pList.Count - 1].uniqueID;
        }

        StaffBase staffSkillInfo = null;

        foreach (StaffBase tStaff in staffList)
        {
            if (tStaff != null && tStaff.staffPosition == Staff.Position.Manager)
            {
                staffSkillInfo = tStaff;
            }
        }

        foreach (var pb in pList)
        {
            GameObject go = goPool.AddChild(uiGrid.gameObject);

            if (go != null)
            {
                LineupViewCardItemUI card = go.GetComponent<LineupViewCardItemUI>();

                if (card != null)
                {
                    bool bSelectType = setInfo.isPitcherType;

                    if (bSelectType)
                    {
                        PitcherRecord pRecord = null;

                        if (tRecord != null && tRecord.pitcherRecords != null)
                        {
                            // pRecord stays null when tRecord, its list, or a matching uID is
                            // missing; PitcherInfo is built with the null record.
                            pRecord = tRecord.pitcherRecords.Find(rec => rec.uID == pb.uniqueID);
                        }

                        LineupView.PitcherInfo pInfo = new LineupView.PitcherInfo(pb, pb.pitcherIndex, pRecord, setInfo.starterNo);
                        card.Apply(setInfo, pInfo, bSeason, bClickable);
                    }
                    else
                    {
                        BatterRecord bRecord = null;

                        if (tRecord != null && tRecord.batterRecords != null)
                        {
                            // Same lookup for batters; a missing record leaves bRecord null.
                            bRecord = tRecord.batterRecords.Find(rec => rec.uID == pb.uniqueID);
                        }

                        LineupView.BatterInfo bInfo = new LineupView.BatterInfo(pb, pb.batterIndex, bRecord);
                        card.Apply(setInfo, bInfo, bSeason, bClickable);
                    }

                    card.SetSelected(setInfo);

                    card.onClickCard = OnClickCard;
                    card.onPressCard = OnPressCard;

                    // Unlike the first overload, the style match is computed after the card is
                    // applied; the result is the same.
                    bool bLinePlayer = false;

                    if (staffSkillInfo != null)
                    {
                        if (staffSkillInfo.staffStyle == pb.playStyle)
                        {
                            bLinePlayer = true;
                        }
                    }

                    if (pb.uniqueID != tempStarterNo)
                    {
                        card.SetLine(bLinePlayer);
                    }
                    else
                    {
                        card.SetEndLine(bLinePlayer);
                    }

                    dicCardList.Add(card.uniqueID, card);

                    lstPlayers.Add(pb);
                }
            }

            uiGrid.Reposition();
        }

        uiScrollView.ResetPosition();

        while(true)
        {
            ApplyStaff(staffList, setInfo.isPitcherType);
            break;
        }
    }

    private void ApplyStaff(List<StaffBase> staffs, bool bPitcher)
    {
        int i = 0;

        StaffBase manager = null;
        StaffBase coach = null;

        // Null entries are skipped. The last manager wins, and the coach slot takes the last
        // pitcher coach when bPitcher is set, otherwise the last batter coach.
        while (true)
        {
            if (i >= staffs.Count)
                break;

            if (staffs[i] == null)
            {
                i++;
                continue;
            }

            if (staffs[i].staffPosition == Staff.Position.Manager)
                manager = staffs[i];
            else if (staffs[i].staffPosition == Staff.Position.Pitcher && bPitcher)
                coach = staffs[i];
            else if (staffs[i].staffPosition == Staff.Position.Batter && !bPitcher)
                coach = staffs[i];

            i++;
        }

        // A null manager or coach is still passed on, so the staff card is shown and applied with
        // null staff.
        ApplyManagerStaff(manager);
        ApplyCoachStaff(coach, bPitcher);
        ApplyLine(manager, coach);
    }

    private void ApplyManagerStaff(StaffBase staff)
    {
        SetStaffCard(staff, Staff.Position.Manager, staff_Manager);
    }

    /// <summary>
    /// The coach card's position label follows the view type, matching the coach selection in
    /// ApplyStaff.
    /// </summary>
    private void ApplyCoachStaff(StaffBase staff, bool bPitcher)
    {
        Staff.Position position;

        if (bPitcher)
        {
            position = Staff.Position.Pitcher;
        }
        else
        {
            position = Staff.Position.Batter;
        }

        SetStaffCard(staff, position, staff_Coach);
    }

    /// <summary>
    /// The coach line depends on the manager: without a manager both lines are off whatever the
    /// coach is. Example: manager style A with coach style A turns both lines on; with coach style
    /// B only the manager line is on.
    /// </summary>
    public void ApplyLine(StaffBase manager, StaffBase coach)
    {
        if (manager == null)
        {
            UIUtil.SetActive(go_Manager_Line_On, false);
            UIUtil.SetActive(go_Manager_Line_Off, true);
            UIUtil.SetActive(go_Coach_Line_On, false);
            UIUtil.SetActive(go_Coach_Line_Off, true);
            return;
        }

        UIUtil.SetActive(go_Manager_Line_On, true);
        UIUtil.SetActive(go_Manager_Line_Off, false);

        if (coach == null)
        {
            UIUtil.SetActive(go_Coach_Line_On, false);
            UIUtil.SetActive(go_Coach_Line_Off, true);
            return;
        }

        if (manager.staffStyle == coach.staffStyle)
        {
            UIUtil.SetActive(go_Coach_Line_On, true);
            UIUtil.SetActive(go_Coach_Line_Off, false);
        }
        else
        {
            UIUtil.SetActive(go_Coach_Line_On, false);
            UIUtil.SetActive(go_Coach_Line_Off, true);
        }
    }

    private void SetStaffCard(StaffBase staffBase, Staff.Position position, TeamManageStaffCardItem cardUI)
    {
        // cardUI is null when staffCardPrefab was unassigned at Initialize; the card is then
        // skipped with an error log.
        if (cardUI == null)
        {
            Debug.LogErrorFormat("{0}에서 감독 카드를 구성할 수 없습니다. Position : {1}", name, position);
            return;
        }

        // The card is activated before Init and Apply, and the position is set last after the
        // staff data.
        cardUI.SetActive(true);
        cardUI.Init();
        cardUI.Apply(staffBase);
        cardUI.SetPosition(position);
    }

    /// <summary>
    /// Refreshes only the selection state of the current cards, without rebuilding them; does
    /// nothing before the first Apply.
    /// </summary>
    public void SetSelectActive(LineupBoxSetInfo setInfo)
    {
        if (dicCardList != null)
        {
            foreach (var card in dicCardList)
            {
                card.Value.SetSelected(setInfo);
            }
        }
    }

    /// <summary>
    /// Each card's callback is routed here in Apply; nothing happens if no outside handler is
    /// assigned.
    /// </summary>
    public void OnClickCard(int uID)
    {
        if (onClickCard != null)
            onClickCard(uID);
    }

    /// <summary>
    /// Press events follow the same path as clicks, using the separate onPressCard delegate.
    /// </summary>
    public void OnPressCard(int uID)
    {
        if (onPressCard != null)
            onPressCard(uID);
    }
}
