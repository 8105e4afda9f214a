/// <summary>
/// Declares handler delegates: received messages get a protocol enum and a PacketRead, and connect
/// or disconnect handlers get a NetworkResult.
/// </summary>
public class NetworkCallBack
{
	public delegate void OnRecvMessage(PROTOCOL_TYPE type, PacketRead reader);

	public delegate void OnRecvMessageAx(PROTOCOL_TYPE_AX type, PacketRead reader);

	public delegate void OnRecvMessageCx(PROTOCOL_TYPE_CX type, PacketRead reader);

	public delegate void OnConnectResult(NetworkResult result);

	public delegate void OnDisconnectResult(NetworkResult result);
}
