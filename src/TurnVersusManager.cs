/// <summary>
/// Turn-based versus mode data: the grade point and the point the last match earned.
/// </summary>
public class TurnVersusManager : Singleton<TurnVersusManager>
{
	public int gradePoint;
	public int matchActivePoint;

	public void Initialize()
	{
		gradePoint = 0;
		matchActivePoint = 0;
	}

	public void RegLoad()
	{
	}

	public void Destroy()
	{
		Initialize();
	}
}
