using UnityEngine;

/// <summary>
/// Loads the game's assets by path. This build carries its assets in Resources (no patched
/// asset bundle is opened), so a path is read the way Resources knows it: without the
/// "Assets/Resources/" prefix and without an extension, and a name is joined under its folder.
/// </summary>
public static class AssetLoader
{
	private const string RESOURCES_PREFIX = "Assets/Resources/";

	public static T LoadAsset<T>(string path) where T : Object
	{
		return Resources.Load<T>(ToResourcesPath(path));
	}

	public static T LoadAsset<T>(string path, string name) where T : Object
	{
		if (string.IsNullOrEmpty(path))
			return LoadAsset<T>(name);

		if (string.IsNullOrEmpty(name))
			return LoadAsset<T>(path);

		return LoadAsset<T>(path.TrimEnd('/') + "/" + name);
	}

	/// <summary>
	/// Drops every loaded asset that nothing uses any more (on the way back to login).
	/// </summary>
	public static void UnloadAll()
	{
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Drops what only the last scenes loaded, before the match loads its own assets. With no
	/// bundle open, the assets kept for the whole app are the ones still referenced.
	/// </summary>
	public static void UnloadUnstaticBundle()
	{
		Resources.UnloadUnusedAssets();
	}

	private static string ToResourcesPath(string path)
	{
		if (string.IsNullOrEmpty(path))
			return string.Empty;

		path = path.Replace('\\', '/');
		if (path.StartsWith(RESOURCES_PREFIX))
			path = path.Substring(RESOURCES_PREFIX.Length);

		string ext = System.IO.Path.GetExtension(path);
		if (string.IsNullOrEmpty(ext) == false)
			path = path.Substring(0, path.Length - ext.Length);

		return path;
	}
}
