/// <summary>
/// The labels of the club war reward info box, by their place in its string list.
/// </summary>
public enum RankingRewardInfo
{
	TitleHorLabel = 0,
}
