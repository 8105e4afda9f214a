using UnityEngine;

public static class ResourcePathConfig
{
	public const string g_PathLoadingTexture = "Assets/Resources/";
}
