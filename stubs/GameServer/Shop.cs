// Stands in for the game's server (not part of the game): the shop, R_SHOP_LIST, R_SHOP_BUY and
// R_IAP_INIT, answered the way the client's GProtocol.OnRecv_A_SHOP_LIST, OnRecv_A_SHOP_BUY and
// DataGlobalProtocol.OnRecv_A_Init read them. Goods sold for the game's goods are paid from the
// account and refused when it is short, and what is bought joins the account (Upgrade.GiveItem); a
// real-money goods is only made known to the store, whose payment (the billing stand-in) decides it.
// The shop's tabs are the client's GoodsCategory: the main shop (0), the packages (Special; the
// premium service on its second sub tab), the monthly pass (Monthly), the chain shop (Chain), and the tabs the client's
// ShopPopUp.MAIN_ITEMS names: items (ETC, the lobby's mileage shop, for mileage) and gold (GOLD, its
// star shop, for cash), each goods on its sub tab. A package's bonus item goes to the mailbox, as
// the buy answer carries one item.
// Today's player (R_SHOP_DAILY_CARD_LIST, R_SHOP_DAILY_CARD_CHECK, R_SHOP_DAILY_CARD_UPDATE_BUY, read by
// GProtocol.OnRecv_A_SHOP_DAILY_CARD_*): the hot goods (GoodsCategory.Hot, the recruit lobby's shop)
// hold the today's player goods; each account is offered three players of the server's random
// choice over the rows of Player.txt, and may swap the ones it selects for new ones for cash. Its
// purchase gives one of the offered players, drawn by the server: the card joins the team and comes as
// the goods' package opened (E_CARD_OPEN, read by GProtocol.OnRecv_E_CARD_OPEN).
using System;
using System.Collections.Generic;

namespace GameServer
{
	public class ShopGoods
	{
		public int goodsID;
		public byte buyMethod;			// the client's GoodsBuyMethod: 1 points, 2 cash, 3 mileage, 4 real money
		public int itemUID;
		public int itemCount;
		public int price;
		public int chargeID;			// the client's Charge table row, for real money
		public int bonusItemUID;		// a package's second item
		public int bonusCount;
		public byte chargeTag;			// the client's MonthlyPassTag for a monthly pass
		public byte category;			// the client's GoodsCategory when it is not the tab asked
		public byte subCategory;		// the tab's sub tab
	}

	public static class Shop
	{
		public const byte BOUGHT = 0;
		public const byte NOT_ENOUGH = 1;
		public const byte NO_GOODS = 9;
		public const byte SOURCE_SHOP = 0;		// the client's G_PurchasePlaceID.eShop
		public const byte SPECIAL = 2;			// the client's GoodsCategory.Special: packages
		public const byte MONTHLY = 4;			// the client's GoodsCategory.Monthly
		public const byte CHAIN = 5;			// the client's GoodsCategory.Chain
		public const byte HOT = 1;				// the client's GoodsCategory.Hot
		public const byte TODAY_PLAYER = 7;		// and GoodsCategory.TodayPlayer
		public const byte TODAY_PLAYERS = 3;	// the players offered at once
		public const byte TODAY_SWAP_CASH = 10;	// the cash a swap of one player costs
		public const byte TODAY_PLAYER_ENCHANT = 1;	// the enchant today's players are offered and bought at
		public const byte TODAY_CHANGED = 1;	// the client's A_SHOP_DAILY_CARD_CHECK refusal: the offer is not the one shown
		public const byte TODAY_NOT_ENOUGH = 1;	// and A_SHOP_DAILY_CARD_UPDATE_BUY's: not enough cash

		/// <summary>The main shop (category 0, first tab): an item for points, one for cash, one for real money.</summary>
		public static readonly ShopGoods[] goods =
		{
			new ShopGoods { goodsID = 1001, buyMethod = 1, itemUID = 72000001, itemCount = 1, price = 500 },
			new ShopGoods { goodsID = 1002, buyMethod = 2, itemUID = 71000001, itemCount = 1, price = 30 },
			new ShopGoods { goodsID = 1003, buyMethod = 4, itemUID = 72000001, itemCount = 10, price = 1, chargeID = 1 },
		};

		/// <summary>The packages: one for points, one for real money; on the second sub tab the premium service, for real money.</summary>
		public static readonly ShopGoods[] packages =
		{
			new ShopGoods { goodsID = 2001, buyMethod = 1, itemUID = 71000001, itemCount = 1, price = 1000, bonusItemUID = 72000001, bonusCount = 3 },
			new ShopGoods { goodsID = 2002, buyMethod = 4, itemUID = 71000001, itemCount = 3, price = 5, chargeID = 3, bonusItemUID = 72000001, bonusCount = 10 },
			new ShopGoods { goodsID = 2003, buyMethod = 4, itemUID = 72000001, itemCount = 1, price = 5, chargeID = 4, subCategory = 1 },
		};

		/// <summary>The monthly pass, for real money; the team uniforms (the tab the uniform screen's shop button opens), for points.</summary>
		public static readonly ShopGoods[] monthly =
		{
			new ShopGoods { goodsID = 3001, buyMethod = 4, itemUID = 72000001, itemCount = 30, price = 5, chargeID = 2, chargeTag = 1 },
			new ShopGoods { goodsID = 3002, buyMethod = 1, itemUID = 73000001, itemCount = 1, price = 500 },
			new ShopGoods { goodsID = 3003, buyMethod = 1, itemUID = 73000002, itemCount = 1, price = 500 },
		};

		/// <summary>The chain shop: one goods for points.</summary>
		public static readonly ShopGoods[] chain =
		{
			new ShopGoods { goodsID = 7001, buyMethod = 1, itemUID = 75000001, itemCount = 5, price = 300 },
		};

		public const byte ETC = 3;				// the client's ShopPopUp.MAIN_ITEMS.ETC, the lobby's mileage shop
		public const byte GOLD = 6;				// and MAIN_ITEMS.GOLD, its star shop

		/// <summary>The items' tab, for mileage: the first sub tab items (and the gold roulette ticket, the tab the roulette's shop box opens, the homerun ticket, the tab the derby's charge button opens, and the versus ticket, the tab the versus screens' ticket button opens, for points), the second equipment.</summary>
		public static readonly ShopGoods[] etc =
		{
			new ShopGoods { goodsID = 5001, buyMethod = 3, itemUID = 72000001, itemCount = 3, price = 30 },
			new ShopGoods { goodsID = 5002, buyMethod = 3, itemUID = 75000001, itemCount = 1, price = 50 },
			new ShopGoods { goodsID = 5004, buyMethod = 1, itemUID = 75000016, itemCount = 1, price = 300 },
			new ShopGoods { goodsID = 5005, buyMethod = 1, itemUID = 75000019, itemCount = 1, price = 200 },
			new ShopGoods { goodsID = 5006, buyMethod = 1, itemUID = 75000013, itemCount = 1, price = 100 },
			new ShopGoods { goodsID = 5003, buyMethod = 3, itemUID = 71000001, itemCount = 1, price = 100, subCategory = 1 },
		};

		/// <summary>The gold tab, for cash: a points pack, and on the second sub tab experience.</summary>
		public static readonly ShopGoods[] gold =
		{
			new ShopGoods { goodsID = 6001, buyMethod = 2, itemUID = 74000002, itemCount = 1, price = 20 },
			new ShopGoods { goodsID = 6002, buyMethod = 2, itemUID = 75000002, itemCount = 5, price = 10, subCategory = 1 },
		};

		/// <summary>The hot goods: today's player, sold for cash.</summary>
		public static readonly ShopGoods[] hot =
		{
			new ShopGoods { goodsID = 4001, buyMethod = 2, itemUID = 74000001, itemCount = 1, price = 100, category = TODAY_PLAYER },	// a package of the item table
		};

		static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Account, int[]> todayPlayers = new System.Runtime.CompilerServices.ConditionalWeakTable<Account, int[]>();
		static readonly Random random = new Random();

		static ShopGoods[] Of(byte category)
		{
			return category == 0 ? goods : category == SPECIAL ? packages : category == MONTHLY ? monthly : category == CHAIN ? chain : category == HOT ? hot : category == ETC ? etc : category == GOLD ? gold : new ShopGoods[0];
		}

		/// <summary>The players an account is offered today, by slot: the server's random choice, made on first sight.</summary>
		public static int[] TodayPlayersOf(Account account)
		{
			lock (todayPlayers)
			{
				int[] players;
				if (todayPlayers.TryGetValue(account, out players) == false)
				{
					players = new int[TODAY_PLAYERS];
					for (int slot = 0; slot < players.Length; ++slot)
						players[slot] = NewTodayPlayer(players);
					todayPlayers.Add(account, players);
				}
				return players;
			}
		}

		/// <summary>A player of Player.txt not offered already.</summary>
		static int NewTodayPlayer(int[] offered)
		{
			int[] ids = Recruit.PlayerIDs();
			int id;
			do
				id = ids[random.Next(ids.Length)];
			while (Array.IndexOf(offered, id) >= 0);
			return id;
		}

		static ShopGoods Find(int goodsID)
		{
			return Array.Find(goods, x => x.goodsID == goodsID) ?? Array.Find(packages, x => x.goodsID == goodsID) ?? Array.Find(monthly, x => x.goodsID == goodsID)
				?? Array.Find(etc, x => x.goodsID == goodsID) ?? Array.Find(gold, x => x.goodsID == goodsID) ?? Array.Find(hot, x => x.goodsID == goodsID)
				?? Array.Find(chain, x => x.goodsID == goodsID);
		}

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_SHOP_LIST] = OnShopList;
			handlers[PROTOCOL_TYPE.R_SHOP_BUY] = OnShopBuy;
			handlers[PROTOCOL_TYPE.R_IAP_INIT] = OnIAPInit;
			handlers[PROTOCOL_TYPE.R_SHOP_DAILY_CARD_LIST] = OnDailyCardList;
			handlers[PROTOCOL_TYPE.R_SHOP_DAILY_CARD_CHECK] = OnDailyCardCheck;
			handlers[PROTOCOL_TYPE.R_SHOP_DAILY_CARD_UPDATE_BUY] = OnDailyCardUpdateBuy;
		}

		static void OnShopList(Session session, PacketRead request)
		{
			byte category = request.ReadByte();
			ShopGoods[] list = Of(category);

			Answer answer = new Answer();
			answer.Write(0);							// mileage shop time left
			answer.Write((byte)list.Length);
			foreach (ShopGoods g in list)
			{
				answer.Write(g.goodsID);
				answer.Write(g.category != 0 ? g.category : category);
				answer.Write(g.subCategory);				// sub category
				answer.Write(g.buyMethod);
				answer.Write(g.itemUID);
				answer.Write(g.chargeID);
				for (int slot = 0; slot < 3; ++slot)	// the client's GoodsData.slotMaxCount
				{
					answer.Write(slot == 0 ? g.itemCount : 0);	// count
					answer.Write(slot == 0 ? g.price : 0);		// sale price
					answer.Write(slot == 0 ? g.price : 0);		// price
					answer.Write(slot == 0 ? g.bonusItemUID : 0);	// bonus item
					answer.Write(slot == 0 ? g.bonusCount : 0);		// bonus count
					answer.Write(0);							// bonus mileage
				}
				answer.Write(g.chargeTag);				// charge tag
				answer.Write((byte)0);					// tag
				answer.Write(string.Empty);				// tag text
				answer.Write(string.Empty);				// tag title
				answer.Write((byte)0);					// background
				answer.Write(g.goodsID);				// order
				answer.Write((byte)0);					// event type
				answer.Write(0);						// limit
				answer.Write(g.category == TODAY_PLAYER ? (int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds : 0);	// sale end: today's offer at midnight
				answer.Write(0);						// bought
				answer.Write((byte)0);					// group purchase
				answer.Write((byte)0);					// show data
				answer.Write((byte)0);					// club level
				answer.Write((byte)0);					// notice
			}
			session.Send(PROTOCOL_TYPE.A_SHOP_LIST, answer);
		}

		static void OnShopBuy(Session session, PacketRead request)
		{
			int goodsID = request.ReadInt32();
			request.ReadByte();							// slot
			byte options = request.ReadByte();
			for (int i = 0; i < options; ++i)
				request.ReadByte();
			request.ReadByte();							// club rank

			Account account = session.account;
			ShopGoods g = Find(goodsID);
			Answer answer = new Answer();
			if (g == null || g.buyMethod < 1 || 3 < g.buyMethod)
			{
				answer.Write(NO_GOODS);
				session.Send(PROTOCOL_TYPE.A_SHOP_BUY, answer);
				return;
			}

			lock (account)
			{
				long have = g.buyMethod == 1 ? account.point : g.buyMethod == 2 ? account.cash : account.mileage;
				if (have < g.price)
				{
					Console.WriteLine("shop buy " + account.userID + " " + goodsID + " not enough");
					answer.Write(NOT_ENOUGH);
					session.Send(PROTOCOL_TYPE.A_SHOP_BUY, answer);
					return;
				}
				if (g.buyMethod == 1)
					account.point -= g.price;
				else if (g.buyMethod == 2)
					account.cash -= g.price;
				else
					account.mileage -= g.price;
			}
			if (g.bonusItemUID != 0)
				Mail.Give(account, g.bonusItemUID, g.bonusCount);
			Team.Card card = g.category == TODAY_PLAYER ? TodayPlayerBought(account) : null;
			Upgrade.Item stack = card == null ? Upgrade.GiveItem(account, g.itemUID, g.itemCount) : null;

			Console.WriteLine("shop buy " + account.userID + " " + goodsID);
			answer.Write(BOUGHT);
			answer.Write(g.goodsID);
			answer.Write((byte)0);						// slot
			answer.Write(g.itemUID);
			answer.Write(g.itemCount);
			answer.Write(0);							// no expiry
			answer.Write(account.point);
			answer.Write(account.cash);
			answer.Write(account.mileage);
			answer.Write(-1L);							// club gold unchanged
			answer.Write(0);							// training points
			answer.Write(stack != null ? stack.uid : 0);	// the stack it joined; none for goods
			answer.Write(SOURCE_SHOP);
			session.Send(PROTOCOL_TYPE.A_SHOP_BUY, answer);
			if (card == null)
				return;
			Answer open = new Answer();
			open.Write(g.itemUID);						// the package opened
			open.Write((byte)1);
			open.Write(card.uid);
			open.Write(card.playerID);
			open.Write(Upgrade.EnchantOf(card));
			open.Write(Ability.SkillOf(card));
			open.Write(Upgrade.PriceOf(Upgrade.EnchantOf(card)));
			open.Write(Ability.StyleOf(card));
			open.Write((byte)0);						// rank
			session.Send(PROTOCOL_TYPE.E_CARD_OPEN, open);
		}

		/// <summary>Today's player bought: one of the players offered, drawn by the server, joins the team.</summary>
		static Team.Card TodayPlayerBought(Account account)
		{
			int[] players = TodayPlayersOf(account);
			Team.Data team = Team.Of(account);
			lock (players)
			lock (team)
			{
				Team.Card card = new Team.Card { uid = Recruit.NextCardUID(team), playerID = players[random.Next(players.Length)] };
				team.cards.Add(card);
				Upgrade.SetEnchant(card, TODAY_PLAYER_ENCHANT);
				Console.WriteLine("today player " + account.userID + " bought player " + card.playerID + " card " + card.uid);
				return card;
			}
		}

		/// <summary>The purchase is made known; the store's payment is what decides it.</summary>
		static void OnIAPInit(Session session, PacketRead request)
		{
			request.ReadStringA();						// player
			string productID = request.ReadStringA();
			string itemID = request.ReadStringA();
			Console.WriteLine("iap init " + session.account.userID + " " + productID);

			Answer answer = new Answer();
			answer.Write((byte)0);
			answer.Write(0);							// error code
			answer.WriteA(string.Empty);				// error message
			answer.WriteA(productID);				// the purchase handed to the store
			session.Send(PROTOCOL_TYPE.A_IAP_INIT, answer);
		}

		static void WriteTodayPlayer(Answer answer, byte slot, int playerID)
		{
			answer.Write(slot);
			answer.Write(playerID);
			answer.Write(TODAY_PLAYER_ENCHANT);
			answer.Write(Upgrade.PriceOf(TODAY_PLAYER_ENCHANT));	// the price the server gives a card of that enchant
			answer.Write((byte)1);					// a swap is paid in cash (the client's E_GAME_MONEY)
			answer.Write((int)TODAY_SWAP_CASH);
			answer.Write((byte)0);					// no discount
		}

		static void OnDailyCardList(Session session, PacketRead request)
		{
			int[] players = TodayPlayersOf(session.account);
			Answer answer = new Answer();
			answer.Write((byte)0);					// the event not fixed
			answer.Write((byte)0);					// no event discount
			lock (players)
			{
				answer.Write((byte)players.Length);
				for (byte slot = 0; slot < players.Length; ++slot)
					WriteTodayPlayer(answer, slot, players[slot]);
			}
			session.Send(PROTOCOL_TYPE.A_SHOP_DAILY_CARD_LIST, answer);
		}

		/// <summary>The players the client shows must be the ones offered.</summary>
		static void OnDailyCardCheck(Session session, PacketRead request)
		{
			int[] players = TodayPlayersOf(session.account);
			byte result = 0;
			byte count = request.ReadByte();
			lock (players)
			{
				for (int i = 0; i < count; ++i)
				{
					int slot = request.ReadInt32();		// the client's TodayPlayerInfo.slotIndex, an int
					int playerID = request.ReadInt32();
					if (slot < 0 || players.Length <= slot || players[slot] != playerID)
						result = TODAY_CHANGED;
				}
			}
			Answer answer = new Answer();
			answer.Write(result);
			session.Send(PROTOCOL_TYPE.A_SHOP_DAILY_CARD_CHECK, answer);
		}

		/// <summary>The selected players are swapped for new ones of the server's choice, for cash.</summary>
		static void OnDailyCardUpdateBuy(Session session, PacketRead request)
		{
			Account account = session.account;
			int[] players = TodayPlayersOf(account);
			List<byte> selected = new List<byte>();
			byte count = request.ReadByte();
			for (int i = 0; i < count; ++i)
			{
				int slot = request.ReadInt32();		// an int, as in the check
				request.ReadInt32();				// the player shown
				if (request.ReadInt32() != 0 && 0 <= slot && slot < TODAY_PLAYERS)
					selected.Add((byte)slot);
			}
			request.ReadByte();						// the cost's money kind
			request.ReadInt32();					// the cost the client shows

			Answer answer = new Answer();
			lock (account)
			lock (players)
			{
				int cost = selected.Count * TODAY_SWAP_CASH;
				if (selected.Count == 0 || account.cash < cost)
				{
					Console.WriteLine("today player " + account.userID + " swap refused");
					answer.Write(TODAY_NOT_ENOUGH);
					session.Send(PROTOCOL_TYPE.A_SHOP_DAILY_CARD_UPDATE_BUY, answer);
					return;
				}
				account.cash -= cost;
				answer.Write((byte)0);
				answer.Write((byte)0);				// the event not fixed
				answer.Write((byte)selected.Count);
				foreach (byte slot in selected)
				{
					players[slot] = NewTodayPlayer(players);
					Console.WriteLine("today player " + account.userID + " slot " + slot + " player " + players[slot]);
					WriteTodayPlayer(answer, slot, players[slot]);
				}
				answer.Write((byte)1);				// cash
				answer.Write(account.cash);
			}
			session.Send(PROTOCOL_TYPE.A_SHOP_DAILY_CARD_UPDATE_BUY, answer);
		}
	}
}
