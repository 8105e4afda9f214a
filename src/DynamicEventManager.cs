/// <summary>
/// Events the server switches on while the game runs; AppData ticks it every frame.
/// </summary>
public class DynamicEventManager : Singleton<DynamicEventManager>
{
	public void Initialize()
	{
	}

	public void Update()
	{
	}

	public void Destroy()
	{
	}
}
