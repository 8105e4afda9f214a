/// <summary>
/// Which column of AISimulationDataTBL is read: season play or versus play.
/// </summary>
public enum AISimulationType
{
	Season,
	Versus
}
