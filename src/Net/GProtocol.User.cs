/*
 * Three request/reply pairs: another user's line-up, an auction card's weekly prices, and an agent
 * redraw. Each OnSend locks its protocol type, shows the waiting overlay and writes its fields in
 * wire order. The matching OnRecv unlocks the same type and hides the overlay before anything
 * else, so a failed reply also frees the request. Each OnRecv reads one result byte and reads the
 * payload only when that byte is 0.
 */
using System.Collections.Generic;

namespace Net
{
	public static partial class GProtocol
	{
		//	다른 유저의 라인업 보기
		public static Result OnSend_R_USER_LINEUP(int userKey, byte division)
		{
			// Lock returns false while a request of this type is still pending.
			// OnRecv_A_USER_LINEUP is the call that unlocks it.
			if (Packet.Lock(PROTOCOL_TYPE.R_USER_LINEUP) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_USER_LINEUP, PACKET_ENCRYPT_TYPE.pET_NONE);
			// The wire layout is a 4-byte key followed by one division byte.
			writer.Serialize(userKey);
			writer.Serialize(division);
			if (writer.SendPacketEx() == false)
				return Result.Failed;

			return Result.OK;
		}

		//	On success: whose line-up it is (the box that shows it reads the user's key and name).
		public static Result OnRecv_A_USER_LINEUP(PacketRead reader, out int userKey, out string userName)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_USER_LINEUP);
			WaitingUI.Active(false);

			// Out parameters must be set on every path, so a failed reply yields key 0 and an
			// empty name.
			userKey = 0;
			userName = string.Empty;
			byte result = reader.ReadByte();
			if (result == 0)
			{
				userKey = reader.ReadInt32();
				userName = reader.ReadString();
			}
			return new Result(result);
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

		//	The layout of A_AUCTION_WEEKLY_PRICE: the card, today's price, then the days before it.
		public static Result OnRecv_A_AUCTION_WEEKLY_GRAPH(PacketRead reader, out Auction.WeeklyPrice info)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_WEEKLY_GRAPH);
			WaitingUI.Active(false);

			info = new Auction.WeeklyPrice();
			byte result = reader.ReadByte();
			if (result == 0)
			{
				info.playerID = reader.ReadInt32();
				info.enchant = reader.ReadByte();
				info.rank = reader.ReadByte();
				// Today's entry is price then day, while each earlier entry below is day then
				// price.
				long todayPrice = reader.ReadInt64();
				int todayDayNo = reader.ReadInt32();
				info.SetToday(todayDayNo, todayPrice);

				// The count is one byte, so at most 255 earlier days.
				byte count = reader.ReadByte();
				for (int i = 0; i < count; i++)
				{
					int dayNo = reader.ReadInt32();
					long price = reader.ReadInt64();
					info.AddAuctionInfo(new Auction.WeeklyPrice.DayInfo(dayNo, price));
				}
				// Sorting runs once, after every day has been added.
				info.Sort();
			}
			return new Result(result);
		}

		//	에이전트(드래프트) 갱신: the goods and the cards the user keeps from the redraw
		public static Result OnSend_R_AGENT_UPDATE(int goodsID, List<PlayerBase> protectCards)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_AGENT_UPDATE) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AGENT_UPDATE, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(goodsID);
			// A null list sends a count of 0 and no unique IDs.
			int count = (protectCards != null) ? protectCards.Count : 0;
			writer.Serialize((byte)count);
			for (int i = 0; i < count; ++i)
				writer.Serialize(protectCards[i].uniqueID);
			if (writer.SendPacketEx() == false)
				return Result.Failed;

			return Result.OK;
		}

		//	On success: the user's money after paying for the redraw (-1 leaves a balance as it is).
		public static Result OnRecv_A_AGENT_UPDATE(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_AGENT_UPDATE);
			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			if (result == 0)
			{
				// Point is read before cash, but cash is applied first.
				long point = reader.ReadInt64();
				long cash = reader.ReadInt64();
				userBase.InitPrevExchange();
				if (cash != -1)
					userBase.Cash_Change(cash);
				if (point != -1)
					userBase.Point_Change(point);
			}
			return new Result(result);
		}
	}
}
