/// <summary>
/// Height band of the ball at the catch point, lowest first.
/// </summary>
public enum BALL_CATCH_HEIGHT
{
	Ground,
	Low,
	Front,
	High,
	TooHigh
}
