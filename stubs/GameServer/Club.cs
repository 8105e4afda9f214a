// Stands in for the game's server (not part of the game): the clubs, R_CLUB_CREATE, R_CLUB_SEARCH and
// R_CLUB_CONNECT, answered the way the client's GProtocol.OnRecv_A_CLUB_CREATE, OnRecv_A_CLUB_SEARCH and
// OnRecv_A_CLUB_CONNECT read them. The clubs are kept in memory; a club's name is taken once. The club
// server the client connects to after R_CLUB_CONNECT is a second listener of this process on a free port.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public class ClubEntry
	{
		public int clubKey;
		public string name;
		public string description;
		public int emblemKey;
		public byte joinType;
		public byte accessType;
		public byte nation;
		public byte level = 1;
		public Account master;
		public readonly List<Account> members = new List<Account>();
		public readonly Dictionary<Account, byte> grades = new Dictionary<Account, byte>();		// ClubMemberLevel
		public readonly List<JoinRequest> requests = new List<JoinRequest>();
		public readonly Dictionary<Account, DateTime> attended = new Dictionary<Account, DateTime>();	// the day of the daily gift
		public readonly int[] buffIDs = new int[Club.BUFF_COUNT];
		public readonly DateTime[] buffEnds = new DateTime[Club.BUFF_COUNT];	// when each slot's buff ends
		public readonly Dictionary<Account, Dictionary<int, DateTime>> missionsTaken = new Dictionary<Account, Dictionary<int, DateTime>>();	// the day each mission reward was taken
		public long clubPoint;
		public long exp;
		public readonly SortedDictionary<byte, string[]> notices = new SortedDictionary<byte, string[]>();	// each slot's writer and text
		public readonly Dictionary<Account, int> warPoints = new Dictionary<Account, int>();	// the members' part in this season's club war
		public DateTime created;

		public byte GradeOf(Account account)
		{
			byte grade;
			return grades.TryGetValue(account, out grade) ? grade : (byte)0;
		}
	}

	/// <summary>A player's request to join a club, with the words the player wrote.</summary>
	public class JoinRequest
	{
		public Account account;
		public string introduce;
	}

	public static class Club
	{
		public const byte OK = 0;
		public const byte LAST_PAGE = 1;			// A_CLUB_SEARCH: a list, and no page after it
		public const byte ERR_FAIL = 2;				// SYS_PROTOCOL.CLUB_CREATE_ERR_FAIL: the name is taken
		public const byte ERR_EXIST = 5;			// CLUB_CREATE_ERR_EXIST: already in a club
		public const byte ERR_NO_NAME = 8;			// CLUB_CREATE_ERR_NO_NAME

		public const byte MAX_MEMBER = 30;
		public const int BUFF_COUNT = 5;			// the client's Club.SearchBuff.count
		public const int PAGE_COUNT = 10;

		static readonly List<ClubEntry> clubs = new List<ClubEntry>();
		static int lastClubKey;
		static readonly Dictionary<Server, Server> clubServers = new Dictionary<Server, Server>();
		static readonly Dictionary<Server, Server> gameServers = new Dictionary<Server, Server>();	// club listener -> its game server

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_CLUB_CREATE] = OnCreate;
			handlers[PROTOCOL_TYPE.R_CLUB_SEARCH] = OnSearch;
			handlers[PROTOCOL_TYPE.R_CLUB_CONNECT] = OnConnect;
			ClubChannel.Register(handlers);
		}

		public static ClubEntry Find(string name)
		{
			lock (clubs)
				return clubs.Find(x => string.Equals(x.name, name, StringComparison.OrdinalIgnoreCase));
		}

		public static ClubEntry Of(Account account)
		{
			lock (clubs)
				return clubs.Find(x => x.members.Contains(account));
		}

		static void OnCreate(Session session, PacketRead request)
		{
			string name = request.ReadString();
			string description = request.ReadString();
			int emblemKey = request.ReadInt32();
			byte joinType = request.ReadByte();
			byte accessType = request.ReadByte();
			byte nation = request.ReadByte();

			Answer answer = new Answer();
			ClubEntry club = null;
			lock (clubs)
			{
				if (string.IsNullOrEmpty(name) || name.Trim().Length == 0)
					answer.Write(ERR_NO_NAME);
				else if (Find(name.Trim()) != null)
					answer.Write(ERR_FAIL);
				else if (Of(session.account) != null)
					answer.Write(ERR_EXIST);
				else
				{
					club = new ClubEntry();
					club.clubKey = ++lastClubKey;
					club.name = name.Trim();
					club.description = description;
					club.emblemKey = emblemKey;
					club.joinType = joinType;
					club.accessType = accessType;
					club.nation = nation;
					club.master = session.account;
					club.members.Add(session.account);
					club.grades[session.account] = ClubChannel.MANAGER;
					club.created = DateTime.UtcNow;
					clubs.Add(club);
					// Two players the server keeps ask to join a club that takes requests.
					if (joinType == ClubChannel.JOIN_SIGNUP)
					{
						for (int i = 0; i < 2; ++i)
							club.requests.Add(new JoinRequest { account = ClubChannel.KeptAccount("Applicant " + club.clubKey + "-" + (i + 1)), introduce = "Hello" });
					}
				}
			}
			if (club != null)
			{
				answer.Write(OK);
				answer.Write(club.clubKey);
				answer.Write(-1L);		// point: unchanged
				answer.Write(-1L);		// cash: unchanged
			}
			session.Send(PROTOCOL_TYPE.A_CLUB_CREATE, answer);
		}

		// Clubs whose name holds the searched text (all for an empty one), a page at a time.
		static void OnSearch(Session session, PacketRead request)
		{
			string name = request.ReadString();
			request.ReadByte();		// level
			request.ReadByte();		// filter
			request.ReadByte();		// sort
			byte pageNO = request.ReadByte();

			List<ClubEntry> found;
			lock (clubs)
				found = clubs.FindAll(x => string.IsNullOrEmpty(name) || x.name.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0);
			int first = Math.Max(0, (pageNO - 1)) * PAGE_COUNT;
			List<ClubEntry> page = found.GetRange(Math.Min(first, found.Count), Math.Max(0, Math.Min(PAGE_COUNT, found.Count - first)));

			Answer answer = new Answer();
			answer.Write(first + page.Count >= found.Count ? LAST_PAGE : OK);
			answer.Write((byte)0);		// join requests sent
			answer.Write((byte)0);		// invitations
			answer.Write((byte)page.Count);
			foreach (ClubEntry club in page)
			{
				WriteDetail(answer, club);
				for (int i = 0; i < BUFF_COUNT; ++i)
					answer.Write(0);
				answer.Write(0);		// the club of a join request
			}
			session.Send(PROTOCOL_TYPE.A_CLUB_SEARCH, answer);
		}

		// GProtocol.OnRead_ClubDetail
		public static void WriteDetail(Answer answer, ClubEntry club)
		{
			answer.Write(club.clubKey);
			answer.Write(club.name);
			answer.Write(club.emblemKey);
			answer.Write(club.nation);
			answer.Write(club.level);
			answer.Write((byte)club.members.Count);
			answer.Write(MAX_MEMBER);
			answer.Write(0);			// team power
			answer.Write(club.exp);
			answer.Write(0L);			// action point
			answer.Write(club.description);
			answer.Write((int)(club.created - new DateTime(1970, 1, 1)).TotalSeconds);
			answer.Write(club.joinType);
			answer.Write(club.accessType);
			answer.Write(0);			// ranking
		}

		public static List<ClubEntry> All()
		{
			lock (clubs)
				return new List<ClubEntry>(clubs);
		}

		public static ClubEntry ByKey(int clubKey)
		{
			lock (clubs)
				return clubs.Find(x => x.clubKey == clubKey);
		}

		/// <summary>A club made by the server for a player it keeps (a club to join).</summary>
		public static ClubEntry Add(string name, Account master, byte joinType)
		{
			ClubEntry club = new ClubEntry();
			club.name = name;
			club.description = string.Empty;
			club.joinType = joinType;
			club.master = master;
			club.members.Add(master);
			club.grades[master] = ClubChannel.MANAGER;
			club.created = DateTime.UtcNow;
			lock (clubs)
			{
				club.clubKey = ++lastClubKey;
				clubs.Add(club);
			}
			return club;
		}

		public static void Remove(ClubEntry club)
		{
			lock (clubs)
				clubs.Remove(club);
		}

		/// <summary>The game server whose accounts a session's server serves (itself, or the game server of a club listener).</summary>
		public static Server GameServerOf(Server server)
		{
			lock (clubs)
			{
				Server game;
				return gameServers.TryGetValue(server, out game) ? game : server;
			}
		}

		/// <summary>The club listener of a game server; null while no client has asked for it.</summary>
		public static Server ClubServerOf(Server server)
		{
			lock (clubs)
			{
				Server club;
				return clubServers.TryGetValue(server, out club) ? club : null;
			}
		}

		// The club server's address: this game server's second listener, on a free port.
		static void OnConnect(Session session, PacketRead request)
		{
			Server clubServer;
			lock (clubs)
			{
				if (clubServers.TryGetValue(session.server, out clubServer) == false)
				{
					clubServer = Server.Start(0);
					clubServers.Add(session.server, clubServer);
					gameServers.Add(clubServer, session.server);
				}
			}
			Answer answer = new Answer();
			answer.Write(OK);
			answer.WriteA("127.0.0.1");
			answer.Write((ushort)clubServer.Port);
			session.Send(PROTOCOL_TYPE.A_CLUB_CONNECT, answer);
		}
	}
}
