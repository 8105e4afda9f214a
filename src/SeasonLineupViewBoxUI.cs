/*
 * Drives a season lineup panel. It lists one roster's batters or pitchers with their staff, counts
 * players low on condition or stamina, shows how many recovery items the user owns, and shows team
 * abilities and team power. Init must run first: it builds setInfo, wires card clicks and creates
 * the ability slots. Apply (called by the static Open) picks the roster, and RefreshBoxUI then
 * redraws everything from setInfo. Switching between pitchers and batters, switching DH, or
 * picking another roster updates setInfo and redraws. The recovery buttons only check item stock
 * against the selected players; the recovery itself is handed to callbacks that the owner of the
 * box assigns.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

using Manage;
using Unit;

public class SeasonLineupViewBoxUI : UIBase
{
    [SerializeField] private UIButton button_Roster;
    [SerializeField] private RosterSelectBoxUI uiRosterSelectBox;

    [SerializeField] private Unit.TeamInfoUI unit_TeamInfo;
    [SerializeField] private LineupViewPlayerListUI uiLineupList;

    [SerializeField] private UILabel label_MinCondition;
    [SerializeField] private UILabel label_MinStamina;

    [SerializeField] private UILabel label_CouditionItemCount;
    [SerializeField] private UILabel label_StaminaItemCount;

    [SerializeField] private UIButtonEx buttonEx_CouditionEnable;
    [SerializeField] private UIButtonEx buttonEx_StaminaEnable;

    [SerializeField] private GameObject goStaminaRoot;

    [SerializeField] private UIButtonEx buttonEx_MoveChangeLineup;

    [SerializeField] private UIGrid grid;
    [SerializeField] private UILabel label_TeamAbility;
    /// <summary>
    /// Filled by InitTeamAbilityList. Index 0 shows a pair of abilities, and the indices from 1
    /// show one ability each. The list stays empty when grid is null or already holds four or more
    /// children.
    /// </summary>
    private List<Unit.TeamAbilityUnitUI> lstTeamAbility = null;

    [SerializeField] private Unit.TeamPowerUnitUI unit_TeamPower;
    [SerializeField] private UILabel label_TeamPower;

    [SerializeField] private UILabel label_Batter;
    [SerializeField] private UILabel label_Pitcher;

    public LineupToggleGroupUI uiToggleGroup;

    /// <summary>
    /// Created in Init and read by every redraw. It holds the roster number, lineup type, DH flag,
    /// select type and selected player ids, so Init must run before Apply.
    /// </summary>
    public LineupBoxSetInfo setInfo { get; private set; }
    /// <summary>
    /// Looked up in Apply from setInfo.rosterNo and may be null when no roster matches; in that
    /// case SetTeamAbility draws nothing. ApplyPlayers does its own lookup into a local.
    /// </summary>
    public Roster roster { get; private set; }
    public UserBase userBase { get { return Singleton<UserBase>.Inst; } }
    public RosterManager rosterMgr { get { return Singleton<RosterManager>.Inst; } }
    public SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }

    public Match.TeamInfo teamInfo { get; private set; }
    public Season.Team seasonTeam { get; private set; }

    // 출력 리스트
    public List<PlayerBase> lstPlayers { get { return uiLineupList == null ? null : uiLineupList.lstPlayers; } }

    // 스테이터스로우 처리할 콜백
    public dgOnUIEvent onChangeLineup;
    /// <summary>
    /// Both recovery callbacks receive the selected player ids and the unique id of the first
    /// gathered item stack.
    /// </summary>
    public Action<List<int>, int> onRecoveryStamina;
    public Action<List<int>, int> onRecoveryCondition;

    /// <summary>
    /// Invoked by the static Refresh, but only while the box is active.
    /// </summary>
    public dgOnUIEvent onRefresh;

    public override void Init()
    {
        base.Init();

        // Built with SelectType.Only and then switched to MultyToggle, the same select type that
        // OnChange_Lineup sets for both lineup types.
        setInfo = new LineupBoxSetInfo(LineupView.ContentsType.Season, false, LineupBoxSetInfo.SelectType.Only);
        setInfo.SetSelectType(LineupBoxSetInfo.SelectType.MultyToggle);

        {
            BoxBaseFrameUI boxFram = base.GetComponent<BoxBaseFrameUI>();
            if (boxFram != null) boxFram.SetTitleString(900169);
        }

        if (uiRosterSelectBox != null)
        { 
            uiRosterSelectBox.Init();
            // The selector is initialised and then closed, so it stays hidden until a roster
            // button opens it.
            uiRosterSelectBox.OnClose();
        }

        if (uiToggleGroup != null)
            uiToggleGroup.Init();

        if (uiLineupList != null)
        {
            // Routes card clicks to OnClickPlayer, which toggles the selection held in setInfo.
            uiLineupList.onClickCard = OnClickPlayer;
            uiLineupList.Init();
        }

        // The DH type comes from the user's team number before the first Apply reads setInfo.isDH.
        setInfo.SetDHTypeByTeamNo(userBase.TeamNo, false);

        // The ability slots must exist before SetTeamAbility indexes into lstTeamAbility during
        // RefreshBoxUI.
        InitTeamAbilityList();
        SetStaticUI();
    }

    // UIBase Shuts
    public override bool Shuts()
    {
        // Closing the box goes through OnClose, so the close sound and the close refresh broadcast
        // also run here.
        OnClose();
        return true;
    }

    private void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "TooltipDesc_1", 911183);
        UIUtil.SetLabel(transform, "TooltipDesc_2", 911184);
        UIUtil.SetLabel(transform, "TooltipDesc_4", 911185);
        UIUtil.SetLabel(transform, "TooltipDesc_5", 911186);

        UIUtil.SetLabel(label_Batter, 910930);
        UIUtil.SetLabel(label_Pitcher, 910929);
        UIUtil.SetButton(buttonEx_MoveChangeLineup, true, 911201);

        UIUtil.SetLabel(label_TeamAbility, 910134);
        UIUtil.SetLabel(label_TeamPower, 925016);
    }

    public void Apply(int _rosterNo, Match.TeamInfo _teamInfo, Season.Team _team)
    {
        // The roster number is stored first because the roster lookup, the roster button and the
        // team power all read it from setInfo.
        setInfo.SetRosterNo(_rosterNo);

        teamInfo = _teamInfo;
        seasonTeam = _team;

        roster = rosterMgr.FindRoster(setInfo.rosterNo);
        // Uniforms are refreshed only when a roster was found.
        if (roster != null)
            Manage.Utility.RefreshUniformToRoster(roster);
        
        // 팀 셋팅
        if (unit_TeamInfo != null)
        {
            unit_TeamInfo.SetUserNation(userBase.nNation);
            unit_TeamInfo.SetUserName(userBase.TeamName);
            unit_TeamInfo.SetTeamSymbolFromTeamID(userBase.TeamID, UnitEnum.TeamSymbol.Symbol_32, false);
        }

        uiToggleGroup.Apply(setInfo);

        RefreshBoxUI();
    }

    public void ApplyPlayers(Match.TeamInfo _teamInfo, Season.Team _team)
    {
        // Clears the selection first, so ids picked in a previous lineup type or roster never
        // reach the recovery callbacks.
        setInfo.SelPlayersClear();

        // 리스트 갱신
        Roster roster = rosterMgr.FindRoster(setInfo.rosterNo);
        if (roster != null)
        {
            List<PlayerBase> lstPlayers;
            // The pitcher view lists lineup pitchers. The batter view with DH calls
            // GetLineupBatters with no argument, and without DH it passes setInfo.starterNo. The
            // staff list follows the pitcher flag in both cases.
            if (setInfo.isPitcherType)
                lstPlayers = roster.GetLineupPitchers();
            else if (setInfo.isDH)
                lstPlayers = roster.GetLineupBatters();
            else
                lstPlayers = roster.GetLineupBatters(setInfo.starterNo);

            List<StaffBase> lstStaffs = roster.GetLineupStaffs(setInfo.isPitcherType);

            uiLineupList.Apply(setInfo, lstPlayers, lstStaffs, _team, true);
            uiLineupList.SetSelectActive(setInfo);

            SetInfo(lstPlayers);
            SetItemCount();
            // The stamina root is shown only in the pitcher view.
            SetActiveStaminaRoot(setInfo.isPitcherType);
            SetEnableButtonEx();
        }
    }

    /// <summary>
    /// Redraws in a fixed order: roster button, toggle group, abilities, team power, then the
    /// player list, which re-fetches the roster and clears the selection. The roster selector is
    /// hidden last.
    /// </summary>
    private void RefreshBoxUI()
    {
        SetRosterButton(setInfo);
        SetToggleGroup(setInfo);

        SetTeamAbility();

        if (unit_TeamPower != null)
            unit_TeamPower.SetTeamPowerInfo(setInfo.rosterNo, setInfo.isDH);

        ApplyPlayers(teamInfo, seasonTeam);

        UIUtil.SetActive(uiRosterSelectBox, false);
    }

    private string GetRosterName(int _rosterNo)
    {
        // Roster number 1 maps to text 1451, and every other number maps to text 9123.
        if (_rosterNo == 1)
        {
            return DBCommon.GetTextData(1451);  // 2군
        }

        return DBCommon.GetTextData(9123);      // 1군
    }

    // 로스터 버튼.
    private void SetRosterButton(LineupBoxSetInfo _setInfo)
    {
        // The roster name is inserted into format text 912017.
        UIUtil.SetButton(button_Roster, true, Manage.Utility.GetStringFormat(912017, GetRosterName(_setInfo.rosterNo)));
    }

    private void SetToggleGroup(LineupBoxSetInfo _setInfo)
    {
        if (uiToggleGroup != null)
            uiToggleGroup.Apply(_setInfo);
    }

    // 라인업 리스트에서 컨디션, 체력이 낮은 선수 수를 구한다.
    private void SetInfo(List<PlayerBase> lstPlayers)
    { 
        // A null list leaves both labels as they were. A player counts when their condition is
        // below Normal, and separately when staminaRate is at or below 0.5. For example, stamina
        // rates 0.4, 0.5 and 0.8 give a stamina count of 2.
        if (lstPlayers != null)
        {
            int nMinCondition = 0;
            int nMinStamina = 0;

            foreach (PlayerBase player in lstPlayers)
            {
                // 최소 컨디션 체크
                if (player.condition < PlayerBase.Condition.Normal)
                    nMinCondition++;

                // 최소 체력 체크
                if (player.staminaRate <= 0.5f)
                    nMinStamina++;
            }

            UIUtil.SetLabel(label_MinCondition, Manage.Utility.GetStringFormat(911181, (object)nMinCondition));
            UIUtil.SetLabel(label_MinStamina, Manage.Utility.GetStringFormat(911182, (object)nMinStamina));
        }
    }

    private void SetItemCount()
    {
        int nStaminaCnt = Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.StaminaItem);
        // Item counts display capped at 99, so 150 owned items show "99".
        UIUtil.SetLabel(label_StaminaItemCount, Mathf.Min(99, nStaminaCnt).ToString());

        int nCondCnt = Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.Condition);
        UIUtil.SetLabel(label_CouditionItemCount, Mathf.Min(99, nCondCnt).ToString());
    }

    private void SetEnableButtonEx()
    {
        int nCount = Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.Condition);
        // Each recovery button is enabled only when at least one matching item is owned.
        UIUtil.SetButtonEnable(buttonEx_CouditionEnable, 0 < nCount);

        int nCount1 = Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.StaminaItem);
        UIUtil.SetButtonEnable(buttonEx_StaminaEnable, 0 < nCount1);
    }

    private void SetActiveStaminaRoot(bool bActive)
    {
        UIUtil.SetActive(goStaminaRoot, bActive);
    }

    private void OnChange_Lineup(LineupBoxSetInfo.LineupType type)
    {
        // Choosing the type already shown returns without a redraw. Both branches then set
        // MultyToggle and redraw the whole box.
        if (setInfo.lineupType == type)
            return;

        setInfo.SetLineupType(type);

        if (setInfo.lineupType == LineupBoxSetInfo.LineupType.Batter)
        {
            setInfo.SetSelectType(LineupBoxSetInfo.SelectType.MultyToggle);
            RefreshBoxUI();
        }
        else
        {
            setInfo.SetSelectType(LineupBoxSetInfo.SelectType.MultyToggle);
            RefreshBoxUI();
        }
    }

    private void OnChange_DH(bool bDHo)
    {
        // An unchanged DH choice returns without a redraw; a change redraws the whole box,
        // including team power, which depends on isDH.
        if (setInfo.isDH == bDHo)
            return;

        setInfo.SetDHType(bDHo);

        RefreshBoxUI();
    }

    private void OnClickPlayer(int uID)
    { 
        // setInfo tracks the selection, and the list then re-reads it to update its highlights.
        setInfo.SetPlayer(uID);
        uiLineupList.SetSelectActive(setInfo);
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        // Broadcasts Season_LineupView_Close before the box hides itself.
        RefreshUI.Action(RefreshType.Season_LineupView_Close);

        SetActive(false);
    }

    // 로스터 버튼 클릭 : 등록 로스터 번호 확인
    public void OnClickRoster()
    {
        // Behaves the same as OnClick_RosterBoxOpen.
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (uiRosterSelectBox != null)
            SetActiveRosterSelectBox(true);
    }

    public void OnClick_RosterBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (uiRosterSelectBox != null)
            SetActiveRosterSelectBox(true);
    }

    // 로스터 선택
    public void OnClick_SelectRoster(int _rosterNo)
    {
        // The selector closes on any pick. Picking the current roster returns without re-applying.
        if (uiRosterSelectBox != null)
            uiRosterSelectBox.SetActive(false);

        if (_rosterNo == setInfo.rosterNo)
            return;

        Apply(_rosterNo, teamInfo, seasonTeam);
    }

    private void SetActiveRosterSelectBox(bool bActive)
    { 
        if (uiRosterSelectBox != null)
        { 
            // Each opening re-runs the selector's Init and reassigns its callback, then passes the
            // current roster number to it.
            uiRosterSelectBox.Init();
            uiRosterSelectBox.onSelectRoster = OnClick_SelectRoster;
            uiRosterSelectBox.SetActive(bActive);

            uiRosterSelectBox.Apply(setInfo.rosterNo);
        }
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

    public void OnClickMoveChangeLineup()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // 타선 관리로 변경
        if (onChangeLineup != null)
        {
            onChangeLineup();
        }
    }

    public void OnClickConditionUp()
    {
        // Guard order: with no items owned, message 911187 shows and the click sound is skipped.
        // After the sound, an empty selection or a missing callback returns silently.
        int nCount = Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.Condition);
        if (nCount <= 0)
        { 
            MessageUI.Active(911187, 1.5f, true, false, null, true);
            return;
        }

        AppSound.PlayUISound(UIEffectSound.Ok);

        if (setInfo.selPlayers == null)
            return;

        if (0 >= setInfo.selPlayers.Count)
            return;

        if (onRecoveryCondition == null)
            return;

        // 아이템 정보
        List<ItemData> lstItemData = null;
        // Gathers items for category 10; a failed gather shows the same message as owning none.
        if (Singleton<ItemManager>.Inst.GatherItemByEffCategory(10, out lstItemData) == false)
        {
            MessageUI.Active(911187, 1.5f, true, false, null, true);
            return;
        }

        // Only the first gathered stack is compared. With 3 players selected and a stack of 5, the
        // callback runs; with 6 selected and a stack of 5, message 911187 shows.
        if (setInfo.selPlayers.Count <= lstItemData[0].nStackCount)
        {
            // 보유한 아이템의 갯수가 선수톨 보다 크다면
            onRecoveryCondition(setInfo.selPlayers, lstItemData[0].nUniqueID);
        }
        else
        {
            MessageUI.Active(911187, 1.5f, true, false, null, true);
            return;
        }
    }

    public void OnClickStaminaUp()
    {
        // Follows the same flow as OnClickConditionUp, using message 911188, gather category 11
        // and onRecoveryStamina.
        int nCount = Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.StaminaItem);
        if (nCount <= 0)
        { 
            MessageUI.Active(911188, 1.5f, true, false, null, true);
            return;
        }

        AppSound.PlayUISound(UIEffectSound.Ok);

        if (setInfo.selPlayers == null)
            return;

        if (0 >= setInfo.selPlayers.Count)
            return;

        if (onRecoveryStamina == null)
            return;

        // 아이템 정보
        List<ItemData> lstItemData = null;
        if (Singleton<ItemManager>.Inst.GatherItemByEffCategory(11, out lstItemData) == false)
        {
            MessageUI.Active(911188, 1.5f, true, false, null, true);
            return;
        }

        if (setInfo.selPlayers.Count <= lstItemData[0].nStackCount)
        {
            //보유한 아이템의 갯수가 선수톨 보다 크다면
            onRecoveryStamina(setInfo.selPlayers, lstItemData[0].nUniqueID);
        }
        else
        {
            MessageUI.Active(911188, 1.5f, true, false, null, true);
            return;
        }
    }

    public static SeasonLineupViewBoxUI Open(int _rosterNo, Match.TeamInfo _teamInfo, Season.Team _team)
    {
        // Activates or loads the prefab and then applies the data; it returns null when the UI
        // could not be obtained.
        SeasonLineupViewBoxUI ui = MainUI.ActiveUI<SeasonLineupViewBoxUI>(UI.SeasonLineupViewBox, new UIResc(@"Prefabs/UI/Season/UISeasonLineupViewBox"));
        if (ui != null)
            ui.Apply(_rosterNo, _teamInfo, _team);

        return ui;
    }

    public static SeasonLineupViewBoxUI Refresh()
    {
        // Returns the box only when it exists and is active, after invoking onRefresh; otherwise
        // it returns null.
        SeasonLineupViewBoxUI ui = MainUI.GetUI<SeasonLineupViewBoxUI>(UI.SeasonLineupViewBox);
        if (ui != null && ui.isActive)
        {
            if (ui.onRefresh != null)
                ui.onRefresh();

            return ui;
        }

        return null;
    }

    private void InitTeamAbilityList()
    {
        if (lstTeamAbility == null)
            lstTeamAbility = new List<Unit.TeamAbilityUnitUI>();

        if (null != grid)
        {
            // Slots are made only when the grid has fewer than four children. Each new instance is
            // attached, cleared with Apply(null) and given background category i+1, from 1 to 4.
            if (4 > grid.GetChildList().Count)
            {
                for (int i = 0; i < 4; ++i)
                {
                    GameObject obj = UIManager.MakeOBJ(new UIResc(@"Prefabs/UI/Season/UITeamAbilityUnit"));
                    if (null != obj)
                    {
                        GameObjectUtil.AttachObjectEx(grid.gameObject, obj, true);

                        Unit.TeamAbilityUnitUI ability = obj.GetComponent<Unit.TeamAbilityUnitUI>();
                        if (null != ability)
                        {
                            ability.Apply(null);
                            ability.SetTeamAbilityBG((TEAM_ABILITY_EFFECT_CATEGORY)(i + 1));

                            lstTeamAbility.Add(ability);
                        }
                    }
                }
            }

            // The grid is repositioned even when no new slots were made.
            grid.Reposition();
        }
    }

    private void SetTeamAbility()
    {
        if (null != roster)
        {
            TeamAbilityData ability;
            // Runs teamAbilityIDs.Length - 2 times. With five ids, i = 0, 1 and 2 fill slots 1 to
            // 3 from ids 0 to 2, with background categories 1 to 3.
            for (int i = 0; i < roster.teamAbilityIDs.Length - 2; ++i)
            {
                ability = TeamAbilityTBL.GetData(roster.teamAbilityIDs[i]);
                lstTeamAbility[i + 1].Apply(ability);
                lstTeamAbility[i + 1].SetTeamAbilityBG((TEAM_ABILITY_EFFECT_CATEGORY)(i + 1));
            }

            if (4 <= lstTeamAbility.Count)
            {
                // Once at least four slots exist, slot 0 shows the pair of ids 3 and 4 together.
                TeamAbilityData ability1 = TeamAbilityTBL.GetData(roster.teamAbilityIDs[3]);
                TeamAbilityData ability2 = TeamAbilityTBL.GetData(roster.teamAbilityIDs[4]);
                lstTeamAbility[0].Apply(ability1, ability2);
            }

            if (null != grid)
                grid.Reposition();
        }
    }

    #region Nullify
    /// <summary>
    /// The inequality uses UnityEngine.Object's overloaded operator, which treats a destroyed
    /// object as equal to null.
    /// </summary>
    static internal bool IsNotSame(UnityEngine.Object a, UnityEngine.Object b) { return (a != b); }
    static internal UnityEngine.Transform GetTransform(UnityEngine.Component a) { return a.transform; }
    static internal UnityEngine.GameObject GetGameObject(UnityEngine.Component a) { return a.gameObject; }
    #endregion Nullify
}
