/// <summary>
/// Stand-in for the obfuscator's hidden string constants, like Module1: each holds its key as text.
/// </summary>
public static partial class Module_IDs
{
	public const string Str196929 = "196929";
	public const string Str248060 = "248060";
}
