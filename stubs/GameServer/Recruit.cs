// Stands in for the game's server (not part of the game): the recruit lobby, the scout and the
// roulette, R_RECRUIT_LOBBY_INFO, R_SCOUT_*, R_ROULETTE_INFO and R_ROULETTE_RECV, answered the way
// GProtocol.OnRecv_A_RECRUIT_LOBBY_INFO, OnRecv_A_SCOUT_*, OnRecv_A_ROULETTE_* read them. The server
// keeps each account's scouts with their end time; a scout reports players of its own random choice
// over the rows of src/Resources/Table/Player.txt, and one of them may be recruited for points while
// the scout lasts. A roulette spin draws one of eight slots at random; the first spin of an
// account is free.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace GameServer
{
	public static class Recruit
	{
		public const byte OK = 0;
		public const byte NO_SCOUT = 1;
		public const byte NOT_ENOUGH = 2;
		public const byte BUSY = 3;
		public const byte NO_FREE = 1;			// the client's roulette refusal 1

		public const int SCOUT_SECONDS = 3600;	// the client counts 3600 seconds from a dispatch
		public const int REPORT_PLAYERS = 3;

		// The client's ManageScoutSend table rows (1936692537.txt): the points a dispatch costs, by kind 1 to 4.
		static readonly int[] sendCost = { 1000, 5000, 20000, 50000 };

		public class ScoutPlayer
		{
			public byte index;
			public int playerID;
			public byte enchant;
			public int cost;
			public bool recruited;
		}

		public class Scout
		{
			public byte kind;
			public int index;
			public DateTime end;
			public readonly List<ScoutPlayer> players = new List<ScoutPlayer>();
		}

		public class Data
		{
			public readonly List<Scout> scouts = new List<Scout>();
			public int scoutCount;
			public byte freeRoulette = 1;
		}

		static readonly ConditionalWeakTable<Account, Data> datas = new ConditionalWeakTable<Account, Data>();
		static readonly Random random = new Random();
		static int[] playerIDs;

		// Roulette slots 1 to 8 of the gold (1) and cash (2) roulette: item and count.
		static readonly int[,] slots = {
			{ 72000001, 1 }, { 71000001, 1 }, { 72000001, 2 }, { 71000001, 2 },
			{ 72000001, 3 }, { 71000001, 3 }, { 72000001, 5 }, { 71000001, 5 } };

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_RECRUIT_LOBBY_INFO] = OnLobbyInfo;
			handlers[PROTOCOL_TYPE.R_SCOUT_INFO] = OnScoutInfo;
			handlers[PROTOCOL_TYPE.R_SCOUT_DETAIL_INFO] = OnScoutDetailInfo;
			handlers[PROTOCOL_TYPE.R_SCOUT_DISPATCH] = OnScoutDispatch;
			handlers[PROTOCOL_TYPE.R_SCOUT_RECRUIT] = OnScoutRecruit;
			handlers[PROTOCOL_TYPE.R_SCOUT_RELEASE] = OnScoutRelease;
			handlers[PROTOCOL_TYPE.R_ROULETTE_INFO] = OnRouletteInfo;
			handlers[PROTOCOL_TYPE.R_ROULETTE_RECV] = OnRouletteRecv;
		}

		public static Data Of(Account account)
		{
			lock (datas)
				return datas.GetOrCreateValue(account);
		}

		/// <summary>The player ids of Player.txt's rows (its first column), found beside the program or up from it.</summary>
		static int[] PlayerIDs()
		{
			if (playerIDs != null)
				return playerIDs;
			List<int> ids = new List<int>();
			foreach (string line in File.ReadAllLines(FindPlayerTable()))
			{
				int id;
				if (line.StartsWith("#") == false && int.TryParse(line.Split('\t')[0], out id))
					ids.Add(id);
			}
			return playerIDs = ids.ToArray();
		}

		static string FindPlayerTable()
		{
			foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
			{
				for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
				{
					foreach (string path in new[] { Path.Combine(dir.FullName, "Resources", "Table", "Player.txt"), Path.Combine(dir.FullName, "src", "Resources", "Table", "Player.txt") })
					{
						if (File.Exists(path))
							return path;
					}
				}
			}
			throw new FileNotFoundException("Player.txt");
		}

		static void OnLobbyInfo(Session session, PacketRead request)
		{
			Data data = Of(session.account);
			Answer answer = new Answer();
			answer.Write((byte)0);					// auction: on sale
			answer.Write((byte)0);					// auction: sale slots
			answer.Write((ushort)0);				// auction: sold
			answer.Write((byte)0);					// event rate
			answer.Write((byte)0);					// event sale
			answer.Write((byte)0);					// event ticket rate
			for (int i = 0; i < 3; ++i)
				answer.Write((byte)0);				// scout option sales
			lock (data)
			{
				List<Scout> live = data.scouts.FindAll(s => DateTime.Now < s.end);
				answer.Write((byte)live.Count);
				foreach (Scout scout in live)
				{
					answer.Write(scout.kind);
					answer.Write((int)(scout.end - DateTime.Now).TotalSeconds);
				}
			}
			answer.Write((byte)0);					// scouter events
			answer.Write((byte)0);					// piece sort
			answer.Write(0);						// pieces held
			answer.Write((ushort)0);				// piece price
			session.Send(PROTOCOL_TYPE.A_RECRUIT_LOBBY_INFO, answer);
		}

		static void OnScoutInfo(Session session, PacketRead request)
		{
			Data data = Of(session.account);
			Answer answer = new Answer();
			answer.Write(OK);
			lock (data)
			{
				List<Scout> live = data.scouts.FindAll(s => DateTime.Now < s.end);
				answer.Write((byte)live.Count);
				foreach (Scout scout in live)
				{
					answer.Write(scout.kind);
					answer.Write(scout.index);
					answer.Write((byte)(scout.players.Exists(p => p.recruited) ? 1 : 0));
					answer.Write((int)(scout.end - DateTime.Now).TotalSeconds);
				}
			}
			answer.Write((byte)0);					// free events
			session.Send(PROTOCOL_TYPE.A_SCOUT_INFO, answer);
		}

		static void OnScoutDetailInfo(Session session, PacketRead request)
		{
			byte kind = request.ReadByte();
			Data data = Of(session.account);
			Answer answer = new Answer();
			lock (data)
			{
				Scout scout = data.scouts.Find(s => s.kind == kind && DateTime.Now < s.end);
				answer.Write(scout == null ? NO_SCOUT : OK);
				answer.Write(kind);
				if (scout != null)
				{
					answer.Write((byte)scout.players.Count);
					foreach (ScoutPlayer player in scout.players)
					{
						answer.Write(scout.index);
						answer.Write(player.index);
						answer.Write(player.playerID);
						answer.Write(player.enchant);
						answer.Write(player.cost);
						answer.Write((byte)(player.recruited ? 1 : 0));
					}
				}
			}
			session.Send(PROTOCOL_TYPE.A_SCOUT_DETAIL_INFO, answer);
		}

		/// <summary>A scout of a kind 1 to 4 that has none going, paid in points; it reports REPORT_PLAYERS random players.</summary>
		static void OnScoutDispatch(Session session, PacketRead request)
		{
			byte kind = request.ReadByte();
			for (int i = 0; i < 3; ++i)
				request.ReadInt32();				// options: none changes the draw here

			Account account = session.account;
			Data data = Of(account);
			Answer answer = new Answer();
			lock (account)
			lock (data)
			{
				data.scouts.RemoveAll(s => s.end <= DateTime.Now);
				byte result = kind < 1 || kind > sendCost.Length ? NO_SCOUT
					: data.scouts.Exists(s => s.kind == kind) ? BUSY
					: account.point < sendCost[kind - 1] ? NOT_ENOUGH : OK;
				answer.Write(result);
				if (result != OK)
				{
					Console.WriteLine("scout dispatch " + account.userID + " " + kind + " refused " + result);
					session.Send(PROTOCOL_TYPE.A_SCOUT_DISPATCH, answer);
					return;
				}
				account.point -= sendCost[kind - 1];

				Scout scout = new Scout { kind = kind, index = ++data.scoutCount, end = DateTime.Now.AddSeconds(SCOUT_SECONDS) };
				int[] ids = PlayerIDs();
				for (byte i = 1; i <= REPORT_PLAYERS; ++i)
				{
					scout.players.Add(new ScoutPlayer {
						index = i,
						playerID = ids[random.Next(ids.Length)],
						enchant = (byte)random.Next(kind),
						cost = 100 * random.Next(1, 6) * kind });
				}
				data.scouts.Add(scout);
				Console.WriteLine("scout dispatch " + account.userID + " " + kind + " until " + scout.end.ToString("HH:mm:ss"));

				answer.Write(kind);
				answer.Write(account.point);
				answer.Write(account.cash);
				answer.Write((byte)0);				// free event type
				answer.Write(0);					// free event count
				answer.Write((byte)scout.players.Count);
				foreach (ScoutPlayer player in scout.players)
				{
					answer.Write(player.index);
					answer.Write(player.playerID);
					answer.Write(player.enchant);
					answer.Write(player.cost);
					answer.Write((byte)0);			// not recruited
					answer.Write((byte)0);			// play style
				}
			}
			session.Send(PROTOCOL_TYPE.A_SCOUT_DISPATCH, answer);
		}

		/// <summary>One reported player joins the team's cards for his cost while the scout lasts; the scout then ends.</summary>
		static void OnScoutRecruit(Session session, PacketRead request)
		{
			byte kind = request.ReadByte();
			byte index = request.ReadByte();

			Account account = session.account;
			Data data = Of(account);
			Team.Data team = Team.Of(account);
			Answer answer = new Answer();
			lock (account)
			lock (data)
			lock (team)
			{
				Scout scout = data.scouts.Find(s => s.kind == kind && DateTime.Now < s.end);
				ScoutPlayer player = scout == null ? null : scout.players.Find(p => p.index == index && p.recruited == false);
				byte result = player == null ? NO_SCOUT : account.point < player.cost ? NOT_ENOUGH : OK;
				Team.Card card = null;
				if (result == OK)
				{
					account.point -= player.cost;
					player.recruited = true;
					int uid = 0;
					foreach (Team.Card c in team.cards)
						uid = Math.Max(uid, c.uid);
					card = new Team.Card { uid = uid + 1, playerID = player.playerID };
					team.cards.Add(card);
					data.scouts.Remove(scout);
					Console.WriteLine("scout recruit " + account.userID + " " + kind + " player " + player.playerID);
				}
				answer.Write(result);
				answer.Write(kind);
				answer.Write(index);
				answer.Write(account.point);
				answer.Write((byte)0);				// the roster is not full
				if (result == OK)
				{
					answer.Write(card.uid);
					answer.Write(card.playerID);
					answer.Write(player.enchant);
					answer.Write(0);				// skill uid
					answer.Write(0L);				// price
					answer.Write((byte)0);			// play style
					answer.Write((byte)0);			// rank
				}
			}
			session.Send(PROTOCOL_TYPE.A_SCOUT_RECRUIT, answer);
		}

		/// <summary>A scout whose time is up ends.</summary>
		static void OnScoutRelease(Session session, PacketRead request)
		{
			byte kind = request.ReadByte();
			Data data = Of(session.account);
			Answer answer = new Answer();
			lock (data)
			{
				int removed = data.scouts.RemoveAll(s => s.kind == kind && s.end <= DateTime.Now);
				answer.Write(removed > 0 ? OK : NO_SCOUT);
			}
			answer.Write(kind);
			session.Send(PROTOCOL_TYPE.A_SCOUT_RELEASE, answer);
		}

		static void OnRouletteInfo(Session session, PacketRead request)
		{
			Data data = Of(session.account);
			Answer answer = new Answer();
			answer.Write(OK);
			answer.Write(1);						// roulette index
			answer.Write((byte)1);					// event value: none
			answer.Write(BitConverter.SingleToInt32Bits(0f));	// gold event rate (a float)
			answer.Write(BitConverter.SingleToInt32Bits(0f));	// cash event rate (a float)
			lock (data)
				answer.Write(data.freeRoulette);
			answer.Write(0);						// free spin time left
			answer.Write((byte)(2 * slots.GetLength(0)));
			for (byte type = 1; type <= 2; ++type)
			{
				for (int i = 0; i < slots.GetLength(0); ++i)
				{
					answer.Write(type);
					answer.Write((byte)(i + 1));
					answer.Write(slots[i, 0]);
					answer.Write(slots[i, 1]);
				}
			}
			session.Send(PROTOCOL_TYPE.A_ROULETTE_INFO, answer);
		}

		/// <summary>A free spin (or one paid with a ticket item) draws a slot 1 to 8 at random.</summary>
		static void OnRouletteRecv(Session session, PacketRead request)
		{
			request.ReadInt32();					// roulette index
			byte type = request.ReadByte();
			bool free = request.ReadBoolean();
			int itemUID = request.ReadInt32();

			Account account = session.account;
			Data data = Of(account);
			Answer answer = new Answer();
			lock (account)
			lock (data)
			{
				if (free && data.freeRoulette == 0 || free == false && itemUID == 0)
				{
					answer.Write(NO_FREE);
					session.Send(PROTOCOL_TYPE.A_ROULETTE_RECV, answer);
					return;
				}
				if (free)
					--data.freeRoulette;
				byte slot = (byte)random.Next(1, slots.GetLength(0) + 1);
				Console.WriteLine("roulette " + account.userID + " " + type + " slot " + slot);
				answer.Write(OK);
				answer.Write(free ? 0 : itemUID);
				answer.Write(type);
				answer.Write(slot);
				answer.Write(data.freeRoulette);
				answer.Write(account.point);
				answer.Write(account.cash);
				answer.Write(account.mileage);
			}
			session.Send(PROTOCOL_TYPE.A_ROULETTE_RECV, answer);
		}
	}
}
