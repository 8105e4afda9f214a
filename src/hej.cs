/// <summary>
/// Stand-in for the obfuscator's string decoder, like Module1: it returns the key itself as text.
/// </summary>
public static class hej
{
	public static string azc(string key) { return key; }
	public static string azd(string key) { return key; }
}
