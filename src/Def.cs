/// <summary>
/// Paths of prefabs the screens load themselves.
/// </summary>
public static class Def
{
	public const string BOX_BASE_FRAME_PRELOAD_PATH = "Prefabs/UI/Common/Base/BoxBaseFrame";
	public const string PATH_UI_GAME_CLUB_CARD = "Prefabs/UI/Club/ClubCard";
}
