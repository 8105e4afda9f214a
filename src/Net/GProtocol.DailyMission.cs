/*
 * Client-side packet handlers for daily missions, team card equipment, equipment mixing and
 * equipment experience requests. Each OnSend method locks its protocol type, shows the waiting UI,
 * writes an unencrypted packet and reports Locked, Failed or OK. The matching OnRecv method
 * unlocks that type, hides the UI and reads fields in the exact order they arrive, because the
 * reader is sequential and one skipped or extra read shifts every later field. Replies then update
 * shared state in missionDailyMgr, equipMgr and userBase. Replies that start with a result byte
 * change state only when it is zero.
 */
using Manage;
using Match;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Net
{
	public static partial class GProtocol
	{
		/// <summary>
		/// Reads a one-byte count, then that many (staff id, stat type, stat) records. Each record
		/// goes to the first list entry whose uniqueID matches, so later duplicates in the list are
		/// not touched. A record with no match is still read, so the reader stays aligned.
		/// </summary>
		private static void OnRead_A_STAFF_STAT(PacketRead reader, ref List<xStaffData> list)
		{
			byte statCount = reader.ReadByte();
			for (int i = 0; i < statCount; i++)
			{
				int staffUID = reader.ReadInt32();
				byte statType = reader.ReadByte();
				byte stat = reader.ReadByte();
				foreach (xStaffData item in list)
				{
					if (item.uniqueID == staffUID)
					{
						item.SetAddStat(statType, stat);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Sends an empty body. OnRecv_A_DAILY_MISSION_INFO releases the lock and the waiting UI.
		/// </summary>
		public static Result OnSend_R_DAILY_MISSION_INFO()
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_DAILY_MISSION_INFO))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, null);
			PacketWriter packetWriter = netMgr.PacketEx(PROTOCOL_TYPE.R_DAILY_MISSION_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			if (!packetWriter.SendPacketEx())
			{
				return Result.Failed;
			}
			return Result.OK;
		}

		public static Result OnRecv_A_DAILY_MISSION_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_DAILY_MISSION_INFO);
			WaitingUI.Active(false, null);
			// This leading byte is read only to advance past it. It is not checked as a result
			// code.
			reader.ReadByte();
			// The mission list is rebuilt from scratch on every reply, so missions the server
			// omits disappear.
			missionDailyMgr.ResetMissionDaily();
			byte missionCount = reader.ReadByte();
			for (int i = 0; i < missionCount; i++)
			{
				int missionUID = reader.ReadInt32();
				byte infoIdx = reader.ReadByte();
				byte nState = reader.ReadByte();
				missionDailyMgr.ApplyDailyMission(missionUID, infoIdx, nState);
			}
			// Sorting once after all missions are applied keeps the order consistent without
			// re-sorting per entry.
			missionDailyMgr.SortDailyMission();
			// Wire order is state, max count, current count, then two ints. The call below takes the
			// current count before the max count.
			byte eventState = reader.ReadByte();
			byte eventMaxCount = reader.ReadByte();
			byte eventCurrCount = reader.ReadByte();
			int rewardItemID = reader.ReadInt32();
			int rewardCount = reader.ReadInt32();
			missionDailyMgr.ApplyEventMissionData(eventState, eventCurrCount, eventMaxCount, rewardItemID, rewardCount);
			return Result.OK;
		}

		public static Result OnSend_R_DAILY_MISSION_REWARD(List<int> nMissionUID)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_DAILY_MISSION_REWARD))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, null);
			PacketWriter packetWriter = netMgr.PacketEx(PROTOCOL_TYPE.R_DAILY_MISSION_REWARD, PACKET_ENCRYPT_TYPE.pET_NONE);
			// The id count goes out as a single byte ahead of the ids, the same width the reply
			// uses for its counts.
			packetWriter.Serialize((byte)nMissionUID.Count);
			for (int i = 0; i < nMissionUID.Count; i++)
			{
				packetWriter.Serialize(nMissionUID[i]);
			}
			if (!packetWriter.SendPacketEx())
			{
				return Result.Failed;
			}
			return Result.OK;
		}

		public static Result OnRecv_A_DAILY_MISSION_REWARD(PacketRead reader, ref List<MissionDailyData> dailyMission)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_DAILY_MISSION_REWARD);
			WaitingUI.Active(false, null);
			// A new list is assigned before the result is checked, so on a nonzero result the
			// caller gets an empty list, not null.
			dailyMission = new List<MissionDailyData>();
			byte result = reader.ReadByte();
			if (result == 0)
			{
				byte completeCount = reader.ReadByte();
				for (int i = 0; i < completeCount; i++)
				{
					int missionUID = reader.ReadInt32();
					// Only missions that CompleteDailyMission accepts are returned to the caller,
					// and each is looked up after it has been completed.
					if (missionDailyMgr.CompleteDailyMission(missionUID))
					{
						dailyMission.Add(missionDailyMgr.GetMissionDailyData(missionUID));
					}
				}
				missionDailyMgr.SortDailyMission();
				// Runs after sorting and after every id in the reply has been completed.
				missionDailyMgr.CheckFinishMission();
				byte pairCount = reader.ReadByte();
				for (int j = 0; j < pairCount; j++)
				{
					// Each pair of ints is read only so the following event fields line up. The
					// values are not used.
					reader.ReadInt32();
					reader.ReadInt32();
				}
				byte nState = reader.ReadByte();
				byte nCurrCount = reader.ReadByte();
				// This short overload receives only state and current count. The max count and
				// reward from the info reply are not passed here.
				missionDailyMgr.ApplyEventMissionData(nState, nCurrCount);
				long nPoint = reader.ReadInt64();
				long nCach = reader.ReadInt64();
				long mileage = reader.ReadInt64();
				// InitPrevExchange runs before the three balance updates. The same order is used
				// in every handler below that changes currency.
				userBase.InitPrevExchange();
				userBase.Point_Change(nPoint);
				userBase.Cash_Change(nCach);
				userBase.Mileage_Change(mileage);
			}
			return new Result((int)result);
		}

		public static Result OnSend_R_DAILY_MISSION_EVENT_REWARD()
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_DAILY_MISSION_EVENT_REWARD))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, null);
			PacketWriter packetWriter = netMgr.PacketEx(PROTOCOL_TYPE.R_DAILY_MISSION_EVENT_REWARD, PACKET_ENCRYPT_TYPE.pET_NONE);
			if (!packetWriter.SendPacketEx())
			{
				return Result.Failed;
			}
			return Result.OK;
		}

		public static Result OnRecv_A_DAILY_MISSION_EVENT_REWARD(PacketRead reader, ref ItemUnitEx item)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_DAILY_MISSION_EVENT_REWARD);
			WaitingUI.Active(false, null);
			byte result = reader.ReadByte();
			if (result == 0)
			{
				int itemID = reader.ReadInt32();
				int itemCount = reader.ReadInt32();
				// The out item is set only on success. On a nonzero result the caller's value is
				// left as it was.
				item = new ItemUnitEx(itemID, itemCount);
				missionDailyMgr.CompleteEventMission();
				long nPoint = reader.ReadInt64();
				long nCach = reader.ReadInt64();
				long mileage = reader.ReadInt64();
				userBase.InitPrevExchange();
				userBase.Point_Change(nPoint);
				userBase.Cash_Change(nCach);
				userBase.Mileage_Change(mileage);
			}
			return new Result((int)result);
		}

		public static Result OnRecv_E_DAILY_MISSION_CHECK(PacketRead reader, ref int nMissionUID)
		{
			nMissionUID = reader.ReadInt32();
			// The notice mark is updated before the id is validated, so a non-positive id still
			// updates it.
			Manage.Utility.CheckNoticeMark_DailyMission(noticeMarkMgr.GetNotiData(NoticeType.DailyMission), 1);
			// Ids of zero or below yield Result(0, 1001). The id has already been written to the
			// ref parameter.
			if (0 >= nMissionUID)
			{
				return new Result(0, 1001);
			}
			return Result.OK;
		}

		public static Result OnSend_R_TEAMCARD_EQUIP_ITEM(int pBaseUID, int eqBaseUID)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_EQUIP_ITEM))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, null);
			PacketWriter packetWriter = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_EQUIP_ITEM, PACKET_ENCRYPT_TYPE.pET_NONE);
			packetWriter.Serialize(pBaseUID);
			packetWriter.Serialize(eqBaseUID);
			if (!packetWriter.SendPacketEx())
			{
				return Result.Failed;
			}
			return Result.OK;
		}

		public static Result OnRecv_A_TEAMCARD_EQUIP_ITEM(PacketRead reader, ref PlayerEquipResultInfo resultInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_EQUIP_ITEM);
			WaitingUI.Active(false, null);
			byte result = reader.ReadByte();
			// On failure the reply ends after the result byte, so nothing further is read and
			// resultInfo is left unchanged.
			if (result != 0)
			{
				return new Result((int)result);
			}
			int playerUID = reader.ReadInt32();
			int equipUID = reader.ReadInt32();
			byte itemType = reader.ReadByte();
			PlayerBase playerBase = Manage.Utility.FindPlayerCard(playerUID);
			// A missing player card gives code 1001 and a missing equipment gives 1002. In both
			// cases no equip state is changed.
			if (playerBase == null)
			{
				return new Result(0, 1001);
			}
			EquipBase equipBase = equipMgr.FindEquip(equipUID);
			if (equipBase != null)
			{
				// The result info is built from the player and updated before equipMgr records the
				// ownership change.
				resultInfo = new PlayerEquipResultInfo(playerBase);
				resultInfo.OnEquip(itemType, equipBase);
				equipMgr.OnEquip(equipUID, playerUID);
				return new Result((int)result);
			}
			return new Result(0, 1002);
		}

		public static Result OnSend_R_TEAMCARD_UNEQUIP_ITEM(int pBaseUID, int[] eqUIDs)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_UNEQUIP_ITEM))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, null);
			PacketWriter packetWriter = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_UNEQUIP_ITEM, PACKET_ENCRYPT_TYPE.pET_NONE);
			packetWriter.Serialize(pBaseUID);
			// Sends the player id, a one-byte count, then each equipment id.
			packetWriter.Serialize((byte)eqUIDs.Length);
			for (int i = 0; i < eqUIDs.Length; i++)
			{
				packetWriter.Serialize(eqUIDs[i]);
			}
			if (!packetWriter.SendPacketEx())
			{
				return Result.Failed;
			}
			return Result.OK;
		}

		public static Result OnRecv_A_TEAMCARD_UNEQUIP_ITEM(PacketRead reader, ref PlayerEquipResultInfo resultInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_UNEQUIP_ITEM);
			WaitingUI.Active(false, null);
			byte result = reader.ReadByte();
			if (result == 0)
			{
				int playerUID = reader.ReadInt32();
				PlayerBase playerBase = Manage.Utility.FindPlayerCard(playerUID);
				if (playerBase == null)
				{
					return new Result(0, 1001);
				}
				// This PlayerEquipData instance is created but is not read again in this method.
				PlayerEquipData playerEquipData = new PlayerEquipData();
				resultInfo = new PlayerEquipResultInfo(playerBase);
				byte equipCount = reader.ReadByte();
				for (byte i = 0; i < equipCount; i = (byte)(i + 1))
				{
					int equipUID = reader.ReadInt32();
					EquipBase equipBase = equipMgr.FindEquip(equipUID);
					// Returning 1003 here leaves later ids unread. Entries earlier in the loop
					// have already been unequipped in both resultInfo and equipMgr.
					if (equipBase == null)
					{
						return new Result(0, 1003);
					}
					resultInfo.UnEquip(equipBase.equipType, equipBase.itemID);
					equipMgr.UnEquip(equipBase);
				}
				// This reply carries point and cash but no mileage, so only those two balances are
				// updated.
				long point = reader.ReadInt64();
				long cash = reader.ReadInt64();
				userBase.InitPrevExchange();
				userBase.Point_Change(point);
				userBase.Cash_Change(cash);
			}
			return new Result((int)result);
		}

		public static Result OnSend_R_EQUIP_ITEM_MIX(int[] eqUID)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_EQUIP_ITEM_MIX))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, null);
			PacketWriter packetWriter = netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_ITEM_MIX, PACKET_ENCRYPT_TYPE.pET_NONE);
			// The material count goes out as one byte before the material ids.
			packetWriter.Serialize((byte)eqUID.Length);
			for (int i = 0; i < eqUID.Length; i++)
			{
				packetWriter.Serialize(eqUID[i]);
			}
			if (!packetWriter.SendPacketEx())
			{
				return Result.Failed;
			}
			return Result.OK;
		}

		public static Result OnRecv_A_EQUIP_ITEM_MIX(PacketRead reader, out int NewUid, out List<int> nMatrialList)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_ITEM_MIX);
			WaitingUI.Active(false, null);
			byte result = reader.ReadByte();
			// Both out parameters are assigned before the result check, so error paths return an
			// empty list and NewUid -1.
			nMatrialList = new List<int>();
			NewUid = -1;
			if (result != 0)
			{
				Debug.LogErrorFormat("[NetLog][Rcv] A_EQUIP_ITEM_MIX error - Result:{0}", result);
				return new Result((int)result);
			}
			int newEquipUID = reader.ReadInt32();
			int itemID = reader.ReadInt32();
			// Fields are interleaved as new uid, item id, an unused int, point, another unused
			// int, then cash. The unused ints are read only to stay aligned.
			reader.ReadInt32();
			long point = reader.ReadInt64();
			reader.ReadInt32();
			long cash = reader.ReadInt64();
			NewUid = newEquipUID;
			// The merged equipment is registered before the materials are removed.
			equipMgr.AddEquip(newEquipUID, itemID, 0, 0);
			byte materialCount = reader.ReadByte();
			for (byte i = 0; i < materialCount; i = (byte)(i + 1))
			{
				int materialUID = reader.ReadInt32();
				// Each consumed material id is recorded for the caller and removed from equipMgr
				// in the same pass.
				nMatrialList.Add(materialUID);
				equipMgr.RemoveEquip(materialUID);
			}
			userBase.InitPrevExchange();
			userBase.Point_Change(point);
			userBase.Cash_Change(cash);
			return new Result((int)result);
		}

		/// <summary>
		/// Copies the list into an array and forwards it to the int[] overload. An empty list
		/// forwards null rather than an empty array, and a null list returns Failed without sending
		/// anything.
		/// </summary>
		public static Result OnSend_R_EQUIP_EXPUP(int eqUID, List<int> srcEquipUIDs)
		{
			if (srcEquipUIDs != null)
			{
				int[] srcUIDs = null;
				if (srcEquipUIDs.Count > 0)
				{
					srcUIDs = new int[srcEquipUIDs.Count];
					for (int i = 0; i < srcEquipUIDs.Count; i++)
					{
						srcUIDs[i] = srcEquipUIDs[i];
					}
				}
				return OnSend_R_EQUIP_EXPUP(eqUID, srcUIDs);
			}
			return Result.Failed;
		}
	}
}
