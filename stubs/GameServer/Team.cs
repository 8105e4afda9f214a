// Stands in for the game's server (not part of the game): the team's cards and its lineup, sent in
// E_LOAD_CARDINFO, and the team management requests (lobby info, lineup swaps, a bench card in for a
// lineup card, release, player trade), answered the way TeamManageSceneProtocol's GProtocol.OnRecv_*
// read them. An account with a team and no cards gets the 13 players of src/Resources/Table/Player.txt
// and a lineup of them by their main position; the server keeps the lineup, so a swap is there at the
// next load. Cards outside the lineup (the bench) come from recruiting. The team's staff are the five
// of src/Resources/Table/Staff.txt, the first of each position in the team's three staff slots, sent
// in E_LOAD_CARDINFO_EX; staff swaps and releases are answered as GProtocol reads them.
// The team uniform (R_EQUIP_UNIFORM, R_UNEQUIP_UNIFORM, read by GProtocol.OnRecv_A_EQUIP_UNIFORM and
// OnRecv_A_UNEQUIP_UNIFORM): a uniform item of the account's inventory (the items of TBL_ItemTBL.txt
// with effect category 5) is worn by a roster; the server keeps which one each roster wears.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GameServer
{
	public static class Team
	{
		// A_TEAMCARD_SWAPLINEUP
		public const byte SWAPPED = 0;
		public const byte SWAP_REFUSED = 1;

		public const byte ROSTER_NO = 1;

		// A refused release or trade (a card not held, in the lineup or locked; fewer than 3 to trade).
		public const byte REFUSED = 1;

		// A_TEAMCARD_OFFER_CHECK: offers waiting for a choice.
		const byte OFFERS_WAITING = 1;

		// Cards traded for one offer.
		const int CARDS_PER_OFFER = 3;

		static readonly Random random = new Random();

		// PlayerPosition: DH 0, P 1, C 2 .. RF 9, SP 10, RP 11, CP 12.
		const byte SP = 10, RP = 11, CP = 12;

		// The players of Player.txt: id and main position.
		static readonly int[,] players = {
			{ 100001, 10 }, { 100002, 10 }, { 100003, 11 }, { 100004, 12 },
			{ 100005, 2 }, { 100006, 3 }, { 100007, 4 }, { 100008, 5 }, { 100009, 6 },
			{ 100010, 7 }, { 100011, 8 }, { 100012, 9 }, { 100013, 0 } };

		// Staff.Position: manager 1, pitching 2, batting 3; one staff slot each.
		const int STAFF_SLOTS = 3;

		// The staff of Staff.txt: id and position.
		static readonly int[,] staffTable = { { 200001, 1 }, { 200002, 2 }, { 200003, 3 }, { 200004, 2 }, { 200005, 3 } };

		// PlayStyle 1: the style of the staff's Staff_Stat.txt rows.
		const byte STAFF_STYLE = 1;

		// The uniform items of TBL_ItemTBL.txt (effect category 5).
		static readonly int[] uniformItems = { 73000001, 73000002 };

		// A_TEAMSTAFF_SWAPINVEN: the card is not held or is in a slot; the same staff is in a slot.
		const byte STAFF_NOT_HELD = 1, STAFF_SAME = 100;

		public class Staff
		{
			public int uid;
			public int staffID;
			public byte position;
			public bool isLock;
		}

		public class Card
		{
			public int uid;
			public int playerID;
			public bool isLock;
		}

		/// <summary>A player offered for traded cards, until one is chosen.</summary>
		public class Offer
		{
			public int playerID;
			public long price;
		}

		/// <summary>A lineup slot: pitchers and batters (with DH) keep their own order.</summary>
		public class Slot
		{
			public int uid;
			public byte position;
			public byte index;
			public bool isPitcher { get { return position == SP || position == RP || position == CP; } }
		}

		public class Data
		{
			public readonly List<Card> cards = new List<Card>();
			public readonly List<Slot> lineup = new List<Slot>();
			public readonly List<Offer> offers = new List<Offer>();
			public readonly List<Staff> staffs = new List<Staff>();
			// The staff of each slot (position - 1), or null.
			public readonly Staff[] staffSlots = new Staff[STAFF_SLOTS];
			// The inventory uid of the uniform each roster wears, by roster number.
			public readonly Dictionary<byte, int> uniforms = new Dictionary<byte, int>();
		}

		static readonly ConditionalWeakTable<Account, Data> teams = new ConditionalWeakTable<Account, Data>();

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_MANAGE_LOBBY_INFO] = OnManageLobbyInfo;
			handlers[PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP] = OnSwapLineup;
			handlers[PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP_POSITION] = OnSwapLineupPosition;
			handlers[PROTOCOL_TYPE.R_TEAMCARD_SWAPINVEN] = OnSwapInven;
			handlers[PROTOCOL_TYPE.R_TEAMCARD_RELEASE] = OnRelease;
			handlers[PROTOCOL_TYPE.R_TEAMCARD_OFFER_CHECK] = OnOfferCheck;
			handlers[PROTOCOL_TYPE.R_TEAMCARD_TRADE] = OnTrade;
			handlers[PROTOCOL_TYPE.R_TEAMCARD_TRADE_SELECT] = OnTradeSelect;
			handlers[PROTOCOL_TYPE.R_TEAMSTAFF_TRADE_CHECK] = OnStaffTradeCheck;
			handlers[PROTOCOL_TYPE.R_TEAMSTAFF_SWAPINVEN] = OnStaffSwapInven;
			handlers[PROTOCOL_TYPE.R_TEAMSTAFF_RELEASE] = OnStaffRelease;
			handlers[PROTOCOL_TYPE.R_EQUIP_UNIFORM] = OnEquipUniform;
			handlers[PROTOCOL_TYPE.R_UNEQUIP_UNIFORM] = OnUnEquipUniform;
		}

		/// <summary>The account's cards and lineup, made on first use for an account with a team.</summary>
		public static Data Of(Account account)
		{
			lock (teams)
			{
				Data data = teams.GetOrCreateValue(account);
				if (data.cards.Count == 0 && account.hasTeam)
				{
					byte pitchers = 0, batters = 0;
					for (int i = 0; i < players.GetLength(0); ++i)
					{
						Card card = new Card { uid = i + 1, playerID = players[i, 0] };
						data.cards.Add(card);
						byte position = (byte)players[i, 1];
						Slot slot = new Slot { uid = card.uid, position = position };
						slot.index = slot.isPitcher ? pitchers++ : batters++;
						data.lineup.Add(slot);
					}
					for (int i = 0; i < staffTable.GetLength(0); ++i)
					{
						Staff staff = new Staff { uid = i + 1, staffID = staffTable[i, 0], position = (byte)staffTable[i, 1] };
						data.staffs.Add(staff);
						if (data.staffSlots[staff.position - 1] == null)
							data.staffSlots[staff.position - 1] = staff;
					}
				}
				return data;
			}
		}

		/// <summary>E_LOAD_CARDINFO: the cards as GProtocol.OnRecv_E_LOAD_CARDINFO reads them, then the roster.</summary>
		public static void WriteCards(Account account, Answer answer)
		{
			Data data = Of(account);
			lock (data)
			{
				answer.Write((short)data.cards.Count);
				foreach (Card card in data.cards)
				{
					answer.Write(card.uid);
					answer.Write(card.playerID);
					answer.Write(Upgrade.EnchantOf(card));
					answer.Write(Ability.SkillOf(card));
					answer.Write(Upgrade.PriceOf(Upgrade.EnchantOf(card)));
					answer.Write(Ability.StyleOf(card));
					answer.Write(card.isLock);
				}

				answer.Write((byte)(data.lineup.Count == 0 ? 0 : 1));
				if (data.lineup.Count == 0)
					return;
				answer.Write(ROSTER_NO);
				answer.Write((byte)data.lineup.Count);
				foreach (Slot slot in data.lineup)
				{
					answer.Write(slot.uid);
					answer.Write(slot.position);
					answer.Write(slot.index);
					answer.Write((byte)1);			// the lineup with DH
				}
			}
		}

		/// <summary>E_LOAD_CARDINFO_EX: the staff cards, then the three slots as GProtocol.OnRead_STAFFINFO reads them.</summary>
		public static void WriteStaffs(Account account, Answer answer)
		{
			Data data = Of(account);
			lock (data)
			{
				answer.Write((short)data.staffs.Count);
				foreach (Staff staff in data.staffs)
				{
					answer.Write(staff.uid);
					answer.Write(staff.staffID);
					answer.Write(STAFF_STYLE);
					answer.Write(staff.isLock);
				}
				foreach (Staff staff in data.staffSlots)
				{
					answer.Write(staff == null ? 0 : staff.staffID);
					answer.Write(STAFF_STYLE);
					answer.Write(staff == null ? 0 : staff.uid);
				}
			}
		}

		/// <summary>A staff card off the slots takes the slot of its position; the one there goes back to the cards.</summary>
		static void OnStaffSwapInven(Session session, PacketRead request)
		{
			// The fields in the order GProtocol.OnSend_R_TEAMSTAFF_SWAPINVEN writes them.
			byte rosterNo = request.ReadByte();
			int destUID = request.ReadInt32();
			int destID = request.ReadInt32();
			int srcUID = request.ReadInt32();
			int srcID = request.ReadInt32();

			Data data = Of(session.account);
			Answer answer = new Answer();
			lock (data)
			{
				Staff src = data.staffs.Find(s => s.uid == srcUID);
				Staff dest = src == null ? null : data.staffSlots[src.position - 1];
				byte result = 0;
				if (rosterNo != ROSTER_NO || src == null || Array.IndexOf(data.staffSlots, src) >= 0 || (dest == null ? 0 : dest.uid) != destUID)
					result = STAFF_NOT_HELD;
				else if (Array.Exists(data.staffSlots, s => s != null && s != dest && s.staffID == src.staffID))
					result = STAFF_SAME;
				answer.Write(result);
				if (result != 0)
				{
					Console.WriteLine("swap staff " + destUID + " " + srcUID + " refused");
					session.Send(PROTOCOL_TYPE.A_TEAMSTAFF_SWAPINVEN, answer);
					return;
				}

				data.staffSlots[src.position - 1] = src;
				Console.WriteLine("swap staff " + destUID + " " + srcUID);
				answer.Write(rosterNo);
				answer.Write(destUID);
				answer.Write(destID);
				answer.Write(srcUID);
				answer.Write(srcID);
			}
			session.Send(PROTOCOL_TYPE.A_TEAMSTAFF_SWAPINVEN, answer);
		}

		/// <summary>Staff cards off the slots and not locked are released; any other refuses them all.</summary>
		static void OnStaffRelease(Session session, PacketRead request)
		{
			List<int> uids = ReadUIDs(request);
			Data data = Of(session.account);
			Answer answer = new Answer();
			lock (data)
			{
				List<Staff> staffs = new List<Staff>();
				foreach (int uid in uids)
				{
					Staff staff = data.staffs.Find(s => s.uid == uid);
					if (staff == null || staff.isLock || Array.IndexOf(data.staffSlots, staff) >= 0 || staffs.Contains(staff))
					{
						staffs.Clear();
						break;
					}
					staffs.Add(staff);
				}
				if (staffs.Count == 0)
				{
					Console.WriteLine("release staff " + string.Join(",", uids) + " refused");
					answer.Write(REFUSED);
					session.Send(PROTOCOL_TYPE.A_TEAMSTAFF_RELEASE, answer);
					return;
				}

				answer.Write((byte)0);
				answer.Write((byte)staffs.Count);
				foreach (Staff staff in staffs)
				{
					data.staffs.Remove(staff);
					answer.Write(staff.uid);
				}
				answer.Write(session.account.point);
				Console.WriteLine("release staff " + string.Join(",", uids));
			}
			session.Send(PROTOCOL_TYPE.A_TEAMSTAFF_RELEASE, answer);
		}

		/// <summary>Each (inventory uid, roster number) of the uniform requests, in the order GProtocol writes them.</summary>
		static List<KeyValuePair<int, byte>> ReadUniformSlots(PacketRead request)
		{
			List<KeyValuePair<int, byte>> slots = new List<KeyValuePair<int, byte>>();
			byte count = request.ReadByte();
			for (int i = 0; i < count; ++i)
			{
				int invenID = request.ReadInt32();
				slots.Add(new KeyValuePair<int, byte>(invenID, request.ReadByte()));
			}
			return slots;
		}

		/// <summary>
		/// The uniform goes on each roster named, in place of the one it wore; a roster the team lacks
		/// or an item that is not a uniform of the inventory refuses them all.
		/// </summary>
		static void OnEquipUniform(Session session, PacketRead request)
		{
			List<KeyValuePair<int, byte>> slots = ReadUniformSlots(request);
			List<Upgrade.Item> items = Upgrade.ItemsOf(session.account);
			Data data = Of(session.account);
			Answer answer = new Answer();
			lock (items)
			lock (data)
			{
				bool refused = slots.Count == 0;
				foreach (KeyValuePair<int, byte> slot in slots)
				{
					Upgrade.Item item = items.Find(i => i.uid == slot.Key);
					if (slot.Value != ROSTER_NO || item == null || item.count <= 0 || Array.IndexOf(uniformItems, item.itemID) < 0)
						refused = true;
				}
				if (refused)
				{
					Console.WriteLine("equip uniform refused");
					answer.Write(REFUSED);
					session.Send(PROTOCOL_TYPE.A_EQUIP_UNIFORM, answer);
					return;
				}

				answer.Write((byte)0);
				answer.Write((byte)slots.Count);
				foreach (KeyValuePair<int, byte> slot in slots)
				{
					data.uniforms[slot.Value] = slot.Key;
					answer.Write(slot.Key);
					answer.Write(slot.Value);
					answer.Write(items.Find(i => i.uid == slot.Key).itemID);	// the roster's uniform item
					Console.WriteLine("equip uniform " + slot.Key + " roster " + slot.Value);
				}
			}
			session.Send(PROTOCOL_TYPE.A_EQUIP_UNIFORM, answer);
		}

		/// <summary>The uniform comes off each roster named; a roster not wearing it refuses them all.</summary>
		static void OnUnEquipUniform(Session session, PacketRead request)
		{
			List<KeyValuePair<int, byte>> slots = ReadUniformSlots(request);
			Data data = Of(session.account);
			Answer answer = new Answer();
			lock (data)
			{
				int worn;
				if (slots.Count == 0 || slots.Exists(s => data.uniforms.TryGetValue(s.Value, out worn) == false || worn != s.Key))
				{
					Console.WriteLine("unequip uniform refused");
					answer.Write(REFUSED);
					session.Send(PROTOCOL_TYPE.A_UNEQUIP_UNIFORM, answer);
					return;
				}

				answer.Write((byte)0);
				answer.Write((byte)slots.Count);
				foreach (KeyValuePair<int, byte> slot in slots)
				{
					data.uniforms.Remove(slot.Value);
					answer.Write(slot.Key);
					answer.Write(slot.Value);
					Console.WriteLine("unequip uniform " + slot.Key + " roster " + slot.Value);
				}
			}
			session.Send(PROTOCOL_TYPE.A_UNEQUIP_UNIFORM, answer);
		}

		static void OnManageLobbyInfo(Session session, PacketRead request)
		{
			Answer answer = new Answer();
			for (int i = 0; i < 8; ++i)
				answer.Write(0);					// no event rates
			session.Send(PROTOCOL_TYPE.A_MANAGE_LOBBY_INFO, answer);
		}

		/// <summary>Two cards of the lineup trade their order and position; both must be pitchers or both batters.</summary>
		static void OnSwapLineup(Session session, PacketRead request)
		{
			// The fields in the order GProtocol.OnSend_R_TEAMCARD_SWAPLINEUP writes them.
			byte rosterNo = request.ReadByte();
			int destUID = request.ReadInt32();
			int destPlayerID = request.ReadInt32();
			int srcUID = request.ReadInt32();
			int srcPlayerID = request.ReadInt32();
			byte dh = request.ReadByte();

			Data data = Of(session.account);
			Answer answer = new Answer();
			lock (data)
			{
				Slot dest = data.lineup.Find(s => s.uid == destUID);
				Slot src = data.lineup.Find(s => s.uid == srcUID);
				if (rosterNo != ROSTER_NO || dest == null || src == null || dest == src || dest.isPitcher != src.isPitcher)
				{
					Console.WriteLine("swap lineup " + destUID + " " + srcUID + " refused");
					answer.Write(SWAP_REFUSED);
					session.Send(PROTOCOL_TYPE.A_TEAMCARD_SWAPLINEUP, answer);
					return;
				}

				byte position = dest.position, index = dest.index;
				dest.position = src.position;
				dest.index = src.index;
				src.position = position;
				src.index = index;
				Console.WriteLine("swap lineup " + destUID + " " + srcUID);

				answer.Write(SWAPPED);
				answer.Write(rosterNo);
				answer.Write(dest.uid);
				answer.Write(dest.position);
				answer.Write(dest.index);
				answer.Write(src.uid);
				answer.Write(src.position);
				answer.Write(src.index);
				answer.Write(dh);
			}
			session.Send(PROTOCOL_TYPE.A_TEAMCARD_SWAPLINEUP, answer);
		}
			/// <summary>Two batters of the lineup trade their field positions and keep their batting order.</summary>
		static void OnSwapLineupPosition(Session session, PacketRead request)
		{
			// The fields in the order GProtocol.OnSend_R_TEAMCARD_SWAPLINEUP_POSITION writes them.
			byte rosterNo = request.ReadByte();
			int destUID = request.ReadInt32();
			request.ReadInt32();
			int srcUID = request.ReadInt32();
			request.ReadInt32();
			byte dh = request.ReadByte();

			Data data = Of(session.account);
			Answer answer = new Answer();
			lock (data)
			{
				Slot dest = data.lineup.Find(s => s.uid == destUID);
				Slot src = data.lineup.Find(s => s.uid == srcUID);
				if (rosterNo != ROSTER_NO || dest == null || src == null || dest == src || dest.isPitcher || src.isPitcher)
				{
					Console.WriteLine("swap position " + destUID + " " + srcUID + " refused");
					answer.Write(SWAP_REFUSED);
					session.Send(PROTOCOL_TYPE.A_TEAMCARD_SWAPLINEUP_POSITION, answer);
					return;
				}

				byte position = dest.position;
				dest.position = src.position;
				src.position = position;
				Console.WriteLine("swap position " + destUID + " " + srcUID);

				answer.Write(SWAPPED);
				answer.Write(rosterNo);
				answer.Write(dest.uid);
				answer.Write(dest.position);
				answer.Write(dest.index);
				answer.Write(src.uid);
				answer.Write(src.position);
				answer.Write(src.index);
				answer.Write((byte)0);				// the league is the same
			}
			session.Send(PROTOCOL_TYPE.A_TEAMCARD_SWAPLINEUP_POSITION, answer);
		}

		/// <summary>A bench card takes the place and order of a lineup card of its kind; the lineup card goes to the bench.</summary>
		static void OnSwapInven(Session session, PacketRead request)
		{
			// The fields in the order GProtocol.OnSend_R_TEAMCARD_SWAPINVEN writes them.
			byte rosterNo = request.ReadByte();
			int destUID = request.ReadInt32();
			request.ReadInt32();
			int srcUID = request.ReadInt32();
			request.ReadInt32();

			Data data = Of(session.account);
			Answer answer = new Answer();
			lock (data)
			{
				Slot dest = data.lineup.Find(s => s.uid == destUID);
				Card src = data.cards.Find(c => c.uid == srcUID);
				int srcPosition = src == null ? -1 : MainPosition(src.playerID);
				bool srcIsPitcher = srcPosition == SP || srcPosition == RP || srcPosition == CP;
				if (rosterNo != ROSTER_NO || dest == null || src == null || data.lineup.Exists(s => s.uid == srcUID) || dest.isPitcher != srcIsPitcher)
				{
					Console.WriteLine("swap inven " + destUID + " " + srcUID + " refused");
					// The client applies whatever roster the answer names, so a refusal names none.
					answer.Write(SWAP_REFUSED);
					answer.Write((byte)0);
					answer.Write(destUID);
					answer.Write((byte)0);
					answer.Write((byte)0);
					answer.Write(srcUID);
					answer.Write((byte)0);
					answer.Write((byte)0);
					session.Send(PROTOCOL_TYPE.A_TEAMCARD_SWAPINVEN, answer);
					return;
				}

				data.lineup.Remove(dest);
				data.lineup.Add(new Slot { uid = src.uid, position = dest.position, index = dest.index });
				Console.WriteLine("swap inven " + destUID + " " + srcUID);

				answer.Write(SWAPPED);
				answer.Write(rosterNo);
				answer.Write(destUID);
				answer.Write(unchecked((byte)-1));	// out of the lineup: no position
				answer.Write(byte.MaxValue);		// and no order
				answer.Write(src.uid);
				answer.Write(dest.position);
				answer.Write(dest.index);
			}
			session.Send(PROTOCOL_TYPE.A_TEAMCARD_SWAPINVEN, answer);
		}

		static int MainPosition(int playerID)
		{
			for (int i = 0; i < players.GetLength(0); ++i)
				if (players[i, 0] == playerID)
					return players[i, 1];
			return -1;
		}

		/// <summary>The cards may go when each is held, on the bench and not locked.</summary>
		static List<Card> BenchCards(Data data, List<int> uids)
		{
			List<Card> cards = new List<Card>();
			foreach (int uid in uids)
			{
				Card card = data.cards.Find(c => c.uid == uid);
				if (card == null || card.isLock || data.lineup.Exists(s => s.uid == uid) || cards.Contains(card))
					return null;
				cards.Add(card);
			}
			return cards;
		}

		static List<int> ReadUIDs(PacketRead request)
		{
			List<int> uids = new List<int>();
			byte count = request.ReadByte();
			for (int i = 0; i < count; ++i)
				uids.Add(request.ReadInt32());
			return uids;
		}

		/// <summary>Bench cards are released; a card in the lineup, locked or not held is refused and nothing goes.</summary>
		static void OnRelease(Session session, PacketRead request)
		{
			List<int> uids = ReadUIDs(request);
			Data data = Of(session.account);
			Answer answer = new Answer();
			lock (data)
			{
				List<Card> cards = BenchCards(data, uids);
				if (cards == null || cards.Count == 0)
				{
					Console.WriteLine("release " + string.Join(",", uids) + " refused");
					answer.Write(REFUSED);
					session.Send(PROTOCOL_TYPE.A_TEAMCARD_RELEASE, answer);
					return;
				}

				answer.Write((byte)0);
				answer.Write((byte)cards.Count);
				foreach (Card card in cards)
				{
					data.cards.Remove(card);
					answer.Write(card.uid);
				}
				answer.Write(session.account.point);
				Console.WriteLine("release " + string.Join(",", uids));
			}
			session.Send(PROTOCOL_TYPE.A_TEAMCARD_RELEASE, answer);
		}

		/// <summary>The offers as the offer check and re-offer answers read them.</summary>
		static void WriteOffers(Answer answer, List<Offer> offers)
		{
			for (int i = 0; i < offers.Count; ++i)
			{
				answer.Write((byte)i);				// offer index
				answer.Write((byte)0);				// offer type
				answer.Write(0);					// money obtained
				answer.Write(offers[i].playerID);
				answer.Write(offers[i].price);
				answer.Write((byte)0);				// play style
			}
		}

		/// <summary>The offers as the trade answer reads them: type and index, then the player before the money.</summary>
		static void WriteTradeOffers(Answer answer, List<Offer> offers)
		{
			for (int i = 0; i < offers.Count; ++i)
			{
				answer.Write((byte)0);				// offer type
				answer.Write((byte)i);				// offer index
				answer.Write(offers[i].playerID);
				answer.Write(0);					// money obtained
				answer.Write(offers[i].price);
				answer.Write((byte)0);				// play style
			}
		}

		/// <summary>Offers of an earlier trade still waiting for a choice, or none.</summary>
		static void OnOfferCheck(Session session, PacketRead request)
		{
			Data data = Of(session.account);
			Answer answer = new Answer();
			lock (data)
			{
				answer.Write(data.offers.Count == 0 ? (byte)0 : OFFERS_WAITING);
				answer.Write((byte)data.offers.Count);
				WriteOffers(answer, data.offers);
			}
			session.Send(PROTOCOL_TYPE.A_TEAMCARD_OFFER_CHECK, answer);
		}

		/// <summary>
		/// Bench cards traded three for an offer: the cards go and the server draws a player of
		/// Player.txt for each offer. Fewer than three, or a card that may not go, is refused.
		/// </summary>
		static void OnTrade(Session session, PacketRead request)
		{
			// The fields in the order GProtocol.OnSend_R_TEAMCARD_TRADE writes them.
			byte offerUp = request.ReadByte();
			byte overallUp = request.ReadByte();
			byte league = request.ReadByte();
			byte region = request.ReadByte();
			List<int> uids = ReadUIDs(request);

			Account account = session.account;
			Data data = Of(account);
			Answer answer = new Answer();
			lock (data)
			{
				List<Card> cards = BenchCards(data, uids);
				bool refused = cards == null || cards.Count < CARDS_PER_OFFER || data.offers.Count != 0;
				answer.Write(refused ? REFUSED : (byte)0);
				answer.Write(offerUp);
				answer.Write(overallUp);
				answer.Write(league);
				answer.Write(region);
				answer.Write(account.point);
				answer.Write(account.cash);
				if (refused)
				{
					Console.WriteLine("trade " + string.Join(",", uids) + " refused");
					session.Send(PROTOCOL_TYPE.A_TEAMCARD_TRADE, answer);
					return;
				}

				for (int i = 0; i < cards.Count / CARDS_PER_OFFER; ++i)
				{
					int row = random.Next(players.GetLength(0));
					data.offers.Add(new Offer { playerID = players[row, 0], price = 1000 * (row + 1) });
				}
				answer.Write((byte)data.offers.Count);
				WriteTradeOffers(answer, data.offers);

				answer.Write((byte)cards.Count);
				foreach (Card card in cards)
				{
					data.cards.Remove(card);
					answer.Write(card.uid);
				}
				Console.WriteLine("trade " + string.Join(",", uids) + " -> " + data.offers.Count + " offers");
			}
			session.Send(PROTOCOL_TYPE.A_TEAMCARD_TRADE, answer);
		}

		/// <summary>The chosen offer joins the team as a new card; the other offers are gone.</summary>
		static void OnTradeSelect(Session session, PacketRead request)
		{
			byte index = request.ReadByte();

			Account account = session.account;
			Data data = Of(account);
			Answer answer = new Answer();
			lock (data)
			{
				if (index >= data.offers.Count)
				{
					Console.WriteLine("trade select " + index + " refused");
					answer.Write(REFUSED);
					answer.Write((byte)0);
					answer.Write(account.point);
					session.Send(PROTOCOL_TYPE.A_TEAMCARD_TRADE_SELECT, answer);
					return;
				}

				Offer offer = data.offers[index];
				data.offers.Clear();
				int uid = 0;
				foreach (Card c in data.cards)
					uid = Math.Max(uid, c.uid);
				Card card = new Card { uid = uid + 1, playerID = offer.playerID };
				data.cards.Add(card);
				Console.WriteLine("trade select " + index + " -> card " + card.uid + " player " + card.playerID);

				answer.Write((byte)0);
				answer.Write((byte)0);				// not a rental
				answer.Write(account.point);
				answer.Write(card.playerID);
				answer.Write(0);					// overall: the client's own
				answer.Write((byte)0);				// play style
				answer.Write((byte)0);				// recharters left
				answer.Write(card.uid);
				answer.Write(account.cash);
				answer.Write((byte)0);				// play style
				answer.Write((byte)0);				// recharters left
				answer.Write(0);					// skill uid
			}
			session.Send(PROTOCOL_TYPE.A_TEAMCARD_TRADE_SELECT, answer);
		}

		/// <summary>No staff offers are waiting.</summary>
		static void OnStaffTradeCheck(Session session, PacketRead request)
		{
			Answer answer = new Answer();
			answer.Write((byte)0);
			answer.Write((byte)0);					// kind
			answer.Write((byte)0);					// not a re-offer
			answer.Write((byte)0);					// offers
			answer.Write((byte)0);					// stats
			session.Send(PROTOCOL_TYPE.A_TEAMSTAFF_TRADE_CHECK, answer);
		}
	}
}
