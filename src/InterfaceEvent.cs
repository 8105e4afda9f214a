/// <summary>
/// Game interface keys of the action play screens.
/// </summary>
public static class InterfaceEvent
{
	public const string InfoUpdateBasedOnRefresh = "OnRefreshScoreBoard";
}
