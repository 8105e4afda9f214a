/*
 * Builds outgoing requests and parses server replies for daily and event attendance, achievements,
 * and the auction's initial and base-price data. Every request method takes a per-protocol lock
 * through Packet.Lock and shows the waiting UI before sending an unencrypted packet. The reply
 * handlers release that lock and hide the UI before reading, so a second request of the same type
 * is refused until its reply has been handled. Replies are read strictly in wire order into shared
 * state held by userBase, achievementMgr and auctionMgr, and several of them end by refreshing the
 * user's point, cash and mileage after InitPrevExchange.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Net
{
    public static partial class GProtocol
    {
        /// <summary>
        /// 7일 연속 출석 및 누적 출석 갱신 후 최신 데이터 수신
        /// </summary>
        static public Result OnRecv_A_DAILY_UPDATE_ACCUMULARE_ATTENDANCE(
            PacketRead reader, ref List<DailyReward> lstReward)
        {
            // Unlocking and hiding the waiting UI come before the result check, so a failed reply
            // still frees the protocol for another request.
            Packet.Unlock(PROTOCOL_TYPE.R_DAILY_UPDATE_ACCUMULARE_ATTENDANCE);
            WaitingUI.Active(false);

            byte resultCode = reader.ReadByte();
            Debug.LogWarning("A_DAILY_UPDATE_ACCUMULARE_ATTENDANCE Packet Error ResultCode : " + resultCode);
            // On a non-zero code nothing else is read, and lstReward and the user's totals stay as
            // they were.
            if (resultCode != 0)
                return new Result(resultCode);

            //누적 출석 횟수
            int accumCnt = reader.ReadInt32();

            //연속 출석 횟수
            int contiCnt = reader.ReadInt32();

            //보상 갯수
            byte rewardCnt = reader.ReadByte();
            // Each reward entry is two Int32 values, item ID then quantity, so the loop reads 8
            // bytes per entry whether or not the entry is kept.
            for (int i = 0; i < rewardCnt; i++)
            {
                DailyReward reward = new DailyReward();
                //보상 아이템 ID
                reward.rewardItemID = reader.ReadInt32();
                //보상 아이템 수량
                reward.rewardCnt = reader.ReadInt32();
                // Entries with a zero or negative ID or quantity are dropped, so from
                // (7,2),(0,0),(9,1) only two rewards reach lstReward; the list is appended to, not
                // cleared first.
                if (reward.rewardItemID > 0 && reward.rewardCnt > 0)
                    lstReward.Add(reward);
            }

            //보유 Point
            long nPoint = reader.ReadInt64();
            //보유 Cash
            long nCash = reader.ReadInt64();
            //보유 마일리지
            long nMileage = reader.ReadInt64();

            // InitPrevExchange runs before the three balance changes so they are applied against a
            // freshly reset previous state.
            userBase.InitPrevExchange();
            userBase.Point_Change(nPoint);
            userBase.Cash_Change(nCash);
            userBase.Mileage_Change(nMileage);

            userBase.dailyData.SetContiLogin((byte)contiCnt);
            userBase.dailyData.SetAccumLogin((byte)accumCnt);

            return new Result(resultCode);
        }

        /// <summary>
        /// The request has no body; if the lock is already held nothing is sent and no result is
        /// reported.
        /// </summary>
        static public void OnSend_R_DAILY_UPDATE_ATTENDANCE_EVENT_7DAY()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_DAILY_UPDATE_ATTENDANCE_EVENT_7DAY))
            {
                WaitingUI.Active(true);
                PacketWriter writer = netMgr.PacketEx(
                    PROTOCOL_TYPE.R_DAILY_UPDATE_ATTENDANCE_EVENT_7DAY,
                    PACKET_ENCRYPT_TYPE.pET_NONE);
                writer.SendPacketEx(false);
            }
        }

        /// <summary>
        /// attendanceCnt is assigned only on success, so on an error code the caller's value is
        /// left untouched.
        /// </summary>
        static public Result OnRecv_A_DAILY_UPDATE_ATTENDANCE_EVENT_7DAY(
            PacketRead reader, ref byte attendanceCnt)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_DAILY_UPDATE_ATTENDANCE_EVENT_7DAY);
            WaitingUI.Active(false);

            byte resultCode = reader.ReadByte();
            Debug.LogWarning("A_DAILY_UPDATE_ATTENDANCE_EVENT_7DAY Packet Error ResultCode : " + resultCode);
            if (resultCode != 0)
                return new Result(resultCode);

            // 이벤트 출석 일수
            attendanceCnt = reader.ReadByte();

            // The weekly reward list is cleared only after the result code passes, so a failed
            // reply keeps the previous rewards visible.
            Singleton<UserBase>.Inst.eventDailyData.weeklyData.lstReward.Clear();
            var rewardCnt = reader.ReadByte();
            for (int i = 0; i < rewardCnt; i++)
            {
                DailyReward reward = new DailyReward();
                // 보상 아이템 ID
                reward.rewardItemID = reader.ReadInt32();
                // 보상 아이템 수량
                reward.rewardCnt = reader.ReadInt32();
                // Uses the same filter as the cumulative handler: zero or negative IDs and
                // quantities are skipped.
                if (reward.rewardItemID > 0 && reward.rewardCnt > 0)
                    Singleton<UserBase>.Inst.eventDailyData.weeklyData.lstReward.Add(reward);
            }

            // 보유 Point
            long point = reader.ReadInt64();
            // 보유 Cash
            long cash = reader.ReadInt64();
            // 보유 마일리지
            long mileage = reader.ReadInt64();

            userBase.InitPrevExchange();
            userBase.Point_Change(point);
            userBase.Cash_Change(cash);
            userBase.Mileage_Change(mileage);

            return new Result(resultCode);
        }

        static public void OnSend_R_DAILY_UPDATE_ATTENDANCE_EVENT_14DAY()
        {
            // Same request shape as the 7-day version, with the 14-day protocol type for both the
            // lock and the packet.
            if (Packet.Lock(PROTOCOL_TYPE.R_DAILY_UPDATE_ATTENDANCE_EVENT_14DAY))
            {
                WaitingUI.Active(true);
                PacketWriter writer = netMgr.PacketEx(
                    PROTOCOL_TYPE.R_DAILY_UPDATE_ATTENDANCE_EVENT_14DAY,
                    PACKET_ENCRYPT_TYPE.pET_NONE);
                writer.SendPacketEx(false);
            }
        }

        static public Result OnRecv_A_DAILY_UPDATE_ATTENDANCE_EVENT_14DAY(
            PacketRead reader, ref byte attendanceCnt)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_DAILY_UPDATE_ATTENDANCE_EVENT_14DAY);
            WaitingUI.Active(false);

            byte resultCode = reader.ReadByte();
            Debug.LogWarning("A_DAILY_UPDATE_ATTENDANCE_EVENT_14DAY Packet Error ResultCode : " + resultCode);
            if (resultCode != 0)
                return new Result(resultCode);

            // 이벤트 출석 일수
            attendanceCnt = reader.ReadByte();

            // Here the period reward list, not the weekly one, is cleared and refilled.
            Singleton<UserBase>.Inst.eventDailyData.periodData.lstReward.Clear();
            var rewardCnt = reader.ReadByte();
            for (int i = 0; i < rewardCnt; i++)
            {
                DailyReward reward = new DailyReward();
                // 보상 아이템 ID
                reward.rewardItemID = reader.ReadInt32();
                // 보상 아이템 수량
                reward.rewardCnt = reader.ReadInt32();
                if (reward.rewardItemID > 0 && reward.rewardCnt > 0)
                    Singleton<UserBase>.Inst.eventDailyData.periodData.lstReward.Add(reward);
            }

            // 보유 Point
            long point = reader.ReadInt64();
            // 보유 Cash
            long cash = reader.ReadInt64();
            // 보유 마일리지
            long mileage = reader.ReadInt64();

            userBase.InitPrevExchange();
            userBase.Point_Change(point);
            userBase.Cash_Change(cash);
            userBase.Mileage_Change(mileage);

            return new Result(resultCode);
        }

        //출석 관련 정보 받아오기 프로토콜
        static public void OnSend_R_ATTENDANCE_INFO()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_ATTENDANCE_INFO))
            {
                WaitingUI.Active(true);

                PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ATTENDANCE_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
                writer.SendPacketEx(false);
            }
        }
        /// <summary>
        /// This reply carries no result code; the first byte is already data, and the handler
        /// always returns OK.
        /// </summary>
        static public Result OnRecv_A_ATTENDANCE_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_ATTENDANCE_INFO);
            WaitingUI.Active(false);
            Debug.LogWarning("OnRecv_A_ATTENDANCE_INFO");

            // The seven fields must be read in this exact order (six bytes, then one Int32) to
            // match the payload layout.
            byte lastIdx = reader.ReadByte();
            byte resetHour = reader.ReadByte();
            byte contiLogin = reader.ReadByte();
            byte accumLogin = reader.ReadByte();
            byte attendanceDay = reader.ReadByte();
            byte attendanceCanFlag = reader.ReadByte();
            int attendanceID = reader.ReadInt32();

            // Apply takes the values in a different order from how they were read, so argument
            // positions must follow Apply's parameters, not the read order.
            userBase.newDailyData.Apply(lastIdx, attendanceID, contiLogin, attendanceDay, attendanceCanFlag, accumLogin, resetHour);

            return Result.OK;
        }

		//업적 리스트
		static public Result OnSend_R_ACHIEVEMENT_INFO()
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_ACHIEVEMENT_INFO))
			{
				WaitingUI.Active(true);

				PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ACHIEVEMENT_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
				// Unlike the attendance senders, this one reports Failed when sending fails,
				// Locked when a request is already pending, and OK otherwise.
				if (!writer.SendPacketEx(false))
				{
					return Result.Failed;
				}

				return Result.OK;
			}

			return Result.Locked;
		}
        static public Result OnRecv_A_ACHIEVEMENT_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_ACHIEVEMENT_INFO);
            WaitingUI.Active(false);

            byte count = reader.ReadByte();
            // Each entry is 9 bytes: UID, current value and clear level; the count byte limits one
            // reply to 255 entries.
            for (int i = 0; i < count; i++)
            {
                int uid = reader.ReadInt32();
                int realvalue = reader.ReadInt32();
                byte clearLevel = reader.ReadByte();

                achievementMgr.ApplyAchievementData(uid, realvalue, clearLevel);
            }

            // CheckCompleteCount runs once after all entries are applied, so it sees the full
            // updated set.
            achievementMgr.CheckCompleteCount();

			return Result.OK;
        }

		static public Result OnSend_R_ACHIEVEMENT_REWARD(List<int> nAchieveUID, List<int> btLevel)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_ACHIEVEMENT_REWARD))
			{
				WaitingUI.Active(true);

				PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ACHIEVEMENT_REWARD, PACKET_ENCRYPT_TYPE.pET_NONE);
				// The entry count is written as one byte before the pairs; btLevel must hold at
				// least as many items as nAchieveUID or indexing throws.
				writer.Serialize((byte)nAchieveUID.Count);
				for (int i = 0; i < nAchieveUID.Count; i++)            
				{
					writer.Serialize((nAchieveUID[i]));
					// Each level goes on the wire as a single byte following its Int32 UID.
					writer.Serialize((byte)(btLevel[i]));					
				}

				if (!writer.SendPacketEx(false))
				{
					return Result.Failed;
				}

				return Result.OK;
			}

			return Result.Locked;
		}
		static public Result OnRecv_A_ACHIEVEMENT_REWARD(PacketRead reader, ref List<AchievementData> datalist) {
			Packet.Unlock(PROTOCOL_TYPE.R_ACHIEVEMENT_REWARD);
			WaitingUI.Active(false);
			// datalist is replaced with a new list rather than cleared, so on a non-zero code the
			// caller receives an empty list.
			datalist = new List<AchievementData>();
			byte resultCode = reader.ReadByte();
			if (resultCode == 0) {
				byte dataCount = reader.ReadByte();

				for(int i = 0; i < dataCount; i++) {
					int achieveUID = reader.ReadInt32();
					byte clearLevel = reader.ReadByte();
					AchievementData data = achievementMgr.GetAchievementData(achieveUID);

					// An unknown UID ends parsing at once with this result; entries already
					// applied stay applied and the remaining payload is left unread.
					if(data == null)
						return new Result(0, 1001);

					//누적위치 9까지가 의미있는 숫자이므로 비교조건은 클리어레벨을 넘겨주면 안됨.
					data.nClearLevel = clearLevel + 1;
					// A custom analytics event is sent only when UID 3010101 reaches stored clear
					// level 1, which means the server sent level 0.
					if(data.UID.Equals(3010101) && data.nClearLevel.Equals(1))
						hive.Analytics.sendEvent("HIVE_CUSTOM_106_5_1");

					// The stored level is the received level plus one, so a received level of 2 is
					// stored and applied as 3.
					achievementMgr.ApplyAchievementData(data);
					datalist.Add(data);
				}

				byte rewardCount = reader.ReadByte();
				// Each reward entry must still be consumed, 8 bytes each, so the point, cash and
				// mileage reads that follow start at the right offset.
				for(int i = 0; i < rewardCount; i++) {
					int rewardItemID = reader.ReadInt32();
					int rewardCnt = reader.ReadInt32();
				}

				// Completion counts are rechecked after every achievement in the reply has been
				// applied and before the balances are refreshed.
				achievementMgr.CheckCompleteCount();

				long Point = reader.ReadInt64();
				long Cash = reader.ReadInt64();
				long Mileage = reader.ReadInt64();

				userBase.InitPrevExchange();
				userBase.Point_Change(Point);
				userBase.Cash_Change(Cash);
				userBase.Mileage_Change(Mileage);		
			}

            return new Result(resultCode);
        }

        /// <summary>
        /// Event handler with no lock or waiting UI to release; it only decodes UID, count and a
        /// one-byte level.
        /// </summary>
        static public Result OnRecv_E_ACHIEVEMENT_CHECK(PacketRead reader, out AchievementCheckInfo checkInfo)
        {
			checkInfo = new AchievementCheckInfo();
			checkInfo.uID = reader.ReadInt32();
			checkInfo.count = reader.ReadInt32();
			checkInfo.level = reader.ReadByte();

            return Result.OK;
        }

        /// <summary>
        /// The level is fixed at 0 because this payload carries only UID then count, read in that
        /// order.
        /// </summary>
        static public Result OnRecv_E_GOOGLE_ACHIEVEMENT(PacketRead reader, out AchievementCheckInfo checkInfo)
        {
			checkInfo = new AchievementCheckInfo();
			checkInfo.uID = reader.ReadInt32();
			checkInfo.level = 0;
			checkInfo.count = reader.ReadInt32();           

            return Result.OK;
        }

        // 경매장 초기정보 리스트(ID, 기본가 등등)
        static public Result OnSend_R_AUCTION_INITIAL_LIST()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_INITIAL_LIST))
            {
                WaitingUI.Active(true);

                PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_INITIAL_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
                if (!writer.SendPacketEx(false))
                {
                    return Result.Failed;
                }

                return Result.OK;
			}

            return Result.Locked;
        }
        static public Result OnRecv_A_AUCTION_INITIAL_LIST(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_INITIAL_LIST);
            WaitingUI.Active(false);

            // The stored ID list is cleared before reading, so it always reflects only the latest
            // reply.
            auctionMgr.recruitInfo.lstPlayerID.Clear();

            // The count is a single byte widened to int, and each ID that follows is an Int32.
            int totalcount = reader.ReadByte();
            for (int i = 0; i < totalcount; i++)
            {
                auctionMgr.recruitInfo.lstPlayerID.Add(reader.ReadInt32());                
            }

            return Result.OK;
        }
        // 경매장 기본가 정보 갱신
        static public Result OnSend_R_AUCTION_BASEPRICE(List<int> lstPlayerID)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_BASEPRICE))
            {
                WaitingUI.Active(true);

                PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_BASEPRICE, PACKET_ENCRYPT_TYPE.pET_NONE);
                // The count byte is followed by one Int32 per player ID, mirroring the layout read
                // by the initial-list reply.
                writer.Serialize((byte)(lstPlayerID.Count));
                for (int i = 0; i < lstPlayerID.Count; i++)
                {
                    writer.Serialize(lstPlayerID[i]);
                }

                // Failed is returned without releasing the lock, which stays taken until
                // Packet.Unlock is called for this protocol.
                if (!writer.SendPacketEx(false))
                {
                    return Result.Failed;
                }

                return Result.OK;
            }

            return Result.Locked;
        }
    }
}
