/// <summary>
/// Folders of the assets loaded by name (AssetLoader.LoadAsset(path, name)).
/// </summary>
public static class PathSetting
{
	public const string Texture_Capsule = "Assets/Resources/Texture/Capsule/";
}
