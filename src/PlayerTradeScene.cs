/*
 * Runs a trade screen where the user picks up to nine non-roster player cards, sees the estimated
 * overall range of the players offered back, and sends trade and re-offer requests through
 * sceneProtocol. Enter wires the UI callbacks, registers Apply to run again when the shop closes,
 * rebuilds the roster list and sends an offer check. The selected card IDs in m_nTradeSelectInven
 * are shared by card clicks, auto-select, the overall calculations and the trade request.
 * GetPlayerList fills and returns the reused lstSort buffer, which OnClick_Sort later re-sorts in
 * place.
 */
using Manage;
using System.Collections.Generic;
using TeamManage.PlayerEnchant;

public class PlayerTradeScene : TeamManageSubScene
{
    public PlayerTradeSceneUI uiTradeScene { get; private set; }
    /// <summary>
    /// Position filter for the roster list; Initialize resets it to PosAll on every entry.
    /// </summary>
    private PositionFilterType filterType;

    /// <summary>
    /// Re-offer cost kept between opening the confirmation box and its callback, so the point check
    /// uses the same cost the message showed.
    /// </summary>
    private int tempCost;

    /// <summary>
    /// Unique IDs of the cards chosen for trade, at most nine (SelectCard enforces this), re-sorted
    /// highest overall first after each add.
    /// </summary>
    public List<int> m_nTradeSelectInven = new List<int>();

    /// <summary>
    /// Ascending by overall, so AutoSelect walks the lowest-overall cards first.
    /// </summary>
    public class PlayerBaseOverallCompare : System.Collections.Generic.IComparer<PlayerBase>
    {
        public int Compare(PlayerBase a, PlayerBase b)
        {
            return a.overall.CompareTo(b.overall);
        }
    }

    /// <summary>
    /// Looks up both cards by ID and compares b to a, giving descending order: cards with overalls
    /// 70 and 85 sort as the 85 card, then the 70 card.
    /// </summary>
    public class PlayerOverallCompare : System.Collections.Generic.IComparer<int>
    {
        public int Compare(int a, int b)
        {
            PlayerBase pB = Utility.FindPlayerCard(a);
            PlayerBase pB2 = Utility.FindPlayerCard(b);
            return pB2.overall.CompareTo(pB.overall);
        }
    }

    private PlayerSortType sortType = PlayerSortType.LowOverall;
    /// <summary>
    /// Reused buffer: GetPlayerList clears and refills it, and callers get this same instance back.
    /// </summary>
    private List<PlayerBase> lstSort = new List<PlayerBase>();

    /// <summary>
    /// Filled from outside through SetSuggestList and dropped in Clear.
    /// </summary>
    public List<TradeSuggestData> lstSuggestData { get; private set; }
    /// <summary>
    /// Recomputed from the current selection on every read.
    /// </summary>
    public int totalOverallPoint
    {
        get
        {
            return GetTotalOverallPoint();
        }
    }
    /// <summary>
    /// Zero means no range has been computed; CalcOverall and the clear paths reset it to zero.
    /// </summary>
    public int minOverall { get; private set; }
    public int maxOverall { get; private set; }

    public PlayerTradeScene(TeamManageScene root, bool bRootScene, bool bBackScene)
        : base(root, TeamManageSubScene.Type.PlayerTrade, bRootScene, bBackScene)
    {
        
    }

    public override void Enter()
    {
        base.Enter();

        // Initialize must run before Apply, because Apply uses uiTradeScene, which Initialize
        // creates.
        AppScene.Change((int)sceneType);

        Initialize();

        RefreshUI.Register("PlayerTradeScene.Apply", RefreshType.Shop_Close, new System.Action(Apply), false);

        Apply();

        sceneProtocol.OnSend_R_TEAMCARD_OFFER_CHECK();
    }

    public override void Exit()
    {
        if (sceneUI != null)
        {
            sceneUI.InactivePlayerTradeUI();
            RefreshUI.Remove("PlayerTradeScene.Apply");
            base.Exit();
        }

        // Runs even when sceneUI is null, so uiTradeScene must still be set here.
        uiTradeScene.Clear();
        uiTradeScene = null;
    }

    public override void Execute()
    {

    }
    public override bool OnBack()
    {
        return false;
    }

    /// <summary>
    /// Passes every card in the current filter's list to the UI, in the current sort order.
    /// </summary>
    public override void Adjust()
    {
        List<PlayerBase> lstPlayer = GetPlayerList(filterType);
        if (lstPlayer == null) return;
        foreach (PlayerBase playerBase in lstPlayer)
        {
            uiTradeScene.Adjust(playerBase);
        }
    }

    public void Initialize()
    {
        // Callbacks are wired only when the UI is first activated. Both card lists share
        // OnClickCard, so clicking a card in the target list deselects it.
        if (uiTradeScene == null)
        {
            uiTradeScene = sceneUI.ActivePlayerTradeUI();
            uiTradeScene.onBackScene = OnBack;
            uiTradeScene.onShop = OnClickShop;
            uiTradeScene.onSout = OnClickScout;
            uiTradeScene.onClickSort = OnClick_Sort;
            uiTradeScene.onClickFilter = OnClick_Filter;
            uiTradeScene.onClickCard_roster = OnClickCard;
            uiTradeScene.onClickCard_target = OnClickCard;
            uiTradeScene.onClickAutoSelectThree = OnClick_AutoSelectThree;
            uiTradeScene.onClickAutoSelectSix = OnClick_AutoSelectSix;
            uiTradeScene.onClickAutoSelectNine = OnClick_AutoSelectNine;
            uiTradeScene.onDetailRosterList = OnClickPlayerDetail;
            uiTradeScene.onDetailTargetList = OnClickPlayerDetail;
            uiTradeScene.onClick_ClearSelectList = OnClick_ClearSelectList;
            uiTradeScene.onClickTradeBtn = OnClick_TradeBtn;
        }

        filterType = TeamManage.PlayerEnchant.PositionFilterType.PosAll;
        sortType = TeamManage.PlayerEnchant.PlayerSortType.LowOverall;
    }

    public void Clear()
    {
        m_nTradeSelectInven.Clear();
        lstSuggestData = null;
        minOverall = 0;
        maxOverall = 0;

        uiTradeScene.Clear();
    }
    public void Apply()
    {
        // The selection is emptied before the roster list is rebuilt, so the list shows no
        // selected cards after a refresh.
        Clear();
        CheckEmpty();
        uiTradeScene.Apply_RosterList(GetPlayerList(filterType), m_nTradeSelectInven);
    }

    private void CheckEmpty()
    {
        // Uses PosAll whatever the current filter is, so the empty notice appears only when there
        // is no non-roster card at all.
        List<PlayerBase> lstPlayer = GetPlayerList(PositionFilterType.PosAll);
        uiTradeScene.SetEnableEmptyGroup(lstPlayer.Count <= 0);
    }

    private int SelectCard(int nUniqueID)
    {
        // Returns -1 for an unknown card, 0 when a selected card is removed, 1 when a card is
        // added, 2 when it is refused.
        PlayerBase pb = Utility.FindPlayerCard(nUniqueID);
        if (pb == null) return -1;

        // Deselection is checked before the limit, so a full list of nine can still shrink.
        if (m_nTradeSelectInven.Contains(nUniqueID))
        {
            m_nTradeSelectInven.Remove(nUniqueID);
            uiTradeScene.SetSelected_RosterList(nUniqueID, false);
            return 0;
        }
        else
        {
            if (m_nTradeSelectInven.Count >= 9) return 2; // 리스트가 꽉 차서 선택이 안될 때

            // 대여 카드 체크
            if (CheckRentalPlayer(pb)) return 2;

            // 잠금 카드 체크
            if (CheckLockPlayer(pb)) return 2;

            m_nTradeSelectInven.Add(nUniqueID);
            m_nTradeSelectInven.Sort(new PlayerOverallCompare());
            uiTradeScene.SetSelected_RosterList(nUniqueID, true);
            return 1;
        }      
    }

    // 대여 카드 체크
    private bool CheckRentalPlayer(PlayerBase pb)
    {
        // Shows the rental-card message and refuses the card.
        if (pb.isRentalCard)
        {
            // 대여 카드는 트레이드 선수로 선택할 수 없습니다.
            MessageUI.Active(925743);
            return true;
        }

        return false;
    }

    // 잠금 카드 체크
    private bool CheckLockPlayer(PlayerBase pb)
    {
        // Shows the locked-card message and refuses the card.
        if (pb.isLock)
        {
            // 잠금 카드는 트레이드 선수로 선택할 수 없습니다.
            MessageUI.Active(925749);
            return true;
        }
        return false;
    }

    private bool AutoSelect(int autoCnt) 
    {
        int i = 0;
        // Starts from an empty selection, then takes the first autoCnt cards that are neither
        // rental nor locked, lowest overall first. Skipping them here keeps SelectCard from
        // showing refusal messages. With autoCnt 3 and overalls 60 (locked), 62, 65, 66, 70, the
        // cards chosen are 62, 65 and 66.
        OnClick_ClearSelectList();
        List<PlayerBase> listPlayer = GetPlayerList(filterType);
        // Returns true only for an empty list; the screen then keeps the state that the clear step
        // set.
        if (listPlayer.Count == 0) return true;
        // Sorts the shared lstSort buffer in place, so the roster order changes too.
        listPlayer.Sort(new PlayerBaseOverallCompare());
        foreach (var player in listPlayer)
        {
            if (player.isRentalCard) continue;
            if (player.isLock) continue;
            SelectCard(player.uniqueID);
            i++;
            if (autoCnt <= i) break;
        }
        uiTradeScene.Apply_TargetList(m_nTradeSelectInven);

        // The loop body runs exactly once.
        while (true)
        {
            CalcOverall();
            uiTradeScene.Apply_Info(GetSuggestCnt(), minOverall, maxOverall);
            break;
        }
        uiTradeScene.SetActive_AutoSelectGroup(m_nTradeSelectInven.Count);
        return false;
    }


    private void CalcOverall()
    {
        // For each player kind allowed by the total trade point, it takes the overall range for
        // the average overall. It keeps the smallest minimum and the largest maximum, with zero as
        // the unset marker. Ranges (70,80) and (65,78) give 65 to 80.
        minOverall = 0;
        maxOverall = 0;
        List<ManageTradeOfferPlayerKindTBLData> data = new List<ManageTradeOfferPlayerKindTBLData>();
        ManageTradeOfferPlayerKindTBL.GetDataList(totalOverallPoint, ref data);
        foreach (ManageTradeOfferPlayerKindTBLData d in data)
        {
            int a = 0;
            int b = 0;
            ManageTradeOfferOverallTBL.GetOverallRange(d.PlayerKind, (int)GetAverageOverall(), ref a, ref b);
            minOverall = minOverall == 0 ? a : (a > minOverall ? minOverall : a);
            maxOverall = maxOverall == 0 ? b : (maxOverall > b ? maxOverall : b);
        }
    }

    private float GetAverageOverall()
    {
        float overall = 0;
        // Cards that cannot be found add nothing, but the sum is still divided by the full
        // selection count.
        for (int i = 0; i < m_nTradeSelectInven.Count; i++)
        {
            PlayerBase pb = Utility.FindPlayerCard(m_nTradeSelectInven[i]);
            if (pb == null) continue;
            overall += GetTradeOverall(pb);
        }

        return overall / m_nTradeSelectInven.Count; //로스터에 들어온 카드의 총 오버롤 계산에 쓸 평균 오버롤
    }

    private int GetTradeOverall(PlayerBase pb)
    {
        // Activates bits 0 and 1 of the flag, then reads the pitcher or batter overall depending
        // on the card.
        Bit32Flag bf = new Bit32Flag();
        bf.Active(0);
        bf.Active(1);
        if (pb.isPitcher)
        {
            //투수
            return pb.playerStatus.GetPitcherOverall(bf);
        }
        else
        {
            //야수
            return pb.playerStatus.GetBatterOverall(bf);
        }
    }

    private int GetTotalOverallPoint()
    {
        int point = 0;
        for (int i = 0; i < m_nTradeSelectInven.Count; i++)
        {
            PlayerBase pb = Utility.FindPlayerCard(m_nTradeSelectInven[i]);
            if (pb == null) continue;
            // Each found card adds the table point for its card kind.
            point += ManageTradePlayerPointTBL.GetPlayerPoint(pb.cardKind);
        }

        return point;
    }

    private int GetSuggestCnt()
    {
        // Integer division gives one suggestion per three cards: 8 cards give 2 and 2 cards give
        // 0.
        return m_nTradeSelectInven.Count / 3;
    }

    public void SetActive_SuggestUI(bool active, bool reoffer = false)
    {
        uiTradeScene.SetActive_SuggestUI(active, lstSuggestData, OnClick_Trade_Select, OnClick_Trade_ReOffer, reoffer);
        // The guide button is hidden while the suggestion UI is shown and shown again when it
        // closes.
        MainTopUI.SetGuideButton(!active);
    }

    public void SetSuggestList(List<TradeSuggestData> lstData)
    {
        lstSuggestData = lstData;
    }

    private List<PlayerBase> GetPlayerList(PositionFilterType filterType)
    {
        List<PlayerBase> listPlayer = null;
        // Any filter other than pitcher or batter falls back to all non-roster players.
        if(filterType == PositionFilterType.PosPitcher)
        {
            listPlayer = cardMgr.GetNonRosterPitchers();
        }
        else if(filterType == PositionFilterType.PosBatter)
        {
            listPlayer = cardMgr.GetNonRosterBatters();
        }
        else
        {
            listPlayer = cardMgr.GetNonRosterPlayers();
        }

        // The source list is copied, so sorting does not reorder the card manager's list.
        lstSort.Clear();

        for (int i = 0; i < listPlayer.Count; i++)
        {
            lstSort.Add(listPlayer[i]);
        }

        SortPlayerList(sortType, ref lstSort);

        return lstSort;
    }

    private bool SortPlayerList(PlayerSortType type, ref List<PlayerBase> lst)
    {
        switch(type)
        {
            case PlayerSortType.LowOverall: 
            {
                lst.Sort(Utility.CompareByOverRall);
                return true;
            }
            case PlayerSortType.HighOverall: 
            {
                // High and Old orders reverse the ascending sort. An unhandled type returns false
                // and leaves the order as it is.
                lst.Sort(Utility.CompareByOverRall);
                lst.Reverse();
                return true;
            }
            case PlayerSortType.NewPlayer: 
            {
                lst.Sort(Utility.CompareByUniqueID);
                return true;
            }
            case PlayerSortType.OldPlayer: 
            {
                lst.Sort(Utility.CompareByUniqueID);
                lst.Reverse();
                return true;
            }
        }

        return false;
    }

    /////////////////////////////////////////////////////////////////////////////////////
    // 이벤트
    /////////////////////////////////////////////////////////////////////////////////////
    public void OnClickCard(int nUniqueID)
    {
        // A refused or unknown card returns early, so the overall range and info panel are
        // recalculated only when the selection changes.
        int nResult = SelectCard(nUniqueID);
        if (nResult == 0)
        {
            //Remove_TargetList
            uiTradeScene.Remove_TargetList(nUniqueID);
        }
        else if (nResult == 1)
        {
            //Add_TargetList
            uiTradeScene.Add_TargetList(nUniqueID);
        }
        else
        {
            return;
        }
        CalcOverall();
        uiTradeScene.Apply_Info(GetSuggestCnt(), minOverall, maxOverall);
        uiTradeScene.SetActive_AutoSelectGroup(m_nTradeSelectInven.Count);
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
    public void OnClick_ClearSelectList()
    {
        // Only the list is emptied here; the roster highlights are cleared at the end of this
        // method.
        if (m_nTradeSelectInven != null)
        {
            m_nTradeSelectInven.Clear();
        }

        uiTradeScene.Apply_TargetList(m_nTradeSelectInven);
    
        minOverall = 0;
        maxOverall = 0;
        uiTradeScene.Apply_Info(GetSuggestCnt(), minOverall, maxOverall);
        uiTradeScene.SetSelectedAll_RosterList(false);
    }

    public void OnClick_TradeBtn()
    {
        // At least three cards are needed before the trade popup opens.
        if (0 >= GetSuggestCnt()) return;
        uiTradeScene.OpenPopupUI(m_nTradeSelectInven.Count, GetSuggestCnt(), totalOverallPoint, (int)GetAverageOverall(), OnClick_Trade);
    }

    private void OnClick_Trade(byte offerUp, byte overallUp, byte leagueOption, byte divisionOption, List<int> lstSelectInven = null)
    {
        // Sends the current selection; the lstSelectInven parameter is not used.
        sceneProtocol.OnSend_R_TEAMCARD_TRADE(offerUp, overallUp, leagueOption, divisionOption, m_nTradeSelectInven);
    }

    private void OnClick_Trade_Select(int idx)
    {
        sceneProtocol.OnSend_R_TEAMCARD_TRADE_SELECT((byte)idx);
    }
    private void OnClick_Trade_ReOffer(int offerCnt)
    {
        // The cost index is offerCnt - 1, unless that is zero or less: offerCnt 1 → 1, 2 → 1, 3 →
        // 2.
        tempCost = ManageTradeCountTBL.GetReOfferCost(offerCnt - 1 <= 0 ? offerCnt : offerCnt - 1);
        MessageBoxUI.Open(MsgType.OkCancel, OnSend_R_TEAMCARD_TRADE_REOFFER, NotiType.Notification, null, Utility.GetString(925719), null, null, -1, tempCost);  // %골드를 사용하여 다시 제안받을 수 있습니다. 계속 진행 하시겠습니까?
    }
    private void OnSend_R_TEAMCARD_TRADE_REOFFER(MsgID msg)
    {
        // Only Ok continues. If the points are below tempCost, nothing is sent and no message is
        // shown.
        if (msg != MsgID.Ok) return;

        long point = Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT);

        if (point >= tempCost)
        {
            // 재요청 완료되었습니다.
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Utility.GetString(925733));
            sceneProtocol.OnSend_R_TEAMCARD_TRADE_REOFFER(0);
        }
    }



    public void OnClick_Filter(int type)
    {
        // The int from the UI is cast straight to the filter, and the roster list is fetched
        // again.
        filterType = (PositionFilterType)type;
        uiTradeScene.Apply_RosterList(GetPlayerList(filterType), m_nTradeSelectInven);
    }

    public void OnClick_Sort(int type)
    {
        sortType = (PlayerSortType)type;

        // Re-sorts the existing buffer without fetching it again, so the current filter is kept.
        SortPlayerList(sortType, ref lstSort);
        uiTradeScene.Apply_RosterList(lstSort, m_nTradeSelectInven);
    }

    private void OnClickPlayerDetail(int uID)
    {
        var card = cardMgr.FindCard(uID);

        // The detail box opens only for a card that the card manager can find.
        if (card != null)
        {
            PlayerDetailBoxUI.Open(uID, true, (byte)1, (byte)0, PlayerDetailBoxUI.Type.Defalut, 31);
        }
    }

    private void OnClickScout()
    {
        AppScene.Load(SceneType.PlayerRecruitScene, true);
    }

    private void OnClickShop()
    {
        ShopPopUp.Open(0, 0);
    }
}
