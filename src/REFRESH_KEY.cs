/// <summary>
/// Keys under which screens register with RefreshUI.
/// </summary>
public static class REFRESH_KEY
{
	public const string SHOP_BUY = "SHOP_BUY";
}
