/// <summary>
/// Slots of PlayerPitchStat.pitchStat. The stat tables write four values a pitch and mark the
/// fifth slot unused (-1).
/// </summary>
public enum ePlayerPitchStat
{
	CONTROL,
	MOVE,
	POWER,
	SPEED,
	UNUSED,
	MAX
}
