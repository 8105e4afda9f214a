using UnityEngine;
using System.Collections.Generic;
using System;

namespace Net
{
	public static partial class GProtocol
	{
		//10-2 등록기록
		public static Result OnSend_R_AUCTION_REGIST_HISTORY()
		{
			PacketWriter pw;
			if( !Packet.Lock(PROTOCOL_TYPE.R_AUCTION_REGIST_HISTORY))
				return Result.Locked;
			
			WaitingUI.Active(true);

			pw = netMgr.PacketEx( PROTOCOL_TYPE.R_AUCTION_REGIST_HISTORY, PACKET_ENCRYPT_TYPE.pET_NONE);
			
			if( !pw.SendPacketEx(false) )
				return Result.Failed;
			
			return Result.OK;
		}
		
		public static Result OnRecv_A_AUCTION_REGIST_HISTORY(PacketRead reader, out List<Auction.DefaultRegistInfo> info)
		{
			int result;
			byte count;
			
			Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_REGIST_HISTORY);
			
			WaitingUI.Active(false);
			
			result = reader.ReadInt32();
			
			info = new List<Auction.DefaultRegistInfo>();
			if( result == 0 )
			{
				Auction.DefaultRegistInfo entry;
				int i;
				
				auctionMgr.registCount = reader.ReadByte();
				count = reader.ReadByte();
				
				for(i = 0;i<count;++i)
				{
					entry = new Auction.DefaultRegistInfo( );
					
					entry.defInfo.playerID = reader.ReadInt32();
					entry.defInfo.enchant = reader.ReadByte();
					entry.defInfo.rank = reader.ReadByte();
					entry.defInfo.price = reader.ReadInt64();
					entry.defInfo.tradeNo = reader.ReadInt64();
					entry.btEventSell = reader.ReadByte();
					entry.stat = (Auction.AuctionRegistState)reader.ReadByte();
					entry.expireTime = reader.ReadInt32();
					
					info.Add(entry);
				}
				
				auctionMgr.registInfo.btEventSell = reader.ReadByte();
			}
			return new Result(result);
		}
		
		//10-3 성공 보상
		public static Result OnSend_R_AUCTION_SOLD_RECV(  List<long> lstTradeNo)
		{
			PacketWriter pw;
			int i;
			
			if( !Packet.Lock(PROTOCOL_TYPE.R_AUCTION_SOLD_RECV))
				return Result.Locked;
			
			WaitingUI.Active(true);
			
			pw = netMgr.PacketEx( PROTOCOL_TYPE.R_AUCTION_SOLD_RECV, PACKET_ENCRYPT_TYPE.pET_NONE);
			pw.Serialize( (byte)lstTradeNo.Count );
			for(i=0;i<lstTradeNo.Count;++i)
			{
				pw.Serialize( lstTradeNo[i] );
			}
			if( !pw.SendPacketEx(false) )
				return Result.Failed;
			
			return Result.OK;
		}
		
		public static Result OnRecv_A_AUCTION_SOLD_RECV(PacketRead reader, out Auction.RegistReward info)
		{
			int result;
			long point;
			byte count;
			int i;
			long tradeNo;
			
			Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_SOLD_RECV);

			WaitingUI.Active(false);
			
			info = new Auction.RegistReward( );
			
			result = reader.ReadInt32();
			if( result == 0 )
			{
				info.totalGold = reader.ReadInt64();
				info.commissionGold = reader.ReadInt64();
				info.commissionPercent = reader.ReadByte();
				info.rewardGold = reader.ReadInt64();
				info.discountGold = reader.ReadInt64();
				info.discountPercent = reader.ReadByte();
								
				point = reader.ReadInt64();
				userBase.Point_Change(point);
				
				count = reader.ReadByte();
				for(i = 0;i<count;++i)
				{
					tradeNo = reader.ReadInt64();
					info.lstRewardTradeNo.Add( tradeNo );
				}
				userBase.InitPrevExchange();
				
			}
			
			return new Result(result);
		}
		
		//10-5 실패
		public static Result OnSend_R_AUCTION_FAILED_RECV(long tradeNo )
		{
			PacketWriter pw;
			if( !Packet.Lock(PROTOCOL_TYPE.R_AUCTION_FAILED_RECV))
				return Result.Locked;
			
			WaitingUI.Active(true);
			
			pw = netMgr.PacketEx( PROTOCOL_TYPE.R_AUCTION_FAILED_RECV, PACKET_ENCRYPT_TYPE.pET_NONE);
			pw.Serialize(tradeNo);
			
			if( !pw.SendPacketEx(false) )
				return Result.Failed;
			
			return Result.OK;
		}
		
		public static Result OnRecv_A_AUCTION_FAILED_RECV(PacketRead reader, out Auction.DefaultInfo info)
		{
			int result;

			Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_FAILED_RECV);

			WaitingUI.Active(false);

			info = new Auction.DefaultInfo( );
			
			result = reader.ReadInt32();
			if( result == 0 )
			{
				info.playerID = reader.ReadInt32();
				info.enchant = reader.ReadByte();
				info.rank = reader.ReadByte();
				info.tradeNo = reader.ReadInt64();
			}
			
			return new Result(result);
		}
		
		//10-6 즐겨찾기 추가
		public static Result OnSend_N_AUCTION_FAVORITE_ADD( int playerID )
		{
			PacketWriter pw = netMgr.PacketEx( PROTOCOL_TYPE.N_FAVORITE_ADD, PACKET_ENCRYPT_TYPE.pET_NONE);
			pw.Serialize(playerID);

			#if UNITY_EDITOR
			Debug.Log("Request Fav::"+playerID);
			#endif
			
			pw.SendPacketEx(false);
			
			return Result.OK;
		}
		
		//10-7 즐겨찾기 삭제
		public static Result OnSend_N_AUCTION_FAVORITE_REMOVE( int playerID )
		{
			PacketWriter pw = netMgr.PacketEx( PROTOCOL_TYPE.N_FAVORITE_REMOVE, PACKET_ENCRYPT_TYPE.pET_NONE);
			pw.Serialize(playerID);
			
			#if UNITY_EDITOR
			Debug.Log("Remove Fav::"+playerID);
			#endif
			
			pw.SendPacketEx(false);
			
			return Result.OK;
		}

		//7-18 아이템 기준가 복수요청
		public static Result OnSend_R_AUCTION_BASEPRICE_EX( List<PriceKey> lstReq )
		{
			PacketWriter pw;
			int i;
			
			if( !Packet.Lock(PROTOCOL_TYPE.R_AUCTION_BASEPRICE_EX))
				return Result.Locked;
			
			WaitingUI.Active(true);
			
			pw = netMgr.PacketEx( PROTOCOL_TYPE.R_AUCTION_BASEPRICE_EX, PACKET_ENCRYPT_TYPE.pET_NONE);
			pw.Serialize((byte)lstReq.Count);
			for(i=0;i<lstReq.Count;++i)
			{
				pw.Serialize(lstReq[i].playerID);
				pw.Serialize((byte)lstReq[i].enchant);
				pw.Serialize((byte)lstReq[i].rank);
			}
			
			pw.SendPacketEx(false);
			
			return Result.OK;
		}

		public static Result OnRecv_A_AUCTION_BASEPRICE_EX(PacketRead reader )
		{
			int cnt; 
			int playerId, recvCnt;
			byte playerType;
			long price;
			int targetId;
			byte rank;
			
			Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_BASEPRICE_EX);
			
			WaitingUI.Active(false);
			
			cnt = reader.ReadByte();
			
			for(recvCnt=0;recvCnt<cnt;++recvCnt)
			{
				playerId = reader.ReadInt32();
				playerType = reader.ReadByte();
				price = reader.ReadInt64();
				targetId = reader.ReadInt32();
				rank = reader.ReadByte();
				
				Singleton<PlayerPriceManager>.Inst.Add( new PlayerPrice( playerId, playerType, rank, price, targetId ) );
			}
			
			return new Result(0);
		}
	
		//10-8
		public static Result OnSend_R_AUCTION_GOODS_GRAPH(int playerID, int enchant, int rank)
		{
			PacketWriter pw;
			if( !Packet.Lock(PROTOCOL_TYPE.R_AUCTION_GOODS_GRAPH))
				return Result.Locked;
			
			WaitingUI.Active(true);

			pw = netMgr.PacketEx( PROTOCOL_TYPE.R_AUCTION_GOODS_GRAPH, PACKET_ENCRYPT_TYPE.pET_NONE);
			pw.Serialize(playerID);
			pw.Serialize((byte)enchant);
			pw.Serialize((byte)rank);
			
			if( !pw.SendPacketEx(false) )
				return Result.Failed;
			
			return Result.OK;
		}
		
		public static Result OnRecv_A_AUCTION_GOODS_GRAPH(PacketRead reader, out List<Auction.DefaultInfo> lstInfo, out Auction.WeeklyPrice graph)
		{
			int result;
			int playerID;
			byte enchant;
			int todayDayNo;
			long lastPrice;
			
			Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_GOODS_GRAPH);
			
			WaitingUI.Active(false);
			
			result = reader.ReadInt32();
			
			lstInfo = new List<Auction.DefaultInfo>();

			graph  = new Auction.WeeklyPrice();
			if( result == 0 )
			{
				byte rank;
				byte dayCount;
				int dayNo;
				long price;

				Auction.DefaultInfo defInfo;
				int i;
				
				playerID = reader.ReadInt32();
				enchant = reader.ReadByte();
				todayDayNo = reader.ReadInt32();
				lastPrice = reader.ReadInt64();
				
				byte regCount = reader.ReadByte();
				
				for(i = 0;i<regCount;++i)
				{
					defInfo = new Auction.DefaultInfo();
					defInfo.playerID = playerID;
					defInfo.enchant = reader.ReadByte();
					defInfo.price = reader.ReadInt64();
					defInfo.count = reader.ReadInt32();
					defInfo.rank = reader.ReadByte();
					
					lstInfo.Add( defInfo );
				}
				
				graph.playerID = playerID;
				graph.enchant = enchant;
				graph.SetToday( todayDayNo, lastPrice );
				
				dayCount = reader.ReadByte();
				for(i=0;i<dayCount;++i)
				{
					dayNo = reader.ReadInt32();
					price = reader.ReadInt64();
					graph.AddAuctionInfo( new Auction.WeeklyPrice.DayInfo(dayNo, price));
				}
				
				rank = reader.ReadByte();
				graph.rank = rank;
				graph.Sort( );
			}
			
			return new Result(result);
		}
		
		//20
		public static Result OnRecv_E_AUCTION_ITEM_SOLD( PacketRead reader, out long tradeNo )
		{
			byte cnt,recv;
			byte _byte;
			
			auctionMgr.registCount = reader.ReadByte();
			
			auctionMgr.lobbyInfo.btSell = (byte)auctionMgr.registCount;
			
			tradeNo = 0;
			cnt = reader.ReadByte();
			for(recv = 0;recv<cnt;++recv)
			{
				_byte = reader.ReadByte();
				tradeNo = reader.ReadInt64();
				
				auctionMgr.lobbyInfo.usSold = reader.ReadByte();
			}
			return Result.OK;
		}

		//10-9입찰전
		public static Result OnSend_R_AUCTION_EVENT_SELL_INFO(long tradeNo)
		{
			PacketWriter pw;
			if( !Packet.Lock(PROTOCOL_TYPE.R_AUCTION_EVENT_SELL_INFO))
				return Result.Locked;
			
			WaitingUI.Active(true);
			
			pw = netMgr.PacketEx( PROTOCOL_TYPE.R_AUCTION_EVENT_SELL_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			pw.Serialize(tradeNo);
			
			if( !pw.SendPacketEx(false) )
				return Result.Failed;
			
			return Result.OK;
		}
		
		public static Result OnRecv_A_AUCTION_EVENT_SELL_INFO(PacketRead reader, out Auction.EventSellInfo info)
		{
			int result;
			
			Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_EVENT_SELL_INFO);
			
			WaitingUI.Active(false);
			
			result = reader.ReadByte(); //result code
			info = new Auction.EventSellInfo();
			if( result == 0 )
			{
				info.playerInfo.tradeNo = reader.ReadInt64();
				info.playerInfo.playerID = reader.ReadInt32();
				info.playerInfo.enchant = reader.ReadByte();
				info.commisiionPer = reader.ReadByte();
				info.priceMin = reader.ReadInt64();
				info.priceSell = reader.ReadInt64();
				info.priceMax = reader.ReadInt64();
				info.priceScout = reader.ReadInt64();
				info.playerInfo.rank = reader.ReadByte();
				info.commisionBase = reader.ReadByte();
				
				auctionMgr.eventSellInfo = info;
			}
			
			return new Result(result);
		}
		
		//10-10 입찰
		public static Result OnSend_R_AUCTION_EVENT_SELL ( Auction.EventSellInfo info )
		{
			PacketWriter pw;
			if( !Packet.Lock(PROTOCOL_TYPE.R_AUCTION_EVENT_SELL))
				return Result.Locked;
			
			WaitingUI.Active(true);
			
			pw = netMgr.PacketEx( PROTOCOL_TYPE.R_AUCTION_EVENT_SELL, PACKET_ENCRYPT_TYPE.pET_NONE);
			pw.Serialize(info.playerInfo.tradeNo);
			pw.Serialize(info.playerInfo.playerID);
			pw.Serialize(info.playerInfo.enchant);
			pw.Serialize(info.commisiionPer);
			pw.Serialize(info.priceSell);
			pw.Serialize(info.playerInfo.rank);
			
			if( !pw.SendPacketEx(false) )
				return Result.Failed;
			
			return Result.OK;
		}
		
		public static Result OnRecv_A_AUCTION_EVENT_SELL(PacketRead reader, out Auction.EventSellResult info)
		{
			int result;
			Int64 gold;
			
			Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_EVENT_SELL);
			
			WaitingUI.Active(false);
			
			result = reader.ReadByte(); //result code
			info = new Auction.EventSellResult();
			if( result == 0 )
			{
				info.playerInfo.tradeNo = reader.ReadInt64();
				info.playerInfo.playerID = reader.ReadInt32();
				info.playerInfo.enchant = reader.ReadByte();
				info.rewardGold = reader.ReadInt64();
				
				gold = reader.ReadInt64();
				if( 0 < gold )
				{
					userBase.InitPrevExchange();
					userBase.Point_Change( gold );
				}
				info.playerInfo.rank = reader.ReadByte();
			}
			
			return new Result(result);
		}
	}
}
