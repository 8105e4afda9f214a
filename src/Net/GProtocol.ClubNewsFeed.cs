/*
 * Client-side send and receive handlers for club newsfeed pages, online members, club membership
 * and level events, club buff slots, collection rewards and comeback missions, plus two readers
 * for fixed-size blocks. Each OnSend_ method locks its protocol type, shows the waiting UI,
 * serializes its arguments and sends. The matching OnRecv_A_ handler unlocks that same type, hides
 * the waiting UI, reads a result byte and parses the rest only on success codes. OnRecv_E_
 * handlers take no lock, show no waiting UI, and write pushed data straight into club, collection
 * or user state. Every reader must consume fields in exactly the order and widths the sender
 * wrote.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Manage;
using TMP;
using Match;
using Net;
using UnityEngine;
using Club;
using Utility = Manage.Utility;

namespace Net
{
	public static partial class GProtocol
	{
		public static Result OnSend_R_CLUB_NEWSFEED_INFO(int clubKey, byte pageNO)
		{
			PacketWriter packetWriter = null;
			// A failed lock returns Locked before the waiting UI is shown, so a second request for
			// the same type is not sent while one is pending.
			if (!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_NEWSFEED_INFO))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, null);
			packetWriter = netMgr.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_NEWSFEED_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			packetWriter.Serialize(clubKey);
			packetWriter.Serialize(pageNO);
			if (!packetWriter.SendPacketCx(false))
			{
				return Result.Failed;
			}
			return Result.OK;
		}
		
		public static Result OnRecv_A_CLUB_NEWSFEED_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_NEWSFEED_INFO);
			WaitingUI.Active(false, null);
			byte result = reader.ReadByte();
			// Codes 0 and 1 both carry a page of feeds; any other code stops after the result byte
			// and leaves the current list untouched.
			if (result == 0 || result == 1)
			{
				int pageNo = reader.ReadByte();
				// The count is a single byte, so one page holds at most 255 feeds.
				int feedCount = reader.ReadByte();
				// The list is cleared first so it holds only the page just received, not earlier
				// pages.
				clubMgr.community.newsfeed.Clear();
				int i = 0;
				while (i < feedCount)
				{
					int feed_idx = reader.ReadInt32();
					Club.NewsFeeds.FeedType type = (Club.NewsFeeds.FeedType)reader.ReadByte();
					string content = reader.ReadString();
					int nationNO = reader.ReadInt32();
					int teamNO = reader.ReadInt32();
					int timestamp = reader.ReadInt32();
					clubMgr.community.newsfeed.Add(new Club.NewsFeeds.Feed(feed_idx, type, content, nationNO, teamNO, timestamp));
					i++;
				}
				// The page number is stored only after all entries are added, and SortByIndex then
				// reorders them by feed index.
				clubMgr.community.newsfeed.pageNo = pageNo;
				clubMgr.community.newsfeed.SortByIndex();
			}
			return new Result((int)result);
		}
		
		public static Result OnSend_R_CLUB_ONLINE_MEMBER()
		{
			PacketWriter packetWriter = null;
			if (!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_ONLINE_MEMBER))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, null);
			packetWriter = netMgr.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_ONLINE_MEMBER, PACKET_ENCRYPT_TYPE.pET_NONE);
			if (!packetWriter.SendPacketCx(false))
			{
				return Result.Failed;
			}
			return Result.OK;
		}
		
		public static Result OnRecv_A_CLUB_ONLINE_MEMBER(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_ONLINE_MEMBER);
			WaitingUI.Active(false, null);
			int onlineCount = reader.ReadByte();
			// Every member is marked offline first, so anyone missing from the reply ends up
			// offline.
			for (int i = 0; i < clubMgr.members.length; i++)
			{
				clubMgr.members[i].isLogin = false;
			}
			int j = 0;
			while (j < onlineCount)
			{
				int userkey = reader.ReadInt32();
				Club.User user = clubMgr.members.Find(userkey);
				// Keys that match no known member are read and skipped, which keeps the reader
				// aligned.
				if (user != null)
				{
					user.isLogin = true;
				}
				j++;
			}
			return Result.OK;
		}
		
		public static Result OnRecv_E_CLUB_NEW_MEMBERJOIN(PacketRead reader)
		{
			int clubKey = reader.ReadInt32();
			// When the club key differs, the remaining fields are left unread and Failed is
			// returned.
			if (clubMgr.userClub.clubBase.clubKey == clubKey)
			{
				Club.User user = new Club.User();
				user.userKey = reader.ReadInt32();
				user.userName = reader.ReadString();
				// Team and nation numbers are one byte each in this event, while the newsfeed
				// reply reads them as Int32.
				user.teamNO = reader.ReadByte();
				user.authLevel = (ClubMemberLevel)reader.ReadByte();
				user.nationNO = reader.ReadByte();
				clubMgr.userClub.members.Add(user);
				return Result.OK;
			}
			return Result.Failed;
		}
		
		public static Result OnRecv_E_CLUB_OTHER_MEMBER_EXPEL(PacketRead reader)
		{
			int userKey = reader.ReadInt32();
			// Removal goes by user key alone; no club key is sent or checked.
			clubMgr.userClub.members.Remove(userKey);
			return Result.OK;
		}
		
		public static Result OnRecv_E_CLUB_LEVEL_UP(PacketRead reader)
		{
			int clubKey = reader.ReadInt32();
			byte level = reader.ReadByte();
			long clubExp = reader.ReadInt64();
			long actionPoint = reader.ReadInt64();
			long clubPoint = reader.ReadInt64();
			byte curMemberCnt = reader.ReadByte();
			byte maxMemberCnt = reader.ReadByte();
			// Every field is read before the key check, so the reader is fully consumed even when
			// the event is for another club.
			if (clubMgr.clubBase.clubKey == clubKey)
			{
				clubMgr.clubBase.level = level;
				clubMgr.clubBase.clubExp = clubExp;
				clubMgr.clubBase.actionPoint = actionPoint;
				clubMgr.clubBase.clubPoint = clubPoint;
				clubMgr.clubBase.curMemberCnt = curMemberCnt;
				clubMgr.clubBase.maxMemberCnt = maxMemberCnt;
				// Buff unlocks are driven by the level just stored.
				clubMgr.buffs.UnLock(clubMgr.clubBase.level);
			}
			return Result.OK;
		}
		
		public static Result OnSend_R_CLUB_BUFF_CHANGE_CONFIRM(byte memAuth, byte slotIdx, int buffID, byte useCount)
		{
			PacketWriter packetWriter = null;
			if (!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_BUFF_CHANGE_CONFIRM))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, null);
			packetWriter = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_BUFF_CHANGE_CONFIRM, PACKET_ENCRYPT_TYPE.pET_NONE);
			packetWriter.Serialize(memAuth);
			packetWriter.Serialize(slotIdx);
			packetWriter.Serialize(buffID);
			packetWriter.Serialize(useCount);
			if (!packetWriter.SendPacketCx(false))
			{
				return Result.Failed;
			}
			return Result.OK;
		}
		
		public static Result OnRecv_A_CLUB_BUFF_CHANGE_CONFIRM(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_BUFF_CHANGE_CONFIRM);
			WaitingUI.Active(false, null);
			byte result = reader.ReadByte();
			// Only code 0 carries slot, buff and count data.
			if (result == 0)
			{
				byte slotIdx = reader.ReadByte();
				int buffID = reader.ReadInt32();
				int clubPoint = reader.ReadInt32();
				int cnt = reader.ReadInt32();
				// Equip runs before the count refresh and the two list rebuilds, so those rebuilds
				// see the newly equipped buff.
				clubMgr.buffs.Equip(slotIdx, buffID, clubPoint);
				clubMgr.buffs.RefreshCount(buffID, cnt);
				clubMgr.buffs.SetBuffEmptyList();
				clubMgr.buffs.SetBuffType();
			}
			return new Result((int)result);
		}
		
		public static Result OnRecv_E_CLUB_BUFF_CHANGE(PacketRead reader)
		{
			// The pushed version only equips the slot; unlike the reply, it does not refresh
			// counts or rebuild the buff lists.
			byte slotIdx = reader.ReadByte();
			int buffID = reader.ReadInt32();
			int clubPoint = reader.ReadInt32();
			clubMgr.buffs.Equip(slotIdx, buffID, clubPoint);
			return Result.OK;
		}
		
		public static Result OnRecv_E_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH(PacketRead reader, out int fieldIdx)
		{
			// The field index arrives as one byte and is widened into the out parameter.
			fieldIdx = reader.ReadByte();
			return Result.OK;
		}
		
		public static Result OnSend_R_COLLECTION_REWARD(int collectionUID)
		{
			// Local checks run before any lock: a missing collection gives code 1002 and an empty
			// card list gives 1001, with no packet sent.
			CollectionData myCollectionInfo = collectionMgr.GetMyCollectionInfo(collectionUID);
			if (myCollectionInfo == null)
			{
				return new Result(0, 1002);
			}
			List<CollectionListItemData> cardInfo = myCollectionInfo.GetCardInfo();
			if (cardInfo == null || cardInfo.Count == 0)
			{
				return new Result(0, 1001);
			}
			PacketWriter packetWriter = null;
			if (!Packet.Lock(PROTOCOL_TYPE.R_COLLECTION_REWARD))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, null);
			packetWriter = netMgr.PacketEx(PROTOCOL_TYPE.R_COLLECTION_REWARD, PACKET_ENCRYPT_TYPE.pET_NONE);
			packetWriter.Serialize(collectionUID);
			// Only cards with a positive InvenCardUID are counted and sent. For UIDs [0, 15, 22],
			// cardCount is 2 and the packet carries 15 then 22.
			byte cardCount = 0;
			for (int i = 0; i < cardInfo.Count; i++)
			{
				if (0 < cardInfo[i].InvenCardUID)
				{
					cardCount += 1;
				}
			}
			packetWriter.Serialize(cardCount);
			int k = 0;
			while (k < cardInfo.Count)
			{
				if (0 < cardInfo[k].InvenCardUID)
				{
					packetWriter.Serialize(cardInfo[k].InvenCardUID);
				}
				k++;
			}
			// Protocols typed as PROTOCOL_TYPE go out through SendPacketEx, while the
			// PROTOCOL_TYPE_CX club requests above use SendPacketCx.
			if (!packetWriter.SendPacketEx(false))
			{
				return Result.Failed;
			}
			return Result.OK;
		}
		
		public static Result OnRecv_A_COLLECTION_REWARD(PacketRead reader, ref int collectionUID)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_COLLECTION_REWARD);
			WaitingUI.Active(false, null);
			byte result = reader.ReadByte();
			if (result == 0)
			{
				// The ref parameter changes only on success; otherwise the caller keeps its own
				// value.
				collectionUID = reader.ReadInt32();
				collectionMgr.SettingRewardCollection(collectionUID);
				Utility.CheckNoticeMark_Collection();
			}
			return new Result((int)result);
		}
		
		public static Result OnSend_R_COMEBACK_USER_INFO()
		{
			PacketWriter packetWriter = null;
			if (!Packet.Lock(PROTOCOL_TYPE.R_COMEBACK_USER_INFO))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, null);
			packetWriter = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_COMEBACK_USER_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			if (!packetWriter.SendPacketEx(false))
			{
				return Result.Failed;
			}
			return Result.OK;
		}
		
		public static Result OnRecv_A_COMEBACK_USER_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_COMEBACK_USER_INFO);
			WaitingUI.Active(false, null);
			byte result = reader.ReadByte();
			if (result == 0)
			{
				byte mission_Current = reader.ReadByte();
				byte mission_Schedule = reader.ReadByte();
				byte recvCount = reader.ReadByte();
				byte missionCount = reader.ReadByte();
				byte mission_RecvCount = reader.ReadByte();
				int point = reader.ReadInt32();
				// The stored login count is passed back unchanged, since this reply carries no
				// login count.
				newDailyData.Apply(mission_Current, newDailyData.loginCnt, point, mission_Schedule, recvCount, missionCount, mission_RecvCount);
			}
			return new Result((int)result);
		}
		
		public static Result OnRecv_E_COMEBACK_MISSION_CHECK(PacketRead reader, ref byte count)
		{
			// The count goes both to the caller through the ref parameter and to the daily-mission
			// notice mark.
			count = reader.ReadByte();
			Utility.CheckNoticeMark_NewDailyMission(count);
			return Result.OK;
		}
		
		public static Result OnSend_R_COMEBACK_MISSION_REWARD()
		{
			PacketWriter packetWriter = null;
			if (!Packet.Lock(PROTOCOL_TYPE.R_COMEBACKMISSION_REWARD))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, null);
			packetWriter = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_COMEBACKMISSION_REWARD, PACKET_ENCRYPT_TYPE.pET_NONE);
			// The request names the mission currently held in the user's daily data.
			packetWriter.Serialize(userBase.newDailyData.mission_Current);
			if (!packetWriter.SendPacketEx(false))
			{
				return Result.Failed;
			}
			return Result.OK;
		}
		
		public static Result OnRecv_A_COMEBACK_MISSION_REWARD(PacketRead reader, ref ItemUnitEx rewardItem)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_COMEBACKMISSION_REWARD);
			WaitingUI.Active(false, null);
			byte result = reader.ReadByte();
			if (result == 0)
			{
				int itemID = reader.ReadInt32();
				int itemCount = reader.ReadInt32();
				rewardItem = new ItemUnitEx(itemID, itemCount);
				// The received count is refreshed before the checks below, so reaching 7 or 14
				// claims triggers the matching analytics event on that same reply.
				newDailyData.RefeshMissionRecvCnt();
				byte mission_RecvCount = userBase.newDailyData.mission_RecvCount;
				if (mission_RecvCount.Equals((byte)7))
				{
					hive.Analytics.sendEvent(Module1.kf<string>(3271644496u));
				}
				mission_RecvCount = userBase.newDailyData.mission_RecvCount;
				if (mission_RecvCount.Equals((byte)14))
				{
					hive.Analytics.sendEvent(Module1.kg<string>(4183680884u));
				}
				// The notice mark is reset with 0 after a claim.
				Utility.CheckNoticeMark_NewDailyMission(0);
				// The three balances follow the reward fields in the packet, and InitPrevExchange
				// runs before they are applied.
				long point = reader.ReadInt64();
				long cash = reader.ReadInt64();
				long mileage = reader.ReadInt64();
				userBase.InitPrevExchange();
				userBase.Point_Change(point);
				userBase.Cash_Change(cash);
				userBase.Mileage_Change(mileage);
			}
			return new Result((int)result);
		}
		
		public static void OnRead_TEAMABILITY(PacketRead reader, ref int[] teamAbilityIDs)
		{
			// A null array becomes five entries. An array that is passed in is filled to its own
			// length, so an array of 3 consumes 12 bytes.
			if (teamAbilityIDs == null)
			{
				teamAbilityIDs = new int[5];
			}
			int i = 0;
			while (i < teamAbilityIDs.Length)
			{
				teamAbilityIDs[i] = reader.ReadInt32();
				i++;
			}
		}
		
		private static void OnRead_A_STAFF_INFO(PacketRead reader, out List<xStaffData> list)
		{
			// The staff block has a fixed count of three entries of 9 bytes each (4 + 4 + 1), so
			// 27 bytes are consumed.
			int staffCount = 3;
			list = new List<xStaffData>(staffCount);
			int i = 0;
			while (i < staffCount)
			{
				xStaffData item = new xStaffData
				{
					staffID = reader.ReadInt32(),
					uniqueID = reader.ReadInt32(),
					playStyle = reader.ReadByte()
				};
				list.Add(item);
				i++;
			}
		}
	}
}
