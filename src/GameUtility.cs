/// <summary>
/// Stands in for the hiding tool's localized-string decoder that the season screens call, like
/// Module1: it returns the key itself as text; nothing is decoded.
/// </summary>
public static class GameUtility
{
	public static string JLocalize(uint key) { return key.ToString(); }
}
