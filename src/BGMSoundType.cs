/// <summary>
/// Background music of the match.
/// </summary>
public enum BGMSoundType
{
	InGameStart,
	InGameInning,
	InGamePlayerChange
}
