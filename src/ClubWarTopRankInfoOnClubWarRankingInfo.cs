/// <summary>
/// The labels of a club war top rank item, by their place in its string list.
/// </summary>
public enum ClubWarTopRankInfoOnClubWarRankingInfo
{
	RankLabel = 0,
}
