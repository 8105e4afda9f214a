/// <summary>
/// How a fielder runs to a ball he will catch: at full speed through it (0, the default), at
/// full speed and stopping to wait, or slowing down because he has time to spare.
/// </summary>
public enum BALL_CATCH_MOVE_TYPE
{
	FullSpeed = 0,
	FullSpeedStop,
	SlowDown,
}
