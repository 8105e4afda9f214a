/// <summary>
/// The user's standing in the season homerun derby (HRDerbyInfo.resultRound): not started, playing
/// a round, through to the next round, the derby won, or knocked out.
/// </summary>
public enum SeasonHomerunResult
{
	Default = 0,
	Ongoing,
	Continue,
	Cmp,
	NG,
}
