/// <summary>
/// The folder of the friend screen's panels (FriendSceneUI).
/// </summary>
public static partial class Const
{
	public const string PREFAB_PATH = "UI/FriendScene/";
}
