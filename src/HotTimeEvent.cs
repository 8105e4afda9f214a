/// <summary>
/// One hot-time event or item alert as the server sends it (A_HOTTIME_INFO).
/// </summary>
public class HotTimeEvent
{
	public int nSeq;
	public byte btMode;
	public byte btDetail;
	public int nExpireTime;
	public byte btType;
	public int nValue;
	public byte btPlayType;
	public int nPlayCount;
	public int nMaxCount;
	public int nItemUID;
	public int nItemCount;
}
