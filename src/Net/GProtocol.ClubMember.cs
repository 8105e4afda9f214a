/*
 * Sends the club-member requests (member list, quit, expel, grade change, buffs) and reads their
 * answers, keeping clubMgr's members, member count, own entry and buffs in step with the server.
 * Each request locks its protocol type and raises the waiting overlay, and the matching handler
 * unlocks and lowers it before reading a one-byte result code. Only the member-list answer
 * rebuilds clubMgr.members; expel and grade changes edit the entries already held.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Net
{
	public static partial class GProtocol
	{
		#region R_CLUB_MEMBER_LIST(클럽 멤버 리스트)
		public static Result OnSend_R_CLUB_MEMBER_LIST(int clubKey)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_CLUB_MEMBER_LIST) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_MEMBER_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
			// Any club's key can be sent; the answer names which club the list belongs to.
			writer.Serialize(clubKey);
			if (writer.SendPacketEx(false) == false)
				return Result.Failed;

			return Result.OK;
		}

		public static Result OnRecv_A_CLUB_MEMBER_LIST(PacketRead reader, out MemberListInfo memberInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MEMBER_LIST);
			WaitingUI.Active(false);

			memberInfo = null;
			byte result = reader.ReadByte();
			if (result != 0)
				return new Result(result);

			memberInfo = new MemberListInfo();
			memberInfo.clubKey = reader.ReadInt32();

			byte count = reader.ReadByte();
			// The capacity comes from the count byte, so at most 255 members are read.
			memberInfo.users = new List<Club.User>(count);
			for (int i = 0; i < count; ++i)
			{
				Club.User user = new Club.User();
				user.clubKey = memberInfo.clubKey;
				user.userKey = reader.ReadInt32();
				user.userName = reader.ReadString();
				user.nationNO = reader.ReadByte();
				user.teamNO = reader.ReadByte();
				user.divisionNo = reader.ReadByte();
				user.teamPower = reader.ReadInt32();
				user.authLevel = (ClubMemberLevel)reader.ReadByte();
				// Any nonzero byte counts as logged in.
				user.isLogin = reader.ReadByte() != 0;
				memberInfo.users.Add(user);
			}

			// The list of the player's own club is the club's members; the player's own line gives the grade.
			if (clubMgr.clubBase != null && clubMgr.clubBase.clubKey == memberInfo.clubKey)
			{
				// Clearing before refilling drops members who have left. A list for another club
				// leaves clubMgr untouched.
				clubMgr.members.Clear();
				foreach (Club.User user in memberInfo.users)
				{
					clubMgr.members.Add(user);
					// If the user's own key is not in the list, myMemberInfo keeps its previous
					// value.
					if (user.userKey == userBase.nUserKey)
						clubMgr.myMemberInfo = user;
				}
				// The stored count is overwritten with the number of members actually received.
				clubMgr.clubBase.curMemberCnt = (uint)clubMgr.members.length;
			}
			return new Result(result);
		}
		#endregion

		#region R_CLUB_QUIT(클럽 탈퇴)
		public static Result OnSend_R_CLUB_QUIT()
		{
			if (Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_QUIT) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_QUIT);
			if (writer.SendPacketEx(false) == false)
				return Result.Failed;

			return Result.OK;
		}

		public static Result OnRecv_A_CLUB_QUIT(PacketRead reader, out int clubKey)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_QUIT);
			WaitingUI.Active(false);

			// clubKey stays 0 on any failure code, so callers must check the result before using
			// it.
			clubKey = 0;
			byte result = reader.ReadByte();
			if (result == 0)
				clubKey = reader.ReadInt32();
			return new Result(result);
		}
		#endregion

		#region R_CLUB_MEMBER_EXPEL(클럽 강퇴)
		public static Result OnSned_R_CLUB_MEMBER_EXPEL(int userKey, byte myAuthLevel)
		{
			if (Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_MEMBER_EXPEL) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_MEMBER_EXPEL);
			writer.Serialize(userKey);
			// The sender's own grade is written after the target's key.
			writer.Serialize(myAuthLevel);
			if (writer.SendPacketEx(false) == false)
				return Result.Failed;

			return Result.OK;
		}

		//	On success the expelled member leaves the local list.
		public static Result OnRecv_A_CLUB_MEMBER_EXPEL(PacketRead reader, out string nickName, out int userKey)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_MEMBER_EXPEL);
			WaitingUI.Active(false);

			nickName = string.Empty;
			userKey = 0;
			byte result = reader.ReadByte();
			if (result == 0)
			{
				userKey = reader.ReadInt32();
				nickName = reader.ReadString();
				// Removal is by user key, and the count is then reset to the list's length, so the
				// two stay equal.
				clubMgr.members.Remove(userKey);
				clubMgr.clubBase.curMemberCnt = (uint)clubMgr.members.length;
			}
			return new Result(result);
		}

		//	The user himself was expelled: the club it names is no longer his.
		public static Result OnRecv_E_CLUB_EXPELLED(PacketRead reader)
		{
			// Only the club key is read and logged as a warning. This event arrives unrequested,
			// so no lock or overlay is involved.
			int clubKey = reader.ReadInt32();
			Debug.LogWarningFormat("[Recv] E_CLUB_EXPELLED : {0}", clubKey);
			return Result.OK;
		}
		#endregion

		#region R_CLUB_MEMBER_LEVEL_CHANGE(클럽 계급 변경)
		public static Result OnSend_R_CLUB_MEMBER_LEVEL_CHANGE(byte myAuthLevel, int userKey, byte authLevel)
		{
			if (Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_MEMBER_LEVEL_CHANGE) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_MEMBER_LEVEL_CHANGE);
			// Here the sender's own grade is written before the target key, the opposite of the
			// expel request.
			writer.Serialize(myAuthLevel);
			writer.Serialize(userKey);
			writer.Serialize(authLevel);
			if (writer.SendPacketEx(false) == false)
				return Result.Failed;

			return Result.OK;
		}

		//	Codes 0 and 2 carry the member and his new level; 1 and 3 carry nothing.
		public static Result OnRecv_A_CLUB_MEMBER_LEVEL_CHANGE(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_MEMBER_LEVEL_CHANGE);
			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			if (result == 0 || result == 2)
			{
				int userKey = reader.ReadInt32();
				byte authLevel = reader.ReadByte();
				// A member missing from the local list is skipped silently, and the code is still
				// returned.
				Club.User user = clubMgr.members.Find(userKey);
				if (user != null)
					user.authLevel = (ClubMemberLevel)authLevel;
			}
			return new Result(result);
		}
		#endregion

		#region R_CLUB_BUFF_INFO(클럽 버프)
		public static Result OnSend_R_CLUB_BUFF_INFO()
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_CLUB_BUFF_INFO) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_BUFF_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			if (writer.SendPacketEx(false) == false)
				return Result.Failed;

			return Result.OK;
		}

		//	Five slots, each its buff and the seconds it has left.
		public static Result OnRecv_A_CLUB_BUFF_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_BUFF_INFO);
			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			if (result == 0)
			{
				for (int slot = 0; slot < 5; ++slot)
				{
					int buffID = reader.ReadInt32();
					int remainSec = reader.ReadInt32();
					clubMgr.buffs.Equip(slot, buffID, remainSec);
				}
				// These two calls run only after all five slots are equipped, so they see the
				// complete set.
				clubMgr.buffs.SetBuffEmptyList();
				clubMgr.buffs.SetBuffType();
			}
			return new Result(result);
		}
		#endregion
	}
}
