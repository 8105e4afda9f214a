/// <summary>
/// The user's progress on one achievement of the achievement table.
/// </summary>
public class AchievementData
{
	public MissionAchievementData missionAchieveData { get; private set; }

	public int nProgress;
	public int nClearLevel;
	public AchievementState state = AchievementState.Progress;

	public int UID { get { return (missionAchieveData != null) ? missionAchieveData.UID : 0; } }

	public AchievementData(MissionAchievementData data)
	{
		this.missionAchieveData = data;
	}
}
