/// <summary>
/// Daily missions; the mission screens fill the list.
/// </summary>
public class MissionDailyManager : Singleton<MissionDailyManager>
{
	public void InitMissionDaily()
	{
	}
}
