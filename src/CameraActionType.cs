/// <summary>
/// What the match camera follows.
/// </summary>
public enum CameraActionType
{
	None,
	TraceTarget,
	BatterLink,
	TraceHit,
	TraceHomerun
}
