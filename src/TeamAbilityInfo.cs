/// <summary>
/// Holds one team ability's progress: its making state, a countdown timer, and a bit flag of the
/// rosters it is placed in. The ID's thousands group decides which kind of player the ability
/// belongs to. Table rows are looked up on each read for deck requirements, recipe type and cash
/// rules, and the timer drives both the remaining-time text and the cost of finishing early.
/// </summary>
public class TeamAbilityInfo
{
  public int uID;
  public int ID;
  public Bit32Flag rosterFlag;
  public bool isTeamDeckActive;
  public ExpireTimer timer;

  public TeamAbilityInfo()
  {
  }

  public TeamAbilityInfo(TeamAbilityData data)
  {
    this.teamAbilityID = data.teamAbilityID;
    this.btState = 0;
  }

  public int teamAbilityID
  {
    get => this.uID;
    set
    {
      this.uID = value;
      // The thousands group of the ID, e.g. 7012 gives 7, which playerType maps to Team.
      this.ID = value / 1000;
    }
  }

  public byte btState
  {
    set => this.state = (TeamAbilityState) value;
  }

  public TeamAbilityState state { get; set; }

  public bool bPossibleRegist => false;

  public bool bComplete => this.state == TeamAbilityState.Complete;

  public bool isBM => TeamAbilityCreateTBL.GetData(this.teamAbilityID).teamAbilityType == 2;

  public TeamAbilityType playerType
  {
    get
    {
      switch (this.ID)
      {
        case 1:
          return TeamAbilityType.Batter;
        case 5:
          return TeamAbilityType.Pitcher;
        case 7:
          return TeamAbilityType.Team;
        case 8:
          return TeamAbilityType.Enchant;
        default:
          return TeamAbilityType.All;
      }
    }
  }

  public TeamAbilityData data => TeamAbilityTBL.GetData(this.teamAbilityID);

  public int remainTime
  {
    // Write-only; the seconds go straight into the timer, which must already exist.
    set => this.timer.Active(value);
  }

  public string remainTimeToString => this.GetTimeToString();

  public int cashCount => this.GetCashCount();

  /// <summary>
  /// Cash to finish early, charged per started unit of minutes: with 125 minutes left, a 60-minute
  /// unit and 10 cash per unit gives (2 + 1) * 10 = 30.
  /// </summary>
  public int GetCashCount()
  {
    if (this.state != TeamAbilityState.Progress)
      return 0;
    int unitCash = GameCommonTBL.GetData(GameCommonData.LEGEND_MAKING_UNIT_CASH);
    int unitTime = GameCommonTBL.GetData(GameCommonData.LEGEND_MATKING_UNIT_TIME);
    int totalMinutes = (int) this.timer.totalMinutes;
    return (totalMinutes / unitTime + 1) * unitCash;
  }

  public void OnActiveRoster(int rosterNo) => this.rosterFlag.Active(rosterNo);

  public void OnRemoveRoster(int rosterNo) => this.rosterFlag.Remove(rosterNo);

  public void OnClearRoster() => this.rosterFlag.Clear();

  /// <summary>
  /// True when the ability is placed in any roster.
  /// </summary>
  public bool IsIncludeToRoster() => this.rosterFlag.isActive;

  public bool IsIncludeToRoster(int rosterNo) => this.rosterFlag.IsActive(rosterNo);

  public int deckTeamNo => this.data.deckTeamNo;

  public int deckPlayerCount => this.data.deckPlayerCount;

  public bool GetEnchantDeckActive(int roster)
  {
    int eligibleCount = 0;
    // Only Enchant abilities count players; any other type returns false.
    if (this.data.abilityType == TeamAbilityType.Enchant)
    {
      foreach (PlayerBase player in Singleton<CardManager>.Inst.GetRosterPlayers(roster))
      {
        if (TeamAbility.Utility.IsEnabledTeamAbilityEnchant(this.data, player))
          ++eligibleCount;
      }
    }
    return this.data.abilityType == TeamAbilityType.Enchant && this.data.deckPlayerCount <= eligibleCount;
  }

  public string GetTimeToString()
  {
    string timeToString = string.Empty;
    // Shows days, hours and minutes when days remain, otherwise hours and minutes, then minutes
    // alone; a last minute or less is shown as one minute.
    if (this.timer.days <= 0)
    {
      if (this.timer.hours > 0)
        timeToString = Manage.Utility.GetStringFormat(940043, this.timer.hours, this.timer.minutes);
      else if (this.timer.minutes > 0)
        timeToString = Manage.Utility.GetStringFormat(940044, this.timer.minutes);
      else if (this.timer.totalSeconds <= 60.0)
        timeToString = Manage.Utility.GetStringFormat(940044, 1);
    }
    else
      timeToString = Manage.Utility.GetStringFormat(940042, this.timer.days, this.timer.hours, this.timer.minutes);
    return timeToString;
  }

  public void SetState(byte state) => this.btState = state;
}
