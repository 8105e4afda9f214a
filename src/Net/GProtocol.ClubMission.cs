/*
 * Sends the club mission requests (mission info, daily reward claim, weekly reward claim) and
 * turns their answers into club state. Every send takes its protocol's packet lock and shows the
 * waiting UI. The matching receive releases that same lock and hides the UI, so a second request
 * of one kind returns Locked until its answer comes back. The info answer rebuilds the mission
 * lists and timers in clubMgr.mission. Both reward answers go through one shared reader, which
 * fills three parallel lists and then applies exp, level, point and money to the club.
 */
using System.Collections.Generic;
using Club;

namespace Net
{
	public static partial class GProtocol
	{
		#region R_CLUB_MISSION_INFO(클럽 미션 정보)
		public static Result OnSend_R_CLUB_MISSION_INFO()
		{
			// Lock fails while a request of this type is still waiting for its answer. In that
			// case nothing is shown or sent.
			if (Packet.Lock(PROTOCOL_TYPE.R_CLUB_MISSION_INFO) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_MISSION_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			if (writer.SendPacketEx(false) == false)
				return Result.Failed;

			return Result.OK;
		}

		//	On success: the seconds left of the day and of the week, then the daily and the weekly
		//	missions, each its id, its progress and whether its reward was taken. Missions the
		//	tables do not know are left out.
		public static Result OnRecv_A_CLUB_MISSION_INFO(PacketRead reader)
		{
			// The unlock comes before the result byte is read, so a failed result also releases
			// the lock and hides the waiting UI.
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MISSION_INFO);
			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			if (result == 0)
			{
				Mission mission = clubMgr.mission;
				// New ExpireTimer objects replace the old ones before Active starts them with the
				// seconds read next.
				mission.dayTimer.expireTimer = new ExpireTimer();
				mission.weeklyTimer.expireTimer = new ExpireTimer();
				// The lists are cleared before adding, so a repeated info answer replaces the
				// missions instead of appending to them.
				mission.Clear();
				mission.dayTimer.Active(reader.ReadInt32());
				mission.weeklyTimer.Active(reader.ReadInt32());

				// The count is a single byte, so an answer carries at most 255 daily missions.
				byte dailyCount = reader.ReadByte();
				for (int i = 0; i < dailyCount; ++i)
				{
					Club.MissionDailyData data = new Club.MissionDailyData();
					data.uID = reader.ReadInt32();
					data.condition = reader.ReadInt32();
					data.btRecv = reader.ReadByte();
					// A mission that Setting rejects is skipped only after all three of its fields
					// are read, so the reader stays aligned for the next entry.
					if (data.Setting())
						mission.AddDaily(data);
				}

				byte weeklyCount = reader.ReadByte();
				for (int i = 0; i < weeklyCount; ++i)
				{
					MissionWeeklyData data = new MissionWeeklyData();
					data.uID = reader.ReadInt32();
					data.condition = reader.ReadInt32();
					data.btRecv = reader.ReadByte();
					if (data.Setting())
						mission.AddWeekly(data);
				}

				// Sorting runs once, after both lists are complete.
				mission.SortDailyMission();
				mission.SortWeeklyMission();
			}
			// A nonzero result byte goes back to the caller without touching any mission state.
			return new Result(result);
		}
		#endregion

		#region R_CLUB_MISSION_REWARD(클럽 일일 미션 보상)
		public static Result OnSend_R_CLUB_MISSION_REWARD(List<int> dailyUIDs)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_CLUB_MISSION_REWARD) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_MISSION_REWARD, PACKET_ENCRYPT_TYPE.pET_NONE);
			OnWrite_ClubMissionUIDs(writer, dailyUIDs);
			if (writer.SendPacketEx(false) == false)
				return Result.Failed;

			return Result.OK;
		}

		/// <summary>
		/// The out lists come from the shared reader and are never null, even when the result is a
		/// failure.
		/// </summary>
		public static Result OnResv_A_CLUB_MISSION_REWARD(PacketRead reader, out List<int> missionUIDs, out List<MissionReward> missions, out List<MissionReward> addMissions, out int exp, out int level)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MISSION_REWARD);
			WaitingUI.Active(false);

			return OnRead_ClubMissionReward(reader, out missionUIDs, out missions, out addMissions, out exp, out level);
		}
		#endregion

		#region R_CLUB_WEEKLY_MISSION_REWARD(클럽 주간 미션 보상)
		public static Result OnSend_R_CLUB_WEEKLY_MISSION_REWARD(List<int> weeklyUIDs)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_CLUB_WEEKLY_MISSION_REWARD) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_WEEKLY_MISSION_REWARD, PACKET_ENCRYPT_TYPE.pET_NONE);
			OnWrite_ClubMissionUIDs(writer, weeklyUIDs);
			if (writer.SendPacketEx(false) == false)
				return Result.Failed;

			return Result.OK;
		}

		public static Result OnResv_A_CLUB_WEEKLY_MISSION_REWARD(PacketRead reader, out List<int> missionUIDs, out List<MissionReward> missions, out List<MissionReward> addMissions, out int exp, out int level)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_WEEKLY_MISSION_REWARD);
			WaitingUI.Active(false);

			return OnRead_ClubMissionReward(reader, out missionUIDs, out missions, out addMissions, out exp, out level);
		}
		#endregion

		static void OnWrite_ClubMissionUIDs(PacketWriter writer, List<int> uIDs)
		{
			// A null list counts as empty, so only a zero count byte is written.
			int count = (uIDs != null) ? uIDs.Count : 0;
			// The count goes out as one byte, followed by four bytes per UID. For 3 UIDs the body
			// is 1 + 3×4 = 13 bytes.
			writer.Serialize((byte)count);
			for (int i = 0; i < count; ++i)
				writer.Serialize(uIDs[i]);
		}

		//	On success: each rewarded mission with its reward and its extra reward, then the club's
		//	exp and level, its point and the user's money. The lists run in step with missionUIDs.
		static Result OnRead_ClubMissionReward(PacketRead reader, out List<int> missionUIDs, out List<MissionReward> missions, out List<MissionReward> addMissions, out int exp, out int level)
		{
			// All outs are set before the result is read, so every return path leaves them
			// assigned.
			missionUIDs = new List<int>();
			missions = new List<MissionReward>();
			addMissions = new List<MissionReward>();
			exp = 0;
			level = 0;

			byte result = reader.ReadByte();
			if (result == 0)
			{
				byte count = reader.ReadByte();
				for (int i = 0; i < count; ++i)
				{
					// Each entry is a mission UID, then the reward item and count, then the extra
					// reward item and count: 20 bytes per entry. Index i is the same mission in
					// all three lists.
					missionUIDs.Add(reader.ReadInt32());
					int itemUID = reader.ReadInt32();
					int itemCount = reader.ReadInt32();
					missions.Add(new MissionReward(itemUID, itemCount));
					int addItemUID = reader.ReadInt32();
					int addItemCount = reader.ReadInt32();
					addMissions.Add(new MissionReward(addItemUID, addItemCount));
				}

				exp = reader.ReadInt32();
				// The level arrives as one byte and is widened to int for the out parameter.
				level = reader.ReadByte();
				// The exp read is added to the club's current exp rather than replacing it. For
				// example, clubExp 1200 with exp 300 gives SetExp(1500).
				clubMgr.clubBase.SetExp(clubMgr.clubBase.clubExp + exp);
				clubMgr.clubBase.level = (byte)level;
				// The point total is replaced outright with the 8-byte value. Money is read after
				// it, so the two reads must stay in this order.
				clubMgr.clubBase.clubPoint = reader.ReadInt64();
				OnRead_ClubUserMoney(reader);
			}
			return new Result(result);
		}
	}
}
