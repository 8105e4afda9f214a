/// <summary>
/// Resource folders of the menus' prefabs and atlases.
/// </summary>
public static class ResourcePath
{
	public static class UI_MenuStaff
	{
		public const string CardAtlas = "UI/MenuStaff/Atlas";
	}
}
