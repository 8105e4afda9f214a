/// <summary>
/// RefreshUI keys shared by the screens.
/// </summary>
public static class UICommonEvent
{
	public const string uniformEquipRefresh = "uniformEquipRefresh";
}
