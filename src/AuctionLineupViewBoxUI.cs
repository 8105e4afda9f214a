/*
 * Drives an auction-side lineup viewer box. It shows the user's team identity, team ability slots,
 * team power and the batter or pitcher lineup of one roster, and charts a selected player's weekly
 * auction price. A shared LineupBoxSetInfo holds the roster number, lineup type, DH flag and
 * selected players; button handlers change it and then call Refresh, which redraws the panels in a
 * fixed order. Refreshing the lineup auto-selects the first listed player, and selecting a player
 * sends a weekly-graph request. Init must run before Apply or any handler, since they all read
 * setInfo.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using Manage;
using Utility = Manage.Utility;
using Unit;

public class AuctionLineupViewBoxUI : UIBase
{
	[SerializeField]
	private UIButton button_Roster;

    [SerializeField]
    private RosterSelectBoxUI uiRosterSelectBox;

    [SerializeField]
    private Unit.TeamInfoUI unit_TeamInfo;
	[SerializeField]
	private AuctionLineupListUI uiLineupList;

    [SerializeField]
    private AuctionGraphUI uiAuctionGraph;

    [SerializeField]
    private UIGrid grid;

    [SerializeField]
    private UILabel label_TeamAbility;

    /// <summary>
    /// Filled by InitTeamAbilityList with up to four unit views; slot 0 shows a pair of abilities,
    /// and slots 1 onward show one ability each.
    /// </summary>
    private List<Unit.TeamAbilityUnitUI> lstTeamAbility;

    [SerializeField]
    private Unit.TeamPowerUnitUI unit_TeamPower;

    [SerializeField]
    private UILabel label_TeamPower;

	[SerializeField]
    private UILabel label_Batter;

    [SerializeField]
    private UILabel label_Pitcher;

    public LineupToggleGroupUI uiToggleGroup;

    /// <summary>
    /// Shared state read and changed by the refresh and click paths; it is created in Init.
    /// </summary>
    public LineupBoxSetInfo setInfo { get; private set; }
    public Roster roster { get; private set; }

    /// <summary>
    /// Recomputed on each read by scanning the lineup list, so it always follows the current
    /// selection.
    /// </summary>
    public PlayerBase selPlayerBase { get { return GetSelPlayerBase(setInfo); } }

    public UserBase userBase { get { return Singleton<UserBase>.Inst; } }

    public RosterManager rosterMgr { get { return Singleton<RosterManager>.Inst; } }

    /// <summary>
    /// Null when no lineup list is assigned.
    /// </summary>
    public List<PlayerBase> lstPlayers { get { return uiLineupList ? uiLineupList.lstPlayers : null; } }

    /// <summary>
    /// Roster picked in the roster selector, held until the confirmation dialog answers.
    /// </summary>
    public int selRosterNo { get; private set; }

    public override void Init()
    {
        base.Init();

        // Starts in auction contents with single selection and with the DH setting taken from the
        // user's team number.
        setInfo = new LineupBoxSetInfo(LineupView.ContentsType.Auction);
        setInfo.SetSelectType(LineupBoxSetInfo.SelectType.Only);
        setInfo.SetDHTypeByTeamNo(userBase.TeamNo);

        if (uiToggleGroup != null)
            uiToggleGroup.Init();

        if (uiRosterSelectBox)
        {
            uiRosterSelectBox.Init();

            // The selector is initialised and then closed, so the box first appears with it
            // hidden.
            uiRosterSelectBox.OnClose();
        }

		if (uiLineupList)
		{
			uiLineupList.Init();
			// Card clicks route to OnClickPlayer, which updates the selection and may request a
			// price graph.
			uiLineupList.onClickCard = OnClickPlayer;
		}

        InitTeamAbilityList();

        BoxBaseFrameUI frame = GetComponent<BoxBaseFrameUI>();
        if (frame != null)
            frame.SetTitleString(900169);

        if (uiAuctionGraph)
            uiAuctionGraph.Init();

		SetStaticUI();
    }

    public override bool Shuts()
    {
        // Closing plays the cancel sound and deactivates the box; returning true reports it as
        // shut.
        OnClose();
        return true;
    }

	private void SetStaticUI()
	{
		UIUtil.SetLabel(transform, "txt_star_info", 900203);
        UIUtil.SetLabel(label_TeamAbility, 910134);
        UIUtil.SetLabel(label_TeamPower, 925016);
        UIUtil.SetLabel(label_Batter, 910930);
        UIUtil.SetLabel(label_Pitcher, 910929);
	}

    public void Apply(LineupView.ContentsType type)
    {
        setInfo.SetContentsType(type);

        // Re-applies the roster already held in setInfo: its uniform is refreshed and the roster
        // is looked up again. If the roster is missing, the header and toggle updates are skipped,
        // but Refresh still runs.
        int rosterNo = setInfo.rosterNo;
        Utility.RefreshUniformToRoster(rosterNo);
        setInfo.SetRosterNo(rosterNo);
        roster = rosterMgr.FindRoster(rosterNo);

        if (roster != null)
        {
            // symbole
            if (unit_TeamInfo)
            {
                unit_TeamInfo.SetTeamSymbolFromTeamID(userBase.TeamID, UnitEnum.TeamSymbol.Symbol_32);
                unit_TeamInfo.SetUserName(userBase.TeamName);
                unit_TeamInfo.SetUserNation(userBase.nNation, true);
            }

            uiToggleGroup.Apply(setInfo);
        }
        Refresh();
    }

    public void Apply(int _rosterNo)
    {
        Utility.RefreshUniformToRoster(_rosterNo);

        // Unlike the other Apply, the roster number comes from the caller; this path is used when
        // opening for a given roster and after a confirmed roster switch.
        setInfo.SetRosterNo(_rosterNo);
        roster = rosterMgr.FindRoster(setInfo.rosterNo);

        if (roster != null)
        {
            // symbole
            if (unit_TeamInfo)
            {
                unit_TeamInfo.SetTeamSymbolFromTeamID(userBase.TeamID, UnitEnum.TeamSymbol.Symbol_32);
                unit_TeamInfo.SetUserName(userBase.TeamName);
                unit_TeamInfo.SetUserNation(userBase.nNation, true);
            }

            uiToggleGroup.Apply(setInfo);
        }
        Refresh();
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        SetActive(false);
    }

    private void ApplyAuction(Auction.WeeklyPrice graphData)
    {
        if (uiAuctionGraph)
        {
            // Without a selected player, the graph is left unchanged.
            if (!setInfo.isSelPlayer)
                return;

            // Today's price and info are folded into the weekly data before it reaches the graph.
            graphData.SetToday(graphData.todayPrice);
            graphData.AddAuctionInfo(graphData.todayInfo);
            uiAuctionGraph.Apply(graphData);
        }
    }

    private PlayerBase GetSelPlayerBase(LineupBoxSetInfo _setInfo)
    {
        // Returns the first listed player whose ID is in the selection, or null when none match.
        foreach (PlayerBase player in lstPlayers)
        {
            if (_setInfo.selPlayers.Contains(player.playerID))
                return player;
        }

        return null;
    }

	private void Refresh()
	{
        // Order: abilities, team power, roster button, toggles, then the lineup list. The lineup
        // step may select a player and send a graph request; the roster selector is hidden last.
        SetTeamAbility(roster);

        if (unit_TeamPower != null)
            unit_TeamPower.SetTeamPowerInfo(setInfo.rosterNo, setInfo.isDH);

        SetRosterButton(setInfo);
        SetToggleGroup(setInfo);
        SetLineupList(setInfo);
        UIUtil.SetActive(uiRosterSelectBox, false);
    }

    private void OnClickPlayer(int playerID)
    {
        setInfo.SetPlayer(playerID);

        uiLineupList.SetSelectActive(setInfo);

        // 선수 누른거면 그래프 서버에 보낸다
        if (setInfo.isSelPlayer)
        {
            PlayerBase player = selPlayerBase;
            // Sent only while a player is selected, carrying that player's ID, enchant level and
            // rank.
            Singleton<DataGlobalProtocol>.Inst.OnSend_R_AUCTION_WEEKLY_GRAPH(player.playerID, player.playerEnchant, player.rank);
        }
    }
    
    /*********
     ** Roster
     **********/
    private string GetRosterName(int _rosterNo)
    {
        // Roster 1 maps to Roster_1; any other number, including 0, maps to Roster_2.
        if (_rosterNo == 1)
            return "Roster_1";

        return "Roster_2";
    }

    private void SetRosterButton(LineupBoxSetInfo _setInfo)
    {
        UIUtil.SetButton(button_Roster, true, Utility.GetStringFormat(912017, GetRosterName(_setInfo.rosterNo)));
    }

    private void SetToggleGroup(LineupBoxSetInfo _setInfo)
    {
        if (uiToggleGroup != null)
            uiToggleGroup.Apply(_setInfo);
    }

    private void SetLineupList(LineupBoxSetInfo _setInfo)
    {
        List<PlayerBase> lstPlayer = null;
        LineupBoxSetInfo.LineupType type = _setInfo.lineupType;
        switch (type)
        {
            case LineupBoxSetInfo.LineupType.Batter:
                lstPlayer = GetBatterLineupList(_setInfo);
                break;
            // Any type other than Batter shows pitchers.
            default:
                lstPlayer = GetPitcherLineupList();
                break;
        }

        uiLineupList.Apply(_setInfo, lstPlayer);

        // A non-empty list auto-selects its first entry. For example, a three-batter list selects
        // index 0, which also sends that player's graph request. A null or empty list leaves the
        // selection as it was.
        if (lstPlayer != null && 0 < lstPlayer.Count)
            OnClickPlayer(lstPlayer[0].playerID);
    }

    private void SetActiveRosterSelectBox(bool bActive)
    {
        if (uiRosterSelectBox != null)
        {
            // The selector is re-initialised on each opening, then shown, given the current roster
            // and given the selection callback.
            uiRosterSelectBox.Init();
            uiRosterSelectBox.SetActive(bActive);
            uiRosterSelectBox.Apply(setInfo.rosterNo);
            uiRosterSelectBox.onSelectRoster = OnClick_SelectRoster;
        }
    }

    /*******
     ** 타자 투수 리스트
     *******/    
    private List<PlayerBase> GetPitcherLineupList()
    {
        Roster _roster = rosterMgr.FindRoster(setInfo.rosterNo);
        if (_roster == null)
            return null;

        return _roster.GetLineupPitchers();
    }  

    private List<PlayerBase> GetBatterLineupList(LineupBoxSetInfo _setInfo)
    {
        Roster _roster = rosterMgr.FindRoster(_setInfo.rosterNo);
        if (_roster == null)
            return null;

        // With DH the parameterless call is used; otherwise the overload taking 0 is used.
        if (_setInfo.isDH)
            return _roster.GetLineupBatters();

        return _roster.GetLineupBatters(0);
    }

    /*********
     ** 클릭 이벤트
     **********/
    private void OnChange_Lineup(LineupBoxSetInfo.LineupType type)
    {
        // Re-clicking the current tab changes nothing, so the selection survives.
        if (setInfo.lineupType == type)
            return;

        setInfo.SetLineupType(type);
        // The selection is cleared because the previous pick came from the other lineup.
        setInfo.SelPlayersClear();

        // Both branches set single selection.
        switch (setInfo.lineupType)
        {
            case LineupBoxSetInfo.LineupType.Batter:
                setInfo.SetSelectType(LineupBoxSetInfo.SelectType.Only);
                break;
            default:
                setInfo.SetSelectType(LineupBoxSetInfo.SelectType.Only);
                break;
        }

        Refresh();
    }

    private void OnChange_DH(bool bDHo)
    {
        // Choosing the DH state already in effect skips the refresh.
        if (setInfo.isDH == bDHo)
            return;

        setInfo.SetDHType(bDHo);
        Refresh();
    }

    /***********
     ** 이벤트 핸들러 
     **********/
    private void OnMsgChangeLineup(MsgID id)
    {
        if (id == MsgID.Ok)
        {       
            WaitingUI.Active(true);
            // The scene load argument is 1 for roster 1 and 2 for every other roster number.
            AppScene.Load(SceneType.TeamManageScene, (setInfo.rosterNo == 1) ? 1 /*Roster_1*/ : 2 /*Roster_2*/);
        }
    }

    #region 버튼
    public void OnClickRoster()
    {
        if (uiRosterSelectBox != null)
            SetActiveRosterSelectBox(true);
    }

    public void OnClick_RosterBoxOpen()
    {
        if (uiRosterSelectBox != null)
            SetActiveRosterSelectBox(true);
    }

    public void OnClick_SelectRoster(int rosterNo)
    {
        if (uiRosterSelectBox != null)
            uiRosterSelectBox.SetActive(false);

        // Picking the roster already shown only closes the selector.
        if (setInfo.rosterNo == rosterNo)
            return;

        // Stored so OnApplyPlayRoster can apply it if the user confirms.
        selRosterNo = rosterNo;
        MessageBoxUI.Open(MsgType.OkCancel, OnApplyPlayRoster, NotiType.Question, 911150, 911151);
    }

    private void OnApplyPlayRoster(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            // On confirmation, the stored roster becomes current and the whole box is re-applied
            // for it; Cancel leaves everything unchanged.
            setInfo.SetRosterNo(selRosterNo);
            Apply(setInfo.rosterNo);
        }
    }

    public void OnClick_ChangeLineup()
    {
        MessageBoxUI.Open(MsgType.OkCancel, OnMsgChangeLineup, NotiType.Alert, 912097, 912098);
    }

    public void OnClickPitcher()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        OnChange_Lineup(LineupBoxSetInfo.LineupType.Pitcher);
    }

    public void OnClickBatter()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        OnChange_Lineup(LineupBoxSetInfo.LineupType.Batter);
    }

    public void OnClick_DHo()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        OnChange_DH(true);
    }

    public void OnClick_DHx()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        OnChange_DH(false);
    }
    #endregion//버튼

    private void InitTeamAbilityList()
    {
        // On a repeat call with an existing list, nothing is created when the grid is missing or
        // already has four or more children; otherwise four units are built.
        if (lstTeamAbility != null)
        {
            if (grid == null)
                return;

            if (4 <= grid.GetChildList().Count)
                return;
        }
        else
        {
            lstTeamAbility = new List<Unit.TeamAbilityUnitUI>();
        }

        for (int i = 0; i < 4; i++)
        {
            // A failed creation is skipped, so fewer than four units can exist.
            GameObject ob = UIManager.MakeOBJ(new UIResc("TeamAbilityUnit"));
            if (ob == null)
                continue;

            Unit.TeamAbilityUnitUI ui = ob.GetComponent<Unit.TeamAbilityUnitUI>();
            if (ui != null)
            {
                ui.Apply(null);
                // Backgrounds use categories 1 through 4 for i from 0 through 3.
                ui.SetTeamAbilityBG((TEAM_ABILITY_EFFECT_CATEGORY)(i + 1));

                lstTeamAbility.Add(ui);
            }

            // The object is attached to the grid even when it lacks the unit component, so the
            // grid's child count can exceed the list count.
            GameObjectUtil.AttachObjectEx(grid.gameObject, ob, true);
        }
        
        // Repositions the grid once, after all attachments, so the new units are laid out
        // together.
        grid.Reposition();
    }

    private void SetTeamAbility(Roster roster)
    {
        if (roster != null)
        {
            // Ability IDs at indexes 3 and 4 go together into the first slot, and only when at
            // least four units exist.
            TeamAbilityData T_2regenhp = TeamAbilityTBL.GetData(roster.teamAbilityIDs[3]);
            TeamAbilityData T_2regensp = TeamAbilityTBL.GetData(roster.teamAbilityIDs[4]);

            if (lstTeamAbility.Count >= 4)
                lstTeamAbility[0].Apply(T_2regenhp, T_2regensp);

            // The loop covers every ID except the last two. With five IDs, i runs from 0 to 2 and
            // fills slots 1 to 3 from IDs 0 to 2, resetting each slot's background category.
            for (int i = 0; i < roster.teamAbilityIDs.Length - 2; i++)
            {
                TeamAbilityData data = TeamAbilityTBL.GetData(roster.teamAbilityIDs[i]);
                lstTeamAbility[i + 1].Apply(data);
                lstTeamAbility[i + 1].SetTeamAbilityBG((TEAM_ABILITY_EFFECT_CATEGORY)(i + 1));
            }
        }
    }

    public static AuctionLineupViewBoxUI Open(LineupView.ContentsType type)
    {
        // ActiveUI returns the box instance, or null; Apply then runs with the requested contents
        // type.
        AuctionLineupViewBoxUI ui = MainUI.ActiveUI<AuctionLineupViewBoxUI>(UI.AuctionLineupViewBox, new UIResc("AuctionLineupViewBox"), true);

        if (ui != null)
            ui.Apply(type);

        return ui;
    }

    public static AuctionLineupViewBoxUI Open(int _rosterNo)
    {
        AuctionLineupViewBoxUI ui = MainUI.ActiveUI<AuctionLineupViewBoxUI>(UI.AuctionLineupViewBox, new UIResc("AuctionLineupViewBox"), true);

        if (ui != null)
        {
            // The contents type is set to auction before the given roster is applied.
            ui.setInfo.SetContentsType(LineupView.ContentsType.Auction);
            ui.Apply(_rosterNo);
        }
        return ui;
    }

    public static AuctionLineupViewBoxUI RefreshWeeklyAuctionPrice(Auction.WeeklyPrice data)
    {
        // Fetches the same box and forwards the weekly price data to its graph.
        AuctionLineupViewBoxUI ui = MainUI.ActiveUI<AuctionLineupViewBoxUI>(UI.AuctionLineupViewBox, new UIResc("AuctionLineupViewBox"), true);
        if (ui != null)
            ui.ApplyAuction(data);

        return ui;
    }
}
