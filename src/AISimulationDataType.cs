/// <summary>
/// Row index of AISimulationDataTBL (53 rows). No caller names a row yet.
/// </summary>
public enum AISimulationDataType
{
}
