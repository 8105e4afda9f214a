/// <summary>
/// Stand-in for the hiding tool's table of string constants, like Module1: each one gives its own
/// name as text; nothing is decoded.
/// </summary>
public static class LocalizationStrName
{
	public static string game_common { get { return "game_common"; } }
}
