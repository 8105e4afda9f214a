/// <summary>
/// The user's standing in the season homerun derby (HRDerbyInfo.resultRound): not started, playing
/// a round, through to the next round, knocked out, or the derby won.
/// </summary>
public enum SeasonHomerunResult
{
	Default = 0,
	Ongoing,
	Continue,
	NG,
	Cmp,
}
