/*
 * Builds and parses client/server packets for item exchange, legend cards (info, material slots,
 * manufacture, reward), and the mail list and mail deletion. Each feature has a pair of methods.
 * The OnSend method takes a per-protocol lock, shows the waiting UI and writes its fields in
 * order. The matching OnRecv method releases that lock, hides the UI and reads the reply in the
 * order the server writes it. On success, the OnRecv methods apply the reply to shared managers
 * such as userBase, itemMgr, legendMgr, trophyMgr and cardMgr.
 */
using UnityEngine;
using LitJson;

namespace Net
{
    public static partial class GProtocol
	{
		/// <summary>
		/// Writes the flag, the exchange UID and count (narrowed to short), then a byte count and
		/// only the nonzero inventory ids. For example, invenid {5,0,9} gives validCount 2 and
		/// writes 2, 5, 9, so zero entries act as empty slots.
		/// </summary>
		public static Result OnSend_R_ITEM_EXCHANGE ( byte isevnnt, int exchangeUID, int count, int[] invenid)
		{
			// Returns Locked if a request of this type is already pending, and does so before the
			// waiting UI is shown; the matching OnRecv call is what unlocks it.
			if(Packet.Lock(PROTOCOL_TYPE.R_ITEM_EXCHANGE) == false)
				return Result.Locked;

			WaitingUI.Active(true);
			PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_ITEM_EXCHANGE);
			pw.Serialize(isevnnt);
			pw.Serialize(exchangeUID);
			pw.Serialize((short)count);

			int validCount = 0;
			for(int i=0; i<invenid.Length; ++i)
				if(invenid[i] != 0)
					validCount++;
			pw.Serialize((byte)validCount);

			for(int i=0; i<invenid.Length; ++i)
				if(invenid[i] != 0)
					pw.Serialize(invenid[i]);

			if(!pw.SendPacketEx())
				return Result.Failed;

			return Result.OK;
		}

		/// <summary>
		/// Unlocks and hides the waiting UI before checking the result, so a failure code also
		/// frees the protocol. exchangeinfo is always a new object, but it is only filled on
		/// success.
		/// </summary>
		public static Result OnRecv_A_ITEM_EXCHANGE ( PacketRead reader, out ExchangeResultInfo exchangeinfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_ITEM_EXCHANGE);
			WaitingUI.Active(false);
			
			byte bResult = 0;
			byte btIngredientCount;

			exchangeinfo = new ExchangeResultInfo() ;
			bResult = reader.ReadByte();
			if(bResult == (byte)ResultCode.SUCCESS)
			{
				exchangeinfo.nExchangeUID = reader.ReadInt32();
				exchangeinfo.nExchangeCount = reader.ReadInt16();
				exchangeinfo.nRewardItemUID = reader.ReadInt32();
				exchangeinfo.nRemainGold = reader.ReadInt64();

				// Each ingredient takes three ints in wire order: item UID, count and inventory
				// id. The same count then drives the inventory loop below.
				btIngredientCount = reader.ReadByte();	
				for(int i = 0 ; i < btIngredientCount ; i ++)
				{
					exchangeinfo.nMatItemUID[i] = reader.ReadInt32();
					exchangeinfo.nMatItemCount[i] = reader.ReadInt32();
					exchangeinfo.nMatItemInvenID[i] = reader.ReadInt32();
				}

				userBase.InitPrevExchange();
				// The gold value is set to the server's remaining total rather than adjusted by a
				// difference.
				userBase.Point_Change(exchangeinfo.nRemainGold);	

				//인벤토리에 해당 재료들을 By count한다.
				for(int i = 0 ; i < btIngredientCount ; i ++)
				{
					// Consumes materials by the inventory id and count the server reports, then
					// refreshes the exchange manager with the filled info.
					itemMgr.UseItem(exchangeinfo.nMatItemInvenID[i], exchangeinfo.nMatItemCount[i]);
				}

				Singleton<ItemExchangeManager>.Inst.Refresh(exchangeinfo);
			}

			// Wraps the raw result byte, so callers see the server's code even when nothing was
			// read.
			return new Result(bResult);			
		}
		
		public static Result OnSend_R_LEGEND_INFO()
		{
			if(Packet.Lock(PROTOCOL_TYPE.R_LEGEND_INFO) == false)
				return Result.Locked;

			WaitingUI.Active(true);
			PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_LEGEND_INFO);

			if(pw.SendPacketEx() == false)
				return Result.Failed;

			return Result.OK;
		}

		/// <summary>
		/// Each card record is followed by exactly PLAYER_MAX packed ints, one per slot and read in
		/// slot order. This table value must match the server, or every later card is read from the
		/// wrong offset.
		/// </summary>
		public static Result OnRecv_A_LEGEND_INFO ( PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_LEGEND_INFO);
			WaitingUI.Active(false);
			
			byte btLegendCount;
			Legend.CardInfo info;
			int pNum;
			PlayerMaterial material;

			btLegendCount = reader.ReadByte();

			for(int i = 0 ; i < btLegendCount ; i ++)
			{
				info = new Legend.CardInfo();
				info.legendUID = reader.ReadInt32();
				info.btCardState = reader.ReadByte();
				info.remainTime = reader.ReadDouble();
				
				legendMgr.AddCard(info);
			
				for(pNum = 0; pNum < Singleton<LegendMaterialTBL>.Inst.PLAYER_MAX; pNum++)
				{
					material = new PlayerMaterial();
					material.slotIndex = (byte)pNum;
					// The packed int holds the enchant in its last two decimal digits and the
					// player id in the rest. For example, 123407 gives enchant 7 and
					// registerPlayerID 1234.
					int value = reader.ReadInt32();
					material.enchant = value % 100;
					material.registerPlayerID = value / 100;
					legendMgr.AddMaterialPlayer(info.legendUID, material);
				}
			}
			return Result.OK;
		}
		
		/// <summary>
		/// Sends the slot index, player UID and overall in that order, each written with the type
		/// of its PlayerMaterial field.
		/// </summary>
		public static Result OnSend_R_LEGEND_UPDATE_MATERIAL(int legendUID, PlayerMaterial material)
		{
			if(Packet.Lock(PROTOCOL_TYPE.R_LEGEND_UPDATE_MATERIAL) == false)
				return Result.Locked;

			WaitingUI.Active(true);
			PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_LEGEND_UPDATE_MATERIAL);
			pw.Serialize(legendUID);
			pw.Serialize(material.slotIndex);
			pw.Serialize(material.playerUID);
			pw.Serialize(material.playerOverAll);

			if(pw.SendPacketEx() == false)
				return Result.Failed;

			return Result.OK;
		}
		
		/// <summary>
		/// Updates the caller's material in place from the reply, including its slot index, only
		/// when the result is SUCCESS.
		/// </summary>
		public static Result OnRecv_A_LEGEND_UPDATE_MATERIAL ( PacketRead reader, ref PlayerMaterial material)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_LEGEND_UPDATE_MATERIAL);
			WaitingUI.Active(false);
			
			byte bResult = 0;
			int legendUID;
			int value;

			bResult = reader.ReadByte();
			if(bResult == (byte)ResultCode.SUCCESS)
			{
				legendUID = reader.ReadInt32();

				material.slotIndex = reader.ReadByte();
				material.playerUID = reader.ReadInt32();
				value = reader.ReadInt32();
				// Uses the same two-digit packing as the legend info reply.
				material.enchant = value % 100;
				material.registerPlayerID = value / 100;
				// Removes the registered player card from the owned cards before legendMgr records
				// it in the legend slot.
				Manage.Utility.RemovePlayerCard(cardMgr.FindCard(material.playerUID));
				legendMgr.AdjustManufactureCard(legendUID, material);
			}
			return new Result(bResult);
		}
		
		/// <summary>
		/// Always writes exactly four trophy UID/value pairs after the item fields, so lstTrophy
		/// must hold at least four entries.
		/// </summary>
		public static Result OnSend_R_LEGEND_MANUFACTURE(Legend.MaterialInfo info)
		{
			if(Packet.Lock(PROTOCOL_TYPE.R_LEGEND_MANUFACTURE) == false)
				return Result.Locked;

			WaitingUI.Active(true);
			PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_LEGEND_MANUFACTURE);
			pw.Serialize(info.legendUID);
			pw.Serialize(info.itemUID);
			pw.Serialize(info.itemValue);
			pw.Serialize(info.lstTrophy[0].trophyUID);
			pw.Serialize(info.lstTrophy[0].value);
			pw.Serialize(info.lstTrophy[1].trophyUID);
			pw.Serialize(info.lstTrophy[1].value);
			pw.Serialize(info.lstTrophy[2].trophyUID);
			pw.Serialize(info.lstTrophy[2].value);
			pw.Serialize(info.lstTrophy[3].trophyUID);
			pw.Serialize(info.lstTrophy[3].value);

			if(pw.SendPacketEx() == false)
				return Result.Failed;

			return Result.OK;
		}

		public static Result OnRecv_A_LEGEND_MANUFACTURE ( PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_LEGEND_MANUFACTURE);
			WaitingUI.Active(false);
			
			byte bResult = 0;
			int produceID = 0;
			int itemUID = 0;
			int itemCount = 0;
			int tUID = 0;
			int tCount = 0;
			int tIndex = 0;
			int makeRate = 0;

			bResult = reader.ReadByte();
			if(bResult == (byte)ResultCode.SUCCESS)
			{
				produceID = reader.ReadInt32();
				itemUID = reader.ReadInt32();
				itemCount = reader.ReadInt32();
				
				// Consumes the manufacture item first, then one trophy removal for each of the
				// TROPHY_MAX pairs.
				itemMgr.UseItem(itemUID, itemCount);
				
				for(tIndex = 0 ; tIndex < Singleton<LegendMaterialTBL>.Inst.TROPHY_MAX; tIndex++ )
				{
					tUID = reader.ReadInt32();
					tCount = reader.ReadInt32();
					trophyMgr.RemoveTrophyData(tUID, tCount);
				}
				
				// makeRate follows the trophy pairs, so it is only read correctly when the pair
				// count matches the server.
				makeRate = reader.ReadInt32();
				
				legendMgr.SetManufactureInfo(produceID, makeRate);
			}
			return new Result(bResult);
		}

		public static Result OnSend_R_LEGEND_REWARD(int legendUID, byte rewardType, int costCash)
		{
			if(Packet.Lock(PROTOCOL_TYPE.R_LEGEND_REWARD) == false)
				return Result.Locked;

			WaitingUI.Active(true);
			PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_LEGEND_REWARD);
			pw.Serialize(legendUID);
			pw.Serialize(rewardType);
			pw.Serialize(costCash);

			if(pw.SendPacketEx() == false)
				return Result.Failed;

			return Result.OK;
		}

		/// <summary>
		/// player stays null unless the reply marks the card as new. Every field is read in wire
		/// order so that later reads land on the right bytes.
		/// </summary>
		public static Result OnRecv_A_LEGEND_REWARD ( PacketRead reader, out PlayerBase player)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_LEGEND_REWARD);
			WaitingUI.Active(false);
			
			player = null ;
			byte bResult = 0;
			int legendUID;
			byte btClearType;
			byte btPlayerCount;
			int playerUID;
			int nTemativeExp;
			long nRemainCash;
			byte btRentalState;
			long nRentalPrice;
			byte bIsNew = 0;
			byte bIsClear;
			
			bResult = reader.ReadByte();
			if(bResult == (byte)ResultCode.SUCCESS)
			{
				legendUID = reader.ReadInt32();
				nRemainCash = reader.ReadInt64();
				btClearType = reader.ReadByte();
				bIsClear = reader.ReadByte();
				playerUID = reader.ReadInt32();
				
				bIsNew = reader.ReadByte();
				btRentalState = reader.ReadByte();
				nRentalPrice = reader.ReadInt64();
				
				nTemativeExp = reader.ReadInt32();
				
				// Cash is set to the server's remaining total, and the legend's registered players
				// are removed before any new card is built.
				userBase.Cash_Change(nRemainCash);
				userBase.InitPrevExchange();
			
				legendMgr.RemoveLegendPlayer(legendUID);

				if(bIsNew != 0)
				{
					// The factory result is then given the server price, unlocked, set to 30 for
					// remainRecharter and set to rental state 0.
					player = PlayerFactory.BuildNewCard(playerUID, btRentalState, bIsClear);
					player.price = nRentalPrice;
					player.isLock = false;
					player.remainRecharter = 30;
					player.SetRentalState(0);
				}
				
				// The collection check is passed player, which was only assigned above when bIsNew
				// was nonzero.
				if(bIsClear == 1)
				{
					collectionMgr.CheckingCard(player);
				}
			}

			return new Result(bResult);
		}
		public static Result OnSend_R_MAIL_LIST(int page)
		{
			if(Packet.Lock(PROTOCOL_TYPE.R_MAIL_LIST) == false)
				return Result.Locked;

			WaitingUI.Active(true);
			PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_MAIL_LIST);
			// The page is narrowed to a byte, so values above 255 wrap.
			pw.Serialize((byte)page);

			if(pw.SendPacketEx() == false)
				return Result.Failed;

			return Result.OK;
		}

		/// <summary>
		/// Reads the total mail count and this page's count, then each mail followed by an int
		/// event type. The method always returns OK because the reply carries no result byte.
		/// </summary>
		public static Result OnRecv_A_MAIL_LIST ( PacketRead reader, out MailRecvInfo recvInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_MAIL_LIST);
			WaitingUI.Active(false);

			int totalCount = reader.ReadInt32();
			byte count = reader.ReadByte();
			byte j = 0;
			MailData data;
			int type;
			recvInfo = new MailRecvInfo(totalCount, count);

			for(;j<count;++j)
			{
				data = new MailData();
				data.nMailUID = reader.ReadInt32();
				data.nMailType = reader.ReadInt32();
				data.btConditionValue = reader.ReadByte();
				data.btConditionValue2 = reader.ReadInt32();
				data.nItemUID = reader.ReadInt32();
				data.nItemCount = reader.ReadInt32();
				data.wRemainHour = reader.ReadInt16();

				recvInfo.Add(data);
				
				type = reader.ReadInt32();
				
				// For a positive type, any existing PlayerPiece event is removed and a new one is
				// added only if GetEventData then finds none.
				if(type > 0)
				{
					dyncEventMgr.RemoveEventData(DynamicEvent.Type.PlayerPiece);
					SpecialEvent sEvent = new SpecialEvent(DynamicEvent.Type.PlayerPiece, type);
					if(dyncEventMgr.GetEventData(DynamicEvent.Type.PlayerPiece) == null)
						dyncEventMgr.AddEvent(sEvent.type, sEvent);
				}
			}
		
			return Result.OK;
		}
		public static Result OnSend_R_MAIL_DELETE(int mailUID)
		{
			if(Packet.Lock(PROTOCOL_TYPE.R_MAIL_DELETE) == false)
				return Result.Locked;

			WaitingUI.Active(true);
			PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_MAIL_DELETE);
			pw.Serialize(mailUID);

			if(pw.SendPacketEx() == false)
				return Result.Failed;

			return Result.OK;
		}
		/// <summary>
		/// mailUID is overwritten only on success; on failure the caller's value is left as it was.
		/// </summary>
		public static Result OnRecv_A_MAIL_DELETE ( PacketRead reader, ref int mailUID)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_MAIL_DELETE);
			WaitingUI.Active(false);
			
			byte bResult = 0;

			bResult = reader.ReadByte();
			if(bResult == (byte)ResultCode.SUCCESS)
			{
				mailUID = reader.ReadInt32();
			}

			return new Result(bResult);
		}
    }
}
