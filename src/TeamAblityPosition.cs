/// <summary>
/// Explicit codes: three consecutive from 11, three from 21, then 100 and 200.
/// </summary>
public enum TeamAblityPosition
{
	Top_B = 11,
	Middle_B,
	Bottom_B,
	SP = 21,
	RP,
	SUCP,
	All_B = 100,
	All_P = 200
}
