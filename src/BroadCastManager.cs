/// <summary>
/// Game notices shown in the ticker; AppData ticks it every frame.
/// </summary>
public class BroadCastManager : Singleton<BroadCastManager>
{
	public ExpireTimer m_RefreshTimer = new ExpireTimer();

	public void Update()
	{
	}
}
