/*
 * Reports a finished tutorial and fetches the user's tutorial progress. Both answers feed
 * TutorialManager.ApplyComplete: the completion answer with one index, the info answer with a
 * counted list. Each send takes its packet lock and shows the waiting UI; the matching receive
 * releases both.
 */
namespace Net
{
	public static partial class GProtocol
	{
		#region R_TUTORIAL_COMPLETE(튜토리얼 완료)
		public static Result OnSend_R_TUTORIAL_COMPLETE(byte index)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_TUTORIAL_COMPLETE) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TUTORIAL_COMPLETE, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(index);
			if (writer.SendPacketEx() == false)
				return Result.Failed;

			return Result.OK;
		}

		//	On success the tutorial the server recorded counts as complete.
		public static Result OnRecv_A_TUTORIAL_COMPLETE(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TUTORIAL_COMPLETE);
			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			if (result == 0)
				Singleton<TutorialManager>.Inst.ApplyComplete(reader.ReadByte());
			return new Result(result);
		}
		#endregion

		#region R_TUTORIAL_USER_INFO(튜토리얼 진행 상황)
		public static Result OnSend_R_TUTORIAL_USER_INFO()
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_TUTORIAL_USER_INFO) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TUTORIAL_USER_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			if (writer.SendPacketEx() == false)
				return Result.Failed;

			return Result.OK;
		}

		//	The tutorials the user has completed, one byte each.
		public static Result OnRecv_A_TUTORIAL_USER_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TUTORIAL_USER_INFO);
			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			if (result == 0)
			{
				// With a count of zero nothing is applied. Completions applied earlier are not
				// cleared here.
				byte count = reader.ReadByte();
				for (int i = 0; i < count; ++i)
					Singleton<TutorialManager>.Inst.ApplyComplete(reader.ReadByte());
			}
			return new Result(result);
		}
		#endregion
	}
}
