/*
 * Shows a popup box where the user views one roster's lineup for versus play: the team banner, the
 * team power, the team effects, the pitcher or batter card list and the action and simulation
 * record tables. Init must run first, because it creates setInfo, the four team-effect items and
 * the record row types. Open then activates the box and calls Apply, which stores the contents
 * type and roster number in setInfo and ends in RefreshUI. RefreshUI is the common path that
 * redraws toggles, the roster button, power, effects and cards from setInfo. Button handlers
 * change setInfo and call RefreshUI again, but return early when nothing changed.
 */
using System.Collections.Generic;
using UnityEngine;
using Manage;

public class VersusLineupViewBoxUI : UIBase
{
    [SerializeField] private UIButton button_Roster;                                // 라인업 로스터 버튼
    /// <summary>
    /// Hidden by Init and by every RefreshUI; SetActiveRosterSelectBox shows it again and hands
    /// back the chosen roster number through onSelectRoster.
    /// </summary>
    [SerializeField] private RosterSelectBoxUI uiRosterSelectBox;                   // 팀 로스터유닛 생성 박스

    [SerializeField] private Unit.TeamInfoUI unit_TeamInfo;                         // 유저의 팀정보 유닛
    [SerializeField] private LineupViewPlayerListUI uiLineupList;                   // 라인업 List UI
    [SerializeField] private UIButtonEx buttonEx_MoveChangeLineup;                  // 팀 편성 바로 가기 버튼
    [SerializeField] private UIGrid grid;                                           // 팀 효과 위치용 그리드
    [SerializeField] private UILabel label_TeamAbility;                             // '팀 효과' 라벨
    /// <summary>
    /// Not serialized, so it is filled only at runtime by InitTeamAbilityList; SetTeamAbility does
    /// nothing while it holds fewer than four items.
    /// </summary>
    private System.Collections.Generic.List<Unit.TeamAbilityUnitUI> lstTeamAbility;// 팀 효과 리스트[ 팀 타입 + elo 레벨 ]
    [SerializeField] private Unit.TeamPowerUnitUI unit_TeamPower;                   // 팀 전투력 UI
    [SerializeField] private UILabel label_TeamPower;                               // '팀 전투력' 라벨
    [SerializeField] private UILabel label_Batter;                                  // '타자' 라벨
    [SerializeField] private UILabel label_Pitcher;                                 // '투수' 라벨
    public LineupToggleGroupUI uiToggleGroup;
    public VersusRateRecordsInfoUI uiRateRecordsInfo;                               // 대련 승률 및 결과 표시 UI

    /// <summary>
    /// Holds the state that every redraw reads: contents type, roster number, pitcher or batter
    /// list, DH flag, starter number and selected player.
    /// </summary>
    public LineupBoxSetInfo setInfo { get; private set; }                           // 라인업 세팅 정보
    public Versus.eModeType curMode { get; private set; }                           // 현재 대련 모드 타입
    /// <summary>
    /// Looked up from the manager on each access, so it follows curMode as soon as Open assigns it;
    /// it can be null for a mode the manager does not know.
    /// </summary>
    public VersusInfo curInfo { get { return versusMgr.GetVersusInfo(curMode); } }  // 현재 대련 정보
    /// <summary>
    /// Returns null when there is no versus info for curMode; otherwise it picks the record by that
    /// info's play type, and ApplyPlayers passes it to the card list.
    /// </summary>
    public TeamRecord curRecord { get { return curInfo != null ? versusMgr.GetVersusRecord(curInfo.setInfo.playType) : null; } }

    /// <summary>
    /// Invoked with no arguments by OnClickMoveChangeLineup, only when something has subscribed.
    /// </summary>
    public dgOnUIEvent onChangeLineup;  // 팀 편성 바로 가기 버튼시 사용 콜백
    /// <summary>
    /// Only the static Refresh invokes this, and only while the box is active.
    /// </summary>
    public dgOnUIEvent onRefresh;

    public UserBase userBase { get { return Singleton<UserBase>.Inst; } }
    public RosterManager rosterMgr { get { return Singleton<RosterManager>.Inst; } }
    public VersusManager versusMgr { get { return Singleton<VersusManager>.Inst; } }

    // 초기화
    public override void Init()
    {
        base.Init();
        
        // 라인업 설정 정보
        setInfo = new LineupBoxSetInfo(LineupView.ContentsType.VersusAction, false, LineupBoxSetInfo.SelectType.Only);
        // The constructor receives SelectType.Only, but selection is switched off straight away,
        // so cards start out unselected until the batter or pitcher logic changes it.
        setInfo.SetSelectType(LineupBoxSetInfo.SelectType.None);
        // The starting DH setting comes from the user's team number; OnChange_DH can override it
        // later.
        setInfo.SetDHTypeByTeamNo(userBase.TeamNo);

        // Builds the effect items before any Apply, because SetTeamAbility needs at least four of
        // them in lstTeamAbility.
        InitTeamAbilityList();

        if (uiRosterSelectBox != null)
            uiRosterSelectBox.Init();            // 팀 라인업 구성 선택 플레이어 리스트 초기화

        if (uiLineupList != null)
        {
            uiLineupList.Init();
            // Card clicks only update the selection in setInfo and its highlight; they do not
            // rebuild the list.
            uiLineupList.onClickCard = OnClickPlayer;
        }

        if (uiToggleGroup != null)
            uiToggleGroup.Init();

        if( uiRateRecordsInfo != null)
            uiRateRecordsInfo.Init();

        // 팝업 타이틀
        BoxBaseFrameUI boxUI = GetComponent<BoxBaseFrameUI>();
        if (boxUI != null)
            boxUI.SetTitleString(900169);   // '라인업 구성'

        // 라인업 선택 사항 이외의 리스트 닫기
        uiRosterSelectBox.OnClose();


        // 정적 UI 세팅
        SetStaticUI();
    }


    /// <summary>
    /// Closing by the shared shut path goes through OnClose, so it plays the same cancel sound, and
    /// it returns true after hiding the box.
    /// </summary>
    public override bool Shuts()
    {
        OnClose();
        return true;
    }


    // 정적 UI 세팅
    private void SetStaticUI()
    {
        // These labels are set once from string table IDs; the roster button text changes with the
        // roster, so SetRosterButton sets it in every refresh instead.
        UIUtil.SetLabel(this.transform, Strings.Key.lineup_roster_select, 913022, null);   // '로스터 선택'
        UIUtil.SetLabel(this.transform, Strings.Key.lineup_dh_type, 913023, null);   // 'DH 설정'

        UIUtil.SetButton(buttonEx_MoveChangeLineup, true, 911201, null);       // '팀 편성 바로가기'

        UIUtil.SetLabel(this.transform, Strings.Key.lineup_Team_Lineup, 900148, null);       // '라인업'

        UIUtil.SetLabel(label_TeamAbility, 910134, null);    // '팀 효과'
        UIUtil.SetLabel(label_TeamPower, 925016, null);        // '팀 파워'

        UIUtil.SetLabel(label_Batter, 910930, null);            // '타순'
        UIUtil.SetLabel(label_Pitcher, 910929, null);           // '선발'
    }


    // 라인업 Apply
    public void Apply(LineupView.ContentsType type, int _rosterNo)
    {
        // The contents type and roster number are stored before any lookup, because FindRoster and
        // RefreshUI read them back from setInfo.
        setInfo.SetContentsType(type);
        setInfo.SetRosterNo(_rosterNo);

        Roster roster = rosterMgr.FindRoster(setInfo.rosterNo);

        // 팀 UI 세팅
        if ( unit_TeamInfo != null )
        {
            unit_TeamInfo.SetTeamSymbolFromTeamID(userBase.TeamID, UnitEnum.TeamSymbol.Symbol_32);
            unit_TeamInfo.SetUserName(userBase.TeamName);
            unit_TeamInfo.SetUserNation(userBase.nNation, true);
        }

        // Uniform refresh runs only for an existing roster; a missing roster still ends in
        // RefreshUI, which passes null lists to the card list.
        if (roster != null)
        {
            Manage.Utility.RefreshUniformToRoster(roster);
        }

        uiToggleGroup.Apply(setInfo);
        // Both record columns are filled at once, from the action and the simulation rate info
        // that the manager holds.
        uiRateRecordsInfo.Apply(versusMgr.vsAction.rateInfo, versusMgr.vsSimulation.rateInfo);

        RefreshUI();
    }


    // 라인업 Apply
    public void Apply(int _rosterNo)
    {
        // Unlike the overload above, the contents type is kept, and the banner, uniform, toggles
        // and records are updated only when the roster exists.
        setInfo.SetRosterNo(_rosterNo);
        Roster roster = rosterMgr.FindRoster(setInfo.rosterNo);

        if (roster != null)
        {
            // 팀 UI 세팅
            if ( unit_TeamInfo != null )
            {
                unit_TeamInfo.SetTeamSymbolFromTeamID(userBase.TeamID, UnitEnum.TeamSymbol.Symbol_32);
                unit_TeamInfo.SetUserName(userBase.TeamName);
                unit_TeamInfo.SetUserNation(userBase.nNation, true);
            }

            Manage.Utility.RefreshUniformToRoster(roster);

            uiToggleGroup.Apply(setInfo);
            uiRateRecordsInfo.Apply(versusMgr.vsAction.rateInfo, versusMgr.vsSimulation.rateInfo);
        }

        // Team effects are set here and again inside RefreshUI; with a null roster SetTeamAbility
        // leaves the items as they were.
        SetTeamAbility(roster);

        RefreshUI();
    }

    







    // 라인업 카드 선수 리스트 Apply
    public void ApplyPlayers()
    {
        List<PlayerBase> players;
        List<StaffBase> staffs;

        // Clears the previous selection first, so a selected uID cannot stay selected after the
        // list changes to another roster or another lineup type.
        setInfo.SelPlayersClear();

        Roster roster = rosterMgr.FindRoster(setInfo.rosterNo);
        if (roster != null)
        {
            // Pitcher mode lists lineup pitchers; otherwise lineup batters, which the DH check
            // below may replace.
            players = (setInfo.isPitcherType == true) ? (roster.GetLineupPitchers()) : (roster.GetLineupBatters());

            // Staff entries follow the same pitcher or batter choice as the players.
            staffs = roster.GetLineupStaffs(setInfo.isPitcherType);

            if (setInfo.isPitcherType == false)
            {
                // Without DH the batter list is fetched by starterNo, so the starting pitcher can
                // take the batting slot; with DH the default batter list is kept.
                if (setInfo.isDH == false)
                    players = roster.GetLineupBatters(setInfo.starterNo);
            }
        }
        else
        {
            players = null;
            staffs = null;
        }

        uiLineupList.SetSelectActive(setInfo);
        // The card list draws the current curRecord too, which is why Open with a mode calls this
        // again after setting curMode.
        uiLineupList.Apply(setInfo, players, staffs, curRecord, false, false);
    }


    // UI 세팅
    private void RefreshUI()
    {
        // The toggles are redrawn first, so the pitcher or batter and DH buttons match the setInfo
        // that the rest of this refresh reads.
        SetToggleGroup(setInfo);                                                     // 라인업 타입[투수or타자] 및 DH 설정


        Roster roster = rosterMgr.FindRoster(setInfo.rosterNo);

        // 팀 UI 세팅[로스터 변경이 있을 수 있기 때문에 스킬보다 위에 설정합니다.]
        SetRosterButton(setInfo);

        // Any refresh closes the roster select box, including the one Apply runs after a roster is
        // picked.
        UIUtil.SetActive(uiRosterSelectBox, false);


        // 팀 파워 세팅
        if ( unit_TeamPower != null )
            unit_TeamPower.SetTeamPowerInfo(setInfo.rosterNo, setInfo.isDH);


        // 로스터 팀 효과 세팅
        SetTeamAbility(roster);


        // 로스터 변경이 있을 수 있으므로 카드장은 별도 apply를 사용합니다.
        // 라인업 리스트 세팅
        ApplyPlayers();
    }


    // 라인업 창을 종료합니다.
    public void OnClose()
    {
        // Plays the cancel sound before hiding the box; Shuts goes through here too.
        AppSound.PlayUISound(UIEffectSound.Cancel);
        SetActive(false);
    }

    // 로스터 명 반환
    private string GetRosterName(int _rosterNo)
    {
        // Only roster number 1 gets the first name; any other number, including 0 or 3, falls
        // through to the second.
        switch (_rosterNo)
        {
            case 1: return Strings.Script.rosterNo1;    // '1라인업'
        }

        return Strings.Script.rosterNo2;    // '2라인업'
    }

    // 로스터 버튼 설정 
    private void SetRosterButton(LineupBoxSetInfo _setInfo)
    {
        // The roster name is put into a formatted string from the table; for example, roster 2
        // yields the second name placed in that format.
        string strName = Manage.Utility.GetStringFormat(912017, new object[] { GetRosterName(_setInfo.rosterNo)});     // '{0} 선택'
        UIUtil.SetButton(button_Roster, true, strName);
    }

    // 라인업 토글버튼 설정
    private void SetToggleGroup(LineupBoxSetInfo _setInfo)
    {
        if ( uiToggleGroup != null )
            uiToggleGroup.Apply(_setInfo);
    }







    // 라인업 리스트 변경
    private void OnChange_Lineup(LineupBoxSetInfo.LineupType type)
    {
        // Returns when the type is unchanged, so pressing the active tab again does not refresh or
        // clear the selection.
        if (setInfo.lineupType == type)
            return;

        setInfo.SetLineupType(type);

        // Switching to batters turns selection off; switching to pitchers keeps whatever select
        // type setInfo already had.
        if (setInfo.lineupType == LineupBoxSetInfo.LineupType.Batter)
            setInfo.SetSelectType(LineupBoxSetInfo.SelectType.None);

        RefreshUI();
    }

    // DH 선수 설정
    private void OnChange_DH(bool bDHo)
    {
        // Same guard as the lineup change: an unchanged DH value causes no redraw.
        if (setInfo.isDH == bDHo)
            return;

        setInfo.SetDHType(bDHo);

        RefreshUI();
    }

    // 선수 클릭시
    private void OnClickPlayer(int uID)
    {
        // setInfo decides how the clicked uID changes the selection, and the list only re-reads it
        // to update the highlight.
        setInfo.SetPlayer(uID);
        uiLineupList.SetSelectActive(setInfo);
    }





    // 선수 리스트 창을 엽니다.
    public void OnClickRoster()
    {
        // Same as OnClick_RosterBoxOpen, apart from the menu sound.
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (uiRosterSelectBox != null)
            SetActiveRosterSelectBox(true);
    }

    // 로스터 리스트 창을 엽니다.
    public void OnClick_RosterBoxOpen()
    {
        if (uiRosterSelectBox != null)
            SetActiveRosterSelectBox(true);
    }

    // 로스터 선택한다.
    public void OnClick_SelectRoster(int _rosterNo)
    {
        // The select box is hidden first, so picking the current roster still closes it, even
        // though the early return below skips any redraw.
        if (uiRosterSelectBox != null)
            uiRosterSelectBox.SetActive(false);

        if (setInfo.rosterNo == _rosterNo)
            return;

        // Goes through the roster-only Apply, so the contents type and lineup type in setInfo are
        // kept across the roster change.
        Apply(_rosterNo);
    }

    // 로스터 리스트 박스 Apply
    private void SetActiveRosterSelectBox(bool bActive)
    {
        if (uiRosterSelectBox != null)
        {
            // Init runs on every open and the callback is bound again, so the box always starts
            // from the current roster number and reports back here.
            uiRosterSelectBox.Init();
            uiRosterSelectBox.Apply(setInfo.rosterNo);
            uiRosterSelectBox.onSelectRoster = OnClick_SelectRoster;
            uiRosterSelectBox.SetActive(bActive);
        }
    }

    // '투수' 버튼 클릭
    public void OnClickPitcher()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        OnChange_Lineup(LineupBoxSetInfo.LineupType.Pitcher);
    }

    // '타자' 버튼 클릭
    public void OnClickBatter()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        OnChange_Lineup(LineupBoxSetInfo.LineupType.Batter);
    }

    // 'DH O' 버튼 클릭
    public void OnClick_DHo()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        OnChange_DH(true);
    }

    // 'DH X' 버튼 클릭
    public void OnClick_DHx()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        OnChange_DH(false);
    }

    // '팀 편성 바로가기' 버튼 클릭
    public void OnClickMoveChangeLineup()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (onChangeLineup != null)
            onChangeLineup();
    }






    // 팀 효과 리스트 초기화
    private void InitTeamAbilityList()
    {
        // The list is created only once, so calling Init again keeps the items already added.
        if (lstTeamAbility == null)
            lstTeamAbility = new List<Unit.TeamAbilityUnitUI>();

        if (grid == null)
            return;

        // 현재 갯수가 4 이상이라면 이미 생성되어 있다.
        if (4 <= grid.GetChildList().Count)
            return;

        // 타입 + Elo(3종)을 합쳐서 (4개)
        for (int i = 0; i < 4; ++i)
        {
            // Each of the four items is built from the same team-ability icon resource.
            GameObject obj = UIManager.MakeOBJ(new UIResc((int)NewResource.LOBBY.TEAM_ABILITY_ICON));

            if (obj != null)
            {
                Unit.TeamAbilityUnitUI uiTeamAbility = obj.GetComponent<Unit.TeamAbilityUnitUI>();
                if (uiTeamAbility != null)
                {
                    // Item i gets category i+1, so the four items start with categories 1 to 4 and
                    // no ability data.
                    uiTeamAbility.SetTeamAbilityBG((TEAM_ABILITY_EFFECT_CATEGORY)(i + 1));
                    uiTeamAbility.Apply(null);

                    // Only objects that carry the component are added to the list, but every
                    // object made is attached to the grid.
                    lstTeamAbility.Add(uiTeamAbility);
                }

                GameObjectUtil.AttachObjectEx(grid.gameObject, obj, true); // 그리드에 붙인다.
            }
        }

        // Reposition runs once after all four are attached, so the grid lays them out in one pass.
        grid.Reposition();
    }


    // 선수 팀 효과 세팅
    private void SetTeamAbility(Roster roster)
    {
        if ( roster != null )
        {
            if (grid == null)
                return;

            // Needs all four items, because slot 0 and slots 1 to 3 are written below.
            if (lstTeamAbility.Count < 4)
                return;

            // Slot 0 takes a pair of abilities from IDs 3 and 4, shown together in one item.
            TeamAbilityData aTeamAbility = TeamAbilityTBL.GetData(roster.teamAbilityIDs[3]);
            TeamAbilityData bTeamAbility = TeamAbilityTBL.GetData(roster.teamAbilityIDs[4]);
            lstTeamAbility[0].Apply(aTeamAbility, bTeamAbility);

            // The loop runs Length minus 2 times; with five IDs, for example, it runs for i = 0, 1
            // and 2, putting IDs 0 to 2 into slots 1 to 3.
            for ( int i = 0; i < roster.teamAbilityIDs.Length - 2; ++i )
            {
                TeamAbilityData teamAbility = TeamAbilityTBL.GetData(roster.teamAbilityIDs[i]);
                lstTeamAbility[i + 1].Apply(teamAbility);
                // Slot i+1 gets category i+1, so after this call slots 1 to 3 carry categories 1
                // to 3 instead of the 2 to 4 set by InitTeamAbilityList.
                lstTeamAbility[i + 1].SetTeamAbilityBG((TEAM_ABILITY_EFFECT_CATEGORY)(i + 1));
            }
        }
    }















    // 인스턴스를열어줍니다. [액션게임]
    public static VersusLineupViewBoxUI Open(Versus.eModeType mode, int _rosterNo)
    {
        // Maps the versus mode to a contents type and opens through the overload below, which
        // already runs Apply with the old curMode.
        VersusLineupViewBoxUI obj = Open(LineupView.Utility.GetConvertByVersusMode(mode), _rosterNo);
        if (obj != null)
        {
            obj.curMode = mode;
            // curMode is set only after Apply, so the cards are applied again to pick up the
            // curRecord of the new mode.
            obj.ApplyPlayers();
        }

        return obj;
    }

    // 인스턴스를열어줍니다.
    public static VersusLineupViewBoxUI Open(LineupView.ContentsType type, int _rosterNo)
    {
        // Either gets the registered box or creates it from the popup resource, and then Apply
        // fills it.
        VersusLineupViewBoxUI obj = MainUI.ActiveUI<VersusLineupViewBoxUI>(
            UI.VersusLineupViewBox, new UIResc((int)NewResource.POPUP.VERSUS_LINEUP_VIEW), true);

        if (obj != null)
            obj.Apply(type, _rosterNo);

        return obj;
    }

    // refresh
    public static VersusLineupViewBoxUI Refresh()
    {
        // Does not create the box; it returns null when the box is missing or inactive, and in
        // that case onRefresh is not called.
        VersusLineupViewBoxUI obj = MainUI.GetUI<VersusLineupViewBoxUI>(UI.VersusLineupViewBox);
        if (obj != null && obj.isActive)
        {
            if (obj.onRefresh != null)
                obj.onRefresh();

            return obj;
        }

        return null;
    }






    /// <summary>
    /// One record cell: recordType chooses which field of the rate info is shown in the label.
    /// </summary>
    [System.Serializable]
    public class RateInfoItemUI
    {
        public Versus.eModeRecordType recordType;
        public UILabel label_Record;

        /// <summary>
        /// Set by VersusRateRecordsInfoUI.Init through the row index, so the cells in the same row
        /// of both columns and the name cell show the same record type.
        /// </summary>
        public void SetRecordType(Versus.eModeRecordType type)
        {
            recordType = type;
        }

        public void Apply(VersusRateInfo rateInfo)
        {
            SetValue(rateInfo);
        }

        private void SetValue(VersusRateInfo rateInfo)
        {
            if (label_Record != null)
                UIUtil.SetLabel(label_Record, GetRecordValue(rateInfo));
        }

        /// <summary>
        /// Each count or rank goes through the money-text formatter; the win rate uses the format
        /// string of RateEnd instead. A type with no case returns the TUTORIAL_NONAME script
        /// string.
        /// </summary>
        private string GetRecordValue(VersusRateInfo rateInfo)
        {
            switch (recordType)
            {
                case Versus.eModeRecordType.RankPoint:          // 점수
                    return Utility.GetMoneyText(rateInfo.currSeasonCurrPoint);
                case Versus.eModeRecordType.NowRank:            // 현재 순위
                    return Utility.GetMoneyText(rateInfo.currRankUser);
                case Versus.eModeRecordType.PrevRank:           // 최근 순위
                    return Utility.GetMoneyText(rateInfo.prevRankUser);
                case Versus.eModeRecordType.Win:                // 승리 횟수
                    return Utility.GetMoneyText(rateInfo.nWinCount);
                case Versus.eModeRecordType.Lose:               // 패배 횟수
                    return Utility.GetMoneyText(rateInfo.nLoseCount);
                case Versus.eModeRecordType.Draw:               // 무승부
                    return Utility.GetMoneyText(rateInfo.nDrawCount);
                case Versus.eModeRecordType.Rate:               // 승률
                    // The float win rate is formatted with the string that the RateEnd enum value
                    // gives, not with the money formatter.
                    string val = rateInfo.winRate.ToString(VersusRateInfo.eRateType.RateEnd.String());
                    return val;
                case Versus.eModeRecordType.NowSuccessiveCount:   // 연승
                    return Utility.GetMoneyText(rateInfo.nNowSuccessiveCount);
                case Versus.eModeRecordType.MaxSuccessiveCoun:    // 최대 연승
                    return Utility.GetMoneyText(rateInfo.nMaxSuccessiveCount);
            }

            return Strings.Script.TUTORIAL_NONAME;
        }







        public void Apply(VsModeRankInfo vsRankInfo)
        {
        }

        private void SetValue(VsModeRankInfo rateInfo)
        {
            if (label_Record != null)
                UIUtil.SetLabel(label_Record, GetRecordValue(rateInfo));
        }

        private string GetRecordValue(VsModeRankInfo rateInfo)
        {
            switch (recordType)
            {
                case Versus.eModeRecordType.RankPoint:          // 점수
                    return Utility.GetMoneyText(rateInfo.rankPoint);
                case Versus.eModeRecordType.NowRank:            // 현재 순위
                    return "-";
                case Versus.eModeRecordType.PrevRank:           // 최근 순위
                    return Utility.GetMoneyText(rateInfo.lastRanking);
                case Versus.eModeRecordType.Win:                // 승리 횟수
                    return Utility.GetMoneyText(rateInfo.winCount);
                case Versus.eModeRecordType.Lose:               // 패배 횟수
                    return Utility.GetMoneyText(rateInfo.loseCount);
                case Versus.eModeRecordType.Draw:               // 무승부
                    return Utility.GetMoneyText(rateInfo.drawCount);
                case Versus.eModeRecordType.Rate:               // 승률
                    float per = rateInfo.winRate;
                    string val = per.ToString(VersusRateInfo.eRateType.RateEnd.String());
                    return val;
                case Versus.eModeRecordType.NowSuccessiveCount:   // 연승
                    return "-";
                case Versus.eModeRecordType.MaxSuccessiveCoun:    // 최대 연승
                    return Utility.GetMoneyText(rateInfo.maxWinContinue);
            }

            return "-";
        }
    }




    /// <summary>
    /// The name cell of a row: shows the table string for its recordType, or the TUTORIAL_NONAME
    /// script string for a type with no case.
    /// </summary>
    [System.Serializable]
    public class RateInfoNameUI
    {
        public Versus.eModeRecordType recordType;
        public UILabel label_RecordName;

        public void Apply()
        {
            SetRecordName();
        }

        public void SetRecordType(Versus.eModeRecordType type)
        {
            recordType = type;
        }

        private void SetRecordName()
        {
            if (label_RecordName != null)
                UIUtil.SetLabel(label_RecordName, GetRecordName());
        }

        private string GetRecordName()
        {
            switch (recordType)
            {
                case Versus.eModeRecordType.RankPoint: return Manage.Utility.GetString(913013);            // '점수'
                case Versus.eModeRecordType.NowRank: return Manage.Utility.GetString(913014);                  // '현재 순위'
                case Versus.eModeRecordType.PrevRank: return Manage.Utility.GetString(913015);            // '최근 순위'
                case Versus.eModeRecordType.Win: return Manage.Utility.GetString(913016);                  // '승리'
                case Versus.eModeRecordType.Lose: return Manage.Utility.GetString(913017);                 // '패배'
                case Versus.eModeRecordType.Draw: return Manage.Utility.GetString(913018);                 // '무승부'
                case Versus.eModeRecordType.Rate: return Manage.Utility.GetString(913019);              // '승률'
                case Versus.eModeRecordType.NowSuccessiveCount: return Manage.Utility.GetString(913020); // '현재 연승'
                case Versus.eModeRecordType.MaxSuccessiveCoun: return Manage.Utility.GetString(913021);      // '최대 연승'
            }

            return Strings.Script.TUTORIAL_NONAME;
        }
    }

    /// <summary>
    /// Holds three parallel arrays, action values, simulation values and names, where the same
    /// index forms one table row.
    /// </summary>
    [System.Serializable]
    public class VersusRateRecordsInfoUI
    {
        [SerializeField] private RateInfoItemUI[] uiActionRateInfos;
        [SerializeField] private RateInfoItemUI[] uiSimulRateInfos;
        [SerializeField] private RateInfoNameUI[] uiRateInfoNames;

        public void Init()
        {
            // Rows 0 to 6 get a fixed type order; arrays shorter than seven simply skip the later
            // rows, and rows past 6 keep their serialized type.
            int index = 0;
            // order 0
            SetRateRecordType(index++, Versus.eModeRecordType.RankPoint);
            // order 1
            SetRateRecordType(index++, Versus.eModeRecordType.Win);
            // order 2
            SetRateRecordType(index++, Versus.eModeRecordType.Lose);
            // order 3
            SetRateRecordType(index++, Versus.eModeRecordType.PrevRank);
            // order 4 : 무승부(Draw)
            SetRateRecordType(index++, Versus.eModeRecordType.Draw);
            // order 5 : 승률(Rate)
            SetRateRecordType(index++, Versus.eModeRecordType.Rate);
            // order 6
            SetRateRecordType(index++, Versus.eModeRecordType.MaxSuccessiveCoun);
        }

        /// <summary>
        /// A null rate info leaves its column as it was, but the names are set on every call.
        /// </summary>
        public void Apply(VersusRateInfo actionRateInfo, VersusRateInfo simulRateInfo)
        {
            SetActionRateInfos(actionRateInfo);
            SetSimulRateInfos(simulRateInfo);
            SetRateInfoNames();
        }

        public void Apply(UserVsRankInfo userVsRank)
        {
            SetActionRateInfos(userVsRank.GetModeRankInfo(Versus.eModeType.Action));
            SetSimulRateInfos(userVsRank.GetModeRankInfo(Versus.eModeType.Simulation));
            SetRateInfoNames();
        }

        /// <summary>
        /// Writes the same type to all three arrays at this index, keeping the value columns and
        /// the name column aligned; indexes past an array's length are skipped for that array.
        /// </summary>
        public void SetRateRecordType(int index, Versus.eModeRecordType type)
        {
            if (uiActionRateInfos != null && index < uiActionRateInfos.Length)
                uiActionRateInfos[index].SetRecordType(type);

            if (uiSimulRateInfos != null && index < uiSimulRateInfos.Length)
                uiSimulRateInfos[index].SetRecordType(type);

            if (uiRateInfoNames != null && index < uiRateInfoNames.Length)
                uiRateInfoNames[index].SetRecordType(type);
        }

        /// <summary>
        /// Every cell in the action column reads the same rate info; only its own recordType
        /// changes which field it shows.
        /// </summary>
        private void SetActionRateInfos(VersusRateInfo rateInfo)
        {
            if (rateInfo != null)
            {
                if (uiActionRateInfos != null)
                {
                    RateInfoItemUI[] uis = uiActionRateInfos;
                    for (int i = 0; i < uis.Length; ++i)
                    {
                        RateInfoItemUI ui = uis[i];
                        ui.Apply(rateInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Same as the action column, but for the simulation array.
        /// </summary>
        private void SetSimulRateInfos(VersusRateInfo rateInfo)
        {
            if (rateInfo != null)
            {
                if (uiSimulRateInfos != null)
                {
                    RateInfoItemUI[] uis = uiSimulRateInfos;
                    for (int i = 0; i < uis.Length; ++i)
                    {
                        RateInfoItemUI ui = uis[i];
                        ui.Apply(rateInfo);
                    }
                }
            }
        }

        private void SetActionRateInfos(VsModeRankInfo rateInfo)
        {
            if (rateInfo != null)
            {
                if (uiActionRateInfos != null)
                {
                    RateInfoItemUI[] uis = uiActionRateInfos;
                    for (int i = 0; i < uis.Length; ++i)
                    {
                        RateInfoItemUI ui = uis[i];
                        ui.Apply(rateInfo);
                    }
                }
            }
        }

        private void SetSimulRateInfos(VsModeRankInfo rateInfo)
        {
            if (rateInfo != null)
            {
                if (uiSimulRateInfos != null)
                {
                    RateInfoItemUI[] uis = uiSimulRateInfos;
                    for (int i = 0; i < uis.Length; ++i)
                    {
                        RateInfoItemUI ui = uis[i];
                        ui.Apply(rateInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Names depend only on recordType, so they can be redrawn with no rate info at all.
        /// </summary>
        private void SetRateInfoNames()
        {
            if (uiRateInfoNames != null)
            {
                RateInfoNameUI[] uis = uiRateInfoNames;
                for (int i = 0; i < uis.Length; ++i)
                {
                    RateInfoNameUI ui = uis[i];
                    ui.Apply();
                }
            }
        }
    }
};
