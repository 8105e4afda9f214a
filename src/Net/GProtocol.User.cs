using System.Collections.Generic;

namespace Net
{
	public static partial class GProtocol
	{
		//	다른 유저의 라인업 보기
		public static Result OnSend_R_USER_LINEUP(int userKey, byte division)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_USER_LINEUP) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_USER_LINEUP, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(userKey);
			writer.Serialize(division);
			if (writer.SendPacketEx() == false)
				return Result.Failed;

			return Result.OK;
		}

		//	주간 시세 그래프
		public static Result OnSend_R_AUCTION_WEEKLY_GRAPH(int playerID, byte enchant, byte rank)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_AUCTION_WEEKLY_GRAPH) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_WEEKLY_GRAPH, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(playerID);
			writer.Serialize(enchant);
			writer.Serialize(rank);
			if (writer.SendPacketEx() == false)
				return Result.Failed;

			return Result.OK;
		}

		//	에이전트(드래프트) 갱신: the goods and the cards the user keeps from the redraw
		public static Result OnSend_R_AGENT_UPDATE(int goodsID, List<PlayerBase> protectCards)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_AGENT_UPDATE) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AGENT_UPDATE, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(goodsID);
			int count = (protectCards != null) ? protectCards.Count : 0;
			writer.Serialize((byte)count);
			for (int i = 0; i < count; ++i)
				writer.Serialize(protectCards[i].uniqueID);
			if (writer.SendPacketEx() == false)
				return Result.Failed;

			return Result.OK;
		}
	}
}
