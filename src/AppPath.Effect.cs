public static partial class AppPath
{
	/// <summary>
	/// Folder of the effect prefabs (effect_Prefab/...), at the root of the resources.
	/// </summary>
	public const string effect = "";
}
