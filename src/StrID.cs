/// <summary>
/// Sprite names that stand for no particular one: none at all, and the plain black frame.
/// </summary>
public static class StrID
{
	public const string EmptyValue = "";
	public const string Black = "Black";
}
