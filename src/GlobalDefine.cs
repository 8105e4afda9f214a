/// <summary>
/// Fixed texts shared by the card widgets.
/// </summary>
public static class GlobalDefine
{
	/// <summary>
	/// Logged when a card is drawn without its data.
	/// </summary>
	public const string tempText = "card data is null";
}
