/// <summary>
/// Names of the shared quest-style prefabs: the common box frame the season popups open in.
/// </summary>
public static class AppQuest
{
	public const string commonBox = "commonBox";
}
