/*
 * Handles the team-creation reply and the team-name check request and reply. Each reply releases
 * its request lock and hides the waiting UI before reading its single result byte. On a successful
 * creation, four lobby load protocols are locked, and the raw code is returned either way.
 */
using UnityEngine;

namespace Net
{
	public static partial class GProtocol
	{
		#region R_TEAM_CREATE(팀 생성), R_TEAMNAME_CHECK(팀 이름 확인)
		//	팀 생성: on success the server sends the lobby loads again, less E_LOAD_CLUBINFO.
		public static Result OnRecv_A_TEAM_CREATE(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TEAM_CREATE);
			WaitingUI.Active(false);

			byte code = reader.ReadByte();
			Debug.LogWarningFormat("[Recv] TEAM_CREATE : {0}", code);
			if (code == 0)
			{
				// Each of these four load protocols is marked as pending on success; the return
				// values of these Lock calls are not checked.
				Packet.Lock(PROTOCOL_TYPE.E_LOAD_GAMEINFO);
				Packet.Lock(PROTOCOL_TYPE.E_LOAD_CARDINFO);
				Packet.Lock(PROTOCOL_TYPE.E_LOAD_CARDINFO_EX);
				Packet.Lock(PROTOCOL_TYPE.E_LOAD_ITEMINFO);
			}
			return new Result((int)code);
		}

		//	팀 이름 확인
		public static Result OnSend_R_TEAMNAME_CHECK(string teamName)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_TEAMNAME_CHECK) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			// The encrypt type is given explicitly as pET_NONE, unlike requests built with the
			// default.
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAMNAME_CHECK, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(teamName);
			if (writer.SendPacketEx() == false)
				return Result.Failed;

			return Result.OK;
		}

		//	0: the name is free; 1 to 3: refused (the caller shows why).
		public static Result OnRecv_A_TEAMNAME_CHECK(PacketRead reader)
		{
			// The unlock happens before the code is read, so any reply releases the lock.
			Packet.Unlock(PROTOCOL_TYPE.R_TEAMNAME_CHECK);
			WaitingUI.Active(false);

			byte code = reader.ReadByte();
			return new Result((int)code);
		}
		#endregion
	}
}
