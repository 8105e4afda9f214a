/*
 * Sends club requests (attendance, donations, ranking, info change, level-up, invites, battle
 * info) and reads the server's answers. Each request locks its protocol type and shows the waiting
 * overlay. The matching OnRecv handler unlocks and hides it before reading, so sending the same
 * type again returns Locked until the answer arrives. Every answer starts with a one-byte result
 * code, and fields follow only on the codes that handler accepts. Several answers write straight
 * into clubMgr.clubBase and into the user's balances through OnRead_ClubUserMoney.
 */
using System.Collections.Generic;
using Club;

namespace Net
{
	public static partial class GProtocol
	{
		//	The user's money after a club request: -1 leaves a balance as it is.
		static void OnRead_ClubUserMoney(PacketRead reader)
		{
			// Point comes before cash on the wire, and the fields carry no tags, so this read
			// order must match the server.
			long point = reader.ReadInt64();
			long cash = reader.ReadInt64();
			// Runs before either balance changes, even when both values are -1.
			userBase.InitPrevExchange();

			// Example: point 5000 with cash -1 changes only the point balance.
			if (cash != -1)
				userBase.Cash_Change(cash);

			if (point != -1)
				userBase.Point_Change(point);
		}

		#region R_CLUB_ATTENDANCE_RECV(클럽 출석 체크)
		public static Result OnSend_R_CLUB_ATTENDANCE_RECV()
		{
			// Uses the PROTOCOL_TYPE_CX enum and the PacketEx overload without an encryption
			// argument, unlike the other requests here.
			if (Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_ATTENDANCE_RECV) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_ATTENDANCE_RECV);
			// Result.OK only means the packet went out; the outcome arrives in
			// OnRecv_A_CLUB_ATTENDANCE_RECV.
			if (writer.SendPacketEx(false) == false)
				return Result.Failed;

			return Result.OK;
		}

		//	On success: the day's check-in number, the server's date, the club's point and exp, the user's money.
		public static Result OnRecv_A_CLUB_ATTENDANCE_RECV(PacketRead reader, out int checkInSeq, out int serverDate)
		{
			// Unlocks first so the request can be sent again whatever the result code.
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_ATTENDANCE_RECV);
			WaitingUI.Active(false);

			// Both outputs are zeroed so they are assigned even on a failure code.
			checkInSeq = 0;
			serverDate = 0;
			byte result = reader.ReadByte();
			if (result == 0)
			{
				checkInSeq = reader.ReadInt32();
				serverDate = reader.ReadInt32();
				// The club's point and exp are replaced with the server's totals, not added to.
				clubMgr.clubBase.clubPoint = reader.ReadInt64();
				clubMgr.clubBase.SetExp(reader.ReadInt64());
				// Must come last, because the money fields follow the exp on the wire.
				OnRead_ClubUserMoney(reader);
			}
			return new Result(result);
		}
		#endregion

		#region R_CLUB_ATTENDANCE_INFO(클럽 출석 현황)
		public static Result OnSend_R_CLUB_ATTENDANCE_INFO()
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_CLUB_ATTENDANCE_INFO) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_ATTENDANCE_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			if (writer.SendPacketEx(false) == false)
				return Result.Failed;

			return Result.OK;
		}

		//	The check-in numbers the club's members have made today.
		public static Result OnRecv_A_CLUB_ATTENDANCE_INFO(PacketRead reader, out List<int> lstCheckInSeq)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_ATTENDANCE_INFO);
			WaitingUI.Active(false);

			lstCheckInSeq = new List<int>();
			// The list is empty on a failure code or when the count byte is 0; a one-byte count
			// limits it to 255 entries.
			byte result = reader.ReadByte();
			if (result == 0)
			{
				byte count = reader.ReadByte();
				for (int i = 0; i < count; ++i)
					lstCheckInSeq.Add(reader.ReadInt32());
			}
			return new Result(result);
		}
		#endregion

		#region R_CLUB_MONEY_DONATE_INFO(클럽 기부 현황)
		public static Result OnSend_R_CLUB_MONEY_DONATE_INFO()
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_CLUB_MONEY_DONATE_INFO) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_MONEY_DONATE_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			if (writer.SendPacketEx(false) == false)
				return Result.Failed;

			return Result.OK;
		}

		//	The club's totals and the user's own donations, then each member with what he gave.
		public static Result OnRecv_A_CLUB_MONEY_DONATE_INFO(PacketRead reader, out ClubDonateInfo rewardInfo, out List<Club.User> clubmemberList)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MONEY_DONATE_INFO);
			WaitingUI.Active(false);

			// Both outputs stay null on any nonzero code, so callers must check the result before
			// using them.
			rewardInfo = null;
			clubmemberList = null;
			byte result = reader.ReadByte();
			if (result != 0)
				return new Result(result);

			rewardInfo = new ClubDonateInfo();
			// The accumulated totals are 64-bit and the daily amounts 32-bit; the reads must keep
			// this width and order.
			rewardInfo.clubMoney = reader.ReadInt64();
			rewardInfo.clubExp = reader.ReadInt64();
			rewardInfo.donateAccPoint = reader.ReadInt64();
			rewardInfo.donateAccCash = reader.ReadInt64();
			rewardInfo.donateDailyPoint = reader.ReadInt32();
			rewardInfo.donateDailyCash = reader.ReadInt32();

			byte count = reader.ReadByte();
			clubmemberList = new List<Club.User>(count);
			for (int i = 0; i < count; ++i)
			{
				Club.User user = new Club.User();
				// Member lines carry no club key, so each one is stamped with the current club's
				// key.
				user.clubKey = clubMgr.clubBase.clubKey;
				user.userKey = reader.ReadInt32();
				user.userName = reader.ReadString();
				user.teamNO = reader.ReadByte();
				user.authLevel = (ClubMemberLevel)reader.ReadByte();
				user.weekEXP = reader.ReadInt64();
				user.accExp = reader.ReadInt64();
				clubmemberList.Add(user);
			}
			return new Result(result);
		}
		#endregion

		#region R_CLUB_MONEY_DONATE(클럽 기부)
		public static Result OnSend_R_CLUB_MONEY_DONATE(int usePoint, int useCash, int changeCP, int changeExp)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_CLUB_MONEY_DONATE) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_MONEY_DONATE, PACKET_ENCRYPT_TYPE.pET_NONE);
			// All four values are sent as 32-bit integers in this order.
			writer.Serialize(usePoint);
			writer.Serialize(useCash);
			writer.Serialize(changeCP);
			writer.Serialize(changeExp);
			if (writer.SendPacketEx(false) == false)
				return Result.Failed;

			return Result.OK;
		}

		//	What was given and what the club got for it, then the club's new point and exp and the user's money.
		public static Result OnRecv_A_CLUB_MONEY_DONATE(PacketRead reader, out ClubDonateRewardInfo donateResult)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MONEY_DONATE);
			WaitingUI.Active(false);

			// The output is allocated even on failure, with its fields left at their defaults.
			donateResult = new ClubDonateRewardInfo();
			byte result = reader.ReadByte();
			if (result == 0)
			{
				donateResult.usePoint = reader.ReadInt32();
				donateResult.useCash = reader.ReadInt32();
				donateResult.rewardClubPoint = reader.ReadInt32();
				donateResult.rewardClubExp = reader.ReadInt32();
				clubMgr.clubBase.clubPoint = reader.ReadInt64();
				clubMgr.clubBase.SetExp(reader.ReadInt64());
				OnRead_ClubUserMoney(reader);
			}
			return new Result(result);
		}
		#endregion

		#region R_CLUB_TOP_RANK(클럽 랭킹)
		public static Result OnSend_R_CLUB_TOP_RANK(byte pageNO)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_CLUB_TOP_RANK) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_TOP_RANK, PACKET_ENCRYPT_TYPE.pET_NONE);
			// pageNO is one byte, so only pages 0 to 255 can be requested.
			writer.Serialize(pageNO);
			if (writer.SendPacketEx(false) == false)
				return Result.Failed;

			return Result.OK;
		}

		//	Codes 0 and 1 (the last page) carry the user's club rank and a page of clubs.
		public static Result OnRecv_A_CLUB_TOP_RANK(PacketRead reader, out Top100Info rankInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_TOP_RANK);
			WaitingUI.Active(false);

			rankInfo = null;
			byte result = reader.ReadByte();
			// Any code above 1 leaves rankInfo null.
			if (result <= 1)
			{
				rankInfo = new Top100Info();
				rankInfo.myClubRanking = reader.ReadInt32();

				byte count = reader.ReadByte();
				rankInfo.lstRank = new List<ClubRank>(count);
				for (int i = 0; i < count; ++i)
				{
					// Each club's detail is read into rank.clubBase by reference, and its previous
					// rank follows as a 32-bit value.
					ClubRank rank = new ClubRank(null);
					OnRead_ClubDetail(reader, ref rank.clubBase);
					rank.prevRank = reader.ReadInt32();
					rankInfo.lstRank.Add(rank);
				}
			}
			return new Result(result);
		}
		#endregion

		#region R_CLUB_INFO_CHANGE(클럽 정보 변경)
		public static Result OnSend_R_CLUB_INFO_CHANGE(int memberLevel, string clubName, string clubDesc, int emblemKey, int joinType, int accessType, byte nationID)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_CLUB_INFO_CHANGE) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_INFO_CHANGE, PACKET_ENCRYPT_TYPE.pET_NONE);
			// Only the low byte of memberLevel, joinType and accessType is sent.
			writer.Serialize((byte)memberLevel);
			writer.Serialize(clubName);
			writer.Serialize(clubDesc);
			writer.Serialize(emblemKey);
			writer.Serialize((byte)joinType);
			writer.Serialize((byte)accessType);
			writer.Serialize(nationID);
			if (writer.SendPacketEx(false) == false)
				return Result.Failed;

			return Result.OK;
		}

		//	On success: whether the name and the notice were refused (nonzero), the club as it now
		//	stands and the user's money (a new name costs).
		public static Result OnRecv_A_CLUB_INFO_CHANGE(PacketRead reader, ref int nameResult, ref int notiResult)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_INFO_CHANGE);
			WaitingUI.Active(false);

			// nameResult and notiResult are written only on a zero code; otherwise they keep the
			// values the caller passed in.
			byte result = reader.ReadByte();
			if (result == 0)
			{
				nameResult = reader.ReadByte();
				notiResult = reader.ReadByte();
				// Reads into clubMgr.userClub.clubBase, while the other handlers here write to
				// clubMgr.clubBase.
				OnRead_ClubDetail(reader, ref clubMgr.userClub.clubBase);
				OnRead_ClubUserMoney(reader);
			}
			return new Result(result);
		}
		#endregion

		#region R_CLUB_LEVELUP(클럽 레벨업)
		public static Result OnSend_R_CLUB_LEVELUP(byte clubLevel)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_CLUB_LEVELUP) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_LEVELUP, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(clubLevel);
			if (writer.SendPacketEx(false) == false)
				return Result.Failed;

			return Result.OK;
		}

		//	On success: the new level, the member cap it gives and the club point left after paying for it.
		public static Result OnRecv_A_CLUB_LEVELUP(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_LEVELUP);
			WaitingUI.Active(false);

			// The caller gets only the code; the new level, cap and point have to be read back
			// from clubMgr.clubBase.
			byte result = reader.ReadByte();
			if (result == 0)
			{
				clubMgr.clubBase.level = reader.ReadByte();
				clubMgr.clubBase.maxMemberCnt = reader.ReadByte();
				clubMgr.clubBase.clubPoint = reader.ReadInt64();
			}
			return new Result(result);
		}
		#endregion

		#region R_CLUB_INVITE_RECV_INFO(받은 초대 리스트)
		public static Result OnSend_R_CLUB_INVITE_RECV_INFO()
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_CLUB_INVITE_RECV_INFO) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_INVITE_RECV_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			if (writer.SendPacketEx(false) == false)
				return Result.Failed;

			return Result.OK;
		}

		//	The clubs that invited the user, each with its five buffs, as the join list reads them.
		public static Result OnRecv_A_CLUB_INVITE_RECV_INFO(PacketRead reader, out SearchResultInfo resultInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_INVITE_RECV_INFO);
			WaitingUI.Active(false);

			resultInfo = null;
			byte result = reader.ReadByte();
			if (result != 0)
				return new Result(result);

			resultInfo = new SearchResultInfo();
			// The two counters come before the byte that gives the list length.
			resultInfo.joinSendCount = reader.ReadByte();
			resultInfo.inviteColunt = reader.ReadByte();

			byte length = reader.ReadByte();
			resultInfo.lstSearch = new List<ClubSearch>(length);
			for (int i = 0; i < length; i++)
			{
				ClubSearch search = new ClubSearch(null);
				OnRead_ClubDetail(reader, ref search.clubBase);
				// Buffs are initialized with the club's level, so the detail must be read first to
				// supply that level.
				search.buffs.Initialize(search.clubBase.level);
				// Exactly five 32-bit buff ids follow each club, whatever its level.
				for (int count = 0; count < 5; count++)
					search.buffs.Equip(count, reader.ReadInt32());
				resultInfo.lstSearch.Add(search);
			}
			return new Result(result);
		}
		#endregion

		#region R_CLUB_BATTLE_INFO(클럽전 정보)
		public static Result OnSend_R_CLUB_BATTLE_INFO(int clubKey)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_CLUB_BATTLE_INFO) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_BATTLE_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(clubKey);
			if (writer.SendPacketEx(false) == false)
				return Result.Failed;

			return Result.OK;
		}
		#endregion

		#region E_CLUB_MISSION_CHECK(클럽 미션 진행)
		//	A club mission moved on: its id and its new progress.
		public static Result OnRecv_E_CLUB_MISSION_CHECK(PacketRead reader, ref int eventID)
		{
			// This event arrives unrequested, so it neither unlocks anything nor hides the waiting
			// overlay.
			byte result = reader.ReadByte();
			if (result == 0)
			{
				// eventID is written only on a zero code; otherwise the ref argument keeps the
				// caller's value.
				eventID = reader.ReadInt32();
				int condition = reader.ReadInt32();
				// The id is looked up in both the daily and the weekly list and every match is
				// updated; an id found in neither changes nothing.
				foreach (IMission mission in clubMgr.mission.lstDailyMission)
				{
					if (mission.uID == eventID)
					{
						mission.condition = condition;
						// The new condition is stored before RefreshState, which receives the
						// mission's current received flag.
						mission.RefreshState(mission.isRecv);
					}
				}
				foreach (IMission mission in clubMgr.mission.lstWeeklyMisiion)
				{
					if (mission.uID == eventID)
					{
						mission.condition = condition;
						mission.RefreshState(mission.isRecv);
					}
				}
			}
			return new Result(result);
		}
		#endregion
	}
}
