/// <summary>
/// Sprite names of the mission achieve mark: success and failed.
/// </summary>
public static class AchieveSprite
{
	public const string success = "success";
	public const string failed = "failed";
}
