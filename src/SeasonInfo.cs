
/// <summary>
/// Tracks one user's season run: its year, level and season team, the current and next series and
/// round, match status, ranks, post-season data and action points. Start begins a run from a
/// SeasonSetInfo and sets the current and next series to None. Reset sets both the current and next
/// position, while Next sets only the next one and returns the match to Waiting. Clear empties
/// everything, leaving seasonYear 0 and therefore isValid false. The ConvertTo methods swap between
/// the user's own team ID and the team ID the season uses, passing other IDs through unchanged.
/// </summary>
public struct SeasonSetInfo
{
    public int seasonYear;
    public int seasonLevel;
    public int seasonTeamID;

    public SeasonSetInfo(int year, int level, int teamID)
    {
        seasonYear= year;
        seasonLevel = level;
        seasonTeamID = teamID;
    }

    /// <summary>
    /// Builds a new value with only the level replaced; year and team ID are copied from current.
    /// </summary>
    static public SeasonSetInfo UpdateSeasonLevel(SeasonSetInfo current, int level)
    {
        SeasonSetInfo tInfo = new SeasonSetInfo(current.seasonYear, level, current.seasonTeamID);
        return tInfo;
    }
}

public class SeasonInfo
{
    public SeasonSetInfo setInfo { get; private set; }
    public int seasonYear { get { return setInfo.seasonYear; } }
    public int seasonLevel { get { return setInfo.seasonLevel; } }
    public int seasonTeamID { get { return setInfo.seasonTeamID; } }
    public int userTeamID { get; private set; }

    public SeasonSeries seriesType { get; private set; }
    public int roundNumber { get; private set; }    
    /// <summary>
    /// roundNumber is one-based and roundIndex is the zero-based view of it: setting roundIndex to
    /// 0 stores roundNumber 1.
    /// </summary>
    public int roundIndex
    { 
        get { return roundNumber - 1; }
        private set { roundNumber = value + 1; }
    }
    public SeasonMatchStatus matchStatus { get; private set; }

    public SeasonSeries nextSeriesType { get; private set; }
    public int nextRoundIndex { get; private set; }

    public int seriesRank { get; private set; }
    public int pennatRaceRank { get; private set; }

    public int postSeasonCase { get; private set; }
    public bool isHasPostSeason { get; private set; }

    public int hrDerbyIndex { get; private set; }
    public int allStarIndex { get; private set; }

    public int actionPoint { get; private set; }

    /// <summary>
    /// True only for years 1801 through 2099, so the 0 written by Clear is invalid.
    /// </summary>
    public bool isValid { get { return ( ( 1800 < seasonYear ) && ( 2100 > seasonYear ) ); } }
    public bool isMatchPlaying { get { return ( matchStatus == SeasonMatchStatus.Playing ); } }
    public bool isMatchWaiting { get { return ( matchStatus == SeasonMatchStatus.Waiting ); } }
    /// <summary>
    /// Compares enum order, so this is true for every SeasonSeries value declared at or before
    /// PennantResult, not just one.
    /// </summary>
    public bool isPennantRace { get { return ( seriesType <= SeasonSeries.PennantResult ); } }
    public bool isPennantRaceResult { get { return ( seriesType == SeasonSeries.PennantResult ); } }
    public bool isSeasonResult { get { return ( nextSeriesType == SeasonSeries.SeriesResult ); } }
    /// <summary>
    /// Start leaves seriesType at None, so this stays false until Reset sets a series after None.
    /// </summary>
    public bool isExistSetInfo { get { return ( ( 0 < seasonLevel ) && ( seriesType > SeasonSeries.None ) ); } }

    public SeasonInfo()
    {
    }

    /// <summary>
    /// Leaves seriesRank, pennatRaceRank and isHasPostSeason with the values they already had.
    /// </summary>
    public void Start(SeasonSetInfo sInfo)
    {
        setInfo = sInfo;
        userTeamID = Season.Utility.userTeamID;

        seriesType = SeasonSeries.None;
        roundIndex = 0;

        matchStatus = SeasonMatchStatus.Waiting;

        nextSeriesType = SeasonSeries.None;
        nextRoundIndex = 0;

        postSeasonCase = 1;

        hrDerbyIndex = 0;
        allStarIndex = 0;

        actionPoint = 0;
    }

    public void Next(SeasonSeries type, int round)
    {
        nextSeriesType = type;
        nextRoundIndex = round;
        matchStatus = SeasonMatchStatus.Waiting;
    }

    public void Reset(SeasonSeries type, int round, SeasonMatchStatus status)
    {
        seriesType = type;
        roundIndex = round;

        matchStatus = status;

        nextSeriesType = type;
        nextRoundIndex = round;
    }

    /// <summary>
    /// Ranks of 0 or below keep the stored rank, but bPostSeason always overwrites isHasPostSeason.
    /// </summary>
    public void Result(int sRank, int prRank, bool bPostSeason)
    {
        if (0 < sRank)
            seriesRank = sRank;

        if (0 < prRank)
            pennatRaceRank = prRank;

        isHasPostSeason = bPostSeason;
    }

    public void Result(int sRank)
    {
        if (0 < sRank)
            seriesRank = sRank;
    }

    public void SetPSCase(int psCase)
    {
        postSeasonCase = psCase;
    }

    public void SetHRDerby(int hrDerby)
    {
        hrDerbyIndex = hrDerby;
    }

    public void SetAllStar(int allStar)
    {
        allStarIndex = allStar;
    }

    public void SetActionPoint(int actionPoint)
    {
        this.actionPoint = actionPoint;
    }

    /// <summary>
    /// Series go to SeasonEnd here rather than None as in Start; postSeasonCase keeps its value.
    /// </summary>
    public void Clear()
    {
        setInfo = new SeasonSetInfo(0, 0, 0);
        userTeamID = 0;

        seriesType = SeasonSeries.SeasonEnd;
        roundIndex = 0;

        matchStatus = SeasonMatchStatus.Waiting;

        nextSeriesType = SeasonSeries.SeasonEnd;
        nextRoundIndex = 0;

        seriesRank = 0;
        pennatRaceRank = 0;

        isHasPostSeason = false;

        hrDerbyIndex = 0;
        allStarIndex = 0;

        actionPoint = 0;
    }

    public void OnMatchStatus(SeasonMatchStatus staus)
    {
        matchStatus = staus;
    }

    public bool IsUserTeam(int teamID)
    {
        return ( teamID == userTeamID );
    }

    public bool IsUserSeasonTeam(int teamID)
    {
        return ( teamID == seasonTeamID );
    }

    /// <summary>
    /// Example: with seasonTeamID 5 and userTeamID 9, 5 becomes 9 and 3 stays 3;
    /// ConvertToSeasonTeamID turns 9 back into 5.
    /// </summary>
    public int ConvertToUserTeamID(int teamID)
    {
        return ( teamID == seasonTeamID ) ? userTeamID : teamID;
    }

    public int ConvertToSeasonTeamID(int teamID)
    {
        return ( teamID == userTeamID ) ? seasonTeamID : teamID;
    }

    /// <summary>
    /// setInfo is a struct returned by value, so its level cannot be assigned in place; a whole new
    /// value is stored instead.
    /// </summary>
    public void UpdateSeasonLevel(int nLevel)
    {
        setInfo = SeasonSetInfo.UpdateSeasonLevel(setInfo, nLevel);
    }
}
