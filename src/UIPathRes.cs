/// <summary>
/// Resource folders of the UI prefabs.
/// </summary>
public static class UIPathRes
{
	public const string MatchDir = "UI/Match/";
}
