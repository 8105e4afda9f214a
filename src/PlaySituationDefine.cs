/// <summary>
/// Enums describing batter, catcher, defender and end-of-play situations. Most start with None = 0,
/// and TOTAL, where present, is one past the last value.
/// </summary>
public enum E_BATTER_HITCANCEL
{
	None = 0,
	InPlace,
	OutPlace,
	TOTAL,
}

public enum E_BATTER_SITUATION
{
	None = 0,
	Admission,
	BB,
	HBP,
	HR,
	SO,
	WALKOFF_HIT,
	WALKOFF_RUN,
	WALKOFF_HOMERUN,
	/// <summary>
	/// The jump to 10 leaves 9 unused, so TOTAL is 14.
	/// </summary>
	R_HR = 10,
	R_WALKOFF,
	R_CHANGE,
	R_STEAL,
	TOTAL,
}

public enum E_CATCHER_CATCH_AREA
{
	None = 0,
	TopLeft,
	Top,
	TopRight,
	Left,
	Center,
	Right,
	BottomLeft,
	Bottom,
	BottomRight,
	ExTopLeft,
	/// <summary>
	/// The Ex areas repeat the eight outer directions with no center, so TOTAL is 18.
	/// </summary>
	ExTop,
	ExTopRight,
	ExLeft,
	ExRight,
	ExBottomLeft,
	ExBottom,
	ExBottomRight,
	TOTAL,
}

public enum E_CATCHER_SITUATION
{
	None = 0,
	Win,
	Change,
	So,
	Rest,
	IBB,
	WALKOFF_WIN,
	TOTAL,
}

public enum E_CATCHER_SO_THROW_TYPE
{
	None = 0,
	/// <summary>
	/// Throw targets count from 100: TO_P is 101 and TO_3B is 102.
	/// </summary>
	TO_1B = 100,
	TO_P,
	TO_3B,
}

public enum E_DEFENDER_SITUATION
{
	None = 0,
	Change,
}

public enum E_END_SITUATION_TYPE
{
	None = 0,
	TURN_BACK,
	FB_CATCH_INNING_END_1,
	FB_CATCH_INNING_END_2,
	FB_CATCH_INNING_END_3,
	D_JOY_1,
	D_JOY_2,
	D_JOY_3,
	D_JOY_4,
	D_JOY_5,
	FB_THROW,
	FB_THROW2,
	WALK,
	RUN,
}
