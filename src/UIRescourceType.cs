/// <summary>
/// Shared unit prefabs loaded by name: each member's name is its resource path.
/// </summary>
public enum UIRescourceType
{
	PlayerPositionRank,
	PlayerPitchRank,
}
