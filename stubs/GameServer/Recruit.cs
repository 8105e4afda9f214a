// Stands in for the game's server (not part of the game): the recruit lobby, the scout and the
// roulette, R_RECRUIT_LOBBY_INFO, R_SCOUT_*, R_ROULETTE_INFO and R_ROULETTE_RECV, answered the way
// GProtocol.OnRecv_A_RECRUIT_LOBBY_INFO, OnRecv_A_SCOUT_*, OnRecv_A_ROULETTE_* read them. The server
// keeps each account's scouts with their end time; a scout reports players of its own random choice
// over the rows of src/Resources/Table/Player.txt, and one of them may be recruited for points while
// the scout lasts, into a roster not yet full. A roulette spin draws one of eight slots at random;
// the first spin of an account is free. The prizes of the roulette and of the capsule machine go
// by mail, as their answers carry no inventory slot. A legend player (R_LEGEND_INFO,
// R_LEGEND_MANUFACTURE, R_LEGEND_REWARD, read by GProtocol.OnRecv_A_LEGEND_*) is made from the
// materials of its row of the client's TBL_LegendMaterial.txt: its item from the inventory and its
// trophies (won in versus and the season); it is ready after the row's hours and then joins the team.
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
		public const byte ROSTER_FULL = 4;
		public const byte NO_FREE = 1;			// the client's roulette refusal 1

		public const int SCOUT_SECONDS = 3600;	// the client counts 3600 seconds from a dispatch
		public const int REPORT_PLAYERS = 3;
		public const int ROSTER_MAX = 100;		// the client's CardManager holds 100 cards (no extension is served)
		public const ushort START_PIECES = 30;	// a new account's pieces
		public const int PIECE_OFFERS = 3;
		public const ushort TODAY_MAX_PIECES = 100;
		public const byte REGIST_MAX = 5;		// an account's listings on sale at once
		public const int NO_LISTING = 1;		// the auction's refusals (an int on the wire)
		public const int NO_POINT = 2;
		public const int NOT_FOR_SALE = 3;		// not the account's card, or one in the lineup
		public const int BAD_PRICE = 4;
		public const int REGIST_FULL = 5;
		public const int GRAPH_DAYS = 7;
		public const int CAPSULE_UID = 1;		// the one capsule machine
		public const byte CAPSULE_SOLD_OUT = 2;	// the client's CAPSULE_ERROR
		public const byte CAPSULE_NO_MONEY = 3;
		public const int START_CAPSULE_COINS = 3;
		public const int CAPSULE_COST_COIN = 1;	// the client's CapsuleDefine.txt: a draw costs a coin, or cash
		public const int CAPSULE_COST_CASH = 50;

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

		public class PieceOffer
		{
			public byte slotNo;
			public int playerID;
			public byte needPiece;
			public long needGold;
			public bool exchanged;
		}

		public class Data
		{
			public readonly List<Scout> scouts = new List<Scout>();
			public int scoutCount;
			public byte freeRoulette = 1;
			public ushort pieces = START_PIECES;
			public readonly List<PieceOffer> pieceOffers = new List<PieceOffer>();
			public int capsuleCoins = START_CAPSULE_COINS;
			public readonly List<byte> capsuleDraws = new List<byte>();	// the slots drawn, in order
			public readonly Dictionary<int, Legend> legends = new Dictionary<int, Legend>();	// by legend UID, once manufactured
		}

		/// <summary>The capsule machine's seven prize slots (the client's CapsuleInfo.txt types 0 to 6): the item, its count, its weight and how many are left.</summary>
		public class Capsule
		{
			public readonly int[] items = { 71000001, 72000001, 71000001, 72000001, 71000001, 72000001, 72000001 };
			public readonly int[] counts = { 10, 10, 5, 5, 2, 2, 1 };
			public readonly int[] weights = { 10, 10, 30, 30, 60, 60, 100 };
			public readonly int[] remain = { 1, 1, 5, 5, 20, 20, 50 };
			public readonly List<KeyValuePair<string, byte>> ranking = new List<KeyValuePair<string, byte>>();
		}

		public static readonly Capsule capsule = new Capsule();

		public const byte LEGEND_NONE = 0;		// the client's Legend.CardState
		public const byte LEGEND_MANUFACTURE = 1;
		public const byte LEGEND_COMPLETE = 2;
		public const byte LEGEND_FINAL = 3;
		public const byte NO_LEGEND = 1;		// the legend refusals
		public const byte NO_MATERIAL = 2;
		public const byte LEGEND_BUSY = 3;
		public const int LEGEND_PLAYER_SLOTS = 15;	// the client's LegendMaterialTBL.PLAYER_MAX
		public const int LEGEND_TROPHY_SLOTS = 4;	// and TROPHY_MAX

		/// <summary>A legend an account manufactures: its state and when it is ready.</summary>
		public class Legend
		{
			public byte state;
			public DateTime end;
		}

		/// <summary>A row of the client's TBL_LegendMaterial.txt: the hours it takes, its item, its trophies (UID, count).</summary>
		public class LegendRow
		{
			public int legendUID;
			public int hours;
			public int itemID;
			public int[] trophies = new int[LEGEND_TROPHY_SLOTS];
			public int[] trophyCounts = new int[LEGEND_TROPHY_SLOTS];
			public int playerID;				// from LegendPlayerList.txt
		}

		static List<LegendRow> legendRows;

		/// <summary>A card for sale: by an account, or by the market itself (seller null).</summary>
		public class Listing
		{
			public long tradeNo;
			public Account seller;
			public int cardUID;
			public int playerID;
			public byte enchant;
			public byte rank;
			public long price;
			public byte stat;					// the client's AuctionRegistState: 0 on sale, 2 sold
			public DateTime end;
		}

		/// <summary>The market every account sees: its listings, each player's base price and its prices of the days before.</summary>
		public class Market
		{
			public readonly List<Listing> listings = new List<Listing>();
			public readonly Dictionary<int, long> basePrices = new Dictionary<int, long>();
			public readonly Dictionary<int, long[]> dayPrices = new Dictionary<int, long[]>();
			public long tradeCount;
		}

		public static readonly Market market = new Market();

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
			handlers[PROTOCOL_TYPE.R_PIECE_INFO] = OnPieceInfo;
			handlers[PROTOCOL_TYPE.R_PIECE_EXCHANGE] = OnPieceExchange;
			handlers[PROTOCOL_TYPE.R_AUCTION_INITIAL_LIST] = OnAuctionInitialList;
			handlers[PROTOCOL_TYPE.R_AUCTION_BASEPRICE] = OnAuctionBasePrice;
			handlers[PROTOCOL_TYPE.R_AUCTION_GOODS_GRAPH] = OnAuctionGoodsGraph;
			handlers[PROTOCOL_TYPE.R_AUCTION_WEEKLY_PRICE] = OnAuctionWeeklyPrice;
			handlers[PROTOCOL_TYPE.R_AUCTION_BUY] = OnAuctionBuy;
			handlers[PROTOCOL_TYPE.R_AUCTION_REGIST_COUNT] = OnAuctionRegistCount;
			handlers[PROTOCOL_TYPE.R_AUCTION_REGIST_INFO] = OnAuctionRegistInfo;
			handlers[PROTOCOL_TYPE.R_AUCTION_REGIST] = OnAuctionRegist;
			handlers[PROTOCOL_TYPE.R_AUCTION_REGIST_HISTORY] = OnAuctionRegistHistory;
			handlers[PROTOCOL_TYPE.R_AUCTION_FAILED_RECV] = OnAuctionFailedRecv;
			handlers[PROTOCOL_TYPE.R_CAPSULEGACHA_INFO] = OnCapsuleInfo;
			handlers[PROTOCOL_TYPE.R_CAPSULEGACHA_TRIGGER] = OnCapsuleTrigger;
			handlers[PROTOCOL_TYPE.N_CAPSULEGACHA_UPDATE] = OnCapsuleUpdate;
			handlers[PROTOCOL_TYPE.R_LEGEND_INFO] = OnLegendInfo;
			handlers[PROTOCOL_TYPE.R_LEGEND_MANUFACTURE] = OnLegendManufacture;
			handlers[PROTOCOL_TYPE.R_LEGEND_REWARD] = OnLegendReward;
		}

		public static Data Of(Account account)
		{
			lock (datas)
				return datas.GetOrCreateValue(account);
		}

		/// <summary>The player ids of Player.txt's rows (its first column), found beside the program or up from it.</summary>
		public static int[] PlayerIDs()
		{
			if (playerIDs != null)
				return playerIDs;
			List<int> ids = new List<int>();
			foreach (string line in File.ReadAllLines(FindTable("Player.txt")))
			{
				int id;
				if (line.StartsWith("#") == false && int.TryParse(line.Split('\t')[0], out id))
					ids.Add(id);
			}
			return playerIDs = ids.ToArray();
		}

		public static int NextCardUID(Team.Data team)
		{
			int uid = 0;
			foreach (Team.Card c in team.cards)
				uid = Math.Max(uid, c.uid);
			return uid + 1;
		}

		static string FindTable(string name)
		{
			foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
			{
				for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
				{
					foreach (string path in new[] { Path.Combine(dir.FullName, "Resources", "Table", name), Path.Combine(dir.FullName, "src", "Resources", "Table", name) })
					{
						if (File.Exists(path))
							return path;
					}
				}
			}
			throw new FileNotFoundException(name);
		}

		static void OnLobbyInfo(Session session, PacketRead request)
		{
			Data data = Of(session.account);
			Answer answer = new Answer();
			answer.Write((byte)RegistCount(session.account));	// auction: on sale
			answer.Write(REGIST_MAX);				// auction: sale slots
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
			lock (data)
				answer.Write((int)data.pieces);		// pieces held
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
				bool full = ROSTER_MAX <= team.cards.Count;
				byte result = player == null ? NO_SCOUT : full ? ROSTER_FULL : account.point < player.cost ? NOT_ENOUGH : OK;
				Team.Card card = null;
				if (result == OK)
				{
					account.point -= player.cost;
					player.recruited = true;
					card = new Team.Card { uid = NextCardUID(team), playerID = player.playerID };
					team.cards.Add(card);
					data.scouts.Remove(scout);
					Console.WriteLine("scout recruit " + account.userID + " " + kind + " player " + player.playerID);
				}
				answer.Write(result);
				answer.Write(kind);
				answer.Write(index);
				answer.Write(account.point);
				answer.Write((byte)(full ? 1 : 0));	// the roster is full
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
			List<Upgrade.Item> items = Upgrade.ItemsOf(account);
			Answer answer = new Answer();
			lock (account)
			lock (data)
			lock (items)
			{
				// A spin that is not free takes one of the ticket stack the client names.
				Upgrade.Item ticket = free ? null : items.Find(x => x.uid == itemUID);
				if (free && data.freeRoulette == 0 || free == false && ticket == null)
				{
					answer.Write(NO_FREE);
					session.Send(PROTOCOL_TYPE.A_ROULETTE_RECV, answer);
					return;
				}
				if (free)
					--data.freeRoulette;
				else if (--ticket.count <= 0)
					items.Remove(ticket);
				byte slot = (byte)random.Next(1, slots.GetLength(0) + 1);
				Mail.Give(account, slots[slot - 1, 0], slots[slot - 1, 1]);
				Console.WriteLine("roulette " + account.userID + " " + type + " slot " + slot + " item " + slots[slot - 1, 0] + " x" + slots[slot - 1, 1]);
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

		/// <summary>The day's offers: PIECE_OFFERS players of the server's random choice over Player.txt, each with its pieces and gold.</summary>
		static void OnPieceInfo(Session session, PacketRead request)
		{
			Account account = session.account;
			Data data = Of(account);
			Answer answer = new Answer();
			lock (data)
			{
				if (data.pieceOffers.Count == 0)
				{
					int[] ids = PlayerIDs();
					for (byte slot = 1; slot <= PIECE_OFFERS; ++slot)
					{
						data.pieceOffers.Add(new PieceOffer {
							slotNo = slot,
							playerID = ids[random.Next(ids.Length)],
							needPiece = (byte)(10 * random.Next(1, 7)),
							needGold = 100 * random.Next(1, 11) });
					}
				}
				answer.Write(OK);
				answer.Write(account.userKey);
				answer.Write(account.teamName);
				answer.Write(data.pieces);
				answer.Write(TODAY_MAX_PIECES);
				answer.Write((ushort)0);			// today's extensions
				List<PieceOffer> offers = data.pieceOffers.FindAll(o => o.exchanged == false);
				answer.Write((byte)offers.Count);
				foreach (PieceOffer offer in offers)
				{
					answer.Write(offer.slotNo);
					answer.Write(offer.playerID);
					answer.Write(offer.needPiece);
					answer.Write(offer.needGold);
					answer.Write((ushort)1);		// left for the user
					answer.Write(1);				// in all
					answer.Write((ushort)1);		// left in all
					answer.Write((byte)0);			// sale
					answer.Write((byte)0);			// recommended
				}
			}
			session.Send(PROTOCOL_TYPE.A_PIECE_INFO, answer);
		}

		/// <summary>An offer's player joins the team's cards for its pieces and gold, once.</summary>
		static void OnPieceExchange(Session session, PacketRead request)
		{
			byte slotNo = request.ReadByte();

			Account account = session.account;
			Data data = Of(account);
			Team.Data team = Team.Of(account);
			Answer answer = new Answer();
			lock (account)
			lock (data)
			lock (team)
			{
				PieceOffer offer = data.pieceOffers.Find(o => o.slotNo == slotNo && o.exchanged == false);
				byte result = offer == null ? NO_SCOUT
					: data.pieces < offer.needPiece || account.point < offer.needGold ? NOT_ENOUGH : OK;
				answer.Write(result);
				if (result != OK)
				{
					Console.WriteLine("piece exchange " + account.userID + " slot " + slotNo + " refused " + result);
					session.Send(PROTOCOL_TYPE.A_PIECE_EXCHANGE, answer);
					return;
				}
				data.pieces -= offer.needPiece;
				account.point -= offer.needGold;
				offer.exchanged = true;
				Team.Card card = new Team.Card { uid = NextCardUID(team), playerID = offer.playerID };
				team.cards.Add(card);
				Console.WriteLine("piece exchange " + account.userID + " slot " + slotNo + " player " + offer.playerID + " card " + card.uid);

				answer.Write(offer.slotNo);
				answer.Write(card.uid);				// the new card (its player is the slot's)
				answer.Write((byte)0);				// enchant
				answer.Write((ushort)offer.needPiece);
				answer.Write((byte)0);				// rank
				answer.Write((byte)0);				// play style
				answer.Write(account.point);
				answer.Write((int)offer.needGold);
				answer.Write(0L);					// the player's price
			}
			session.Send(PROTOCOL_TYPE.A_PIECE_EXCHANGE, answer);
		}

		static int RegistCount(Account account)
		{
			lock (market)
				return market.listings.FindAll(l => l.seller == account && l.stat == 0).Count;
		}

		/// <summary>Made on first use: a base price for each player of Player.txt, his prices of the days before, and one to three cards of his on sale, at prices of the server's random choice.</summary>
		static void SeedMarket()
		{
			if (market.basePrices.Count > 0)
				return;
			foreach (int id in PlayerIDs())
			{
				long basePrice = 100 * random.Next(10, 51);
				market.basePrices[id] = basePrice;
				long[] days = new long[GRAPH_DAYS];
				for (int d = 0; d < days.Length; ++d)
					days[d] = basePrice * random.Next(80, 121) / 100;
				market.dayPrices[id] = days;
				int count = random.Next(1, 4);
				for (int i = 0; i < count; ++i)
				{
					market.listings.Add(new Listing {
						tradeNo = ++market.tradeCount,
						playerID = id,
						price = basePrice * random.Next(90, 131) / 100 / 100 * 100,
						end = DateTime.Now.AddDays(1) });
				}
			}
		}

		static int DayNo(DateTime day)
		{
			return day.Year * 10000 + day.Month * 100 + day.Day;
		}

		static void WriteDays(Answer answer, int playerID)
		{
			long[] days = market.dayPrices[playerID];
			answer.Write((byte)days.Length);
			for (int d = 0; d < days.Length; ++d)
			{
				answer.Write(DayNo(DateTime.Today.AddDays(-days.Length + d)));
				answer.Write(days[d]);
			}
		}

		/// <summary>The players with cards on sale.</summary>
		static void OnAuctionInitialList(Session session, PacketRead request)
		{
			Answer answer = new Answer();
			lock (market)
			{
				SeedMarket();
				List<int> ids = new List<int>();
				foreach (Listing listing in market.listings)
				{
					if (listing.stat == 0 && ids.Contains(listing.playerID) == false && ids.Count < 255)
						ids.Add(listing.playerID);
				}
				answer.Write((byte)ids.Count);
				foreach (int id in ids)
					answer.Write(id);
			}
			session.Send(PROTOCOL_TYPE.A_AUCTION_INITIAL_LIST, answer);
		}

		/// <summary>Each asked player's price: his cheapest card on sale, else his base price.</summary>
		static void OnAuctionBasePrice(Session session, PacketRead request)
		{
			byte count = request.ReadByte();
			List<int> ids = new List<int>();
			for (int i = 0; i < count; ++i)
				ids.Add(request.ReadInt32());
			Answer answer = new Answer();
			lock (market)
			{
				SeedMarket();
				ids.RemoveAll(id => market.basePrices.ContainsKey(id) == false);
				answer.Write((byte)ids.Count);
				foreach (int id in ids)
				{
					long price = market.basePrices[id];
					foreach (Listing listing in market.listings)
					{
						if (listing.playerID == id && listing.stat == 0 && listing.price < price)
							price = listing.price;
					}
					answer.Write(id);
					answer.Write(price);
				}
			}
			session.Send(PROTOCOL_TYPE.A_AUCTION_BASEPRICE, answer);
		}

		/// <summary>A player's cards on sale, by enchant, price and rank with their count, and his price graph.</summary>
		static void OnAuctionGoodsGraph(Session session, PacketRead request)
		{
			int playerID = request.ReadInt32();
			byte enchant = request.ReadByte();
			byte rank = request.ReadByte();
			Answer answer = new Answer();
			lock (market)
			{
				SeedMarket();
				if (market.basePrices.ContainsKey(playerID) == false)
				{
					answer.Write(NO_LISTING);
					session.Send(PROTOCOL_TYPE.A_AUCTION_GOODS_GRAPH, answer);
					return;
				}
				List<Listing> onSale = market.listings.FindAll(l => l.playerID == playerID && l.stat == 0);
				onSale.Sort((a, b) => a.price.CompareTo(b.price));
				List<Listing> groups = new List<Listing>();
				List<int> counts = new List<int>();
				foreach (Listing listing in onSale)
				{
					int g = groups.FindIndex(l => l.enchant == listing.enchant && l.rank == listing.rank && l.price == listing.price);
					if (g < 0)
					{
						groups.Add(listing);
						counts.Add(1);
					}
					else
						++counts[g];
				}
				answer.Write(0);
				answer.Write(playerID);
				answer.Write(enchant);
				answer.Write(DayNo(DateTime.Today));
				answer.Write(market.basePrices[playerID]);
				answer.Write((byte)groups.Count);
				for (int g = 0; g < groups.Count; ++g)
				{
					answer.Write(groups[g].enchant);
					answer.Write(groups[g].price);
					answer.Write(counts[g]);
					answer.Write(groups[g].rank);
				}
				WriteDays(answer, playerID);
				answer.Write(rank);
			}
			session.Send(PROTOCOL_TYPE.A_AUCTION_GOODS_GRAPH, answer);
		}

		static void OnAuctionWeeklyPrice(Session session, PacketRead request)
		{
			int playerID = request.ReadInt32();
			byte enchant = request.ReadByte();
			byte rank = request.ReadByte();
			Answer answer = new Answer();
			lock (market)
			{
				SeedMarket();
				bool known = market.basePrices.ContainsKey(playerID);
				answer.Write(known ? 0 : NO_LISTING);
				if (known)
				{
					answer.Write(playerID);
					answer.Write(enchant);
					answer.Write(rank);
					answer.Write(market.basePrices[playerID]);
					answer.Write(DayNo(DateTime.Today));
					WriteDays(answer, playerID);
				}
			}
			session.Send(PROTOCOL_TYPE.A_AUCTION_WEEKLY_PRICE, answer);
		}

		/// <summary>The cheapest card on sale of that player, enchant and rank at no more than the price offered, not the buyer's own, joins the buyer's cards; its card id follows the points.</summary>
		static void OnAuctionBuy(Session session, PacketRead request)
		{
			int playerID = request.ReadInt32();
			byte enchant = request.ReadByte();
			long price = request.ReadInt64();
			byte rank = request.ReadByte();

			Account account = session.account;
			Team.Data team = Team.Of(account);
			Answer answer = new Answer();
			lock (account)
			lock (team)
			lock (market)
			{
				SeedMarket();
				Listing best = null;
				foreach (Listing listing in market.listings)
				{
					if (listing.stat == 0 && listing.seller != account && listing.playerID == playerID && listing.enchant == enchant
						&& listing.rank == rank && listing.price <= price && (best == null || listing.price < best.price))
						best = listing;
				}
				int result = best == null ? NO_LISTING : account.point < best.price ? NO_POINT : 0;
				answer.Write(result);
				if (result != 0)
				{
					Console.WriteLine("auction buy " + account.userID + " player " + playerID + " refused " + result);
					session.Send(PROTOCOL_TYPE.A_AUCTION_BUY, answer);
					return;
				}
				account.point -= best.price;
				best.stat = 2;
				Team.Card card = new Team.Card { uid = NextCardUID(team), playerID = best.playerID };
				team.cards.Add(card);
				Console.WriteLine("auction buy " + account.userID + " trade " + best.tradeNo + " player " + playerID + " for " + best.price);
				answer.Write(best.tradeNo);
				answer.Write(best.playerID);
				answer.Write(best.enchant);
				answer.Write(best.rank);
				answer.Write(best.price);
				answer.Write(account.point);
				answer.Write(card.uid);
			}
			session.Send(PROTOCOL_TYPE.A_AUCTION_BUY, answer);
		}

		static void OnAuctionRegistCount(Session session, PacketRead request)
		{
			Answer answer = new Answer();
			answer.Write(REGIST_MAX);
			answer.Write((byte)RegistCount(session.account));
			session.Send(PROTOCOL_TYPE.A_AUCTION_REGIST_COUNT, answer);
		}

		/// <summary>A card of the account's, not in its lineup, may be put up: its price range (half to twice the base price) and the same player's cards on sale.</summary>
		static void OnAuctionRegistInfo(Session session, PacketRead request)
		{
			int uid = request.ReadInt32();
			int playerID = request.ReadInt32();
			byte enchant = request.ReadByte();
			byte rank = request.ReadByte();

			Account account = session.account;
			Team.Data team = Team.Of(account);
			Answer answer = new Answer();
			lock (team)
			lock (market)
			{
				SeedMarket();
				int result = ForSale(team, uid, playerID);
				answer.Write(result);
				if (result != 0)
				{
					Console.WriteLine("auction regist info " + account.userID + " card " + uid + " refused " + result);
					session.Send(PROTOCOL_TYPE.A_AUCTION_REGIST_INFO, answer);
					return;
				}
				long basePrice = market.basePrices[playerID];
				answer.Write(uid);
				answer.Write(playerID);
				answer.Write(rank);
				answer.Write(basePrice);
				answer.Write(basePrice * 2);
				answer.Write(basePrice / 2);
				List<Listing> onSale = market.listings.FindAll(l => l.playerID == playerID && l.stat == 0);
				answer.Write((byte)onSale.Count);
				foreach (Listing listing in onSale)
				{
					answer.Write(listing.enchant);
					answer.Write(listing.price);
					answer.Write(1);
				}
			}
			session.Send(PROTOCOL_TYPE.A_AUCTION_REGIST_INFO, answer);
		}

		/// <summary>The fee of a listing, by its price: the client's market price table (3492839105.txt) bands.</summary>
		static long RegistFee(long price)
		{
			return price < 10000 ? 100 : 1000;
		}

		static int ForSale(Team.Data team, int uid, int playerID)
		{
			Team.Card card = team.cards.Find(c => c.uid == uid);
			if (card == null || card.playerID != playerID || team.lineup.Exists(s => s.uid == uid) || market.basePrices.ContainsKey(playerID) == false)
				return NOT_FOR_SALE;
			return 0;
		}

		/// <summary>The card leaves the account's cards and goes on sale for a day, at a price within its range, while the account has a free slot.</summary>
		static void OnAuctionRegist(Session session, PacketRead request)
		{
			int uid = request.ReadInt32();
			long price = request.ReadInt64();
			request.ReadByte();						// locked: not kept here

			Account account = session.account;
			Team.Data team = Team.Of(account);
			Answer answer = new Answer();
			lock (account)
			lock (team)
			lock (market)
			{
				SeedMarket();
				Team.Card card = team.cards.Find(c => c.uid == uid);
				int result = card == null ? NOT_FOR_SALE : ForSale(team, uid, card.playerID);
				if (result == 0 && (price < market.basePrices[card.playerID] / 2 || market.basePrices[card.playerID] * 2 < price))
					result = BAD_PRICE;
				if (result == 0 && REGIST_MAX <= market.listings.FindAll(l => l.seller == account && l.stat == 0).Count)
					result = REGIST_FULL;
				if (result == 0 && account.point < RegistFee(price))
					result = NO_POINT;
				answer.Write(result);
				if (result != 0)
				{
					Console.WriteLine("auction regist " + account.userID + " card " + uid + " refused " + result);
					session.Send(PROTOCOL_TYPE.A_AUCTION_REGIST, answer);
					return;
				}
				team.cards.Remove(card);
				account.point -= RegistFee(price);
				Listing listing = new Listing {
					tradeNo = ++market.tradeCount, seller = account, cardUID = uid, playerID = card.playerID,
					price = price, end = DateTime.Now.AddDays(1) };
				market.listings.Add(listing);
				Console.WriteLine("auction regist " + account.userID + " card " + uid + " trade " + listing.tradeNo + " for " + price);
				answer.Write(uid);
				answer.Write(listing.tradeNo);
				answer.Write(listing.playerID);
				answer.Write(listing.enchant);
				answer.Write((byte)market.listings.FindAll(l => l.seller == account && l.stat == 0).Count);
				answer.Write(account.point);
			}
			session.Send(PROTOCOL_TYPE.A_AUCTION_REGIST, answer);
		}

		static void OnAuctionRegistHistory(Session session, PacketRead request)
		{
			Account account = session.account;
			Answer answer = new Answer();
			lock (market)
			{
				List<Listing> own = market.listings.FindAll(l => l.seller == account);
				answer.Write(0);
				answer.Write((byte)own.FindAll(l => l.stat == 0).Count);
				answer.Write((byte)own.Count);
				foreach (Listing listing in own)
				{
					answer.Write(listing.playerID);
					answer.Write(listing.enchant);
					answer.Write(listing.rank);
					answer.Write(listing.price);
					answer.Write(listing.tradeNo);
					answer.Write((byte)0);			// event sale
					answer.Write(listing.stat);
					answer.Write((int)Math.Max(0, (listing.end - DateTime.Now).TotalSeconds));
				}
				answer.Write((byte)0);				// event sale
			}
			session.Send(PROTOCOL_TYPE.A_AUCTION_REGIST_HISTORY, answer);
		}

		/// <summary>An own listing not sold is taken back: the card returns to the account's cards.</summary>
		static void OnAuctionFailedRecv(Session session, PacketRead request)
		{
			long tradeNo = request.ReadInt64();

			Account account = session.account;
			Team.Data team = Team.Of(account);
			Answer answer = new Answer();
			lock (team)
			lock (market)
			{
				Listing listing = market.listings.Find(l => l.tradeNo == tradeNo && l.seller == account && l.stat != 2);
				answer.Write(listing == null ? NO_LISTING : 0);
				if (listing != null)
				{
					market.listings.Remove(listing);
					team.cards.Add(new Team.Card { uid = listing.cardUID, playerID = listing.playerID });
					Console.WriteLine("auction cancel " + account.userID + " trade " + tradeNo);
					answer.Write(listing.playerID);
					answer.Write(listing.enchant);
					answer.Write(listing.rank);
					answer.Write(listing.tradeNo);
				}
			}
			session.Send(PROTOCOL_TYPE.A_AUCTION_FAILED_RECV, answer);
		}

		static void WriteCapsuleRemain(Answer answer)
		{
			foreach (int left in capsule.remain)
				answer.Write(left);
		}

		static void OnCapsuleInfo(Session session, PacketRead request)
		{
			Data data = Of(session.account);
			Answer answer = new Answer();
			lock (data)
			lock (capsule)
			{
				int total = 0;
				foreach (int left in capsule.remain)
					total += left;
				answer.Write(CAPSULE_UID);
				answer.Write(total);
				foreach (int weight in capsule.weights)
					answer.Write(weight);
				WriteCapsuleRemain(answer);
				foreach (int left in capsule.remain)
					answer.Write(0);				// extra left
				foreach (int item in capsule.items)
					answer.Write(item);
				foreach (int count in capsule.counts)
					answer.Write(count);
				answer.Write((int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds);
				answer.Write(data.capsuleCoins);
				answer.Write((byte)capsule.ranking.Count);
				foreach (KeyValuePair<string, byte> rank in capsule.ranking)
				{
					answer.Write(rank.Value);		// the slot drawn
					answer.Write(rank.Key);
					answer.Write((byte)(capsule.ranking.IndexOf(rank) + 1));
				}
				answer.Write(-1);					// no event coin cost
				answer.Write(-1);					// no event cash cost
			}
			session.Send(PROTOCOL_TYPE.A_CAPSULEGACHA_INFO, answer);
		}

		/// <summary>One draw, paid with a capsule coin or else with cash: a slot of the server's random choice, by weight among those with prizes left.</summary>
		static void OnCapsuleTrigger(Session session, PacketRead request)
		{
			int uid = request.ReadInt32();
			request.ReadByte();						// draws asked: the client asks one at a time
			request.ReadInt32();					// the coin cost the client shows
			request.ReadInt32();					// the cash cost the client shows

			Account account = session.account;
			Data data = Of(account);
			Answer answer = new Answer();
			lock (account)
			lock (data)
			lock (capsule)
			{
				int total = 0;
				for (int i = 0; i < capsule.remain.Length; ++i)
					total += capsule.remain[i] > 0 ? capsule.weights[i] : 0;
				byte result = uid != CAPSULE_UID ? (byte)1 : total == 0 ? CAPSULE_SOLD_OUT
					: data.capsuleCoins < CAPSULE_COST_COIN && account.cash < CAPSULE_COST_CASH ? CAPSULE_NO_MONEY : OK;
				answer.Write(result);
				if (result != OK)
				{
					Console.WriteLine("capsule " + account.userID + " refused " + result);
					session.Send(PROTOCOL_TYPE.A_CAPSULEGACHA_TRIGGER, answer);
					return;
				}
				if (data.capsuleCoins >= CAPSULE_COST_COIN)
					data.capsuleCoins -= CAPSULE_COST_COIN;
				else
					account.cash -= CAPSULE_COST_CASH;

				int pick = random.Next(total);
				byte slot = 0;
				for (; slot < capsule.remain.Length; ++slot)
				{
					if (capsule.remain[slot] <= 0)
						continue;
					if (pick < capsule.weights[slot])
						break;
					pick -= capsule.weights[slot];
				}
				--capsule.remain[slot];
				data.capsuleDraws.Add(slot);
				Mail.Give(account, capsule.items[slot], capsule.counts[slot]);
				if (slot < 3)
					capsule.ranking.Insert(0, new KeyValuePair<string, byte>(account.teamName, slot));
				Console.WriteLine("capsule " + account.userID + " slot " + slot + " item " + capsule.items[slot] + " x" + capsule.counts[slot]);

				answer.Write(CAPSULE_UID);
				answer.Write(slot);
				answer.Write(capsule.items[slot]);
				answer.Write(capsule.counts[slot]);
				WriteCapsuleRemain(answer);
				answer.Write(data.capsuleCoins);
				answer.Write(account.cash);
			}
			session.Send(PROTOCOL_TYPE.A_CAPSULEGACHA_TRIGGER, answer);
		}

		/// <summary>The client watches the machine: it hears how many prizes are left.</summary>
		static void OnCapsuleUpdate(Session session, PacketRead request)
		{
			int uid = request.ReadInt32();
			Answer answer = new Answer();
			answer.Write(uid);
			lock (capsule)
				WriteCapsuleRemain(answer);
			session.Send(PROTOCOL_TYPE.E_CAPSULEGACHA_UPDATE, answer);
		}

		/// <summary>The legend rows: TBL_LegendMaterial.txt joined with LegendPlayerList.txt's player of each legend.</summary>
		static List<LegendRow> LegendRows()
		{
			if (legendRows != null)
				return legendRows;
			Dictionary<int, int> players = new Dictionary<int, int>();
			foreach (string line in File.ReadAllLines(FindTable("LegendPlayerList.txt")))
			{
				string[] cells = line.Split('\t');
				if (line.StartsWith("#") == false && 1 < cells.Length)
					players[int.Parse(cells[0])] = int.Parse(cells[1]);
			}
			List<LegendRow> rows = new List<LegendRow>();
			foreach (string line in File.ReadAllLines(FindTable("TBL_LegendMaterial.txt")))
			{
				string[] cells = line.Split('\t');
				if (line.StartsWith("#") || cells.Length < 3 + LEGEND_TROPHY_SLOTS * 2)
					continue;
				LegendRow row = new LegendRow { legendUID = int.Parse(cells[0]), hours = int.Parse(cells[1]), itemID = int.Parse(cells[2]) };
				for (int i = 0; i < LEGEND_TROPHY_SLOTS; ++i)
				{
					row.trophies[i] = int.Parse(cells[3 + i * 2]);
					row.trophyCounts[i] = int.Parse(cells[4 + i * 2]);
				}
				players.TryGetValue(row.legendUID, out row.playerID);
				rows.Add(row);
			}
			return legendRows = rows;
		}

		/// <summary>A legend of the account, its state moved on to complete when its time is up.</summary>
		static Legend LegendOf(Data data, int legendUID)
		{
			Legend legend;
			if (data.legends.TryGetValue(legendUID, out legend) == false)
				data.legends.Add(legendUID, legend = new Legend());
			if (legend.state == LEGEND_MANUFACTURE && legend.end <= DateTime.Now)
				legend.state = LEGEND_COMPLETE;
			return legend;
		}

		static int MakingCash(Legend legend)
		{
			int minutes = (int)(legend.end - DateTime.Now).TotalMinutes;
			return (minutes / GameCommon.Get(GameCommonData.LEGEND_MATKING_UNIT_TIME) + 1) * GameCommon.Get(GameCommonData.LEGEND_MAKING_UNIT_CASH);
		}

		/// <summary>Each legend's state, the seconds until it is ready and its card slots (none registered).</summary>
		static void OnLegendInfo(Session session, PacketRead request)
		{
			Data data = Of(session.account);
			Answer answer = new Answer();
			lock (data)
			{
				List<LegendRow> rows = LegendRows();
				answer.Write((byte)rows.Count);
				foreach (LegendRow row in rows)
				{
					Legend legend = LegendOf(data, row.legendUID);
					answer.Write(row.legendUID);
					answer.Write(legend.state);
					answer.Write(legend.state == LEGEND_MANUFACTURE ? (legend.end - DateTime.Now).TotalSeconds : 0.0);
					for (int i = 0; i < LEGEND_PLAYER_SLOTS; ++i)
						answer.Write(0);				// registered player * 100 + enchant
				}
			}
			session.Send(PROTOCOL_TYPE.A_LEGEND_INFO, answer);
		}

		/// <summary>Starts a legend: its item (one) and its trophies are taken, or it is refused when one is short.</summary>
		static void OnLegendManufacture(Session session, PacketRead request)
		{
			int legendUID = request.ReadInt32();
			int itemUID = request.ReadInt32();
			int itemValue = request.ReadInt32();
			int[] trophies = new int[LEGEND_TROPHY_SLOTS];
			for (int i = 0; i < LEGEND_TROPHY_SLOTS; ++i)
			{
				trophies[i] = request.ReadInt32();		// the trophy held in the row's place (it may be a harder one)
				request.ReadInt32();					// its count, the row's
			}

			Account account = session.account;
			Data data = Of(account);
			List<Upgrade.Item> items = Upgrade.ItemsOf(account);
			Dictionary<int, int> held = Mission.TrophiesOf(account);
			Answer answer = new Answer();
			lock (data)
			lock (items)
			lock (held)
			{
				LegendRow row = LegendRows().Find(r => r.legendUID == legendUID);
				// The row's item, from the stack the client names or else another of the same item (a gift the client holds apart).
				Upgrade.Item item = row == null ? null : items.Find(x => x.uid == itemUID && x.itemID == row.itemID) ?? items.Find(x => x.itemID == row.itemID);
				byte result = row == null ? NO_LEGEND : LegendOf(data, legendUID).state != LEGEND_NONE ? LEGEND_BUSY : OK;
				if (result == OK && (item == null || item.count < Math.Max(1, itemValue)))
					result = NO_MATERIAL;
				for (int i = 0; result == OK && i < LEGEND_TROPHY_SLOTS; ++i)
				{
					int count;
					if (0 < row.trophies[i] && (held.TryGetValue(trophies[i], out count) == false || count < row.trophyCounts[i]))
						result = NO_MATERIAL;
				}
				answer.Write(result);
				if (result != OK)
				{
					Console.WriteLine("legend " + account.userID + " " + legendUID + " refused " + result);
					session.Send(PROTOCOL_TYPE.A_LEGEND_MANUFACTURE, answer);
					return;
				}

				int used = Math.Max(1, itemValue);
				item.count -= used;
				if (item.count <= 0)
					items.Remove(item);
				Legend legend = LegendOf(data, legendUID);
				legend.state = LEGEND_MANUFACTURE;
				legend.end = DateTime.Now.AddHours(row.hours);
				Console.WriteLine("legend " + account.userID + " " + legendUID + " manufacture " + row.hours + "h");

				answer.Write(legendUID);
				answer.Write(itemUID);
				answer.Write(used);
				for (int i = 0; i < LEGEND_TROPHY_SLOTS; ++i)
				{
					int taken = 0 < row.trophies[i] ? row.trophyCounts[i] : 0;
					if (0 < taken)
						held[trophies[i]] -= taken;
					answer.Write(0 < taken ? trophies[i] : -1);
					answer.Write(taken);
				}
				answer.Write(row.hours * 3600);			// seconds until it is ready
			}
			session.Send(PROTOCOL_TYPE.A_LEGEND_MANUFACTURE, answer);
		}

		/// <summary>A ready legend joins the team; one still in the making only for its cash: LEGEND_MAKING_UNIT_CASH
		/// for each started LEGEND_MATKING_UNIT_TIME minutes left and one more, as the client's CardInfo counts it.</summary>
		static void OnLegendReward(Session session, PacketRead request)
		{
			int legendUID = request.ReadInt32();
			byte rewardType = request.ReadByte();
			request.ReadInt32();					// the client's cost: the server prices itself
			int costCash = 0;

			Account account = session.account;
			Data data = Of(account);
			Team.Data team = Team.Of(account);
			Answer answer = new Answer();
			lock (account)
			lock (team)
			lock (data)
			{
				LegendRow row = LegendRows().Find(r => r.legendUID == legendUID);
				Legend legend = row == null ? null : LegendOf(data, legendUID);
				byte result = legend == null || (legend.state != LEGEND_MANUFACTURE && legend.state != LEGEND_COMPLETE) ? NO_LEGEND
					: legend.state == LEGEND_MANUFACTURE && account.cash < (costCash = MakingCash(legend)) ? NOT_ENOUGH : OK;
				answer.Write(result);
				if (result != OK)
				{
					Console.WriteLine("legend " + account.userID + " " + legendUID + " reward refused " + result);
					session.Send(PROTOCOL_TYPE.A_LEGEND_REWARD, answer);
					return;
				}
				if (legend.state == LEGEND_MANUFACTURE)
					account.cash -= costCash;
				legend.state = LEGEND_FINAL;
				team.cards.Add(new Team.Card { uid = NextCardUID(team), playerID = row.playerID });
				Console.WriteLine("legend " + account.userID + " " + legendUID + " player " + row.playerID);

				answer.Write(legendUID);
				answer.Write(account.cash);
				answer.Write(rewardType);
				answer.Write((byte)0);					// not a collection clear
				answer.Write(row.playerID);
				answer.Write((byte)1);					// a new card
				answer.Write((byte)1);					// its enchant
				answer.Write(0L);						// price
				answer.Write(0);						// exp
			}
			session.Send(PROTOCOL_TYPE.A_LEGEND_REWARD, answer);
		}
	}
}
