/// <summary>
/// Carries one network action with its packet type, payload bytes, a result flag that defaults to
/// true, and a server type.
/// </summary>
public class NetworkAction
{
	public NETWORK_ACTION eAction;

	public ushort packetType;

	public byte[] _buff;

	public bool bResult = true;

	public SERVER_TYPE ServerType = SERVER_TYPE.SERVER_MAX;
}
