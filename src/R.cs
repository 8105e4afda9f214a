/// <summary>
/// Resource paths of prefabs named by their folder.
/// </summary>
public static class R
{
	public const string prefab_ui_box_2_sub_use_item = "Prefabs/UI/Box_2/Sub_UseItem";
}
