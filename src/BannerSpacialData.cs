/// <summary>
/// A special shop banner (big sale, roster pack) as the server sends it, with its title and end.
/// </summary>
public class BannerSpacialData
{
	public enum E_BANNER_TYPE : byte
	{
		E_NONE,
		E_BIG_SALE,
		E_ROSTER_PACK,
	}

	public E_BANNER_TYPE type;
	public string titleName = string.Empty;
	public int itemID;
	public ExpireTimer expireTimer = new ExpireTimer();
}
