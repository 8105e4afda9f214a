/// <summary>
/// Clip names of a player part's own animation; a member's name is the clip's name.
/// </summary>
public enum E_PLAYER_ANIM
{
	eNOR_Set,
	eATK_Set
}
