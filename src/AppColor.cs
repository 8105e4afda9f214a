/// <summary>
/// Colors written into label text as NGUI color codes ("[rrggbb]").
/// </summary>
public static class AppColor
{
	public const string CHECKBOX_ABILITY = "ffd800";
}
