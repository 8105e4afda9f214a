/// <summary>
/// Sprite names shared by icons. DEFAULT_KEY clears a sprite or label.
/// </summary>
public static class IconPath
{
	public const string DEFAULT_KEY = "";
}
