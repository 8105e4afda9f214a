/// <summary>
/// RefreshUI keys of the screens that wait on another UI (the shop) to close.
/// </summary>
public static class UIContext
{
	public const string ShopUI = "ShopUI";
}
