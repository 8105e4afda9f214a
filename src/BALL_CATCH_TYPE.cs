/// <summary>
/// What a fielder catches: the batted ball, a pitch or a throw, and how he takes it at a base.
/// </summary>
public enum BALL_CATCH_TYPE
{
	None,
	Hitball,
	PitcherThrowBall,
	ThrowBall,
	ThrowBall_Error,
	SimulationThrowBall,
	THROW_TAG,
	BASE_COVER,
	BaseStep,
	BaseStep_Tag,
	RunAndStep,
	RunAndTag
}
