/// <summary>
/// The names of the item grades.
/// </summary>
public static class eItemGradeString
{
	public const string Common = "Common";
	public const string Uncommon = "Uncommon";
	public const string Rare = "Rare";
	public const string Epic = "Epic";
	public const string Legend = "Legend";
}
