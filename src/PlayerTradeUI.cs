/*
 * Drives a trade screen where the user picks up to nine non-roster player cards to offer, by hand
 * or by an auto-pick of the lowest-overall cards, and sees a projected overall range for what
 * comes back. Child panels (roster, target, sort, info) are wired to this class's handlers in
 * Init. Each pick goes through SelectCard, which updates m_nTradeSelectInven. Then CalcOverall and
 * Apply_Info refresh the summary. Both the roster source and the sort order pass through the
 * shared lstSort buffer, so the current filterType and sortType persist between calls. The trade
 * button opens a confirmation popup, and the callback from that popup is forwarded through
 * onClickTrade together with the current selection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class PlayerTradeUI : UIBase
{
    public delegate bool dgOnIsEvent();
    /// <summary>
    /// The bool returned by this callback is discarded in OnClick_Back.
    /// </summary>
    public dgOnIsEvent onBackScene;

    public delegate void dgOnClick_Trade(byte offerUp, byte overallUp, byte leagueOption, byte divisionOption, List<int> lstSelectInven = null);
    /// <summary>
    /// Whatever list the caller passes as the last argument, OnClick_Trade always forwards
    /// m_nTradeSelectInven here.
    /// </summary>
    public dgOnClick_Trade onClickTrade;

    [SerializeField]
    PlayerTradeRosterListUI rosterLst;
    [SerializeField]
    PlayerTradeTargetListUI targetLst;
    [SerializeField]
    PlayerTradeSortUI sort;
    [SerializeField]
    PlayerTradeInfoUI info;
    
    TeamManage.PlayerEnchant.PositionFilterType filterType;
    /// <summary>
    /// Unique IDs of the selected cards, capped at nine by SelectCard and kept sorted by descending
    /// overall after each addition.
    /// </summary>
    public List<int> m_nTradeSelectInven = new List<int>();
    /// <summary>
    /// Shared buffer that GetPlayerList fills and returns, so every list handed out is this same
    /// object and is overwritten on the next call.
    /// </summary>
    List<PlayerBase> lstSort = new List<PlayerBase>();
    TeamManage.PlayerEnchant.PlayerSortType sortType = TeamManage.PlayerEnchant.PlayerSortType.LowOverall;

    /// <summary>
    /// Each panel is set up only if it is assigned, and the handlers are connected before the first
    /// Apply. The filter and sort are reset to show all players, lowest overall first.
    /// </summary>
    public override void Init()
    {
        if (rosterLst != null)
        {
            rosterLst.Init();
            UIUtil.SetActive(rosterLst, true);
            rosterLst.dgOnDetail = OnClickPlayerDetail;
            rosterLst.dgOnClickCard = OnClickCard;
        }

        if (targetLst != null)
        {
            targetLst.Init();
            targetLst.Setup();
            UIUtil.SetActive(targetLst, true);
            targetLst.dgOnDetail = OnClickPlayerDetail;
            targetLst.dgOnClickCard = OnClickCard;
            targetLst.onAutoSelect_Three = OnClick_AutoSelectThree;
            targetLst.onAutoSelect_Six = OnClick_AutoSelectSix;
            targetLst.onAutoSelect_Nine = OnClick_AutoSelectNine;
            targetLst.onClearSelelctList = OnClick_ClearSelectList;
        }

        if (sort != null)
        {
            sort.onClickSort = OnClick_Sort;
            sort.onClickFilter = OnClick_Filter;
            sort.Init(Trade.StateType.Player);
            UIUtil.SetActive(sort, true);
        }

        if (info != null)
        {
            info.Init();
            info.onClickTradeBtn = OnClick_TradeBtn;
            UIUtil.SetActive(info, true);
        }

        filterType = TeamManage.PlayerEnchant.PositionFilterType.PosAll;
        sortType = TeamManage.PlayerEnchant.PlayerSortType.LowOverall;
    }

    /// <summary>
    /// The filter and sort choices are left as they are, so the next Apply reuses them.
    /// </summary>
    public override void Clear()
    {
        if (rosterLst != null)
            rosterLst.Clear();

        if (targetLst != null)
            targetLst.Clear();

        if (sort != null)
            sort.Clear();

        if (info != null)
            info.Clear();

        m_nTradeSelectInven.Clear();
        maxOverall = 0;
        minOverall = 0;
    }

    public override bool Shuts()
    {
        return false;
    }

    /// <summary>
    /// Drops any selection and rebuilds the roster from the current filter. It assumes that info
    /// and rosterLst are assigned.
    /// </summary>
    public void Apply()
    {
        m_nTradeSelectInven.Clear();
        info.Clear();
        Apply_RosterList(GetPlayerList(filterType), m_nTradeSelectInven);
    }

    /// <summary>
    /// Refreshes each listed card in place without rebuilding the roster or touching the selection.
    /// </summary>
    public void Adjust()
    {
        List<PlayerBase> lst = GetPlayerList(filterType);

        if (lst == null)
            return;

        foreach (PlayerBase pb in lst)
        {
            AdjustRoster(pb);
        }
    }

    void AdjustRoster(PlayerBase pb)
    {
        rosterLst.Adjust(pb);
    }

    /// <summary>
    /// The player count enables or disables the auto-select buttons. The target panel is emptied
    /// only when there is no selection.
    /// </summary>
    public void Apply_RosterList(List<PlayerBase> lst, List<int> lstSelectPlayer)
    {
        rosterLst.Apply(lst, lstSelectPlayer);
        targetLst.SetEnable_AutoSelectGroup(lst.Count);

        if (lstSelectPlayer.Count <= 0)
            targetLst.Clear();
    }

    public void SetSelected_RosterList(int uid, bool active)
    {
        rosterLst.SetSelected(uid, active);
    }

    public void SetSelectedAll_RosterList(bool active)
    {
        rosterLst.SetSelectedAll(active);
    }

    /// <summary>
    /// Card lookups that fail are still added to the list, as null entries.
    /// </summary>
    public void Apply_TargetList(List<int> lst)
    {
        List<PlayerBase> PlayerBaseLst = new List<PlayerBase>();
        for (int Count = 0; Count < lst.Count; Count++)
        {
            PlayerBaseLst.Add(Manage.Utility.FindPlayerCard(lst[Count]));
        }
        targetLst.Apply(PlayerBaseLst);
    }

    public void Add_TargetList(int uid)
    {
        targetLst.Add(Manage.Utility.FindPlayerCard(uid));
    }

    public void Remove_TargetList(int uid)
    {
        targetLst.Remove(uid);
    }

    /// <summary>
    /// Pushes the number of offers, for example 2 for 7 selected cards, together with the computed
    /// overall range to the info panel.
    /// </summary>
    public void Apply_Info(int suggestCnt, int minOverall, int maxOverall)
    {
        info.Apply(suggestCnt, minOverall, maxOverall);
    }

    public void SetActive_AutoSelectGroup(int selectCount)
    {
        targetLst.SetActive_AutoSelectGroup(selectCount);
    }

    public int totalOverallPoint
    {
        get
        {
            return GetTotalOverallPoint();
        }
    }
    public int minOverall { get; private set; }
    public int maxOverall { get; private set; }

    /// <summary>
    /// Adds up the table points for each selected card's cardKind, skipping IDs that no longer
    /// resolve to a card.
    /// </summary>
    int GetTotalOverallPoint()
    {
        PlayerBase card_temp;
        int totalValue = 0;
        for (int i = 0; i < m_nTradeSelectInven.Count; i++)
        {
            card_temp = Manage.Utility.FindPlayerCard(m_nTradeSelectInven[i]);
            if (card_temp == null)
                continue;
            totalValue += ManageTradePlayerPointTBL.GetPlayerPoint(card_temp.cardKind);
        }
        return totalValue;
    }

    /// <summary>
    /// Every three cards give one offer, using integer division: 8 cards give 2 offers, 2 cards
    /// give 0.
    /// </summary>
    int GetSuggestCnt()
    {
        return m_nTradeSelectInven.Count / 3;
    }

    /// <summary>
    /// The divisor is the full selection count, including entries whose card lookup failed and so
    /// added nothing to the total.
    /// </summary>
    float GetAverageOverall()
    {
        PlayerBase pb;
        float totalOverall = 0;
        for (int i = 0; i < m_nTradeSelectInven.Count; i++)
        {
            pb = Manage.Utility.FindPlayerCard(m_nTradeSelectInven[i]);
            if (pb == null)
                continue;

            totalOverall += GetTradeOverall(pb);
        }

        return totalOverall / m_nTradeSelectInven.Count;
    }

    /// <summary>
    /// Bits 0, 1 and 11 are set in the flag passed to the overall calculation, chosen by whether
    /// the card is a batter or a pitcher.
    /// </summary>
    int GetTradeOverall(PlayerBase pb)
    {
        Bit32Flag flag = new Bit32Flag();
        flag.Active(0);
        flag.Active(1);
        flag.Active(11);
        if (pb.isPitcher == false)
        {
            return pb.playerStatus.GetBatterOverall(flag);
        }
        else
        {
            return pb.playerStatus.GetPitcherOverall(flag);
        }
    }

    /// <summary>
    /// Toggles a card and returns a result code: -1 when the card is not found, 0 when it was
    /// deselected, 1 when it was selected, and 2 when it was refused. A refusal comes from the
    /// nine-card cap, or from a rental or locked card, which also shows a message.
    /// </summary>
    int SelectCard(int nUniqueID)
    {
        PlayerBase pb = Manage.Utility.FindPlayerCard(nUniqueID);
        if (pb == null)
            return -1;

        // Removal is checked before the cap, so a full selection can still drop cards.
        if (m_nTradeSelectInven.Contains(nUniqueID))
        {
            m_nTradeSelectInven.Remove(nUniqueID);
            SetSelected_RosterList(nUniqueID, false);
            return 0;
        }

        if (m_nTradeSelectInven.Count >= 9)
        {
            return 2;
        }

        if (CheckRentalPlayer(pb) == true)
        {
            return 2;
        }

        if (CheckLockPlayer(pb) == true)
        {
            return 2;
        }

        m_nTradeSelectInven.Add(nUniqueID);
        SetSelected_RosterList(nUniqueID, true);
        // The comparer looks each ID up again, which keeps the list in descending overall order.
        m_nTradeSelectInven.Sort(new PlayerOverallCompare());
        return 1;
    }

    bool CheckRentalPlayer(PlayerBase pb)
    {
        if (pb.isRentalCard)
        {
            MessageUI.Active(925743, -1, true, false);

            return true;
        }

        return false;
    }

    bool CheckLockPlayer(PlayerBase pb)
    {
        if (pb.isLock)
        {
            MessageUI.Active(925749, -1, true, false);

            return true;
        }
        return false;
    }

    /// <summary>
    /// Collects the player kinds for the total points, then merges each kind's overall range for
    /// the average overall. A zero minOverall means "unset", and after that the smallest min is
    /// kept. The largest max is always kept. For example, ranges 60–70 and 55–65 give a result of
    /// 55–70.
    /// </summary>
    void CalcOverall()
    {
        minOverall = 0;
        maxOverall = 0;
        List<ManageTradeOfferPlayerKindTBLData> dataList = new List<ManageTradeOfferPlayerKindTBLData>();
        ManageTradeOfferPlayerKindTBL.GetDataList(totalOverallPoint, ref dataList);
        int min = 0;
        int max = 0;
        foreach (ManageTradeOfferPlayerKindTBLData data in dataList)
        {
            min = 0;
            max = 0;
            ManageTradeOfferOverallTBL.GetOverallRange(data.PlayerKind, (int)GetAverageOverall(), ref min, ref max);
            minOverall = (minOverall == 0) ? (min) : (minOverall > min ? min : minOverall);
            maxOverall = (max > maxOverall) ? (max) : (maxOverall);
        }
    }

    /// <summary>
    /// Replaces the selection with the lowest-overall eligible cards under the current filter. It
    /// returns true only when that filter lists no players, and in that case the info panel has
    /// already been reset by the clear.
    /// </summary>
    bool AutoSelect(int autoCnt)
    {
        OnClick_ClearSelectList();

        List<PlayerBase> lst = GetPlayerList(filterType);

        if (lst.Count == 0)
            return true;

        lst.Sort(new PlayerBaseOverallCompare());

        int k = 0;
        foreach (PlayerBase card in lst)
        {
            // The counter advances for every card that SelectCard is asked about, even one it
            // refuses.
            if (autoCnt <= k)
                break;
            if (card.isRentalCard)
                continue;
            if (card.isLock)
                continue;

            SelectCard(card.uniqueID);
            k++;
        }

        Apply_TargetList(m_nTradeSelectInven);
        CalcOverall();
        Apply_Info(GetSuggestCnt(), minOverall, maxOverall);
        SetActive_AutoSelectGroup(m_nTradeSelectInven.Count);

        return false;
    }

    /// <summary>
    /// The roster and the sort panel always receive opposite flags.
    /// </summary>
    public void SetEnableEmptyGroup(bool enable)
    {
        rosterLst.SetEnable(enable);
        sort.SetEnable(!enable);
    }

    /// <summary>
    /// Checks against all non-roster players, so the empty state ignores the active position
    /// filter.
    /// </summary>
    public void CheckEmpty()
    {
        List<PlayerBase> lst = GetPlayerList(TeamManage.PlayerEnchant.PositionFilterType.PosAll);
        SetEnableEmptyGroup(lst.Count > 0 ? false : true);
    }

    /// <summary>
    /// regCnt is accepted but not passed on to the popup.
    /// </summary>
    public void OpenPopupUI(int regCnt, int offerCnt, int totalOverallPoint, int averageOvall, PlayerTradePopupUI.OnClickTrade dg)
    {
        PlayerTradePopupUI.Open(offerCnt, totalOverallPoint, averageOvall, dg);
    }

    public void OnClick_Back()
    {
        if (onBackScene != null)
            onBackScene();
    }

    /// <summary>
    /// Only the results 0 and 1 change the target panel and the summary. A refused or unknown card
    /// leaves them as they are.
    /// </summary>
    public void OnClickCard(int uID)
    {
        int result = SelectCard(uID);

        if (result == 0)
            Remove_TargetList(uID);
        else if (result == 1)
            Add_TargetList(uID);
        else
            return;

        CalcOverall();
        Apply_Info(GetSuggestCnt(), minOverall, maxOverall);
        SetActive_AutoSelectGroup(m_nTradeSelectInven.Count);
    }

    /// <summary>
    /// Selection and overall range are reset, and the target list, roster highlights and info panel
    /// are all refreshed to match the empty state.
    /// </summary>
    public void OnClick_ClearSelectList()
    {
        if (m_nTradeSelectInven != null)
            m_nTradeSelectInven.Clear();

        Apply_TargetList(m_nTradeSelectInven);
        SetSelectedAll_RosterList(false);

        minOverall = 0;
        maxOverall = 0;

        Apply_Info(GetSuggestCnt(), minOverall, maxOverall);
    }

    /// <summary>
    /// The selection is kept across filter changes, so cards that are now hidden stay selected.
    /// </summary>
    public void OnClick_Filter(int type)
    {
        filterType = (TeamManage.PlayerEnchant.PositionFilterType)type;

        Apply_RosterList(GetPlayerList(filterType), m_nTradeSelectInven);
    }

    /// <summary>
    /// Re-sorts the list from the most recent GetPlayerList call, so the current filter stays
    /// applied.
    /// </summary>
    public void OnClick_Sort(int type)
    {
        sortType = (TeamManage.PlayerEnchant.PlayerSortType)type;

        SortPlayerList(sortType, ref lstSort);

        Apply_RosterList(lstSort, m_nTradeSelectInven);
    }

    /// <summary>
    /// Ignores IDs that the card manager cannot find.
    /// </summary>
    void OnClickPlayerDetail(int uID)
    {
        if (Singleton<CardManager>.Inst.FindCard(uID) == null)
            return;

        PlayerDetailBoxUI.Open(uID, true);
    }

    public void OnClick_AutoSelectThree()
    {
        AutoSelect(3);
    }

    public void OnClick_AutoSelectSix()
    {
        AutoSelect(6);
    }

    public void OnClick_AutoSelectNine()
    {
        AutoSelect(9);
    }

    public void OnClick_TradeBtn()
    {
        if (0 < GetSuggestCnt())
            OpenPopupUI(m_nTradeSelectInven.Count, GetSuggestCnt(), totalOverallPoint, (int)GetAverageOverall(), OnClick_Trade);
    }

    public void OnClick_Trade(byte offerUp, byte overallUp, byte leagueOption, byte divisionOption, List<int> lstSelectInven = null)
    {
        if (onClickTrade != null)
            onClickTrade(offerUp, overallUp, leagueOption, divisionOption, m_nTradeSelectInven);
    }

    /// <summary>
    /// Ascending by overall, which AutoSelect uses to take the weakest cards first.
    /// </summary>
    public class PlayerBaseOverallCompare : IComparer<PlayerBase>
    {
        public int Compare(PlayerBase a, PlayerBase b)
        {
            return a.overall.CompareTo(b.overall);
        }
    }

    /// <summary>
    /// Descending by overall, with each ID resolved to a card at every comparison.
    /// </summary>
    public class PlayerOverallCompare : IComparer<int>
    {
        public int Compare(int a, int b)
        {
            PlayerBase cardA = Manage.Utility.FindPlayerCard(a);
            PlayerBase cardB = Manage.Utility.FindPlayerCard(b);

            return cardB.overall.CompareTo(cardA.overall);
        }
    }

    /// <summary>
    /// A filter value of 0, like any value not matched below, gives all non-roster players. The
    /// result is copied into lstSort and ordered by the current sortType.
    /// </summary>
    List<PlayerBase> GetPlayerList(TeamManage.PlayerEnchant.PositionFilterType filterType)
    {
        int Count;
        List<PlayerBase> lst = null;
        if (filterType == 0)
        {
            lst = Singleton<CardManager>.Inst.GetNonRosterPlayers();
        }
        else if (filterType == TeamManage.PlayerEnchant.PositionFilterType.PosBatter)
        {
            lst = Singleton<CardManager>.Inst.GetNonRosterBatters();
        }
        else if (filterType == TeamManage.PlayerEnchant.PositionFilterType.PosPitcher)
        {
            lst = Singleton<CardManager>.Inst.GetNonRosterPitchers();
        }
        else
        {
            lst = Singleton<CardManager>.Inst.GetNonRosterPlayers();
        }

        lstSort.Clear();
        for (Count = 0; Count < lst.Count; Count++)
        {
            lstSort.Add(lst[Count]);
        }

        SortPlayerList(sortType, ref lstSort);
        return lstSort;
    }

    /// <summary>
    /// Sorts in place. It returns false and leaves the list unchanged for a sort type that is not
    /// handled here.
    /// </summary>
    bool SortPlayerList(TeamManage.PlayerEnchant.PlayerSortType type, ref List<PlayerBase> lst)
    {
        switch (type)
        {
            case TeamManage.PlayerEnchant.PlayerSortType.LowOverall:
                {
                    lst.Sort(Manage.Utility.CompareByOverRall);
                    return true;
                }
            // Sorted by unique ID and then reversed, so this case gives descending ID order, and
            // NewPlayer gives ascending ID order.
            case TeamManage.PlayerEnchant.PlayerSortType.OldPlayer:
                {
                    lst.Sort(Manage.Utility.CompareByUniqueID);
                    lst.Reverse();
                    return true;
                }
            case TeamManage.PlayerEnchant.PlayerSortType.HighOverall:
                {
                    lst.Sort(Manage.Utility.CompareByOverRall);
                    lst.Reverse();
                    return true;
                }
            case TeamManage.PlayerEnchant.PlayerSortType.NewPlayer:
                {
                    lst.Sort(Manage.Utility.CompareByUniqueID);
                    return true;
                }
        }

        return false;
    }
}
