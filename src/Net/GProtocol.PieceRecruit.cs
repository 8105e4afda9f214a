/*
 * Sends and receives a set of request and answer packets for missions, notices, player pieces,
 * recruit lobby data and roulette. Each OnSend_R_* method takes a lock for its protocol type,
 * returning Locked without sending if the lock is refused, then builds and sends the packet. Most
 * of them also show the waiting UI. The OnRecv_A_* handlers release that lock, hide the waiting
 * UI, read the fields in the server's fixed order and pass the results to shared managers such as
 * playerPieceMgr, scoutMgr, auctionMgr and userBase. The OnRecv_E_* handlers handle pushed
 * messages and touch no lock.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Manage;
using Net;

namespace Net
{
    public static partial class GProtocol
    {
		/// <summary>
		/// The out values are zeroed first so every one is assigned; each count arrives as a 16-bit
		/// value and is widened to Int32.
		/// </summary>
		public static Result OnRecv_A_MISSION_LOBBY_INFO(PacketRead reader, out Int32 daily, out Int32 achievement, out Int32 collection)
		{
			daily = 0;
			achievement = 0;
			collection = 0;
			
			Packet.Unlock( PROTOCOL_TYPE.R_MISSION_LOBBY_INFO );
			WaitingUI.Active(false);
			
			daily = reader.ReadInt16();
			achievement = reader.ReadInt16();
			collection = reader.ReadInt16();
			
			return Result.OK;
		}
		
		
		/// <summary>
		/// The notice text is passed to the broadcast manager as it arrives, with that manager's
		/// default options.
		/// </summary>
		public static Result OnRecv_E_NOTICE(PacketRead reader)
		{
			string strNotice = reader.ReadString();
			
			broadCastMgr.AddBroadCast( strNotice );
			return Result.OK;	
		}

		/// <summary>
		/// All five fields are read before the format lookup, so the whole message is consumed even
		/// when it is rejected. A msgId with no format yields Result(0, 1001).
		/// </summary>
		public static Result OnRecv_E_BROADCAST_MESSAGE(PacketRead reader)
		{
			byte msgId = reader.ReadByte();
			
		    string szNickname = reader.ReadString();
			int nParam1 = reader.ReadInt32();
			byte nParam2 = reader.ReadByte();
			long nParam3 = reader.ReadInt64();
			string strNotice  = string.Empty;
			string strFormat = CommonBroadCastTBL.GetMsgFormat( msgId );
			
			if (string.IsNullOrEmpty(strFormat))
				return new Result( 0, 1001 );
			
			// For msgId 10, nParam1 is an item id and nParam3 is narrowed to int for the item
			// name. An unknown item yields 1002.
			if (msgId == 10)
			{
                ItemTBLData itemData = ItemTBL.GetData(nParam1);
                if (null == itemData)
					return new Result( 0, 1002 );
				
				strNotice = string.Format( strFormat, szNickname, Utility.GetItemName(nParam1, (int)nParam3, true) );
			}
			else
			{
                // Any other msgId treats nParam1 as a player table key. The format then gets six
                // arguments in this order: nickname, kind name, year text, player name, nParam2,
                // and nParam3 as money text.
                PlayerData data = PlayerTBL.GetData(nParam1);
                if (null == data)
					return new Result( 0, 1002 );
				
				string strGrade = Utility.GetKindNameKor(data.kind);
				string strYear = Utility.GetPlayerSubYear(data.year);

				strNotice = string.Format( strFormat, szNickname, strGrade, strYear, data.name, nParam2, Utility.GetMoneyText(nParam3) );
			}
			// Unlike OnRecv_E_NOTICE, this call passes false as the second argument.
			broadCastMgr.AddBroadCast( strNotice, false );
			
			return Result.OK;
		}
		
		/// <summary>
		/// No waiting UI is shown for this request.
		/// </summary>
		public static Result OnSend_R_NOTICE_BOARD()
        {
        	if( !Packet.Lock(PROTOCOL_TYPE.R_NOTICE_BOARD) )
				return Result.Locked;
				
			PacketWriter packet = netMgr.PacketEx( PROTOCOL_TYPE.R_NOTICE_BOARD, PACKET_ENCRYPT_TYPE.pET_NONE );
			
            if (!packet.SendPacketEx())
        		return Result.Failed;
        	
            return Result.OK;
        }
        /// <summary>
        /// Existing game notices are cleared first, so the received list replaces them. The count
        /// is a byte, so at most 255 entries are read.
        /// </summary>
        public static Result OnRecv_A_NOTICE_BOARD(PacketRead reader)
		{
			Packet.Unlock( PROTOCOL_TYPE.R_NOTICE_BOARD );
						
			Singleton<BroadCastManager>.Inst.ClearGameNotice();
			
			byte listCount = reader.ReadByte();
			for (int j=0; j<listCount; j++)
			{
				GameNoticeData newNotice = new GameNoticeData();

				int id = reader.ReadInt32();
				// The begin time is read as a double and truncated to int, while the end time is
				// read as an Int32.
				int tm_begin = (int)reader.ReadDouble();
				int tm_end = reader.ReadInt32();
				
				List<string> noticeContents = new List<string>(5);
				// Every notice carries exactly five strings, read in order.
				for (int i=0; i<5; i++)
				{
					string noticeString = reader.ReadString();
					noticeContents.Add(noticeString);
				}
				
				newNotice.SetNotice(id, tm_begin, tm_end, noticeContents);
				Singleton<BroadCastManager>.Inst.AddGameNotice(newNotice);
			}
			
			// The refresh timer starts with 3000 only after the whole list has been rebuilt.
			Singleton<BroadCastManager>.Inst.m_RefreshTimer.Active(3000);
			return Result.OK;
		}

		public static Result OnSend_R_PIECE_INFO()
		{
			if (false == Packet.Lock(PROTOCOL_TYPE.R_PIECE_INFO))
				return Result.Locked;

			WaitingUI.Active( true );

			PacketWriter packet = 
				netMgr.PacketEx(PROTOCOL_TYPE.R_PIECE_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			
			if (!packet.SendPacketEx())
				return Result.Failed;

			return Result.OK;
		}
		
		public static Result OnRecv_A_PIECE_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_PIECE_INFO);

			WaitingUI.Active( false );

			// first, read user-common info
			byte btIsInit = reader.ReadByte();
			// A nonzero status byte returns at once, so the rest is not read and playerPieceMgr
			// keeps its previous data.
			Result res = new Result(btIsInit);
			if (btIsInit != 0)
				return res;

			PlayerPiece.PlayerPieceData pieceData;
			int playerUID;
			string nickName;
			ushort curCount;
			ushort todayMaxCount;
			ushort todayExtendCount;
			byte btRecommand;
			byte btUsed;

			playerUID = reader.ReadInt32();
			nickName = reader.ReadString();
			curCount = reader.ReadUInt16();
			todayMaxCount = reader.ReadUInt16();
			todayExtendCount = reader.ReadUInt16();

			// The header holds the user id, nickname, current count, today's maximum and today's
			// extension count.
			pieceData = new PlayerPiece.PlayerPieceData
				(playerUID, nickName, curCount, todayMaxCount, todayExtendCount);
			
			byte nPiecePrice;
			long nPlayerExchangeCount;
			ushort nLeft, sBtLeft;
			int sBtTotal;
			byte sBtPrice;
			byte pieceExchangeCount;

			pieceExchangeCount = reader.ReadByte();
			// Each entry reads nine fields in fixed order. playerUID, btUsed and btRecommand are
			// reused per entry, so the header's playerUID is overwritten after it has been stored.
			for (int i = 0; i < pieceExchangeCount; i++)
			{
				btUsed = reader.ReadByte();
				playerUID = reader.ReadInt32();
				nPiecePrice = reader.ReadByte();
				nPlayerExchangeCount = reader.ReadInt64();
				nLeft = reader.ReadUInt16();
				sBtTotal = reader.ReadInt32();
				sBtLeft = reader.ReadUInt16();
				sBtPrice = reader.ReadByte();
				btRecommand = reader.ReadByte();

				// The fifth constructor argument is always 0 here.
				PlayerPiece.PiecePlayerInfo playerData = 
					new PlayerPiece.PiecePlayerInfo(btUsed, playerUID, nPiecePrice, btRecommand, 0, nPlayerExchangeCount);

				PlayerPiece.PieceExchangeInfo exchangeData =
					new PlayerPiece.PieceExchangeInfo(nLeft, sBtTotal, sBtLeft, sBtPrice);

				// add 
				playerData.SetExchangeInfo(exchangeData);
				pieceData.AddPiecePlayer(playerData);
			}

			// The manager receives the data only after every entry has been read.
			playerPieceMgr.SetPlayerPieceData(pieceData);

			return res;
		}
		
		public static Result OnSend_R_PIECE_EXCHANGE(byte slotNo)
		{
			if (false == Packet.Lock(PROTOCOL_TYPE.R_PIECE_EXCHANGE))
				return Result.Locked;
				
			WaitingUI.Active( true );

			PacketWriter packet = 
				netMgr.PacketEx(PROTOCOL_TYPE.R_PIECE_EXCHANGE, PACKET_ENCRYPT_TYPE.pET_NONE);
			
			// The payload is just the one-byte slot number.
			packet.Serialize(slotNo);

			if (!packet.SendPacketEx())
				return Result.Failed;
				
			return Result.OK;
		}
		
		/// <summary>
		/// info is filled only when the status is zero; otherwise it keeps whatever the caller
		/// passed in.
		/// </summary>
		public static Result OnRecv_A_PIECE_EXCHANGE(PacketRead reader, 
			                                         ref PieceExchangeResultInfo info)
		{
			Packet.Unlock( PROTOCOL_TYPE.R_PIECE_EXCHANGE );
			
			WaitingUI.Active( false );
			
			byte btIsInit = reader.ReadByte();
			if (btIsInit != 0)
				return new Result(btIsInit);
			
			info.slotNo = reader.ReadByte();
			info.playerUID = reader.ReadInt32();
			info.btEnchant = reader.ReadByte();
			info.usePiece = reader.ReadUInt16();
			info.btRank = reader.ReadByte();
			info.btPlayStyle = reader.ReadByte();
			info.remainGold = reader.ReadInt64();
			info.useGold = reader.ReadInt32();
			info.playerPrice = reader.ReadInt64();
			
			// remainGold is the new gold total, applied after InitPrevExchange.
			userBase.InitPrevExchange();
			userBase.Point_Change(info.remainGold);

			return new Result(btIsInit);
		}
		
		public static Result OnSend_R_PIECE_DAILYCOUNT_EXTEND()
		{
			if (false == Packet.Lock(PROTOCOL_TYPE.R_PIECE_DAILYCOUNT_EXTEND))
				return Result.Locked;
						
			WaitingUI.Active( true );

			PacketWriter packet = 
				netMgr.PacketEx(PROTOCOL_TYPE.R_PIECE_DAILYCOUNT_EXTEND, PACKET_ENCRYPT_TYPE.pET_NONE);
			
			if (!packet.SendPacketEx())
				return Result.Failed;
				
			return Result.OK;
		}
		
		/// <summary>
		/// On success the new extension count and cash total are applied. This relies on
		/// playerPieceMgr.playerPieceData already being set, for example by OnRecv_A_PIECE_INFO.
		/// </summary>
		public static Result OnRecv_A_PIECE_DAILYCOUNT_EXTEND(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_PIECE_DAILYCOUNT_EXTEND);

			WaitingUI.Active( false );

			byte btIsInit;
			ushort todayExtendCount;
			long nCash;
			
			btIsInit = reader.ReadByte();
			if (btIsInit != 0)
				return new Result( btIsInit );

			todayExtendCount = reader.ReadUInt16();
			nCash = reader.ReadInt64();

			playerPieceMgr.playerPieceData.UpdateTodayMaxPiece(todayExtendCount);
			userBase.Cash_Change(nCash);
			
			userBase.InitPrevExchange();

			return new Result( btIsInit );
		}
		
		public static Result OnSend_R_RECRUIT_LOBBY_INFO()
		{
			if(false == Packet.Lock(PROTOCOL_TYPE.R_RECRUIT_LOBBY_INFO))
				return Result.Locked;

			WaitingUI.Active( true );


			PacketWriter packet = 
				netMgr.PacketEx(PROTOCOL_TYPE.R_RECRUIT_LOBBY_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			
			if(!packet.SendPacketEx())
				return Result.Failed;
				
			return Result.OK;
		}
		
		/// <summary>
		/// The sections are read in this order: six auction lobby fields, three option event
		/// counts, the scouter list, the scouter event list, then the piece lobby fields.
		/// </summary>
		public static Result OnRecv_A_RECRUIT_LOBBY_INFO(PacketRead reader)
		{
			Auction.LobbyInfo auctionLobbyInfo;
			Auction.EventInfo auctionEvent;
			
			int i;
			
			Packet.Unlock( PROTOCOL_TYPE.R_RECRUIT_LOBBY_INFO );
			WaitingUI.Active(false);
			
			//Auction LobbyInfo
			auctionLobbyInfo = new Auction.LobbyInfo();
			auctionLobbyInfo.btSell = reader.ReadByte();
			auctionLobbyInfo.btSellMax = reader.ReadByte();
			auctionLobbyInfo.usSold = reader.ReadUInt16();
			auctionLobbyInfo.btEventPer = reader.ReadByte();
			auctionLobbyInfo.btEventSell = reader.ReadByte();
			auctionLobbyInfo.btEventTicketPer = reader.ReadByte();
			auctionMgr.lobbyInfo.SetData(auctionLobbyInfo);
			
			// The event info reads no new bytes; it copies two fields already read into the lobby
			// info.
			auctionEvent = new Auction.EventInfo();
			auctionEvent.btEventSell = auctionLobbyInfo.btEventSell;
			auctionEvent.btEventTicketPer = auctionLobbyInfo.btEventTicketPer;
			auctionMgr.eventInfo.SetData(auctionEvent);

			// Exactly three counts follow, and loop index j becomes SCOUTER_OPTION_TYPE values 0
			// to 2.
			for(int j = 0; j < 3; j++)
			{
				byte eventCount;
				
				eventCount = reader.ReadByte();
				
				scoutMgr.AddScoutOptionEventInfo((SCOUTER_OPTION_TYPE)j, eventCount);
			}
			
			byte scouterCount = reader.ReadByte();
			
			for(i = 0; i < scouterCount; ++i)
			{
				Scouter scouter;
				
				
				scouter = new Scouter();
				
				byte btScouter = reader.ReadByte();
				int intExpireSecond = reader.ReadInt32();
				
				scouter.btScoutKind = btScouter;
				scouter.nExpireSecond = intExpireSecond;

				// The array is created on first use with four slots. A scouter kind from 1 to the
				// array length stamps the current time at index kind-1; for example, kind 3 sets
				// index 2.
				if(scoutMgr.m_EnterLobbySceneTime == null) {
					scoutMgr.m_EnterLobbySceneTime = new DateTime[4];
				}

				if (btScouter >= 1 && btScouter <= scoutMgr.m_EnterLobbySceneTime.Length) {
					scoutMgr.m_EnterLobbySceneTime [btScouter - 1] = System.DateTime.Now;
				} else {
					// An out-of-range kind only logs an error; the scouter is still passed to
					// RefreshLobbyScouterInfo.
					Debug.LogError(string.Format("[RECRUIT_LOBBY_INFO] Out of Range: Scouter {0}", btScouter));
				}
				
				Debug.LogWarning(string.Format("[RECRUIT_LOBBY_INFO] Scouter is null scoutkind:{0}", btScouter));

				scoutMgr.RefreshLobbyScouterInfo(scouter);
			}
			
			byte scouterEventCount = reader.ReadByte();
			
			// Each scouter event takes five bytes, and the first byte chooses the slot it is
			// stored in.
			for(int k = 0; k < scouterEventCount; ++k)
			{
				byte btEventSlot;
				byte btScouterEvent;
				byte btOption;
				byte btOrgValue;
				byte btAddedValue;
				
				btEventSlot = reader.ReadByte();
				btScouterEvent = reader.ReadByte();
				btOption = reader.ReadByte();
				btOrgValue = reader.ReadByte();
				btAddedValue = reader.ReadByte();
				
				ScouterEvent scouterEvent;
				scouterEvent = new ScouterEvent(btScouterEvent, btOption, btOrgValue, btAddedValue);
				
				scoutMgr.SetScouterEventInfo(btEventSlot, scouterEvent);
			}
			
			PlayerPiece.PieceLobbyInfo lobbyData;

			byte sortType;
			int nMyPieceCnt;
			ushort nPiecePrice;

			// The piece lobby data is a byte sort type, an Int32 count of the user's pieces and a
			// UInt16 price.
			sortType = reader.ReadByte();
			nMyPieceCnt = reader.ReadInt32();
			nPiecePrice = reader.ReadUInt16();
			lobbyData = new PlayerPiece.PieceLobbyInfo(sortType, nMyPieceCnt, nPiecePrice);

			playerPieceMgr.SetPieceLobbyInfo(lobbyData);

			return Result.OK;
		}
		
		/// <summary>
		/// The roulette info request carries no payload beyond its protocol type.
		/// </summary>
		public static Result OnSend_R_ROULETTE_INFO()
		{
			if(false == Packet.Lock(PROTOCOL_TYPE.R_ROULETTE_INFO))
				return Result.Locked;

			WaitingUI.Active( true );

			PacketWriter packet = 
				netMgr.PacketEx(PROTOCOL_TYPE.R_ROULETTE_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			
			if(!packet.SendPacketEx())
				return Result.Failed;
				
			return Result.OK;
		}
	}
}
