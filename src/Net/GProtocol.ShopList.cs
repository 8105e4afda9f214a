namespace Net
{
	public static partial class GProtocol
	{
		//-------------------------------------------------------------------------------------------------------------
		// 상품 구매	[ ok : A_SHOP_BUY ]
		//-------------------------------------------------------------------------------------------------------------
		//	option: the choices a goods offers (none for most); authLevel: the buyer's club rank, for club goods.
		public static Result OnSend_R_SHOP_BUY(int goodsID, int slotIndex, byte[] option = null, byte authLevel = 0)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_SHOP_BUY)) return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_BUY, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(goodsID);
			writer.Serialize((byte)slotIndex);
			int optionCount = (option != null) ? option.Length : 0;
			writer.Serialize((byte)optionCount);
			for (int i = 0; i < optionCount; ++i)
				writer.Serialize(option[i]);
			writer.Serialize(authLevel);

			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		//	A goods list in the layout of A_SHOP_SPECIAL_LIST: a count, then each goods. Goods whose
		//	item the table does not know are read and dropped.
		static byte OnRead_ShopGoodsList(PacketRead reader)
		{
			byte btListCount = reader.ReadByte();
			for (int i = 0; i < btListCount; ++i)
			{
				GoodsData goodsData = new GoodsData();

				goodsData.goodsID           = reader.ReadInt32();
				goodsData.btGoodsCategory   = reader.ReadByte();
				goodsData.subCategory       = reader.ReadByte();
				goodsData.btBuyMethod       = reader.ReadByte();
				goodsData.itemUID           = reader.ReadInt32();
				goodsData.chargeID          = reader.ReadInt32();

				for (int slot = 0; slot < GoodsData.slotMaxCount; ++slot)
				{
					GoodsSlotData slotData = new GoodsSlotData();

					slotData.saleCount      = reader.ReadInt32();
					slotData.salePrice      = reader.ReadInt32();
					slotData.realPrice      = reader.ReadInt32();
					slotData.bonusItemUID   = reader.ReadInt32();
					slotData.bonusCount     = reader.ReadInt32();
					slotData.bonusMileage   = reader.ReadInt32();

					if (0 < slotData.saleCount)
						goodsData.slotData.Add(slotData);
				}

				goodsData.chargeTag         = reader.ReadByte();
				goodsData.btTag             = reader.ReadByte();
				goodsData.tagText           = reader.ReadString();
				goodsData.btBackGround      = reader.ReadByte();
				goodsData.order             = reader.ReadInt32();
				goodsData.btGoodsEventType  = reader.ReadByte();
				goodsData.limitCount        = reader.ReadInt32();
				goodsData.nEndSaleTime      = reader.ReadInt32();
				goodsData.limitNowCount     = reader.ReadInt32();
				goodsData.btGroupPurchase   = reader.ReadByte();
				goodsData.btShowData        = reader.ReadByte();
				goodsData.clubLevel         = reader.ReadByte();

				if (ItemTBL.GetData(goodsData.itemUID) != null)
					goodsMgr.AddGoods(goodsData);
			}

			goodsMgr.SortGoods();
			return btListCount;
		}

		//-------------------------------------------------------------------------------------------------------------
		// 월정액 상품 리스트	[ ok : A_SHOP_MONTHLY_LIST ]
		//-------------------------------------------------------------------------------------------------------------
		//	flag: whether the user holds a monthly goods now.
		public static Result OnRecv_A_SHOP_MONTHLY_LIST(PacketRead reader, ref byte flag)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SHOP_MONTHLY_LIST);
			WaitingUI.Active(false);

			byte btResult = reader.ReadByte();
			if (btResult == 0)
			{
				flag = reader.ReadByte();
				OnRead_ShopGoodsList(reader);
			}
			return new Result(btResult);
		}

		//-------------------------------------------------------------------------------------------------------------
		// 빅세일 상품 리스트	[ ok : A_SHOP_BIGSALE_LIST ]
		//-------------------------------------------------------------------------------------------------------------
		public static Result OnSend_R_SHOP_BIGSALE_LIST(byte category)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_SHOP_BIGSALE_LIST)) return Result.Locked;

			goodsMgr.RemoveGoods(GoodsCategory.BigSale);

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_BIGSALE_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(category);

			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		//	flag: nonzero when the sale has goods the user can no longer buy today.
		public static Result OnRecv_A_SHOP_BIGSALE_LIST(PacketRead reader, ref byte flag)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SHOP_BIGSALE_LIST);
			WaitingUI.Active(false);

			byte btResult = reader.ReadByte();
			if (btResult == 0)
			{
				flag = reader.ReadByte();
				OnRead_ShopGoodsList(reader);
			}
			return new Result(btResult);
		}

		//-------------------------------------------------------------------------------------------------------------
		// 프리미엄 버프 상품 리스트	[ ok : A_SHOP_PREMIUM_BUFF_LIST ]
		//-------------------------------------------------------------------------------------------------------------
		public static Result OnSend_R_SHOP_PREMIUM_BUFF_LIST()
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_SHOP_PREMIUM_BUFF_LIST)) return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_PREMIUM_BUFF_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);

			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		//	flag: nonzero while the user's premium service runs.
		public static Result OnRecv_A_SHOP_PREMIUM_BUFF_LIST(PacketRead reader, ref byte flag)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SHOP_PREMIUM_BUFF_LIST);
			WaitingUI.Active(false);

			byte btResult = reader.ReadByte();
			if (btResult == 0)
			{
				flag = reader.ReadByte();
				OnRead_ShopGoodsList(reader);
			}
			return new Result(btResult);
		}

		//-------------------------------------------------------------------------------------------------------------
		// 복귀 유저 상품	[ ok : A_SHOP_COMEBACK_LIST ]
		//-------------------------------------------------------------------------------------------------------------
		public static Result OnSend_R_SHOP_COMEBACK_LIST()
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_SHOP_COMEBACK_LIST)) return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_COMEBACK_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);

			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		public static Result OnRecv_A_SHOP_COMEBACK_LIST(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SHOP_COMEBACK_LIST);
			WaitingUI.Active(false);

			byte btResult = reader.ReadByte();
			if (btResult == 0)
				OnRead_ShopGoodsList(reader);
			return new Result(btResult);
		}

		//-------------------------------------------------------------------------------------------------------------
		// 연쇄 상품 리스트	[ ok : E_SHOP_CHAIN_LIST ]
		//-------------------------------------------------------------------------------------------------------------
		//	A notice: the list comes back as the event E_SHOP_CHAIN_LIST.
		public static Result OnSend_N_SHOP_CHAIN_LIST()
		{
			goodsMgr.RemoveGoods(GoodsCategory.Chain);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_SHOP_CHAIN_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);

			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		//	How many of the chain the user has bought, the seconds the chain has left, then its goods.
		//	The client code 1001 says the list is empty, 1002 that all of it is bought.
		public static Result OnRecv_E_SHOP_CHAIN_LIST(PacketRead reader)
		{
			byte btResult = reader.ReadByte();
			if (btResult != 0)
				return new Result(btResult);

			int purchaseCount = reader.ReadInt32();
			int remainSecond = reader.ReadInt32();
			goodsMgr.InitChainGoods(purchaseCount, remainSecond);

			byte count = OnRead_ShopGoodsList(reader);
			if (count == 0)
				return new Result(0, 1001);
			if (count <= purchaseCount)
				return new Result(0, 1002);
			return Result.OK;
		}
	}
}
