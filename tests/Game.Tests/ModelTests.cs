/*
 * Tests the client's data model without a server: table loading at startup, stat sums on a player,
 * the handling of a hand-built shop-buy answer, and item stacking. LoadTables reloads every table
 * first, so no test depends on what an earlier one loaded or changed.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The user's model: the data start, a player's stats, money spent on goods, the inventory.
	public class ModelTests
	{
		static void LoadTables()
		{
			AppTables.Destroy();
			AppTables.Initialize();
		}

		[Fact]
		public void AppDataInitializeLoadsTheTablesAndStartsEveryManager()
		{
			EngineLoop.Reset();
			AppMaster.Initialize();
			// The tables are dropped after AppMaster.Initialize, so AppData.Initialize has to load
			// them again itself.
			AppTables.Destroy();
			Singleton<UserBase>.Inst.Point_Change(500);

			// As the login's patch-complete state does.
			Assert.True(AppData.Initialize());
			Assert.True(AppData.isValid);
			Assert.True(AppTables.isValid);
			// The 500 points added beforehand are gone, so AppData.Initialize starts the user's
			// money afresh.
			Assert.Equal(0, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));
		}

		[Fact]
		public void StatAddsEnchantTrainingAndEquipment()
		{
			LoadTables();
			PlayerBase player = new PlayerBase(1, 100005);
			// 62 is this player's base value from the tables.
			Assert.Equal(62, player.GetStat(PlayerAddStat.B_LContact));

			// Enchant 1 gives +2, the training +3, the bat (B_Contact) +4.
			player.SetEnchant(1);
			player.trainingStatus.Set(PlayerAddStat.B_LContact, 3);
			player.OnEquip(EquipType.Bat, 71000001);
			// Trace: 62 base + 2 enchant + 3 training + 4 bat = 71.
			Assert.Equal(71, player.GetStat(PlayerAddStat.B_LContact));
			// Training was set only on left contact, so right contact gets the enchant and the bat
			// but not the 3.
			Assert.Equal(60 + 2 + 4, player.GetStat(PlayerAddStat.B_RContact));

			// Training and equipment count only while their category is on.
			Assert.Equal(64, player.GetStat(PlayerAddStat.B_LContact, new Bit32Flag(0)));
			player.OnUnEquip(EquipType.Bat);
			// With the bat removed: 62 + 2 + 3 = 67.
			Assert.Equal(67, player.GetStat(PlayerAddStat.B_LContact));
		}

		static PacketRead BuyAnswer(byte result, int goodsID, int itemID, long remainPoint, int invenUID)
		{
			// Builds a buy-answer body byte by byte; each write's width must match what
			// OnRecv_A_SHOP_BUY reads, because one field of the wrong size shifts every field
			// after it.
			MemoryStream body = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(body);
			writer.Write(result);
			// A refusal carries only the result byte, so on failure the reader must not read past
			// it.
			if (result == (byte)eResult.R_SUCCESS)
			{
				writer.Write(goodsID);
				writer.Write((byte)0);
				writer.Write(itemID);
				writer.Write(1);
				writer.Write(0);
				// The balance left after the buy is written as an 8-byte long, followed by three
				// more longs.
				writer.Write(remainPoint);
				writer.Write(-1L);
				writer.Write(-1L);
				writer.Write(-1L);
				writer.Write(0);
				writer.Write(invenUID);
				writer.Write((byte)G_PurchasePlaceID.eShop);
			}
			return new PacketRead(body.ToArray());
		}

		[Fact]
		public void GoodsBoughtSpendTheBalanceAndAShortBuyIsRefused()
		{
			EngineLoop.Reset();
			LoadTables();
			UserBase user = Singleton<UserBase>.Inst;
			user.Initialize();
			user.Point_Change(1000);
			ItemManager.inst.Clear();
			// A goods entry limited to 2 per person, with one slot priced 600; it is registered so
			// that the answer's goodsID 501 finds it.
			GoodsData goods = new GoodsData { goodsID = 501, btGoodsEventType = (byte)GoodsEventType.PersonalCount, limitCount = 2 };
			goods.slotData.Add(new GoodsSlotData { saleCount = 1, salePrice = 600, realPrice = 600 });
			Singleton<GoodsManager>.Inst.AddGoods(goods);

			// The server's answer to PurchaseManager.Purchase(goods): 400 left and the item given.
			Net.GoodsBuyData data;
			Assert.True(Net.GProtocol.OnRecv_A_SHOP_BUY(BuyAnswer(0, 501, 72000001, 400, 9), out data).isOK);
			// 1000 less the 600 price leaves 400, which is the figure the answer carries, and the
			// personal count rises to 1.
			Assert.Equal(400, user.GetMoney(E_GAME_MONEY.eGM_POINT));
			Assert.Equal(1, goods.limitNowCount);
			ItemData item;
			Assert.True(ItemManager.inst.GetItemByUniqueID(9, out item));

			// Refused by the server, or a cost above the balance: nothing changes.
			Assert.False(Net.GProtocol.OnRecv_A_SHOP_BUY(BuyAnswer(1, 0, 0, 0, 0), out data).isOK);
			// With 400 left, spending 600 is refused and changes neither the balance nor the
			// count.
			Assert.False(user.Point_Add(-goods.slotData[0].salePrice));
			Assert.Equal(400, user.GetMoney(E_GAME_MONEY.eGM_POINT));
			Assert.Equal(1, goods.limitNowCount);
			// Spending exactly the whole balance is allowed and leaves 0.
			Assert.True(user.Point_Add(-400));
			Assert.Equal(0, user.GetMoney(E_GAME_MONEY.eGM_POINT));
		}

		[Fact]
		public void ItemStacksAndIsGoneWhenUsedUp()
		{
			ItemManager items = ItemManager.inst;
			items.Clear();
			items.AddItem(7, 72000001, 2);
			// Adding again under an existing unique ID stacks onto it: 2 + 3 = 5.
			items.AddItem(7, 72000001, 3);
			ItemData item;
			Assert.True(items.GetItemByUniqueID(7, out item));
			Assert.Equal(5, item.nStackCount);

			// Using more than the stack holds is refused and leaves 5; using 4 then leaves 1 in
			// the same ItemData object.
			Assert.False(items.UseItem(7, 6));
			Assert.True(items.UseItem(7, 4));
			Assert.Equal(1, item.nStackCount);
			// Using the last one removes the entry, after which both lookup and further use fail.
			Assert.True(items.UseItem(7));
			Assert.False(items.GetItemByUniqueID(7, out item));
			Assert.False(items.UseItem(7));
		}
	}
}
