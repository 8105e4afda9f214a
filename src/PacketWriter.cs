using System.IO;
using System.Text;

/// <summary>
/// Builds the body of one packet for NetworkManager.PacketEx and sends it to the server its
/// protocol belongs to: SendPacketEx to the game server, SendPacketAx to the match server,
/// SendPacketCx to the club server. Little-endian; a string is a ushort byte count and its bytes,
/// UTF-16 for Serialize and UTF-8 for SerializeA.
/// </summary>
public class PacketWriter
{
	private readonly NetworkManager netMgr;
	private readonly ushort protocol;
	private readonly PACKET_ENCRYPT_TYPE encrypt;
	private readonly MemoryStream stream = new MemoryStream(NetworkConstants.DEFAULT_BUFFER_SIZE);
	private readonly BinaryWriter writer;

	public PacketWriter(NetworkManager netMgr, ushort protocol, PACKET_ENCRYPT_TYPE encrypt)
	{
		this.netMgr = netMgr;
		this.protocol = protocol;
		this.encrypt = encrypt;
		writer = new BinaryWriter(stream);
	}

	public void Serialize(byte value) { writer.Write(value); }

	public void Serialize(bool value) { writer.Write(value ? (byte)1 : (byte)0); }

	public void Serialize(short value) { writer.Write(value); }

	public void Serialize(ushort value) { writer.Write(value); }

	public void Serialize(int value) { writer.Write(value); }

	public void Serialize(uint value) { writer.Write(value); }

	public void Serialize(long value) { writer.Write(value); }

	public void Serialize(float value) { writer.Write(value); }

	public void Serialize(double value) { writer.Write(value); }

	public void Serialize(string value) { WriteString(Encoding.Unicode.GetBytes(value ?? string.Empty)); }

	public void SerializeA(string value) { WriteString(Encoding.UTF8.GetBytes(value ?? string.Empty)); }

	private void WriteString(byte[] bytes)
	{
		writer.Write((ushort)bytes.Length);
		writer.Write(bytes);
	}

	/// <summary>
	/// False when the server is not connected. bLog prints the packet as it goes out.
	/// </summary>
	public bool SendPacketEx(bool bLog = false) { return Send(SERVER_TYPE.GSERVER, bLog); }

	public bool SendPacketAx(bool bLog = false) { return Send(SERVER_TYPE.ASERVER, bLog); }

	public bool SendPacketCx(bool bLog = false) { return Send(SERVER_TYPE.CSERVER, bLog); }

	private bool Send(SERVER_TYPE serverType, bool bLog)
	{
		writer.Flush();
		if (bLog)
			UnityEngine.Debug.LogFormat("[Send] {0} {1} bytes to {2}", protocol, stream.Length, serverType);
		if (netMgr.Send(serverType, protocol, encrypt, stream.GetBuffer(), (int)stream.Length))
			return true;
		// A request that does not go out gets no answer, so its lock is released here.
		Packet.Unlock((PROTOCOL_TYPE)protocol);
		return false;
	}
}
