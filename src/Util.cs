/// <summary>
/// Resource paths of the card prefabs that the compare screens put under their card roots.
/// </summary>
public static class Util
{
	public const string FrontCardPrefabPath = "UICommon/Card/FrontCardItem_Prefab";
	public const string BackCardPrefabPath = "UICommon/Card/BackCardItem_Prefab";
}
