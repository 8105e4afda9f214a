/// <summary>
/// String IDs that the trade popup names as constants.
/// </summary>
public static partial class Value
{
	/// <summary>
	/// Each constant holds the same number its name carries, so changing a value changes the ID
	/// every caller passes while the name still shows the old one.
	/// </summary>
	public const int LOCALIZING_900081 = 900081;
	public const int LOCALIZING_900082 = 900082;
	public const int LOCALIZING_900401 = 900401;
	public const int LOCALIZING_925705 = 925705;
	public const int LOCALIZING_925706 = 925706;
	public const int LOCALIZING_925709 = 925709;
	public const int LOCALIZING_925710 = 925710;
	public const int LOCALIZING_925711 = 925711;
	public const int LOCALIZING_925712 = 925712;
	public const int LOCALIZING_925713 = 925713;
	public const int LOCALIZING_925714 = 925714;
	public const int LOCALIZING_925715 = 925715;
}
