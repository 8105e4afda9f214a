/// <summary>
/// Stand-in for the obfuscator's string decoder, like Module1: it returns the key itself as text.
/// </summary>
public static partial class Module_UI
{
	public static string String(long key) { return key.ToString(); }
}
