/*
 * Drives the season screen's shared header panel from the SeasonManager singleton: league and
 * division text, season series name, league emblem, action points, award rank and the active
 * roster button. Init sets fixed text and the emblem once. Apply refreshes every part and rebuilds
 * the roster selection box hidden, while Refresh updates the values without touching the box.
 * Roster switches, lineup changes and condition or stamina recovery are not carried out here. They
 * are passed on to the public delegates, which the owning screen must assign, and an unassigned
 * delegate turns the request into a no-op.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SeasonCommonInfoUI : UIBase
{
  /// <summary>
  /// Called with the roster to switch to when the player picks a different one; if it is null,
  /// picking a roster only closes the box.
  /// </summary>
  public dgOnChangePlayRoster onRosterChange;
  /// <summary>
  /// Relays stamina recovery requests from the lineup view box, passing the ID list and the single
  /// ID through unchanged.
  /// </summary>
  public Action<List<int>, int> onRecoveryStamina;
  public Action<List<int>, int> onRecoveryCondition;
  [SerializeField]
  private Unit.StringUIs stringUIs;
  [SerializeField]
  private UILabel label_LeagueInfo;
  [SerializeField]
  private UILabel label_SeasonName;
  [SerializeField]
  private UITexture texture_LeagueEmblem;
  [SerializeField]
  private GameObject go_UserTeamInfo;
  [SerializeField]
  private UILabel label_ActionPointValue;
  [SerializeField]
  private ToolTip tooltip_ActionPoint;
  [SerializeField]
  private UIButton button_Roster;
  [SerializeField]
  private RosterSelectBoxUI uiRosterSelectBox;
  [SerializeField]
  private SeasonMainAwardRankUI uiMainAwardRank;

  /// <summary>
  /// Looked up on each access rather than cached, so every refresh reads the manager's current
  /// season state.
  /// </summary>
  private SeasonManager seasonMgr
  {
    get
    {
      return Singleton<SeasonManager>.Inst;
    }
  }

  public override void Init()
  {
    base.Init();
    if (this.uiMainAwardRank != null)
      this.uiMainAwardRank.Init();
    // The league emblem is set only here, so a later league change is not shown until Init runs
    // again.
    this.SetDefaultUI();
  }

  public override void Clear()
  {
    base.Clear();
  }

  private void SetDefaultUI()
  {
    Unit.StringUIs.SetLabel(this.stringUIs, 0, 911016);
    if (this.tooltip_ActionPoint != null)
    {
      this.tooltip_ActionPoint.SetString(Manage.Utility.GetString(911027));
      this.tooltip_ActionPoint.gameObject.SetActive(true);
    }
    this.SetLeagueEmblem(this.seasonMgr.userTeamLeague);
  }

  public void Apply()
  {
    this.Refresh();
    // Rebuilds the selection box from the current roster but keeps it hidden until the roster
    // button is clicked.
    this.SetRosterSelectBox(false);
  }

  public void Refresh()
  {
    this.SetLeagueInfo();
    this.SetAwardRankInfo();
    this.SetUserTeamInfo(this.seasonMgr.seasonInfo.actionPoint);
    this.SetRoster(this.seasonMgr.playRoster);
  }

  public void SetRoster(int roster)
  {
    // Only roster 1 gets the first name; any other value, not just 2, gets the second.
    string rosterName = roster == 1 ? Module1.kf<string>(3314344319U) : Module1.kh<string>(852248189U);
    UIUtil.SetButton(this.button_Roster, true, Manage.Utility.GetStringFormat(912017, new object[1]
    {
      rosterName
    }), (UIColor) null);
  }

  private void SetLeagueInfo()
  {
    int division = this.seasonMgr.userTeam.division;
    // For a division outside 1–3, divisionStringID stays 0 and GetString(0) is shown.
    int divisionStringID = 0;
    switch (division)
    {
      case 1:
        divisionStringID = 900404;
        break;
      case 2:
        divisionStringID = 900405;
        break;
      case 3:
        divisionStringID = 900406;
        break;
    }
    // League 1 uses one string and every other league value uses another; the league name and the
    // division name then fill the two slots of the format string.
    string str = string.Format(Module1.ki<string>(2557618556U), this.seasonMgr.userTeamLeague != 1 ? Manage.Utility.GetString(900425) : Manage.Utility.GetString(900424), Manage.Utility.GetString(divisionStringID));
    UIUtil.SetLabel(this.label_LeagueInfo, str, (UIColor) null);
    UIUtil.SetLabel(this.label_SeasonName, Season.App.Utility.GetSeasonSeriesName(this.seasonMgr.seriesType), (UIColor) null);
  }

  private void SetAwardRankInfo()
  {
    this.uiMainAwardRank.Apply();
  }

  private void SetRosterSelectBox(bool bActive)
  {
    // With no selection box assigned nothing happens; otherwise Init, Apply and the callback
    // hookup run on every call, so the box reflects playRoster each time it is shown.
    if (!(this.uiRosterSelectBox != null))
      return;
    this.uiRosterSelectBox.Init();
    this.uiRosterSelectBox.Apply(this.seasonMgr.playRoster);
    // Assigned rather than added, so repeated calls replace the handler instead of stacking it.
    this.uiRosterSelectBox.onSelectRoster = new dgOnSelectRoster(this.OnClick_SelectRoster);
    this.uiRosterSelectBox.SetActive(bActive);
  }

  private void SetLeagueEmblem(int leagueType)
  {
    string path = leagueType == 1 ? Module1.kg<string>(1027041798U) : Module1.kh<string>(123568523U);
    UnityEngine.Texture2D teamEmblemTexture = Manage.Utility.GetTeamEmblemTexture(path);
    UIUtil.SetTexture(this.texture_LeagueEmblem, teamEmblemTexture, false);
  }

  private void SetUserTeamInfo(int actionPoint)
  {
    // The team info block with its action points is hidden during the home run derby, during the
    // all-star game, after the pennant race result, or when there is no user match and seriesType
    // is 0; for example, an active derby hides it even when action points are nonzero.
    if (this.seasonMgr.isPlayHRDerby || this.seasonMgr.isPlayAllStar || this.seasonMgr.seasonInfo.isPennantRaceResult || (this.seasonMgr.GetUserMatchPlay() == null && (int) this.seasonMgr.seriesType == 0))
    {
      UIUtil.SetActive(this.go_UserTeamInfo, false);
    }
    else
    {
      UIUtil.SetActive(this.go_UserTeamInfo, true);
      UIUtil.SetLabel(this.label_ActionPointValue, Manage.Utility.GetMoneyText(actionPoint), (UIColor) null);
    }
  }

  public void OnClick_RosterBoxOpen()
  {
    // The sound plays even when no selection box exists and the click does nothing else.
    AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0.0f, 0.0f);
    if (!(this.uiRosterSelectBox != null))
      return;
    this.SetRosterSelectBox(true);
  }

  public void OnClick_SelectRoster(int roster)
  {
    if (this.uiRosterSelectBox != null)
      this.uiRosterSelectBox.SetActive(false);
    // Choosing the roster already in play only closes the box and does not raise onRosterChange.
    if (this.seasonMgr.playRoster == roster)
      return;
    // The roster passed on is derived from the current playRoster through GetChangeRoster rather
    // than taken from the clicked value.
    this.OnChangePlayRoster(Manage.Utility.GetChangeRoster(this.seasonMgr.playRoster));
  }

  private void OnChangePlayRoster(int roster)
  {
    if (this.onRosterChange == null)
      return;
    this.onRosterChange(roster);
  }

  public void OnClick_ChangeLineup()
  {
    // While a match is in progress only a message is shown; otherwise an OK/Cancel box asks for
    // confirmation and calls OnChangeLineup with the chosen button.
    if (this.seasonMgr.seasonInfo.isMatchPlaying)
      MessageUI.Active(911152, -1f, true, false, (Action) null, true);
    else
      MessageBoxUI.Open(MsgType.OkCancel, new dgMsgInvoke(this.OnChangeLineup), NotiType.Alert, 912097, 912098, 0, 0, -1L, -1L, -1L);
  }

  private void OnChangeLineup(MsgID id)
  {
    // Cancel or any other result except OK leaves the screen unchanged.
    if (id != MsgID.Ok)
      return;
    WaitingUI.Active(true, null);
    if (this.seasonMgr == null)
      return;
    // The team management scene receives 1 for roster 1 and 2 for any other roster value.
    AppScene.Load(SceneType.TeamManageScene, this.seasonMgr.playRoster != 1 ? 2 : 1, false);
  }

  public void OnLineupView()
  {
    AppSound.PlayUISound(UIEffectSound.Ok, true, 0.0f, 0.0f);
    // The checks run in order, so the derby message takes precedence over the all-star and
    // match-in-progress messages when more than one applies; the box opens only if none applies.
    if (this.seasonMgr.isPlayHRDerby)
    {
      MessageUI.Active(911733, -1f, true, false, (Action) null, true);
      return;
    }
    if (this.seasonMgr.isPlayAllStar)
    {
      MessageUI.Active(911809, -1f, true, false, (Action) null, true);
      return;
    }
    if (this.seasonMgr.seasonInfo.isMatchPlaying)
    {
      MessageUI.Active(911152, -1f, true, false, (Action) null, true);
      return;
    }
    SeasonLineupViewBoxUI lineupViewBoxUi = SeasonLineupViewBoxUI.Open(this.seasonMgr.playRoster, this.seasonMgr.matchDataMgr.userTeamInfo, this.seasonMgr.userTeam);
    // A null result means the box did not open, so no handlers are attached.
    if (null == lineupViewBoxUi)
      return;
    // The box's lineup change button goes through the same match-in-progress check and
    // confirmation as this panel's own button.
    lineupViewBoxUi.onChangeLineup = new dgOnUIEvent(this.OnClick_ChangeLineup);
    lineupViewBoxUi.onRecoveryCondition = new Action<List<int>, int>(this.OnRecoveryCondition);
    lineupViewBoxUi.onRecoveryStamina = new Action<List<int>, int>(this.OnRecoveryStamina);
  }

  private void OnRecoveryCondition(List<int> uIDs, int _uID)
  {
    // Forwards to the public delegate only when one is assigned.
    if (this.onRecoveryCondition == null)
      return;
    this.onRecoveryCondition(uIDs, _uID);
  }

  private void OnRecoveryStamina(List<int> uIDs, int _uID)
  {
    // Same pass-through as OnRecoveryCondition, for stamina.
    if (this.onRecoveryStamina == null)
      return;
    this.onRecoveryStamina(uIDs, _uID);
  }
}
