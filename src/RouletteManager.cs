/// <summary>
/// Roulette event data: free turns left and the time left on the event.
/// </summary>
public class RouletteManager : Singleton<RouletteManager>
{
	public int rouletteIndex;
	public int freeRouletteCount;
	public int eventValue = 1;
	public ExpireTimer remainTime = new ExpireTimer();

	public bool isEventValue { get { return eventValue != 1; } }

	public void Initialize()
	{
		rouletteIndex = 0;
		freeRouletteCount = 0;
		eventValue = 1;
		remainTime.Reset();
	}

	public void Destroy()
	{
		Initialize();
	}
}
