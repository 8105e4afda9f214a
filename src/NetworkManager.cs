/*
 * Gives each server type its own connection with a background thread. That thread connects, writes
 * the greeting frame, then reads frames until the socket ends. Each frame is posted to EngineLoop,
 * and Dispatch then routes it by protocol range on the frame thread. Callers send from their own
 * thread through Send, which locks the connection while sequencing and writing. conn.client marks
 * the current attempt: every posted action checks that it still holds, so a thread whose client
 * was replaced or disconnected can neither deliver packets nor report.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// The client's connections to the game (GSERVER), match (ASERVER) and club (CSERVER) servers: one
/// TCP socket each, framed by PacketFrame. A connection opens with NET_CONNECT carrying the connect
/// UUID (also the AES key's source) and is up when NETCONNECT_RESULT answers 0 with its token.
/// Received packets are handed to the registered handler on the frame thread. A connection that
/// drops without Disconnect is reported to its connect callback with bResult false.
/// </summary>
public class NetworkManager : Singleton<NetworkManager>
{
	/// <summary>
	/// Per-server state. It is reused across reconnects, so the address and the ticket outlive any
	/// single socket.
	/// </summary>
	private class Connection
	{
		public readonly ConnectAddress address = new ConnectAddress();
		public readonly ReconnectTicket ticket = new ReconnectTicket();
		public NetworkCallBack.OnConnectResult onConnect;
		public TcpClient client;
		public NetworkStream stream;
		public byte sequence;
		public bool connected;
	}

	/// <summary>
	/// The array is indexed by the SERVER_TYPE value, with one entry per type below SERVER_MAX.
	/// </summary>
	private readonly Connection[] connections = new Connection[(int)SERVER_TYPE.SERVER_MAX];
	/// <summary>
	/// The key is built once from the connect UUID and shared by every connection for encoding and
	/// reading frames.
	/// </summary>
	private readonly byte[] key = PacketFrame.MakeKey(NetworkConstants.ConnectUUID);
	private NetworkCallBack.OnRecvMessage recvCallback;
	private NetworkCallBack.OnRecvMessageAx recvCallbackAx;
	private NetworkCallBack.OnRecvMessageCx recvCallbackCx;

	public static NetworkManager Instance { get { return Inst; } }

	public NetworkManager()
	{
		for (int i = 0; i < connections.Length; ++i)
			connections[i] = new Connection();
	}

	public void UpdateAddress(SERVER_TYPE type, string address, ushort port)
	{
		Connection conn = connections[(int)type];
		conn.address.IPAddress = address;
		conn.address.Port = port;
	}

	public void UpdateServerInfo(SERVER_TYPE type, string address, ushort port)
	{
		UpdateAddress(type, address, port);
	}

	public int FindToken(SERVER_TYPE type)
	{
		// GameToken is set either by UpdateTicket or by the token in a NETCONNECT_RESULT answer.
		return connections[(int)type].ticket.GameToken;
	}

	public void UpdateTicket(SERVER_TYPE type, int token, int ticket)
	{
		Connection conn = connections[(int)type];
		conn.ticket.GameToken = token;
		conn.ticket.TokenKey = ticket;
	}

	public void CallBackRecv(NetworkCallBack.OnRecvMessage callback)
	{
		recvCallback = callback;
	}

	/// <summary>
	/// The match server's messages; without a handler they go to DataGlobalProtocol.
	/// </summary>
	public void CallBackRecvAx(NetworkCallBack.OnRecvMessageAx callback)
	{
		recvCallbackAx = callback;
	}

	public void CallBackRecvCx(NetworkCallBack.OnRecvMessageCx callback)
	{
		recvCallbackCx = callback;
	}

	public PacketWriter PacketEx(PROTOCOL_TYPE type, PACKET_ENCRYPT_TYPE encrypt = PACKET_ENCRYPT_TYPE.pET_NONE)
	{
		return new PacketWriter(this, (ushort)type, encrypt);
	}

	public PacketWriter PacketEx(PROTOCOL_TYPE_AX type, PACKET_ENCRYPT_TYPE encrypt = PACKET_ENCRYPT_TYPE.pET_NONE)
	{
		return new PacketWriter(this, (ushort)type, encrypt);
	}

	public PacketWriter PacketEx(PROTOCOL_TYPE_CX type, PACKET_ENCRYPT_TYPE encrypt = PACKET_ENCRYPT_TYPE.pET_NONE)
	{
		return new PacketWriter(this, (ushort)type, encrypt);
	}

	/// <summary>
	/// Runs message on the frame thread after delay seconds.
	/// </summary>
	public void SendMessage(dgMessage message, float delay)
	{
		// The delay runs on the task pool, and the message is then posted so that it runs on the
		// frame thread.
		Task.Delay(TimeSpan.FromSeconds(delay)).ContinueWith(_ => EngineLoop.Post(() => message()));
	}

	/// <summary>
	/// Connects to the address set by UpdateAddress; callback gets the result on the frame thread.
	/// </summary>
	public void ConnectToServerEx(NetworkCallBack.OnConnectResult callback, SERVER_TYPE type)
	{
		// Disconnect first clears conn.client. Anything still posted by an earlier thread then
		// fails its identity check and is ignored.
		Disconnect(type);

		Connection conn = connections[(int)type];
		conn.onConnect = callback;
		string address = conn.address.IPAddress;
		ushort port = conn.address.Port;
		if (string.IsNullOrEmpty(address))
		{
			// With no address, the callback gets false at once on the calling thread, and no
			// thread is started.
			Report(conn, type, false, "no address for " + type);
			return;
		}

		TcpClient client = new TcpClient();
		// conn.client is set before the thread starts, so this attempt's posted actions pass their
		// identity check.
		conn.client = client;
		new Thread(() => Run(conn, type, client, address, port)) { IsBackground = true, Name = "net " + type }.Start();
	}

	public void Disconnect(SERVER_TYPE type)
	{
		Connection conn = connections[(int)type];
		TcpClient client = conn.client;
		// The fields are cleared before Close. The reader thread's closing post then sees a
		// different client and does not report a drop for a deliberate disconnect.
		conn.client = null;
		conn.stream = null;
		conn.connected = false;
		if (client != null)
			client.Close();
	}

	internal bool Send(SERVER_TYPE type, ushort protocol, PACKET_ENCRYPT_TYPE encrypt, byte[] body, int length)
	{
		Connection conn = connections[(int)type];
		NetworkStream stream = conn.stream;
		// The stream exists once the greeting is written, but sending waits for connected, which
		// Dispatch sets only when NETCONNECT_RESULT answers 0.
		if (conn.connected == false || stream == null)
		{
			Debug.LogWarningFormat("[NetworkManager] {0} not connected, {1} not sent", type, protocol);
			return false;
		}

		// The lock keeps the sequence step and the frame write together when several threads send
		// at once.
		lock (conn)
		{
			// The sequence is advanced before encoding, so the first packet after connect carries
			// 1. At MAX_PACKET_SEQUENCE − 1 it wraps back to 0.
			conn.sequence = (byte)((conn.sequence + 1) % NetworkConstants.MAX_PACKET_SEQUENCE);
			byte[] frame = PacketFrame.Encode(protocol, encrypt, conn.sequence, body, length, key);
			try
			{
				stream.Write(frame, 0, frame.Length);
			}
			catch (Exception e)
			{
				Debug.LogWarningFormat("[NetworkManager] send {0} to {1} failed: {2}", protocol, type, e.Message);
				return false;
			}
		}
		return true;
	}

	// The connection's own thread: connect, greet, then read frames until the socket closes.
	private void Run(Connection conn, SERVER_TYPE type, TcpClient client, string address, int port)
	{
		NetworkStream stream;
		try
		{
			client.Connect(address, port);
			stream = client.GetStream();
			byte[] uuid = Encoding.UTF8.GetBytes(NetworkConstants.ConnectUUID);
			// The greeting body is a 2-byte length followed by the UUID's UTF-8 bytes; a 36-byte
			// UUID gives 38 bytes. BitConverter writes the length in the machine's byte order.
			byte[] hello = new byte[2 + uuid.Length];
			BitConverter.TryWriteBytes(new Span<byte>(hello, 0, 2), (ushort)uuid.Length);
			Buffer.BlockCopy(uuid, 0, hello, 2, uuid.Length);
			// The greeting goes out unencrypted with sequence 0.
			byte[] frame = PacketFrame.Encode((ushort)PROTOCOL_SYSTEM.NET_CONNECT, PACKET_ENCRYPT_TYPE.pET_NONE, 0, hello, hello.Length, key);
			stream.Write(frame, 0, frame.Length);
			conn.stream = stream;
		}
		catch (Exception e)
		{
			// A connect or greeting failure is reported on the frame thread, and only if this
			// attempt is still the current one.
			EngineLoop.Post(() => { if (conn.client == client) Report(conn, type, false, e.Message); });
			return;
		}

		string reason = "closed by server";
		try
		{
			ushort protocol;
			byte sequence;
			byte[] body;
			// The loop ends when Read returns false; an exception ends it with its message as the
			// reason.
			while (PacketFrame.Read(stream, key, out protocol, out sequence, out body))
			{
				// The values are copied to locals so each posted action keeps its own packet
				// instead of sharing the out variables the next read overwrites.
				ushort p = protocol;
				byte[] b = body;
				EngineLoop.Post(() => { if (conn.client == client) Dispatch(conn, type, p, new PacketRead(b)); });
			}
		}
		catch (Exception e)
		{
			reason = e.Message;
		}

		// Exactly one drop report is posted per reader thread. It disconnects and reports false
		// only if this client is still current.
		EngineLoop.Post(() =>
		{
			if (conn.client != client)
				return;
			Disconnect(type);
			Report(conn, type, false, reason);
		});
	}

	private void Dispatch(Connection conn, SERVER_TYPE type, ushort protocol, PacketRead reader)
	{
		// System protocols sit below MAX_SYSTEM_PROTOCOL. Only NETCONNECT_RESULT is handled, and
		// the others are dropped.
		if (protocol < NetworkConstants.MAX_SYSTEM_PROTOCOL)
		{
			if (protocol == (ushort)PROTOCOL_SYSTEM.NETCONNECT_RESULT)
			{
				byte result = reader.ReadByte();
				// The token is stored even when the result refuses the connection.
				conn.ticket.GameToken = reader.ReadInt32();
				conn.connected = result == 0;
				Report(conn, type, conn.connected, conn.connected ? null : "connect refused " + result);
			}
			return;
		}

		// Ranges are checked from the CX begin downward, so a protocol at or above CX's begin goes
		// to the CX handler even if it is also above AX's.
		if (protocol >= (ushort)PROTOCOL_TYPE_CX.PROTOCOL_BEGIN)
		{
			// A CX message with no handler is dropped without a log.
			if (recvCallbackCx != null)
				recvCallbackCx((PROTOCOL_TYPE_CX)protocol, reader);
		}
		else if (protocol >= (ushort)PROTOCOL_TYPE_AX.PROTOCOL_BEGIN)
		{
			if (recvCallbackAx != null)
				recvCallbackAx((PROTOCOL_TYPE_AX)protocol, reader);
			else
				Singleton<DataGlobalProtocol>.Inst.OnRecvMessageAx((PROTOCOL_TYPE_AX)protocol, reader);
		}
		else if (recvCallback != null)
		{
			recvCallback((PROTOCOL_TYPE)protocol, reader);
		}
		else
		{
			Debug.LogWarningFormat("[NetworkManager] {0} dropped: no handler", (PROTOCOL_TYPE)protocol);
		}
	}

	private static void Report(Connection conn, SERVER_TYPE type, bool ok, string message)
	{
		// Only failures are logged. The callback runs for success and failure alike, and only if
		// one was set.
		if (ok == false)
			Debug.LogWarningFormat("[NetworkManager] {0}: {1}", type, message);

		NetworkResult result = new NetworkResult();
		result.bResult = ok;
		result.strErrorMessage = message;
		result.ServerType = type;
		if (conn.onConnect != null)
			conn.onConnect(result);
	}
}
