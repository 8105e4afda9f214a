/// <summary>
/// Stand-in for the obfuscator's string decoder, like Module1: it returns the key itself as text.
/// </summary>
public static class csv
{
	public static string cba(int key) { return key.ToString(); }
	public static string cbb(int key) { return key.ToString(); }
	public static string cbc(int key) { return key.ToString(); }
}
