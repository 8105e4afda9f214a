/*
 * Sends the equip exchange requests and applies their answers. An update gives up equips to add
 * points to one exchange slot, and a reward claims that slot's reward item. Both answers find the
 * slot by kind and index in equipMgr.exchangeDatas and set its point total to the server's value.
 * The update answer also removes the equips the server took, and the reward answer adds the item
 * to the inventory. Each send takes its packet lock and shows the waiting UI; the matching receive
 * releases both.
 */
using System.Collections.Generic;

namespace Net
{
	public static partial class GProtocol
	{
		#region R_EQUIP_EXCHANGE_UPDATE(장비 교환 포인트 적립)
		//	The equips given up for points toward one exchange slot.
		public static Result OnSend_R_EQUIP_EXCHANGE_UPDATE(int slotKind, int slotIndex, List<EquipBase> lstEquips)
		{
			if (! Packet.Lock(PROTOCOL_TYPE.R_EQUIP_EXCHANGE_UPDATE) )
				return Result.Locked;

			WaitingUI.Active();
			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_EXCHANGE_UPDATE, PACKET_ENCRYPT_TYPE.pET_NONE);
			// Kind and index each go out as one byte, so only values from 0 to 255 survive the
			// cast.
			writer.Serialize((byte)slotKind);
			writer.Serialize((byte)slotIndex);
			int count = (lstEquips != null) ? lstEquips.Count : 0;
			writer.Serialize((byte)count);
			for (int i = 0; i < count; ++i)
				writer.Serialize(lstEquips[i].uniqueID);

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}

		//	On success: the slot, its new point total and the equips it took.
		public static Result OnRecv_A_EQUIP_EXCHANGE_UPDATE(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_EXCHANGE_UPDATE);
			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			if (result == 0)
			{
				int slotKind = reader.ReadByte();
				int slotIndex = reader.ReadByte();
				int point = reader.ReadInt32();
				// If no local slot matches, the point update is skipped, but the equip list below
				// is still read and removed.
				EquipExchangeData data = FindEquipExchangeData(slotKind, slotIndex);
				if (data != null)
					data.SetPoint(point);

				byte count = reader.ReadByte();
				for (int i = 0; i < count; ++i)
					equipMgr.RemoveEquip(reader.ReadInt32());
			}
			return new Result(result);
		}
		#endregion

		#region R_EQUIP_EXCHANGE_REWARD(장비 교환 보상)
		public static Result OnSend_R_EQUIP_EXCHANGE_REWARD(int slotKind, int slotIndex)
		{
			if (! Packet.Lock(PROTOCOL_TYPE.R_EQUIP_EXCHANGE_REWARD) )
				return Result.Locked;

			WaitingUI.Active();
			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_EXCHANGE_REWARD, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize((byte)slotKind);
			writer.Serialize((byte)slotIndex);

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}

		//	On success: the slot, the points it has left and the reward item put in the inventory.
		public static Result OnRecv_A_EQUIP_EXCHANGE_REWARD(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_EXCHANGE_REWARD);
			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			if (result == 0)
			{
				int slotKind = reader.ReadByte();
				int slotIndex = reader.ReadByte();
				int point = reader.ReadInt32();
				EquipExchangeData data = FindEquipExchangeData(slotKind, slotIndex);
				if (data != null)
					data.SetPoint(point);

				int itemInvenUID = reader.ReadInt32();
				int itemUID = reader.ReadInt32();
				int itemCount = reader.ReadInt32();
				// An inventory UID of zero or below adds no item. Its fields have already been
				// read, so the reader stays aligned.
				if (0 < itemInvenUID)
					itemMgr.AddItem(itemInvenUID, itemUID, itemCount, true);
			}
			return new Result(result);
		}
		#endregion

		static EquipExchangeData FindEquipExchangeData(int slotKind, int slotIndex)
		{
			// This is a linear search, and the first slot with both kind and index equal is the
			// one returned.
			foreach (EquipExchangeData data in equipMgr.exchangeDatas)
			{
				if (data.exchangeKind == slotKind && data.exchangeIndex == slotIndex)
					return data;
			}
			return null;
		}
	}
}
