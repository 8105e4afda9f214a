/// <summary>
/// Label slots of the club war reward table's header (a StringUIs index each).
/// </summary>
public enum RankRewardCol
{
	RankLabel = 0,
	RankRewardLabel,
	RankEntryLabel,
}
