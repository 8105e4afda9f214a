/*
 * Club network handlers come in pairs. Each OnSend_R_* locks its protocol type with Packet.Lock,
 * shows WaitingUI, builds the packet through the network manager and sends it. The matching
 * OnRecv_A_* unlocks the same type, hides WaitingUI, reads a leading result byte, and parses
 * further fields only for the codes it handles. Received data either updates shared clubMgr state
 * (members, clubBase counts, waitingUsers, joinRecvCount) or goes back to the caller through ref
 * or out parameters. Fields must be read in exactly the order the server wrote them, because the
 * reader is sequential.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Net
{
	public static partial class GProtocol
	{
		public static Result OnRecv_A_CLUB_MEMBER_INFO(PacketRead reader, ref MemberWeeklyInfos infos)
		{
			// Unlocking first lets the next request of this type go out whatever result code
			// arrives.
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MEMBER_INFO);
			WaitingUI.Active(false);

			// Only codes 0 and 2 carry a payload. For any other code, infos is left as the caller
			// passed it.
			byte rt = reader.ReadByte();

			if (rt == 0)
			{
				//주차 정보
				int dataCount = reader.ReadInt32();
				byte targetFriend = reader.ReadByte();
				int userGUI = reader.ReadInt32();

				// These values are read and discarded only to move the reader past them to the
				// week count. Dropping any one of them would misalign every later field.
				reader.ReadByte();
				reader.ReadString();
				reader.ReadByte();
				reader.ReadByte();
				reader.ReadByte();
				reader.ReadInt64();
				reader.ReadInt32();
				reader.ReadInt32();

				// This replaces the caller's object. Its capacity comes from dataCount, while the
				// loop below is bounded by weekCount.
				infos = new MemberWeeklyInfos(dataCount);

				// If the member is not in the local list, the received friend flag is dropped and
				// infos.user stays unset.
				Club.User user = clubMgr.members.Find(userGUI);

				if (user != null)
				{
					user.btFriend = targetFriend;
					infos.user = user;
				}

				byte weekCount = reader.ReadByte(); //최대 몇 주까지 보낼것인지

				// Each week record is 24 bytes in order: two Int32 values, then two Int64 values.
				for (int i = 0; i < weekCount; ++i)
				{
					MemberWeeklyInfo info = new MemberWeeklyInfo();

					info.dateIndex = reader.ReadInt32();
					info.weekNo = reader.ReadInt32();
					info.accExp = reader.ReadInt64();
					info.donate = reader.ReadInt64();

					infos.AddData(info);
				}
			}
			else if (rt == 2)
			{
				// 추방
				int kickedUser = reader.ReadInt32();

				clubMgr.members.Remove(kickedUser);

				// The count is recomputed from the list length rather than decremented, so it
				// matches the list even if the kicked user was not held locally.
				clubMgr.clubBase.curMemberCnt = (uint)clubMgr.members.length;
			}
            return new Result(rt);
		}

		public static Result OnSend_R_CLUB_MEMBER_SYNC()
		{
			// Lock returns false while a request of this type is still pending. In that case the
			// method returns Locked before showing the waiting UI.
			if (Packet.Lock(PROTOCOL_TYPE.R_CLUB_MEMBER_SYNC) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_MEMBER_SYNC, PACKET_ENCRYPT_TYPE.pET_NONE);
			if (writer.SendPacketEx(false) == false)
				return Result.Failed;
				
			return Result.OK;
		}

		public static Result OnRecv_A_CLUB_MEMBER_SYNC(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MEMBER_SYNC);
			WaitingUI.Active(false);
			
			byte result = reader.ReadByte();
			if (result == 0)
			{
				// The count is a single byte, so a reply holds at most 255 members.
				byte memberCount = reader.ReadByte();
				List<int> syncUsers = new List<int>(memberCount);

				for (int i = 0; i < memberCount; ++i)
				{
					int memberIndex = reader.ReadInt32();
					byte memberLevel = reader.ReadByte();
					
					// Only members already held locally get their level updated. Every index is
					// still recorded below.
					Club.User findMember = clubMgr.members.Find(memberIndex);

					if (findMember != null) 
					{
						findMember.authLevel = (ClubMemberLevel)memberLevel;
					}

					syncUsers.Add(memberIndex);
				}

				// syncUsers holds every index the server sent, whether found locally or not. It is
				// passed to Clean only after the whole list is read.
				clubMgr.members.Clean(syncUsers);

				// The average is taken after Clean, so it reflects the synced membership.
				clubMgr.clubBase.teampower = clubMgr.members.CalcAvgTeamPower();
			}

			return new Result(result);
		}

		public static Result OnSend_R_CLUB_JOIN_SEND_INFO()
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_CLUB_JOIN_SEND_INFO) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_JOIN_SEND_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			if (writer.SendPacketEx(false) == false)
				return Result.Failed;

			return Result.OK;
		}

		public static Result OnRecv_A_CLUB_JOIN_SEND_INFO(PacketRead reader, out SearchResultInfo resultInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_JOIN_SEND_INFO);
			WaitingUI.Active(false);
			byte result = reader.ReadByte();
			// On any nonzero code resultInfo is null, so callers must check the result before
			// using it.
			if (result != 0)
			{
				resultInfo = null;
				return new Result(result);
			}
			resultInfo = new SearchResultInfo();
			resultInfo.joinSendCount = reader.ReadByte();
			resultInfo.inviteColunt = reader.ReadByte();

			byte length = reader.ReadByte();
			resultInfo.lstSearch = new List<Club.ClubSearch>(length);
			for (int i = 0; i < length; i++)
			{
				Club.ClubSearch search = new Club.ClubSearch(null);
				if (search != null)
				{
					// clubBase is filled through ref, so the null check below tests what this read
					// produced.
					OnRead_ClubDetail(reader, ref search.clubBase);
					search.isWait = true;
					// Buffs are initialised only when a club detail was read. The five Int32 buff
					// values are consumed either way, which keeps the next entry aligned.
					if (search.clubBase != null)
						search.buffs.Initialize(search.clubBase.level);
					for (int count = 0; count < 5; count++)
					{
						search.buffs.Equip(count, reader.ReadInt32());
					}
					resultInfo.lstSearch.Add(search);
				}
			}

			return new Result(result, 1001);
		}


		public static Result OnSend_R_CLUB_JOIN_SEND_CANCEL(int clubKey)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_CLUB_JOIN_SEND_CANCEL) == false)
				return Result.Locked;

			WaitingUI.Active(true);
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_JOIN_SEND_CANCEL, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(clubKey);
			if (writer.SendPacketEx(false) == false)
				return Result.Failed;
			return Result.OK;
		}

		public static Result OnRecv_A_CLUB_JOIN_SEND_CANCEL(PacketRead reader, out int clubKey)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_JOIN_SEND_CANCEL);
			WaitingUI.Active(false);
			byte result = reader.ReadByte();
			// clubKey is read whatever the result, so every reply carries it.
			clubKey = reader.ReadInt32();
			return new Result(result);
		}

		public static Result OnSend_R_CLUB_JOIN_RECV_INFO(byte authLevel, byte pageNO)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_INFO) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(authLevel);
			writer.Serialize(pageNO);
			if (writer.SendPacketEx(false) == false)
				return Result.Failed;

			return Result.OK;
		}

		public static Result OnRecv_A_CLUB_JOIN_RECV_INFO(PacketRead reader, out byte pageNO)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_INFO);
			WaitingUI.Active(false);

			byte result = reader.ReadByte();

			if (result == 0)
			{
				// The page number comes back from the server, not from the request.
				pageNO = reader.ReadByte();

				int userCount = reader.ReadByte();

				// The list is cleared first, so it holds only the page just received.
				clubMgr.waitingUsers.Clear();

				for (int i = 0; i < userCount; ++i)
				{
					Club.User user = new Club.User();

					user.userKey = reader.ReadInt32();
					user.divisionNo = reader.ReadByte();
					user.userName = reader.ReadString();
					user.nationNO = reader.ReadByte();
					user.teamNO = reader.ReadByte();
					user.teamPower = reader.ReadInt32();
					user.introduce = reader.ReadString();

					clubMgr.waitingUsers.Add(user);
				}

				// The pending-request total follows the user list in the packet.
				clubMgr.joinRecvCount = reader.ReadByte();
			}
			else
			{
				pageNO = 0;
			}

			return new Result(result);
		}

		public static Result OnSend_R_CLUB_JOIN_RECV_CONFIRM(int userKey, byte authLevel)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_CONFIRM) == false)
				return Result.Locked;

			WaitingUI.Active(true);
			PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_CONFIRM, PACKET_ENCRYPT_TYPE.pET_NONE);

			writer.Serialize(userKey);
			writer.Serialize(authLevel);

			if (writer.SendPacketEx(false) == false)
				return Result.Failed;

			return Result.OK;
		}

		public static Result OnRecv_A_CLUB_JOIN_RECV_CONFIRM(PacketRead reader, out int JoinUserIndex)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_CONFIRM);
			WaitingUI.Active(false);

			byte result = reader.ReadByte();

			// userKey comes before any branch because every reply includes it.
			int userKey = reader.ReadInt32();

			if (result == 0)
			{
				Club.User user = new Club.User();

				user.userKey = userKey;
				user.userName = reader.ReadString();
				user.teamNO = reader.ReadByte();
				user.nationNO = reader.ReadByte();
				user.authLevel = (ClubMemberLevel)reader.ReadByte();

				clubMgr.userClub.members.Add(user);
				clubMgr.clubBase.curMemberCnt = (uint)clubMgr.members.length;

				clubMgr.waitingUsers.Remove(userKey);

				// Mathf.Max clamps at zero. For example, a count of 0 stays 0 instead of becoming
				// -1.
				clubMgr.joinRecvCount = Mathf.Max(0, clubMgr.joinRecvCount-1);

				user.weekEXP = 0;
				JoinUserIndex = user.userKey;

			}
			else if(result == 6)
			{
				// Code 6 also takes the user off the waiting list and lowers the count, but no
				// member is added and JoinUserIndex is 0.
				clubMgr.waitingUsers.Remove(userKey);

				clubMgr.joinRecvCount = Mathf.Max(0, clubMgr.joinRecvCount-1);

                JoinUserIndex = 0;
			}
			else
			{
                JoinUserIndex = 0;
			}

			return new Result(result);
 		}

        public static Result OnSend_R_CLUB_JOIN_RECV_DENY(List<int> userKeys, byte authLevel)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_DENY) == false)
				return Result.Locked;

			WaitingUI.Active(true);
			PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_DENY, PACKET_ENCRYPT_TYPE.pET_NONE);
			
			// The count byte is written first, then each key, then authLevel, in the order the
			// reply side expects.
			writer.Serialize((byte)userKeys.Count);
            for (int i = 0; i < userKeys.Count; ++i)
            {
			    writer.Serialize(userKeys[i]);
            }

			writer.Serialize(authLevel);

			if (writer.SendPacketEx(false) == false)
				return Result.Failed;

			return Result.OK;
		}

		public static Result OnRecv_A_CLUB_JOIN_RECV_DENY(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_DENY);
			WaitingUI.Active(false);

			byte result = reader.ReadByte();

			// Codes 0, 2 and 6 all carry the list of processed keys. Other codes read nothing
			// more.
			if (result == 0 || result == 2 || result == 6)
			{
				int deny_size = reader.ReadByte();
                for (int i = 0; i < deny_size; ++i)
                {
					int userKey = reader.ReadInt32();

					clubMgr.waitingUsers.Remove(userKey);
                }
				// The count is lowered by the whole batch and clamped. For example, a count of 2
				// with 3 keys gives 0.
				clubMgr.joinRecvCount = Mathf.Max(0, clubMgr.joinRecvCount- deny_size);
			}

			return new Result(result);
		}

		public static Result OnSend_R_CLUB_INVITE_SEND(string friendName)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_CLUB_INVITE_SEND) == false)
				return Result.Locked;

			WaitingUI.Active(true);
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_INVITE_SEND, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(friendName);
			if (writer.SendPacketEx(false) == false)
				return Result.Failed;
			return Result.OK;
		}

		public static Result OnRecv_A_CLUB_INVITE_SEND(PacketRead reader, out string friendName)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_INVITE_SEND);
			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			// friendName stays null unless the result is 0.
			friendName = null;

			if (result == 0) 
			{
				friendName = reader.ReadString();
			}
			return new Result(result);
		}
	}
}
