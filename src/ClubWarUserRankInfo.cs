/// <summary>
/// Names for the club war contribution ranking of members.
/// </summary>
public static class ClubWarUserRankInfo
{
	/// <summary>
	/// Stands for the rank of an unranked member in an item's name; it sorts after every
	/// three-digit rank.
	/// </summary>
	public const string UNRANK = "UNRANK";
}
