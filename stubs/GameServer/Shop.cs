// Stands in for the game's server (not part of the game): the shop, R_SHOP_LIST, R_SHOP_BUY and
// R_IAP_INIT, answered the way the client's GProtocol.OnRecv_A_SHOP_LIST, OnRecv_A_SHOP_BUY and
// DataGlobalProtocol.OnRecv_A_Init read them. Goods sold for the game's goods are paid from the
// account and refused when it is short; a real-money goods is only made known to the store, whose
// payment (the billing stand-in) decides it. The shop's tabs are the client's GoodsCategory: the
// main shop (0), the packages (Special) and the monthly pass (Monthly). A package's bonus item goes
// to the mailbox, as the buy answer carries one item.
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
	}

	public static class Shop
	{
		public const byte BOUGHT = 0;
		public const byte NOT_ENOUGH = 1;
		public const byte NO_GOODS = 9;
		public const byte SOURCE_SHOP = 0;		// the client's G_PurchasePlaceID.eShop
		public const byte SPECIAL = 2;			// the client's GoodsCategory.Special: packages
		public const byte MONTHLY = 4;			// the client's GoodsCategory.Monthly

		/// <summary>The main shop (category 0, first tab): an item for points, one for cash, one for real money.</summary>
		public static readonly ShopGoods[] goods =
		{
			new ShopGoods { goodsID = 1001, buyMethod = 1, itemUID = 72000001, itemCount = 1, price = 500 },
			new ShopGoods { goodsID = 1002, buyMethod = 2, itemUID = 71000001, itemCount = 1, price = 30 },
			new ShopGoods { goodsID = 1003, buyMethod = 4, itemUID = 72000001, itemCount = 10, price = 1, chargeID = 1 },
		};

		/// <summary>The packages: one for points, one for real money.</summary>
		public static readonly ShopGoods[] packages =
		{
			new ShopGoods { goodsID = 2001, buyMethod = 1, itemUID = 71000001, itemCount = 1, price = 1000, bonusItemUID = 72000001, bonusCount = 3 },
			new ShopGoods { goodsID = 2002, buyMethod = 4, itemUID = 71000001, itemCount = 3, price = 5, chargeID = 3, bonusItemUID = 72000001, bonusCount = 10 },
		};

		/// <summary>The monthly pass, for real money.</summary>
		public static readonly ShopGoods[] monthly =
		{
			new ShopGoods { goodsID = 3001, buyMethod = 4, itemUID = 72000001, itemCount = 30, price = 5, chargeID = 2, chargeTag = 1 },
		};

		static ShopGoods[] Of(byte category)
		{
			return category == 0 ? goods : category == SPECIAL ? packages : category == MONTHLY ? monthly : new ShopGoods[0];
		}

		static ShopGoods Find(int goodsID)
		{
			return Array.Find(goods, x => x.goodsID == goodsID) ?? Array.Find(packages, x => x.goodsID == goodsID) ?? Array.Find(monthly, x => x.goodsID == goodsID);
		}

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_SHOP_LIST] = OnShopList;
			handlers[PROTOCOL_TYPE.R_SHOP_BUY] = OnShopBuy;
			handlers[PROTOCOL_TYPE.R_IAP_INIT] = OnIAPInit;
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
				answer.Write(category);
				answer.Write((byte)0);					// sub category: the first tab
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
				answer.Write(0);						// sale end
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
			answer.Write(Mail.NewInvenUID());
			answer.Write(SOURCE_SHOP);
			session.Send(PROTOCOL_TYPE.A_SHOP_BUY, answer);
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
	}
}
