/// <summary>
/// Stands in for a hidden-text lookup that the hiding tool put into the shipped build, like
/// Module1: GetText returns the key itself as text; nothing is decoded.
/// </summary>
public static class Module_localization
{
	public static string GetText(uint key) { return key.ToString(); }
}
