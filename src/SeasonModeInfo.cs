/// <summary>
/// Match mode info for season play: the season's level and the series the match belongs to;
/// the away and home values hold the two teams' IDs.
/// </summary>
public class SeasonModeInfo : Match.GameModeInfo
{
    public int seasonLevel;
    public SeasonSeries seasonSeries;

    public SeasonModeInfo()
    {
    }

    public override Match.GameMode GetGameMode()
    {
        return Match.GameMode.Season;
    }

    public static SeasonModeInfo MakeModeInfo(SeasonManager seasonMgr, int awayTeamID, int homeTeamID)
    {
        SeasonModeInfo modeInfo = new SeasonModeInfo();
        modeInfo.seasonLevel = seasonMgr.seasonLevel;
        modeInfo.seasonSeries = seasonMgr.seriesType;
        modeInfo.awayValue = awayTeamID;
        modeInfo.homeValue = homeTeamID;

        return modeInfo;
    }
}
