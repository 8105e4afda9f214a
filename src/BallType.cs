/// <summary>
/// What the ball in play is: none, a pitch, a batted ball, or still with the batter.
/// </summary>
public enum BallType
{
	None,
	PitchBall,
	HitBall,
	BATTER
}
