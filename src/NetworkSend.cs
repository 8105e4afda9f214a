/*
 * Holds an outgoing packet's type, buffer, stream, encryption choice and target server.
 */
using System.IO;
public class NetworkSend
{
	public ushort packetType;

	public byte[] _buff;

	public MemoryStream SendStream;

	public PACKET_ENCRYPT_TYPE eENC = PACKET_ENCRYPT_TYPE.pET_NONE;

	public SERVER_TYPE serverType = SERVER_TYPE.SERVER_MAX;

	public NetworkSend(ushort bufferSize)
	{
		// A ushort size caps the buffer at 65535 bytes.
		this._buff = new byte[(int)bufferSize];
	}
}
