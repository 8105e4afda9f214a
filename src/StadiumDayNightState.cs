/// <summary>
/// Three stadium lighting states; total (3) counts them.
/// </summary>
public enum StadiumDayNightState
{
	Day,
	Sunset,
	Night,
	total
}
