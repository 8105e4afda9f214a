public static partial class Constants
{
	/// <summary>
	/// The handler that a material list's shop button calls, and the RefreshUI key it waits under.
	/// </summary>
	public const string strOnClick_ShopOpen = "OnClick_ShopOpen";
}
