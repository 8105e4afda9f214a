// Stands in for the game's server (not part of the game): the listener, one session per client
// connection, the framing (the client's PacketFrame) and the table of request handlers that the
// area files (Login.cs, Lobby.cs, ...) fill.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
	public delegate void Handler(Session session, PacketRead request);

	public class Server
	{
		static readonly Dictionary<PROTOCOL_TYPE, Handler> handlers = new Dictionary<PROTOCOL_TYPE, Handler>();

		readonly TcpListener listener;

		public readonly Accounts accounts = new Accounts();

		// The sessions online here, by the account logged in on each.
		readonly Dictionary<Account, Session> online = new Dictionary<Account, Session>();

		public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

		static Server()
		{
			Login.Register(handlers);
			TeamCreate.Register(handlers);
			Attendance.Register(handlers);
			Team.Register(handlers);
			Mail.Register(handlers);
			Shop.Register(handlers);
			Season.Register(handlers);
			SeasonEvents.Register(handlers);
			Recruit.Register(handlers);
			Upgrade.Register(handlers);
			Club.Register(handlers);
			Versus.Register(handlers);
			Friendly.Register(handlers);
			MatchServer.Register(handlers);
			Homerun.Register(handlers);
			Friend.Register(handlers);
			Mission.Register(handlers);
			Match.Register(handlers);
			Ability.Register(handlers);
			Equipment.Register(handlers);
			Tutorial.Register(handlers);
		}

		Server(int port)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
		}

		/// <summary>Listens on 127.0.0.1:port (0: a free port) and serves on background threads.</summary>
		public static Server Start(int port)
		{
			Server server = new Server(port);
			server.listener.Start();
			new Thread(server.Accept) { IsBackground = true, Name = "server accept" }.Start();
			return server;
		}

		public void Stop()
		{
			listener.Stop();
		}

		void Accept()
		{
			try
			{
				while (true)
				{
					TcpClient client = listener.AcceptTcpClient();
					Session session = new Session(this, client);
					new Thread(session.Run) { IsBackground = true, Name = "server session" }.Start();
				}
			}
			catch (SocketException) { }
			catch (ObjectDisposedException) { }
		}

		/// <summary>The session the account is logged in on here; null when it is not online.</summary>
		public Session SessionOf(Account account)
		{
			lock (online)
			{
				Session session;
				return account != null && online.TryGetValue(account, out session) ? session : null;
			}
		}

		// The account's session is the last one it logged in on; a closed session is no one's.
		internal void SetOnline(Session session, Account account)
		{
			lock (online)
			{
				if (session.account != null && SessionOf(session.account) == session)
					online.Remove(session.account);
				if (account != null)
					online[account] = session;
			}
		}

		internal void Handle(Session session, ushort protocol, PacketRead request)
		{
			if (protocol == (ushort)PROTOCOL_SYSTEM.NET_CONNECT)
			{
				session.Greet(request);
				return;
			}

			Handler handler;
			if (handlers.TryGetValue((PROTOCOL_TYPE)protocol, out handler))
			{
				handler(session, request);
			}
			else if (((PROTOCOL_TYPE)protocol).ToString().StartsWith("R_"))
			{
				// A request this stand-in does not serve is refused with its own type.
				Console.WriteLine("refused " + (PROTOCOL_TYPE)protocol);
				session.Send((PROTOCOL_TYPE)protocol, new Answer());
			}
			else
			{
				Console.WriteLine("ignored " + protocol);
			}
		}
	}

	/// <summary>One client connection: its key, its account once logged in, its answers.</summary>
	public class Session
	{
		static int lastToken;

		readonly TcpClient client;
		readonly NetworkStream stream;
		byte[] key;
		byte sequence;

		public readonly Server server;
		Account loggedIn;

		/// <summary>The account logged in on this session: the server counts it online here.</summary>
		public Account account
		{
			get { return loggedIn; }
			set { server.SetOnline(this, value); loggedIn = value; }
		}

		public IPEndPoint LocalEndPoint { get { return (IPEndPoint)client.Client.LocalEndPoint; } }

		public Session(Server server, TcpClient client)
		{
			this.server = server;
			this.client = client;
			stream = client.GetStream();
		}

		public void Run()
		{
			try
			{
				ushort protocol;
				byte seq;
				byte[] body;
				while (PacketFrame.Read(stream, key, out protocol, out seq, out body))
					server.Handle(this, protocol, new PacketRead(body));
			}
			catch (IOException) { }
			catch (ObjectDisposedException) { }
			server.SetOnline(this, null);
			client.Close();
		}

		// NET_CONNECT carries the connect UUID, from which both ends make the AES key.
		internal void Greet(PacketRead request)
		{
			key = PacketFrame.MakeKey(request.ReadStringA());
			Answer answer = new Answer();
			answer.Write((byte)0);
			answer.Write(Interlocked.Increment(ref lastToken));
			Send((ushort)PROTOCOL_SYSTEM.NETCONNECT_RESULT, answer, PACKET_ENCRYPT_TYPE.pET_NONE);
		}

		public void Send(PROTOCOL_TYPE type, Answer answer)
		{
			Send((ushort)type, answer, PACKET_ENCRYPT_TYPE.pET_NONE);
		}

		public void Send(ushort protocol, Answer answer, PACKET_ENCRYPT_TYPE encrypt)
		{
			byte[] body = answer.ToArray();
			lock (stream)
			{
				sequence = (byte)((sequence + 1) % 200);
				byte[] frame = PacketFrame.Encode(protocol, encrypt, sequence, body, body.Length, key);
				// A message to a session whose client has gone is dropped; the sender's own loop goes on.
				try
				{
					stream.Write(frame, 0, frame.Length);
				}
				catch (IOException) { }
				catch (ObjectDisposedException) { }
			}
		}
	}

	/// <summary>The body of an answer, written the way the client's PacketRead reads it.</summary>
	public class Answer
	{
		readonly MemoryStream stream = new MemoryStream();
		readonly BinaryWriter writer;

		public Answer() { writer = new BinaryWriter(stream); }

		public void Write(byte value) { writer.Write(value); }
		public void Write(bool value) { writer.Write(value ? (byte)1 : (byte)0); }
		public void Write(short value) { writer.Write(value); }
		public void Write(ushort value) { writer.Write(value); }
		public void Write(int value) { writer.Write(value); }
		public void Write(long value) { writer.Write(value); }
		public void Write(double value) { writer.Write(value); }

		/// <summary>Read by ReadString: UTF-16.</summary>
		public void Write(string value) { WriteBytes(Encoding.Unicode.GetBytes(value ?? string.Empty)); }

		/// <summary>Read by ReadStringA: UTF-8.</summary>
		public void WriteA(string value) { WriteBytes(Encoding.UTF8.GetBytes(value ?? string.Empty)); }

		void WriteBytes(byte[] bytes)
		{
			writer.Write((ushort)bytes.Length);
			writer.Write(bytes);
		}

		public byte[] ToArray()
		{
			writer.Flush();
			return stream.ToArray();
		}
	}
}
