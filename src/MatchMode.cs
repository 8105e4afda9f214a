/// <summary>
/// Match modes backed by int: Season is 0, and four more season variants follow, numbered 1 to 4.
/// </summary>
public enum MatchMode : int
{
    Season = 0,
    Season_End,
    Season_AllStar,
    Season_PostSeason,
    Season_PostSeasonEnd
}
