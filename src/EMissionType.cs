/// <summary>
/// Mission types of the daily mission table that the client tells apart.
/// </summary>
public enum EMissionType
{
	None,
	/// <summary>
	/// The mission that is done when the day's other missions are done.
	/// </summary>
	FinishMission
}
