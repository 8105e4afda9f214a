// Stands in for the game's server (not part of the game): the player enchant, R_TEAMCARD_ENCHANT_CARD_PRICE
// and R_TEAMCARD_ENCHANT, and the training, R_TEAMCARD_TRAINING, answered the way
// GProtocol.OnRecv_A_TEAMCARD_ENCHANT_CARD_PRICE, OnRecv_A_TEAMCARD_ENCHANT and OnRecv_A_TEAMCARD_TRAINING
// read them. The server prices the cards itself; an enchant succeeds by its own
// roll against the rate of the enchant rows (the rows of src/Resources/Table/ManageEnchantPer.txt): the
// materials' price against the target's price times the row's price rate, up to the row's cap. The
// materials leave the account either way.
// A training phase (the rows of src/Resources/Table/120163591.txt: the phase the card's enchant opens
// and its cost in points) is done once, paid in the account's training points; the server draws its
// grade and, by the grade, the stats it adds. Training points are earned by match results, in every
// mode by one rule (EarnTrainingPoint).
// A rank-up, R_RANK_UP_ENCHANT_DEST_CHOICE and R_RANK_UP_ENCHANT (GProtocol.OnRecv_A_RANK_UP_ENCHANT_DEST_CHOICE
// and OnRecv_A_RANK_UP_ENCHANT), takes one card out of the lineup whose enchant the next rank's row asks
// (src/Resources/Table/ManageRankUpStep.txt), and a coach off the slots if the player adds one, and
// succeeds by the server's roll against that row's rate; the materials leave the account either way.
// The inventory: an account with a team starts with a few items of src/Resources/Table/TBL_ItemTBL.txt,
// sent with the lobby load (E_LOAD_ITEMINFO, GProtocol.OnRecv_E_LOAD_ITEMINFO), and R_ITEM_DELETE
// (GProtocol.OnRecv_A_ITEM_DELETE) takes some or all of a stack away. R_ITEM_USE (GProtocol.OnRecv_A_ITEM_USE)
// uses some of a stack by the item's row: a money pack (effect category GameMoneyPack) adds its effect
// value in points a pack, told first by E_MONEYPACK_OPEN (GProtocol.OnRecv_E_MONEYPACK_OPEN); a package
// (effect category Package) gives the items of its row of src/Resources/Table/TBL_RulePackage.txt (the row
// of its effect value, as the client's RulePackageTBL reads it), told first by E_PACKAGE_OPEN
// (GProtocol.OnRecv_E_PACKAGE_OPEN); an item of another category, or a package without a row, has no
// reward here (ITEMUSE_REWARD_NOT_FOUND). The item exchange,
// R_ITEM_EXCHANGE_INFO and R_ITEM_EXCHANGE (GProtocol.OnRecv_A_ITEM_EXCHANGE_INFO and
// OnRecv_A_ITEM_EXCHANGE): the exchanges of src/Resources/Table/ItemExchangeTBL.txt with the times each
// was made; one takes the row's material items from the inventory and gives its reward item.
// What the server gives an account (a purchase, a reward, a mail taken) reaches it through GiveItem: a
// money item of TBL_ItemTBL (effect category GameMoney, Cash or Mileage) as those goods (GiveGoods, by
// the client's E_GAME_MONEY), a versus ticket (effect category VersusTicket) into the versus tickets the
// server keeps (Versus.Data.tickets, the count the versus info sends), any other item onto the account's stack of it.
// The equipment: an account with a team starts with a few pieces of the equipment rows of TBL_ItemTBL.txt
// (WriteEquips, the equipment lists of E_LOAD_ITEMINFO: GProtocol.OnRead_A_EQUIP_ITEMs and
// OnRead_A_USED_EQUIPs). R_TEAMCARD_EQUIP_ITEM (GProtocol.OnRecv_A_TEAMCARD_EQUIP_ITEM) puts a piece on
// a card; R_EQUIP_ITEM_MIX (GProtocol.OnRecv_A_EQUIP_ITEM_MIX) takes three pieces no card wears and gives
// one piece the server draws from those rows.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GameServer
{
	public static class Upgrade
	{
		public const byte OK = 0;
		public const byte REFUSED = 1;

		// PlayerConst.EnchantMax
		const byte ENCHANT_MAX = 10;

		// A card's price at enchant 0; each enchant adds as much again.
		const long CARD_PRICE = 1000;

		// ManageEnchantPer rows by enchant: material price rate (hundredths), cap (1/100,000,000).
		static readonly int[,] enchantPer = {
			{ 100, 50000000 }, { 120, 45000000 }, { 140, 40000000 }, { 160, 35000000 }, { 180, 30000000 },
			{ 200, 25000000 }, { 220, 20000000 }, { 240, 15000000 }, { 260, 10000000 }, { 280, 5000000 } };

		// ManageTrainingStep rows: the phase's enchant and point cost (the same for pitchers and batters).
		static readonly int[,] trainingStep = { { 0, 0 }, { 1, 3000 }, { 2, 6000 } };

		// The training points a match result earns, in every mode: a win more than a loss or a draw.
		const int WIN_TRAINING_POINT = 2000, GAME_TRAINING_POINT = 1000;

		/// <summary>The training points a match result earns, kept for the account.</summary>
		public static int EarnTrainingPoint(Account account, bool won)
		{
			int earned = won ? WIN_TRAINING_POINT : GAME_TRAINING_POINT;
			lock (account)
				account.trainingPoint += earned;
			return earned;
		}

		// TrainingGrade.Nomal to Perfect.
		const byte GRADE_MIN = 1, GRADE_MAX = 4;

		// PlayerAddStat: the stats a training phase adds to.
		const int ADD_STAT_COUNT = 14;

		// GameCommonData.DEFAULT_PLAYER_RANK_MAX
		const byte RANK_MAX = 5;

		// ManageRankUpStep rows by the rank reached, from 1: material enchant, rate (1/1,000,000).
		static readonly int[,] rankUpStep = { { 0, 700000 }, { 0, 500000 }, { 1, 300000 }, { 2, 200000 }, { 3, 100000 } };

		// A rank-up the roll lost: the answer carries the rank unchanged.
		const byte RANK_UP_FAILED = 2;

		class Level
		{
			public byte enchant;
			public byte rank;
			public readonly byte[] trained = new byte[3];	// grade of each phase, 0 until trained
			public readonly byte[][] addStats = new byte[3][];	// the stats each phase added
		}

		/// <summary>A stack of one item in the inventory.</summary>
		public class Item
		{
			public int uid;
			public int itemID;
			public int count;
		}

		// The items an account starts with: stamina and exp items, a package, money packs.
		static readonly int[,] startItems = { { 75000003, 3 }, { 75000004, 2 }, { 74000003, 1 }, { 74000004, 2 } };

		// ItemExchangeTBL rows: exchange uID, reward item, most exchanges (0: no limit), material item, count.
		static readonly int[,] exchanges = { { 1, 74000003, 3, 75000003, 3 }, { 2, 75000004, 0, 75000003, 1 } };

		// SERVER_ERRCODE.NOT_ENOUGH_ITEM, ITEMEXCHANGE_MAX
		const byte NOT_ENOUGH_ITEM = 47, ITEMEXCHANGE_MAX = 49;

		// The exchanges an account made, by exchange uID.
		static readonly ConditionalWeakTable<Account, Dictionary<int, int>> exchanged = new ConditionalWeakTable<Account, Dictionary<int, int>>();

		/// <summary>A piece of equipment; worn by the card of playerUID, 0 when none.</summary>
		public class Equip
		{
			public int uid;
			public int itemID;
			public int playerUID;
			public int exp;
		}

		// TBL_ItemTBL rows of equipment (itemEffectCategory 7): a bat and a batter glove.
		static readonly int[] equipItems = { 71000001, 71000002 };

		// EquipUpgrade.SetInfo.COMBINE_MAX: the pieces a combine takes.
		const int COMBINE_COUNT = 3;

		static readonly ConditionalWeakTable<Account, List<Equip>> equipments = new ConditionalWeakTable<Account, List<Equip>>();

		static readonly ConditionalWeakTable<Account, List<Item>> inventories = new ConditionalWeakTable<Account, List<Item>>();

		static readonly ConditionalWeakTable<Team.Card, Level> levels = new ConditionalWeakTable<Team.Card, Level>();
		static readonly Random random = new Random();

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_TEAMCARD_ENCHANT_CARD_PRICE] = OnEnchantCardPrice;
			handlers[PROTOCOL_TYPE.R_TEAMCARD_ENCHANT] = OnEnchant;
			handlers[PROTOCOL_TYPE.R_TEAMCARD_TRAINING] = OnTraining;
			handlers[PROTOCOL_TYPE.R_RANK_UP_ENCHANT_DEST_CHOICE] = OnRankUpDestChoice;
			handlers[PROTOCOL_TYPE.R_RANK_UP_ENCHANT] = OnRankUp;
			handlers[PROTOCOL_TYPE.R_ITEM_DELETE] = OnItemDelete;
			handlers[PROTOCOL_TYPE.R_ITEM_USE] = OnItemUse;
			handlers[PROTOCOL_TYPE.R_ITEM_EXCHANGE_INFO] = OnItemExchangeInfo;
			handlers[PROTOCOL_TYPE.R_ITEM_EXCHANGE] = OnItemExchange;
			handlers[PROTOCOL_TYPE.R_TEAMCARD_EQUIP_ITEM] = OnEquipItem;
			handlers[PROTOCOL_TYPE.R_EQUIP_ITEM_MIX] = OnEquipMix;
			handlers[PROTOCOL_TYPE.R_EQUIP_EVENT_INFO] = OnEquipEventInfo;
		}

		/// <summary>The account's items, made on first use for an account with a team.</summary>
		public static List<Item> ItemsOf(Account account)
		{
			lock (inventories)
			{
				List<Item> items;
				if (inventories.TryGetValue(account, out items))
					return items;
				items = new List<Item>();
				if (account.hasTeam == false)
					return items;
				for (int i = 0; i < startItems.GetLength(0); ++i)
					items.Add(new Item { uid = Mail.NewInvenUID(), itemID = startItems[i, 0], count = startItems[i, 1] });
				inventories.Add(account, items);
				return items;
			}
		}

		// The client's E_GAME_MONEY: the goods an account holds.
		public const byte POINT = 0, CASH = 1, MILEAGE = 2;

		// TBL_ItemTBL's effect category of its money items, GameMoney (101), Cash and Mileage in E_GAME_MONEY's order.
		const int MONEY_CATEGORY = 101;
		// And of a versus ticket (the client's ITEM_EFFECT_CATEGORY.VersusTicket).
		const int VERSUS_TICKET = 13;

		/// <summary>The goods type (E_GAME_MONEY) of a money item of TBL_ItemTBL, or -1 for any other item.</summary>
		public static int GoodsTypeOf(int itemID)
		{
			int[] row = Ability.Row("TBL_ItemTBL.txt", itemID);
			return row != null && MONEY_CATEGORY <= row[4] && row[4] <= MONEY_CATEGORY + MILEAGE ? row[4] - MONEY_CATEGORY : -1;
		}

		/// <summary>
		/// An item the server gives the account (bought, a reward, a mail taken): a money item is credited as
		/// its goods and null returned, so is a versus ticket into the versus tickets; any other joins the account's stack of it, or a new one, which is returned.
		/// </summary>
		public static Item GiveItem(Account account, int itemID, int count)
		{
			int goodsType = GoodsTypeOf(itemID);
			if (goodsType >= 0)
			{
				GiveGoods(account, (byte)goodsType, count);
				return null;
			}
			int[] row = Ability.Row("TBL_ItemTBL.txt", itemID);
			if (row != null && row[4] == VERSUS_TICKET)
			{
				Versus.Data versus = Versus.Of(account);
				lock (versus)
					versus.tickets += count;
				return null;
			}
			List<Item> items = ItemsOf(account);
			lock (items)
			{
				Item item = items.Find(x => x.itemID == itemID);
				if (item == null)
					items.Add(item = new Item { uid = Mail.NewInvenUID(), itemID = itemID });
				item.count += count;
				return item;
			}
		}

		/// <summary>Goods the server gives the account, by the game's goods type (E_GAME_MONEY).</summary>
		public static void GiveGoods(Account account, byte goodsType, long amount)
		{
			lock (account)
			{
				if (goodsType == POINT)
					account.point += amount;
				else if (goodsType == CASH)
					account.cash += amount;
				else if (goodsType == MILEAGE)
					account.mileage += amount;
			}
		}

		/// <summary>E_LOAD_ITEMINFO's item list.</summary>
		public static void WriteItems(Account account, Answer answer)
		{
			List<Item> items = ItemsOf(account);
			lock (items)
			{
				answer.Write((short)items.Count);
				foreach (Item item in items)
				{
					answer.Write(item.uid);
					answer.Write(item.itemID);
					answer.Write(item.count);
					answer.Write(0);				// no expiry
				}
			}
		}

		/// <summary>The account's equipment, made on first use for an account with a team: four pieces no card wears.</summary>
		public static List<Equip> EquipsOf(Account account)
		{
			lock (equipments)
			{
				List<Equip> equips;
				if (equipments.TryGetValue(account, out equips))
					return equips;
				equips = new List<Equip>();
				if (account.hasTeam == false)
					return equips;
				for (int i = 0; i < 4; ++i)
					equips.Add(new Equip { uid = Mail.NewInvenUID(), itemID = equipItems[i % 2] });
				equipments.Add(account, equips);
				return equips;
			}
		}

		/// <summary>E_LOAD_ITEMINFO's two equipment lists, after the items: the pieces, then the worn ones.</summary>
		public static void WriteEquips(Account account, Answer answer)
		{
			List<Equip> equips = EquipsOf(account);
			lock (equips)
			{
				answer.Write((short)equips.Count);
				foreach (Equip equip in equips)
				{
					answer.Write(equip.uid);
					answer.Write(equip.itemID);
					answer.Write(equip.exp);
					answer.Write((byte)0);			// transcend
				}
				List<Equip> worn = equips.FindAll(x => x.playerUID != 0);
				answer.Write((short)worn.Count);
				foreach (Equip equip in worn)
				{
					answer.Write(equip.playerUID);
					answer.Write(equip.uid);
				}
			}
		}

		/// <summary>The enchant the server keeps for a card.</summary>
		public static byte EnchantOf(Team.Card card)
		{
			return levels.GetOrCreateValue(card).enchant;
		}

		/// <summary>Gives a card the enchant an account already holds (an account made with enchanted cards).</summary>
		public static void SetEnchant(Team.Card card, byte enchant)
		{
			levels.GetOrCreateValue(card).enchant = enchant;
		}

		/// <summary>The rank the server keeps for a card.</summary>
		public static byte RankOf(Team.Card card)
		{
			return levels.GetOrCreateValue(card).rank;
		}

		/// <summary>The stats a training phase added to a card, null until trained.</summary>
		public static byte[] TrainedStatsOf(Team.Card card, byte phase)
		{
			return levels.GetOrCreateValue(card).addStats[phase];
		}

		/// <summary>A card's price at an enchant.</summary>
		public static long PriceOf(byte enchant)
		{
			return CARD_PRICE * (enchant + 1);
		}

		static void OnEnchantCardPrice(Session session, PacketRead request)
		{
			int destUID = request.ReadInt32();

			Team.Data data = Team.Of(session.account);
			Answer answer = new Answer();
			lock (data)
			{
				Team.Card card = data.cards.Find(c => c.uid == destUID);
				if (card == null)
				{
					answer.Write(REFUSED);
					session.Send(PROTOCOL_TYPE.A_TEAMCARD_ENCHANT_CARD_PRICE, answer);
					return;
				}

				byte enchant = EnchantOf(card);
				byte next = (byte)Math.Min(enchant + 1, ENCHANT_MAX);
				answer.Write(OK);
				answer.Write(card.uid);
				answer.Write(card.playerID);
				answer.Write(enchant);				// current
				answer.Write(PriceOf(enchant));
				answer.Write(enchant);				// base of the next enchant
				answer.Write(PriceOf(enchant));
				answer.Write(next);
				answer.Write(PriceOf(next));
			}
			session.Send(PROTOCOL_TYPE.A_TEAMCARD_ENCHANT_CARD_PRICE, answer);
		}

		/// <summary>The target and at least one other card of the account; the materials are used up.</summary>
		static void OnEnchant(Session session, PacketRead request)
		{
			// The fields in the order GProtocol.OnSend_R_TEAMCARD_ENCHANT writes them.
			int destUID = request.ReadInt32();
			request.ReadInt64();					// the client's price: the server prices itself
			byte count = request.ReadByte();
			List<int> materialUIDs = new List<int>();
			for (int i = 0; i < count; ++i)
			{
				materialUIDs.Add(request.ReadInt32());
				request.ReadInt64();
			}
			int trainerItemID = request.ReadInt32();
			request.ReadInt32();					// single use

			Team.Data data = Team.Of(session.account);
			Answer answer = new Answer();
			lock (data)
			{
				Team.Card dest = data.cards.Find(c => c.uid == destUID);
				List<Team.Card> materials = materialUIDs.ConvertAll(uid => data.cards.Find(c => c.uid == uid));
				if (dest == null || materials.Count == 0 || materials.Contains(null) || materials.Contains(dest)
					|| new HashSet<int>(materialUIDs).Count != materialUIDs.Count || EnchantOf(dest) >= ENCHANT_MAX || trainerItemID != 0)
				{
					Console.WriteLine("enchant " + destUID + " refused");
					answer.Write(REFUSED);
					for (int i = 0; i < 4; ++i)
						answer.Write(0);			// no event rates
					session.Send(PROTOCOL_TYPE.A_TEAMCARD_ENCHANT, answer);
					return;
				}

				Level level = levels.GetOrCreateValue(dest);
				long materialPrice = 0;
				foreach (Team.Card material in materials)
					materialPrice += PriceOf(EnchantOf(material));
				double need = PriceOf(level.enchant) * enchantPer[level.enchant, 0] / 100.0;
				double rate = Math.Min(materialPrice / need, enchantPer[level.enchant, 1] / 100000000.0);
				bool success;
				lock (random)
					success = random.NextDouble() < rate;
				if (success)
					++level.enchant;

				foreach (Team.Card material in materials)
				{
					data.cards.Remove(material);
					data.lineup.RemoveAll(s => s.uid == material.uid);
					data.lineupWithoutDH.RemoveAll(s => s.uid == material.uid);
				}
				Console.WriteLine("enchant " + destUID + (success ? " succeeded: " : " failed: ") + level.enchant);

				answer.Write(OK);
				for (int i = 0; i < 4; ++i)
					answer.Write(0);				// no event rates
				answer.Write((byte)(success ? 1 : 0));
				answer.Write(dest.uid);
				answer.Write(level.enchant);
				answer.Write(PriceOf(level.enchant));
				answer.Write((byte)materials.Count);
				foreach (Team.Card material in materials)
					answer.Write(material.uid);
				answer.Write(0);					// no trainer item
				answer.Write(0);
				answer.Write(0);					// no training points
			}
			session.Send(PROTOCOL_TYPE.A_TEAMCARD_ENCHANT, answer);
		}

		/// <summary>
		/// A phase the card's enchant opens, not trained yet, paid in training points at the row's
		/// cost; the answer carries the training points left.
		/// </summary>
		static void OnTraining(Session session, PacketRead request)
		{
			// The fields in the order GProtocol.OnSend_R_TEAMCARD_TRAINING writes them.
			int uid = request.ReadInt32();
			byte phase = request.ReadByte();
			request.ReadInt32();					// the client's cost: the server prices itself

			Account account = session.account;
			Team.Data data = Team.Of(account);
			Answer answer = new Answer();
			lock (data)
			{
				Team.Card card = data.cards.Find(c => c.uid == uid);
				Level level = card != null ? levels.GetOrCreateValue(card) : null;
				if (level == null || phase < 1 || trainingStep.GetLength(0) <= phase || level.enchant < trainingStep[phase, 0]
					|| level.trained[phase] != 0 || account.trainingPoint < trainingStep[phase, 1])
				{
					Console.WriteLine("training " + uid + " phase " + phase + " refused");
					answer.Write(REFUSED);
					session.Send(PROTOCOL_TYPE.A_TEAMCARD_TRAINING, answer);
					return;
				}

				account.trainingPoint -= trainingStep[phase, 1];
				byte grade;
				byte[] addStats = new byte[ADD_STAT_COUNT];
				lock (random)
				{
					grade = (byte)random.Next(GRADE_MIN, GRADE_MAX + 1);
					for (int i = 0; i < addStats.Length; ++i)
						addStats[i] = (byte)random.Next(0, grade + 1);
				}
				level.trained[phase] = grade;
				level.addStats[phase] = addStats;
				Console.WriteLine("training " + uid + " phase " + phase + " grade " + grade + ", training points left " + account.trainingPoint);

				answer.Write(OK);
				answer.Write(card.uid);
				answer.Write(phase);
				answer.Write(grade);
				foreach (byte add in addStats)
					answer.Write(add);
				answer.Write(account.trainingPoint);	// training points left
			}
			session.Send(PROTOCOL_TYPE.A_TEAMCARD_TRAINING, answer);
		}

		/// <summary>A card of the account below the highest rank.</summary>
		static void OnRankUpDestChoice(Session session, PacketRead request)
		{
			int uid = request.ReadInt32();

			Team.Data data = Team.Of(session.account);
			Answer answer = new Answer();
			lock (data)
			{
				Team.Card card = data.cards.Find(c => c.uid == uid);
				answer.Write(card != null && RankOf(card) < RANK_MAX ? OK : REFUSED);
			}
			session.Send(PROTOCOL_TYPE.A_RANK_UP_ENCHANT_DEST_CHOICE, answer);
		}

		/// <summary>
		/// The target below the highest rank and one other card out of the lineup with the enchant the
		/// next rank's row asks; a coach, if any (0 for none), one held off the slots.
		/// </summary>
		static void OnRankUp(Session session, PacketRead request)
		{
			// The fields in the order GProtocol.OnSend_R_RANK_UP_ENCHANT writes them.
			int targetUID = request.ReadInt32();
			int materialUID = request.ReadInt32();
			int staffUID = request.ReadInt32();

			Team.Data data = Team.Of(session.account);
			Answer answer = new Answer();
			lock (data)
			{
				Team.Card target = data.cards.Find(c => c.uid == targetUID);
				Team.Card material = data.cards.Find(c => c.uid == materialUID);
				Team.Staff staff = data.staffs.Find(s => s.uid == staffUID);
				Level level = target != null ? levels.GetOrCreateValue(target) : null;
				if (level == null || level.rank >= RANK_MAX || material == null || material == target
					|| data.lineup.Exists(s => s.uid == materialUID) || EnchantOf(material) < rankUpStep[level.rank, 0]
					|| (staffUID != 0 && (staff == null || Array.IndexOf(data.staffSlots, staff) >= 0)))
				{
					Console.WriteLine("rank up " + targetUID + " with " + materialUID + " refused");
					answer.Write(REFUSED);
					session.Send(PROTOCOL_TYPE.A_RANK_UP_ENCHANT, answer);
					return;
				}

				bool success;
				lock (random)
					success = random.Next(1000000) < rankUpStep[level.rank, 1];
				if (success)
					++level.rank;
				data.cards.Remove(material);
				if (staff != null)
					data.staffs.Remove(staff);
				Console.WriteLine("rank up " + targetUID + (success ? " succeeded: " : " failed: ") + level.rank);

				answer.Write(success ? OK : RANK_UP_FAILED);
				answer.Write(target.uid);
				answer.Write(material.uid);
				answer.Write(staff == null ? 0 : staff.uid);
				answer.Write(level.rank);
				answer.Write(0);					// no event rates
				answer.Write(0);
			}
			session.Send(PROTOCOL_TYPE.A_RANK_UP_ENCHANT, answer);
		}

		/// <summary>Some or all of a stack the account holds; the answer carries what is left.</summary>
		static void OnItemDelete(Session session, PacketRead request)
		{
			// The fields in the order GProtocol.OnSend_R_ITEM_DELETE writes them.
			int uid = request.ReadInt32();
			int count = request.ReadInt32();

			List<Item> items = ItemsOf(session.account);
			Answer answer = new Answer();
			lock (items)
			{
				Item item = items.Find(x => x.uid == uid);
				if (item == null || count < 1 || item.count < count)
				{
					Console.WriteLine("item delete " + uid + " x" + count + " refused");
					answer.Write(REFUSED);
					session.Send(PROTOCOL_TYPE.A_ITEM_DELETE, answer);
					return;
				}

				item.count -= count;
				if (item.count == 0)
					items.Remove(item);
				Console.WriteLine("item delete " + uid + " x" + count + ", " + item.count + " left");

				answer.Write(OK);
				answer.Write(uid);
				answer.Write(count);
				answer.Write(item.count);
			}
			session.Send(PROTOCOL_TYPE.A_ITEM_DELETE, answer);
		}

		// ITEM_EFFECT_CATEGORY.GameMoneyPack, Package, PlayerEquip; SERVER_ERRCODE.ITEMUSE_REWARD_NOT_FOUND
		const int MONEY_PACK_CATEGORY = 3, PACKAGE_CATEGORY = 4, EQUIP_CATEGORY = 7;
		const byte ITEMUSE_REWARD_NOT_FOUND = 45;

		/// <summary>Some of a stack the account holds, used by its row; the answer carries what is left.</summary>
		static void OnItemUse(Session session, PacketRead request)
		{
			// The fields in the order GProtocol.OnSend_R_ITEM_USE writes them.
			int uid = request.ReadInt32();
			int count = request.ReadInt32();

			Account account = session.account;
			List<Item> items = ItemsOf(account);
			Answer answer = new Answer();
			lock (items)
			{
				Item item = items.Find(x => x.uid == uid);
				int[] row = item != null ? Ability.Row("TBL_ItemTBL.txt", item.itemID) : null;
				int[] package = row != null && row[4] == PACKAGE_CATEGORY ? Ability.Row("TBL_RulePackage.txt", row[5]) : null;
				byte result = item == null || count < 1 || item.count < count ? REFUSED
					: row == null || row[4] != MONEY_PACK_CATEGORY && package == null ? ITEMUSE_REWARD_NOT_FOUND : OK;
				if (result == OK)
				{
					item.count -= count;
					if (item.count == 0)
						items.Remove(item);
					if (package != null)
						session.Send(PROTOCOL_TYPE.E_PACKAGE_OPEN, OpenPackage(account, package, count));
					else
					{
						GiveGoods(account, POINT, (long)row[5] * count);
						Answer open = new Answer();
						open.Write(row[5] * count);
						lock (account)
							open.Write(account.point);
						open.Write(item.itemID);
						session.Send(PROTOCOL_TYPE.E_MONEYPACK_OPEN, open);
					}
				}
				Console.WriteLine("item use " + uid + " x" + count + (result == OK ? ", " + item.count + " left, points " + account.point : " refused " + result));

				// The reader takes the stack's fields whatever the result.
				answer.Write(result);
				answer.Write(uid);
				answer.Write(item != null ? item.count : 0);
				answer.Write((byte)0);				// no further update
			}
			session.Send(PROTOCOL_TYPE.A_ITEM_USE, answer);
		}

		/// <summary>
		/// E_PACKAGE_OPEN (GProtocol.OnRecv_E_PACKAGE_OPEN) of count packages of a TBL_RulePackage row, whose
		/// (item, count) pairs, ended by item 0, the account is given: equipment as pieces, any other item by GiveItem;
		/// then the goods held.
		/// </summary>
		static Answer OpenPackage(Account account, int[] package, int count)
		{
			List<int[]> given = new List<int[]>(), stacks = new List<int[]>();
			List<Equip> pieces = new List<Equip>();
			for (int i = 3; i + 1 < package.Length && package[i] != 0; i += 2)
			{
				int itemID = package[i], amount = package[i + 1] * count;
				given.Add(new[] { itemID, amount });
				int[] row = Ability.Row("TBL_ItemTBL.txt", itemID);
				if (row != null && row[4] == EQUIP_CATEGORY)
					for (int n = 0; n < amount; ++n)
						pieces.Add(new Equip { uid = Mail.NewInvenUID(), itemID = itemID });
				else
				{
					Item item = GiveItem(account, itemID, amount);
					if (item != null)
						stacks.Add(new[] { item.uid, itemID, amount });
				}
			}
			List<Equip> equips = EquipsOf(account);
			lock (equips)
				equips.AddRange(pieces);
			Console.WriteLine("package " + package[0] + " x" + count + " gives " + string.Join(", ", given.ConvertAll(g => g[0] + " x" + g[1])));

			Answer open = new Answer();
			open.Write((byte)0);					// no round package
			open.Write((byte)given.Count);
			foreach (int[] g in given)
			{
				open.Write(g[0]);
				open.Write((long)g[1]);
			}
			open.Write((byte)stacks.Count);
			foreach (int[] stack in stacks)
			{
				open.Write(stack[0]);
				open.Write(stack[1]);
				open.Write(stack[2]);
			}
			open.Write((byte)pieces.Count);
			foreach (Equip piece in pieces)
			{
				open.Write(piece.uid);
				open.Write(piece.itemID);
				open.Write(piece.exp);
				open.Write((byte)0);				// transcend
			}
			lock (account)
			{
				open.Write(account.cash);
				open.Write(account.mileage);
				open.Write(account.point);
				open.Write(account.trainingPoint);
			}
			return open;
		}

		/// <summary>The table's exchanges with the times each was made; no event exchanges.</summary>
		static void OnItemExchangeInfo(Session session, PacketRead request)
		{
			Dictionary<int, int> made = exchanged.GetOrCreateValue(session.account);
			Answer answer = new Answer();
			lock (made)
			{
				answer.Write((byte)exchanges.GetLength(0));
				for (int row = 0; row < exchanges.GetLength(0); ++row)
				{
					int count;
					made.TryGetValue(exchanges[row, 0], out count);
					answer.Write(exchanges[row, 0]);
					answer.Write((short)count);
				}
				answer.Write((byte)0);				// no event exchanges
			}
			session.Send(PROTOCOL_TYPE.A_ITEM_EXCHANGE_INFO, answer);
		}

		/// <summary>
		/// count exchanges of a table row, within its limit, from a stack of its material item (the
		/// client may name the stack or send -1); the rewards join the inventory.
		/// </summary>
		static void OnItemExchange(Session session, PacketRead request)
		{
			// The fields in the order GProtocol.OnSend_R_ITEM_EXCHANGE writes them.
			request.ReadByte();						// table, not event
			int exchangeUID = request.ReadInt32();
			short count = request.ReadInt16();
			byte invenCount = request.ReadByte();
			for (int i = 0; i < invenCount; ++i)
				request.ReadInt32();				// the server finds the stack itself

			Account account = session.account;
			List<Item> items = ItemsOf(account);
			Dictionary<int, int> made = exchanged.GetOrCreateValue(account);
			Answer answer = new Answer();
			lock (items)
			lock (made)
			{
				int row = 0;
				while (row < exchanges.GetLength(0) && exchanges[row, 0] != exchangeUID)
					++row;
				int done;
				made.TryGetValue(exchangeUID, out done);
				Item material = row < exchanges.GetLength(0) ? items.Find(x => x.itemID == exchanges[row, 3]) : null;
				byte result = row == exchanges.GetLength(0) || count < 1 || material == null || material.count < exchanges[row, 4] * count ? NOT_ENOUGH_ITEM
					: exchanges[row, 2] > 0 && exchanges[row, 2] < done + count ? ITEMEXCHANGE_MAX : OK;
				answer.Write(result);
				if (result != OK)
				{
					Console.WriteLine("item exchange " + exchangeUID + " x" + count + " refused " + result);
					session.Send(PROTOCOL_TYPE.A_ITEM_EXCHANGE, answer);
					return;
				}

				int used = exchanges[row, 4] * count;
				material.count -= used;
				if (material.count == 0)
					items.Remove(material);
				Item reward = items.Find(x => x.itemID == exchanges[row, 1]);
				if (reward == null)
					items.Add(reward = new Item { uid = Mail.NewInvenUID(), itemID = exchanges[row, 1] });
				reward.count += count;
				made[exchangeUID] = done + count;
				Console.WriteLine("item exchange " + exchangeUID + " x" + count + ": " + used + " of item " + material.itemID + " for item " + reward.itemID);

				answer.Write(exchangeUID);
				answer.Write(count);
				answer.Write(reward.itemID);
				answer.Write(account.point);
				answer.Write((byte)1);				// one material
				answer.Write(material.itemID);
				answer.Write(used);
				answer.Write(material.uid);
			}
			session.Send(PROTOCOL_TYPE.A_ITEM_EXCHANGE, answer);
		}

		/// <summary>A piece the account holds onto one of its cards, in place of what that card wore in its slot.</summary>
		static void OnEquipItem(Session session, PacketRead request)
		{
			// The fields in the order GProtocol.OnSend_R_TEAMCARD_EQUIP_ITEM writes them.
			int playerUID = request.ReadInt32();
			int equipUID = request.ReadInt32();

			List<Equip> equips = EquipsOf(session.account);
			Answer answer = new Answer();
			lock (equips)
			{
				Equip equip = equips.Find(x => x.uid == equipUID);
				if (equip == null || Team.Of(session.account).cards.Exists(c => c.uid == playerUID) == false)
				{
					Console.WriteLine("equip " + equipUID + " on " + playerUID + " refused");
					answer.Write(REFUSED);
					session.Send(PROTOCOL_TYPE.A_TEAMCARD_EQUIP_ITEM, answer);
					return;
				}
				// The same item the card wore comes off (each equipment row here is of its own slot).
				int slot = equip.itemID;
				foreach (Equip other in equips.FindAll(x => x.playerUID == playerUID && x.itemID == slot))
					other.playerUID = 0;
				equip.playerUID = playerUID;
				Console.WriteLine("equip " + equipUID + " on " + playerUID);

				answer.Write(OK);
				answer.Write(playerUID);
				answer.Write(equipUID);
				answer.Write(Equipment.TypeOf(equip.itemID));	// the slot it fills
			}
			session.Send(PROTOCOL_TYPE.A_TEAMCARD_EQUIP_ITEM, answer);
		}

		/// <summary>Three pieces no card wears become one the server draws from the equipment rows, for
		/// the gold and cash of the client's ItemMixTBL.txt row (the last) whose range holds the pieces'
		/// mix values summed, each its grade's value in ItemCostsTBL.txt, as EquipCombineMainUI sums them.</summary>
		static void OnEquipMix(Session session, PacketRead request)
		{
			// The fields in the order GProtocol.OnSend_R_EQUIP_ITEM_MIX writes them.
			int count = request.ReadByte();
			List<int> uids = new List<int>();
			for (int i = 0; i < count; ++i)
				uids.Add(request.ReadInt32());

			Account account = session.account;
			List<Equip> equips = EquipsOf(account);
			Answer answer = new Answer();
			lock (equips)
			{
				List<Equip> materials = equips.FindAll(x => uids.Contains(x.uid) && x.playerUID == 0);
				int[] cost = MixCost(materials);
				if (uids.Count != COMBINE_COUNT || materials.Count != COMBINE_COUNT || account.point < cost[0] || account.cash < cost[1])
				{
					Console.WriteLine("equip mix " + string.Join(",", uids) + " refused");
					answer.Write(REFUSED);
					session.Send(PROTOCOL_TYPE.A_EQUIP_ITEM_MIX, answer);
					return;
				}
				Equip made;
				lock (random)
					made = new Equip { uid = Mail.NewInvenUID(), itemID = equipItems[random.Next(equipItems.Length)] };
				foreach (Equip material in materials)
					equips.Remove(material);
				equips.Add(made);
				account.point -= cost[0];
				account.cash -= cost[1];
				Console.WriteLine("equip mix " + string.Join(",", uids) + " made " + made.uid + " item " + made.itemID + " cost " + cost[0] + " gold " + cost[1] + " cash");

				answer.Write(OK);
				answer.Write(made.uid);
				answer.Write(made.itemID);
				answer.Write(cost[0]);
				answer.Write(account.point);
				answer.Write(cost[1]);
				answer.Write(account.cash);
				answer.Write((byte)materials.Count);
				foreach (Equip material in materials)
					answer.Write(material.uid);
			}
			session.Send(PROTOCOL_TYPE.A_EQUIP_ITEM_MIX, answer);
		}
	
		static int[] MixCost(List<Equip> materials)
		{
			int value = 0;
			foreach (Equip material in materials)
			{
				int[] item = Ability.Row("TBL_ItemTBL.txt", material.itemID);
				int[] equip = item == null ? null : Ability.Row("Table_EquipListData.txt", item[5]);
				int[] grade = equip == null ? null : Ability.Row("ItemCostsTBL.txt", equip[3]);
				value += grade == null ? 0 : grade[1];
			}
			int[] mix = Season.TableRows("ItemMixTBL.txt").FindLast(r => r[0] <= value && value <= r[1]);
			return mix == null ? new int[2] : new[] { mix[7], mix[8] };
		}

		/// <summary>The equipment screen's event info (GProtocol.OnRecv_A_EQUIPEVENT_INFO): no events.</summary>
		static void OnEquipEventInfo(Session session, PacketRead request)
		{
			Answer answer = new Answer();
			answer.Write((byte)0);					// no event entries
			session.Send(PROTOCOL_TYPE.A_EQUIPEVENT_INFO, answer);
		}
	}
}
