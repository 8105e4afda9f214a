/// <summary>
/// Where the project's prefabs sit under Resources.
/// </summary>
public static class dkProjectDefine
{
	public const string PrefabDir = "Prefabs/";
}
