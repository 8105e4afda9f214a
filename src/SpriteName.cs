/// <summary>
/// Names of the atlas sprites the screens set by name.
/// </summary>
public static class SpriteName
{
	public const string IconCoin = "IconCoin";
	public const string IconCash = "IconCash";
	public const string IconPoint = "IconPoint";
}
