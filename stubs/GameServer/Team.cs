// Stands in for the game's server (not part of the game): the team's cards and its lineup, sent in
// E_LOAD_CARDINFO, and the team management requests (lobby info, lineup swaps, a bench card in for a
// lineup card, release, player trade), answered the way TeamManageSceneProtocol's GProtocol.OnRecv_*
// read them. An account with a team and no cards gets the players of src/Resources/Table/Player.txt of
// the team chosen at its creation and a lineup of them by their main position: the lineup with DH and,
// less the DH, the lineup without DH, where the pitcher bats in the DH's place; the server keeps both,
// so a swap is there at the next load. Cards outside the lineup (the bench) come from recruiting. The
// team's staff are the five of src/Resources/Table/Staff.txt, the first of each position in the team's
// three staff slots, sent in E_LOAD_CARDINFO_EX; staff swaps and releases are answered as GProtocol
// reads them. A staff trade (R_TEAMSTAFF_TRADE, _SELECT, _REOFFER, _CHECK) takes staff off the slots of
// one grade: the count of offers is the Staff_TradeCount.txt row of the kind and the staff traded, each
// offer a staff of Staff.txt of the grade drawn by the TradePer.txt row of the kind and grade, the
// grade of its StaffTradeOption.txt row made likelier by the steps bought; the offers wait for a choice.
// The team uniform (R_EQUIP_UNIFORM, R_UNEQUIP_UNIFORM, read by GProtocol.OnRecv_A_EQUIP_UNIFORM and
// OnRecv_A_UNEQUIP_UNIFORM): a uniform item of the account's inventory (the items of TBL_ItemTBL.txt
// with effect category 5) is worn by a roster; the server keeps which one each roster wears.
using System;
using System.Collections.Generic;
using System.IO;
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
		const byte DH = 0, SP = 10, RP = 11, CP = 12;

		// Player.txt's columns: playerID, playerNO, teamID, teamNo, kind, year, mainPosition.
		const int TEAM_NO = 3, MAIN_POSITION = 6;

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

		// Trade.StateType: the kinds of staff traded, managers (position 1) or coaches.
		const byte KIND_MANAGER = 1;

		// Staff.txt's columns: staffNO, staffID, position, grade.
		const int STAFF_ID = 1, STAFF_POSITION = 2, STAFF_GRADE = 3;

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

		/// <summary>A staff offered for traded staff, until one is chosen.</summary>
		public class StaffOffer
		{
			public int staffID;
			public byte position;
			public byte grade;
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
			// The batters of the lineup without DH, the starting pitcher among them (the pitchers are those of the lineup).
			public readonly List<Slot> lineupWithoutDH = new List<Slot>();
			public readonly List<Offer> offers = new List<Offer>();
			public readonly List<Staff> staffs = new List<Staff>();
			// The staff of each slot (position - 1), or null.
			public readonly Staff[] staffSlots = new Staff[STAFF_SLOTS];
			// The inventory uid of the uniform each roster wears, by roster number.
			public readonly Dictionary<byte, int> uniforms = new Dictionary<byte, int>();
			// The staff offers of a trade waiting for a choice, the kind and grade traded and whether they were offered again.
			public readonly List<StaffOffer> staffOffers = new List<StaffOffer>();
			public byte staffTradeKind;
			public int staffTradeGrade;
			public bool staffReoffered;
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
			handlers[PROTOCOL_TYPE.R_TEAMSTAFF_TRADE] = OnStaffTrade;
			handlers[PROTOCOL_TYPE.R_TEAMSTAFF_TRADE_SELECT] = OnStaffTradeSelect;
			handlers[PROTOCOL_TYPE.R_TEAMSTAFF_TRADE_REOFFER] = OnStaffTradeReoffer;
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
					foreach (int[] player in Season.TableRows("Player.txt").FindAll(r => r[TEAM_NO] == account.teamNo))
					{
						Card card = new Card { uid = data.cards.Count + 1, playerID = player[0] };
						data.cards.Add(card);
						byte position = (byte)player[MAIN_POSITION];
						Slot slot = new Slot { uid = card.uid, position = position };
						slot.index = slot.isPitcher ? pitchers++ : batters++;
						data.lineup.Add(slot);
						if (slot.isPitcher == false && position != DH)
							data.lineupWithoutDH.Add(new Slot { uid = slot.uid, position = position, index = slot.index });
					}
					// Without DH the starting pitcher bats in the DH's order, on a slot of no field position (DH's value)
					// and no card: the client fills it with the starter of the moment.
					Slot dh = data.lineup.Find(s => s.position == DH);
					if (dh != null)
						data.lineupWithoutDH.Add(new Slot { uid = 0, position = DH, index = dh.index });
					Console.WriteLine("team " + account.teamNo + " of " + account.teamName + ": players " + string.Join(",", data.cards.ConvertAll(c => c.playerID)));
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
				answer.Write((byte)(data.lineup.Count + data.lineupWithoutDH.Count));
				foreach (Slot slot in data.lineup)
				{
					answer.Write(slot.uid);
					answer.Write(slot.position);
					answer.Write(slot.index);
					answer.Write((byte)1);			// the lineup with DH
				}
				foreach (Slot slot in data.lineupWithoutDH)
				{
					answer.Write(slot.uid);
					answer.Write(slot.position);
					answer.Write(slot.index);
					answer.Write((byte)0);			// the lineup without DH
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

		/// <summary>A card's slot in the lineup of the DH flag: a pitcher's in the lineup, a batter's in the lineup with or without DH.</summary>
		static Slot FindSlot(Data data, int uid, byte dh)
		{
			Slot slot = data.lineup.Find(s => s.uid == uid);
			if (dh == 0 && (slot == null || slot.isPitcher == false))
				slot = data.lineupWithoutDH.Find(s => s.uid == uid);
			return slot;
		}

		/// <summary>Two cards of the lineup (with or without DH) trade their order and position; both must be pitchers or both batters.</summary>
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
				Slot dest = FindSlot(data, destUID, dh);
				Slot src = FindSlot(data, srcUID, dh);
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
			/// <summary>Two batters of the lineup (with or without DH) trade their field positions and keep their batting order.</summary>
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
				Slot dest = FindSlot(data, destUID, dh);
				Slot src = FindSlot(data, srcUID, dh);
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
				answer.Write(dh);					// the lineup the client applies it to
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
				// The card leaves the lineup without DH too.
				Slot withoutDH = data.lineupWithoutDH.Find(s => s.uid == destUID);
				if (withoutDH != null)
					withoutDH.uid = src.uid;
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
			int[] player = Season.TableRows("Player.txt").Find(r => r[0] == playerID);
			return player == null ? -1 : player[MAIN_POSITION];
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

				List<int[]> players = Season.TableRows("Player.txt");
				for (int i = 0; i < cards.Count / CARDS_PER_OFFER; ++i)
				{
					int row = random.Next(players.Count);
					data.offers.Add(new Offer { playerID = players[row][0], price = 1000 * (row + 1) });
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

		/// <summary>The staff offers as the check and re-offer answers read them: the cards, then no added stats.</summary>
		static void WriteStaffOffers(Answer answer, List<StaffOffer> offers)
		{
			answer.Write((byte)offers.Count);
			for (int i = 0; i < offers.Count; ++i)
			{
				answer.Write(i + 1);				// offer index (0 is none chosen)
				answer.Write(offers[i].staffID);
				answer.Write(offers[i].grade);
				answer.Write(STAFF_STYLE);
				answer.Write((byte)0);
				answer.Write((byte)0);
			}
			answer.Write((byte)0);					// added stats
		}

		/// <summary>The staff offers of an earlier trade still waiting for a choice, or none.</summary>
		static void OnStaffTradeCheck(Session session, PacketRead request)
		{
			Data data = Of(session.account);
			Answer answer = new Answer();
			lock (data)
			{
				answer.Write((byte)0);
				answer.Write(data.staffTradeKind);
				answer.Write(data.staffReoffered);
				WriteStaffOffers(answer, data.staffOffers);
			}
			session.Send(PROTOCOL_TYPE.A_TEAMSTAFF_TRADE_CHECK, answer);
		}

		/// <summary>The staff cards traded: each held, off the slots, not locked, of the kind and of one grade; else null.</summary>
		static List<Staff> TradeStaffs(Data data, List<int> uids, byte kind)
		{
			List<Staff> staffs = new List<Staff>();
			foreach (int uid in uids)
			{
				Staff staff = data.staffs.Find(s => s.uid == uid);
				if (staff == null || staff.isLock || Array.IndexOf(data.staffSlots, staff) >= 0 || staffs.Contains(staff)
					|| (staff.position == KIND_MANAGER) != (kind == KIND_MANAGER) || (staffs.Count > 0 && StaffGrade(staff.staffID) != StaffGrade(staffs[0].staffID)))
					return null;
				staffs.Add(staff);
			}
			return staffs.Count == 0 ? null : staffs;
		}

		static int StaffGrade(int staffID)
		{
			int[] row = Season.TableRows("Staff.txt").Find(r => r[STAFF_ID] == staffID);
			return row == null ? 0 : row[STAFF_GRADE];
		}

		/// <summary>
		/// Offers drawn for a trade of the kind and grade: each a manager or a coach by the TradePer.txt
		/// row's rates, its grade by the row's grade rates (the option's grade raised by bonus), and a
		/// staff of Staff.txt of that grade.
		/// </summary>
		static List<StaffOffer> DrawStaffOffers(byte kind, int grade, int count, int[] option, int bonus)
		{
			// kind, grade, managerPer, coachPer, manager grades 1..5, coach grades 1..5
			int[] per = Season.TableRows("TradePer.txt").Find(r => r[0] == kind && r[1] == grade);
			List<int[]> staffTable = Season.TableRows("Staff.txt");
			List<StaffOffer> offers = new List<StaffOffer>();
			for (int i = 0; i < count; ++i)
			{
				bool manager = random.Next(per[2] + per[3]) < per[2];
				int[] rates = new int[5];
				Array.Copy(per, manager ? 4 : 9, rates, 0, rates.Length);
				if (option != null)
					rates[option[2] - 1] += bonus;
				int roll = random.Next(rates[0] + rates[1] + rates[2] + rates[3] + rates[4]);
				int drawn = 0;
				while (roll >= rates[drawn])
					roll -= rates[drawn++];
				List<int[]> staffs = staffTable.FindAll(r => (r[STAFF_POSITION] == KIND_MANAGER) == manager && r[STAFF_GRADE] == drawn + 1);
				int[] staff = staffs[random.Next(staffs.Count)];
				offers.Add(new StaffOffer { staffID = staff[STAFF_ID], position = (byte)staff[STAFF_POSITION], grade = (byte)staff[STAFF_GRADE] });
			}
			return offers;
		}

		/// <summary>
		/// Staff cards of one kind and grade are traded for the offers of their count's row, the steps bought
		/// paid in points; staff that may not go, a count with no row, too few points or offers still waiting
		/// refuse the trade and nothing goes.
		/// </summary>
		static void OnStaffTrade(Session session, PacketRead request)
		{
			// The fields in the order GProtocol.OnSend_R_TEAMSTAFF_TRADE writes them.
			List<int> uids = ReadUIDs(request);
			byte[] steps = new byte[request.ReadByte()];
			for (int i = 0; i < steps.Length; ++i)
				steps[i] = request.ReadByte();
			request.ReadInt64();					// the cost the client counted
			byte kind = request.ReadByte();

			Account account = session.account;
			Data data = Of(account);
			Answer answer = new Answer();
			lock (data)
			{
				List<Staff> staffs = TradeStaffs(data, uids, kind);
				int grade = staffs == null ? 0 : StaffGrade(staffs[0].staffID);
				// kind, maxCount, useCount, resultCount, reofferCostType, reofferCost, reofferResultCount
				int[] count = staffs == null ? null : Season.TableRows("Staff_TradeCount.txt").Find(r => r[0] == kind && r[2] == staffs.Count);
				// kind, grade, increaseGrade, maxProb, 3 x (rate, cost)
				int[] option = Season.TableRows("StaffTradeOption.txt").Find(r => r[0] == kind && r[1] == grade);
				long cost = 0;
				int bonus = 0;
				for (int i = 0; i < steps.Length && option != null && i < 3; ++i)
				{
					bonus += steps[i] * option[4 + 2 * i];
					cost += steps[i] * option[5 + 2 * i];
				}
				if (count == null || data.staffOffers.Count != 0 || account.point < cost)
				{
					Console.WriteLine("staff trade " + string.Join(",", uids) + " refused");
					answer.Write(REFUSED);
					session.Send(PROTOCOL_TYPE.A_TEAMSTAFF_TRADE, answer);
					return;
				}

				account.point -= cost;
				foreach (Staff staff in staffs)
					data.staffs.Remove(staff);
				data.staffOffers.AddRange(DrawStaffOffers(kind, grade, count[3], option, bonus));
				data.staffTradeKind = kind;
				data.staffTradeGrade = grade;
				data.staffReoffered = false;
				Console.WriteLine("staff trade " + string.Join(",", uids) + " for " + cost + " -> " + data.staffOffers.Count + " offers");

				answer.Write((byte)0);
				answer.Write((byte)data.staffOffers.Count);
				answer.Write((byte)15);				// an offer's size
				for (int i = 0; i < data.staffOffers.Count; ++i)
				{
					answer.Write(i + 1);			// offer index (0 is none chosen)
					answer.Write(0);				// the offer's card: no unique id yet
					answer.Write(data.staffOffers[i].staffID);
					answer.Write(STAFF_STYLE);
					answer.Write((byte)0);			// not locked
					answer.Write(kind);
				}
				answer.Write(account.point);
				answer.Write(account.cash);
				// The offers' stats: each staff's Staff_Stat.txt row (position, grade, style, the stats of
				// PlayerAddStat 0..7 and 9..13; 8 is 7's), a stat an entry.
				List<int[]> statRows = Season.TableRows("Staff_Stat.txt");
				List<int[]> stats = new List<int[]>();
				for (int i = 0; i < data.staffOffers.Count; ++i)
				{
					StaffOffer offer = data.staffOffers[i];
					int[] row = statRows.Find(r => r[0] == offer.position && r[1] == offer.grade && r[2] == STAFF_STYLE);
					for (int stat = 0; row != null && stat < 14; ++stat)
					{
						int value = row[3 + (stat <= 8 ? Math.Min(stat, 7) : stat - 1)];
						if (value != 0)
							stats.Add(new[] { i + 1, stat, value });
					}
				}
				answer.Write((byte)stats.Count);
				foreach (int[] stat in stats)
				{
					answer.Write(stat[0]);			// offer index
					answer.Write(0);
					answer.Write((byte)stat[1]);
					answer.Write((byte)stat[2]);
				}
				answer.Write(0);					// no card to take off
			}
			session.Send(PROTOCOL_TYPE.A_TEAMSTAFF_TRADE, answer);
		}

		/// <summary>The chosen offer (1 and on) joins the staff as a new card; the other offers are gone.</summary>
		static void OnStaffTradeSelect(Session session, PacketRead request)
		{
			int index = request.ReadInt32();

			Data data = Of(session.account);
			Answer answer = new Answer();
			lock (data)
			{
				if (index < 1 || index > data.staffOffers.Count)
				{
					Console.WriteLine("staff trade select " + index + " refused");
					answer.Write(REFUSED);
					session.Send(PROTOCOL_TYPE.A_TEAMSTAFF_TRADE_SELECT, answer);
					return;
				}

				StaffOffer offer = data.staffOffers[index - 1];
				data.staffOffers.Clear();
				int uid = 0;
				foreach (Staff s in data.staffs)
					uid = Math.Max(uid, s.uid);
				int[] row = Season.TableRows("Staff.txt").Find(r => r[STAFF_ID] == offer.staffID);
				Staff staff = new Staff { uid = uid + 1, staffID = offer.staffID, position = (byte)row[STAFF_POSITION] };
				data.staffs.Add(staff);
				Console.WriteLine("staff trade select " + index + " -> staff " + staff.uid + " " + staff.staffID);

				answer.Write((byte)0);
				answer.Write(0);					// not checked
				answer.Write(staff.staffID);
				answer.Write(staff.uid);
				answer.Write(data.staffTradeKind);
				answer.Write(STAFF_STYLE);
				answer.Write((byte)0);				// not locked
				answer.Write((byte)0);				// added stats
			}
			session.Send(PROTOCOL_TYPE.A_TEAMSTAFF_TRADE_SELECT, answer);
		}

		/// <summary>
		/// The waiting offers are drawn again, as many, for the cost of the Staff_TradeCount.txt row that the
		/// row of their count names (type 1 points, 2 cash); none waiting or too little money refuses it.
		/// </summary>
		static void OnStaffTradeReoffer(Session session, PacketRead request)
		{
			request.ReadInt64();					// the cost the client counted

			Account account = session.account;
			Data data = Of(account);
			Answer answer = new Answer();
			lock (data)
			{
				List<int[]> counts = Season.TableRows("Staff_TradeCount.txt");
				int[] offered = counts.Find(r => r[0] == data.staffTradeKind && r[3] == data.staffOffers.Count);
				int[] count = offered == null ? null : counts.Find(r => r[0] == data.staffTradeKind && r[2] == offered[6]);
				long held = count == null ? 0 : count[4] == 2 ? account.cash : account.point;
				if (count == null || held < count[5])
				{
					Console.WriteLine("staff trade reoffer refused");
					answer.Write(REFUSED);
					session.Send(PROTOCOL_TYPE.A_TEAMSTAFF_TRADE_REOFFER, answer);
					return;
				}

				if (count[4] == 2)
					account.cash -= count[5];
				else
					account.point -= count[5];
				int offers = data.staffOffers.Count;
				data.staffOffers.Clear();
				data.staffOffers.AddRange(DrawStaffOffers(data.staffTradeKind, data.staffTradeGrade, offers, null, 0));
				data.staffReoffered = true;
				Console.WriteLine("staff trade reoffer for " + count[5] + " -> " + offers + " offers");

				answer.Write((byte)0);
				WriteStaffOffers(answer, data.staffOffers);
				answer.Write(account.point);
				answer.Write(account.cash);
			}
			session.Send(PROTOCOL_TYPE.A_TEAMSTAFF_TRADE_REOFFER, answer);
		}
	}
}
