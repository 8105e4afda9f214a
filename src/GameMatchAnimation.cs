/// <summary>
/// Clip names of the in-game record panels.
/// </summary>
public static class GameMatchAnimation
{
	public const string HRScoreApply = "HRScoreApply";
}
