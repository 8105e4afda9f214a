/// <summary>
/// Side of the fielder on which the ball arrives. Forehand and Backhand are the same values as ForeHand and BackHand.
/// </summary>
public enum BALL_CATCH_DIRECTION
{
	None,
	Front,
	Back,
	ForeHand,
	BackHand,
	Left,
	Right,
	Left_45,
	Right_45,
	Back_ForeHand,
	Back_BackHand,
	Forehand = ForeHand,
	Backhand = BackHand
}
