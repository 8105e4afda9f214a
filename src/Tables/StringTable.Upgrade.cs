public static partial class StringTable
{
	/// <summary>
	/// Number format with thousands separators.
	/// </summary>
	public const string CommonSeparators = "#,0";

	/// <summary>
	/// A UI prefab by name, from the folder of the UI prefabs.
	/// </summary>
	public static string GetResourcePrefabPath(string name)
	{
		return "Prefabs/UI/" + name;
	}

	/// <summary>
	/// The sprite of a cost's icon.
	/// </summary>
	public static string GetRewardIconPath(RewardType type)
	{
		return "icon_reward_" + type.ToString().ToLowerInvariant();
	}
}

/// <summary>
/// Keys of the text list by number.
/// </summary>
public enum eTextID
{
	eTextID_1276 = 1276,
	eTextID_1277 = 1277,
	eTextID_1278 = 1278,
}

public static partial class StringTable
{
	public const string Icon_Lock = "icon_lock";
	public const string Icon_UnLock = "icon_unlock";

	public static string Get(eTextID id)
	{
		return Get(eTextTable.Table, id.ToString());
	}
}

/// <summary>
/// Log formats.
/// </summary>
public static class StrTbl
{
	public const string itemTBLEmpty = "ItemTBL has no item {0}";
}
