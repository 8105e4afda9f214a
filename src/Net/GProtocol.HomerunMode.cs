/*
 * Builds request packets and decodes reply packets for three areas: daily player-card purchases
 * and checks, shop event listings, and homerun mode (info, tickets, game start and game end). Each
 * OnSend method locks its protocol type, shows the waiting UI, writes fields with PacketWriter and
 * sends. Each matching OnRecv unlocks the same type, hides the waiting UI, reads fields in wire
 * order and stores them in GoodsManager, HomerunManager or userBase. A send that returns Locked
 * means a request of that type is still pending. Replies must be read in exact field order,
 * because one skipped or extra read misaligns every field after it.
 */
using UnityEngine;
using System;
using Net;
using System.Collections.Generic;

namespace Net
{
	public static partial class GProtocol
	{
		#region Property
		/// <summary>
		/// Both properties fetch the singleton on each access instead of caching it.
		/// </summary>
		static GoodsManager			goodsMgr		{ get { return Singleton<GoodsManager>.Inst; } }
        static HomerunManager       homerunMgr      { get { return Singleton<HomerunManager>.Inst; } }
		#endregion
		
		#region 일일 카드 구매
		/// <summary>
		/// Sends a one-byte entry count, then for each entry its slot index, player ID and select
		/// flag, and finally the cost kind and total cost. Because the count is cast to byte, it
		/// can only express 0 to 255.
		/// </summary>
		public static Result OnSend_R_SHOP_DAILY_CARD_UPDATE_BUY( List<TodayPlayerInfo> lstInfo,  byte costKind, int totalCost )
		{
			// When the lock is refused, the method returns before the waiting UI is shown, so no
			// UI state changes.
			if( false == Packet.Lock( PROTOCOL_TYPE.R_SHOP_DAILY_CARD_UPDATE_BUY ) ) return Result.Locked;
			
			WaitingUI.Active( true );
			
			PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE.R_SHOP_DAILY_CARD_UPDATE_BUY );
			writer.Serialize( ( byte )lstInfo.Count );
			for( int i = 0; i < lstInfo.Count; ++i )
			{
				writer.Serialize( lstInfo[i].slotIndex );
				writer.Serialize( lstInfo[i].playerID );
                // The ternary yields an int, so the flag is written through the int overload
                // rather than as a byte.
                writer.Serialize( lstInfo[i].isSelect == true ? 1 : 0 );
			}
			writer.Serialize( costKind );
			writer.Serialize( totalCost );
			if( false == writer.SendPacketEx() )
				return Result.Failed;
			return Result.OK;
		}
		
		/// <summary>
		/// After the result byte, the reply holds an event flag, a card count, the per-card fields
		/// and finally the money kind and the new balance.
		/// </summary>
		public static Result OnRecv_A_SHOP_DAILY_CARD_UPDATE_BUY( PacketRead reader )
		{
			// The lock is released before the result code is checked, so error replies unlock it
			// too.
			Packet.Unlock( PROTOCOL_TYPE.R_SHOP_DAILY_CARD_UPDATE_BUY );
			WaitingUI.Active( false );

			byte resultCode 		= reader.ReadByte();
			Result errCode 			= new Result( ( int )resultCode );
			// A nonzero code returns before any goods or money state is touched.
			if( 0 != resultCode ) return errCode;

            byte evtByte                        = reader.ReadByte();
			// Any nonzero byte sets the flag.
			Singleton<GoodsManager>.Inst.isFixedPlayerEvt = evtByte > 0 ? true : false;
			
			byte numInfo			= reader.ReadByte();
			for( int i = 0; i < numInfo; ++i )
			{
				byte slotIndex			= reader.ReadByte();
				
				int playerID			= reader.ReadInt32();
				byte aceSkill			= reader.ReadByte();
				long evtPrice			= reader.ReadInt64();
				byte evtCostkind		= reader.ReadByte();
				int evtCost				= reader.ReadInt32();
				byte evtPer				= reader.ReadByte();

				TodayPlayerInfo info	= new TodayPlayerInfo();
				info.CreatePlayerBase( playerID, aceSkill, 0 );
				info.slotIndex			= slotIndex;
				
				info.eventPer			= evtPer;
				info.price				= evtPrice;
				info.costKind			= evtCostkind;
				info.costValue			= evtCost;
				// Every card received in a successful reply is marked as selected.
				info.isSelect			= true;
				
				goodsMgr.AddTodayPlayerInfo( info );
			}

            byte moneyKind                      = reader.ReadByte();
            long money                          = reader.ReadInt64();
			userBase.InitPrevExchange();
			// Money kind 0 updates points and 1 updates cash. Any other kind changes no balance,
			// but the top bar is still refreshed.
			if( 0 == moneyKind )
				userBase.Point_Change( money );
			else if( 1 == moneyKind )
				userBase.Cash_Change( money );
			
			MainTopUI.RefreshMyMoney();
			
			return errCode;
		}
		#endregion
		
		#region 이벤트 구매
		public static Result OnSend_R_SHOP_EVENT(  )
		{
			if( false == Packet.Lock( PROTOCOL_TYPE.R_SHOP_EVENT ) ) return Result.Locked;

			WaitingUI.Active( true );
			PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE.R_SHOP_EVENT );
			if( false == writer.SendPacketEx() )
				return Result.Failed;
			return Result.OK;
		}

		public static Result OnRecv_A_SHOP_EVENT( PacketRead reader )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_SHOP_EVENT );
			WaitingUI.Active( false );
			byte resultCode 		= reader.ReadByte();
			Result errCode 			= new Result( ( int )resultCode );
			if( 0 != resultCode ) return errCode;

			// The stored event info is cleared first, so this reply replaces the previous list
			// instead of appending to it.
			goodsMgr.ResetGoodsEventInfo();

			byte numInfo			= reader.ReadByte();
			for( int i = 0; i < numInfo; ++i )
			{
				GoodsEventInfo info		= new GoodsEventInfo();
				byte category			= reader.ReadByte();
                info.category           = category;
                info.eventList          = new List<byte>();
				// Each category always carries exactly three event bytes on the wire.
				for( int j = 0; j < 3; ++j )
				{
                    byte eventValue     = reader.ReadByte();
                    info.eventList.Add(eventValue);
				}

				goodsMgr.AddGoodsEventInfo( info );
			}
			return errCode;
		}
		#endregion

        #region 홈런킹 2017 구매 정보 조회
		public static Result OnSend_R_SHOP_DAILY_CARD_CHECK( List<TodayPlayerInfo> lstInfo )
		{
			if( false == Packet.Lock( PROTOCOL_TYPE.R_SHOP_DAILY_CARD_CHECK ) ) return Result.Locked;
			WaitingUI.Active( true );
			
			PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE.R_SHOP_DAILY_CARD_CHECK );
			writer.Serialize( ( byte )lstInfo.Count );
			for( int i = 0; i < lstInfo.Count; ++i )
			{
				writer.Serialize( lstInfo[i].slotIndex );
				writer.Serialize( lstInfo[i].playerID );
			}

			if( false == writer.SendPacketEx() )
				return Result.Failed;
			return Result.OK;
		}
		
		/// <summary>
		/// Only the result code is read, and it is returned whether it is zero or not.
		/// </summary>
		public static Result OnRecv_A_SHOP_DAILY_CARD_CHECK( PacketRead reader )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_SHOP_DAILY_CARD_CHECK );
			WaitingUI.Active( false );

			byte resultCode 		= reader.ReadByte();
			Result errCode 			= new Result( ( int )resultCode );
			return errCode;
		}

		public static Result OnSend_R_HOMERUNMODE_INFO()
		{
			if( !Packet.Lock( PROTOCOL_TYPE.R_HOMERUNMODE_INFO ) )
				return Result.Locked;
			WaitingUI.Active( true );

			PacketWriter writer	= netMgr.PacketEx( PROTOCOL_TYPE.R_HOMERUNMODE_INFO );

			if( !writer.SendPacketEx() )
				return Result.Failed;

			return Result.OK;
		}

		/// <summary>
		/// This reply has no result byte and the method always returns OK. It reads the weekly
		/// index, the rank time left, the own record, two ignored fields, the special ball data and
		/// then the ranking list.
		/// </summary>
		public static Result OnRecv_A_HOMERUNMODE_INFO( PacketRead reader )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_HOMERUNMODE_INFO );
			WaitingUI.Active( false );

			int tempInt = 0;
			byte rankCount = 0;

			// 공통정보
			Homerun.BaseInfo base_info = homerunMgr.GetBaseInfo();		

			base_info.weeklyIndex = reader.ReadInt32();

			int rank_time_left = reader.ReadInt32();
			base_info.rankRemainTime.Active( rank_time_left );

			int my_record_first = reader.ReadInt32();
			int my_record_second = reader.ReadInt32();

			// These two fields are read only to keep the reader aligned; their values are
			// discarded.
			reader.ReadInt32();
			reader.ReadByte();

			// 랭킹 정보
			homerunMgr.ResetRankInfo();

			// The constructor takes the second value first. For example, wire values first=120 and
			// second=5 become RankRecordInfo(5, 120).
			Homerun.RankRecordInfo myRecordInfo = new Homerun.RankRecordInfo( my_record_second, my_record_first );
			Homerun.RankListInfo rankListInfo = homerunMgr.GetRankInfo();
			rankListInfo.SetMyRankInfo( myRecordInfo );  
			
			// The same record object is stored both as the own rank entry and through
			// AddRecordInfo.
			homerunMgr.AddRecordInfo( myRecordInfo );

			// 특별구 정보
			Homerun.SpecialBallEventInfo specialball_info = homerunMgr.GetSpecialBallInfo();

			tempInt = reader.ReadInt32();
			homerunMgr.SetSpecialBallGroupID( tempInt );

			specialball_info.SetEventDesc( reader.ReadString() );

			tempInt = reader.ReadInt32();
			specialball_info.SetEventRemainTime( tempInt );

			rankCount = reader.ReadByte();

			// Each ranking entry carries: record first, record second, point, icon, an int, league
			// code, nickname, rank state, channel, then player ID, enchant and rankup.
			for ( int i = 0; i < rankCount; i++ )
			{
				Homerun.UserRankInfo tempRankInfo = new Homerun.UserRankInfo();
				int record_first = reader.ReadInt32();
				int record_second = reader.ReadInt32();
				int point = reader.ReadInt32();
				byte unique_icon = reader.ReadByte();
				// This int becomes the first argument of SetUserRankInfo.
				tempInt = reader.ReadInt32();
				byte league_code = reader.ReadByte();
				string nickname = reader.ReadString();
				byte rank_state = reader.ReadByte();
				byte channel = reader.ReadByte();

				tempRankInfo.recordInfo = new Homerun.RankRecordInfo( record_second, record_first );
				tempRankInfo.SetUserRankInfo( tempInt, rank_state, league_code, nickname, point, unique_icon, channel );
				// The batter of the record, as HomerunRankListItem shows him.
				tempRankInfo.playerID = reader.ReadInt32();
				tempRankInfo.playerEnchant = reader.ReadByte();
				tempRankInfo.playerRankup = reader.ReadByte();
				rankListInfo.AddUserRankInfo( tempRankInfo );
			}

			// rankListInfo is the object obtained from GetRankInfo, and it is handed back here
			// after being filled.
			homerunMgr.AddRankInfo( rankListInfo );

			return Result.OK;
		}

		public static Result OnSend_R_HOMERUNMODE_TICKET()
		{
			if( !Packet.Lock( PROTOCOL_TYPE.R_HOMERUNMODE_TICKET ) )
				return Result.Locked;
			WaitingUI.Active( true );

			PacketWriter writer	= netMgr.PacketEx( PROTOCOL_TYPE.R_HOMERUNMODE_TICKET );

			if( !writer.SendPacketEx() )
				return Result.Failed;

			return Result.OK;
		}

		/// <summary>
		/// There is no result byte; the only field read is the free ticket count.
		/// </summary>
		public static Result OnRecv_A_HOMERUNMODE_TICKET( PacketRead reader )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_HOMERUNMODE_TICKET );
			WaitingUI.Active( false );

			Homerun.BaseInfo info = homerunMgr.GetBaseInfo();     
			info.freeTicketCount = reader.ReadInt32();

			return Result.OK;
		}

		public static Result OnSend_R_HOMERUNMODE_START( Homerun.GameSetInfo info )
		{
			if( !Packet.Lock( PROTOCOL_TYPE.R_HOMERUNMODE_START ) )
				return Result.Locked;
			WaitingUI.Active( true );

			PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE.R_HOMERUNMODE_START );
			// The four flags are written in a fixed order: Power, Combo_Add, Combo_Shield, Time.
			// The reply reads them back by casting the index 0 to 3 to the enum, so the order must
			// match the enum values.
			writer.Serialize( info.selectBuffItemInfo.GetBuffItemState( BuffItemEffectType.Buff_Power ) ? ( byte )1 : ( byte )0 );
			writer.Serialize( info.selectBuffItemInfo.GetBuffItemState( BuffItemEffectType.Buff_Combo_Add ) ? ( byte )1 : ( byte )0 );
			writer.Serialize( info.selectBuffItemInfo.GetBuffItemState( BuffItemEffectType.Buff_Combo_Shield ) ? ( byte )1 : ( byte )0 );
			writer.Serialize( info.selectBuffItemInfo.GetBuffItemState( BuffItemEffectType.Buff_Time ) ? ( byte )1 : ( byte )0 );
			writer.Serialize( homerunMgr.GetSpecialBallInfo().specialBallGroupID );
			writer.Serialize( homerunMgr.GetBuffItemCost( E_GAME_MONEY.eGM_POINT ) );
			writer.Serialize( homerunMgr.GetBuffItemCost( E_GAME_MONEY.eGM_CASH ) );

			if( !writer.SendPacketEx() )
				return Result.Failed;

			return Result.OK;
		}
		public static Result OnRecv_A_HOMERUNMODE_START( PacketRead reader )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_HOMERUNMODE_START );
			WaitingUI.Active( false );

			byte state = reader.ReadByte();
			Result errCode	= new Result( ( int )state );
			if( state != 0 ) return errCode;

			Homerun.GameSetInfo info = homerunMgr.GetGameSetInfo();
			// The lock is already released here. A missing GameSetInfo logs an error, pauses the
			// editor and returns Result(0, 2001).
			if( info == null )
			{
				Debug.LogError( "Error! Cur game Homerun GameSetInfo is NULL!!" );
				Debug.Break();
				return new Result( 0, 2001 );
			}

			// Only a byte equal to 1 activates a buff; 0, 2 or any other value deactivates it.
			for( int i = 0; i < 4; i++ )
			{
				byte count = reader.ReadByte();
				info.ActiveBuffItem( (BuffItemEffectType)i, count == 1 ? true : false );
			}

			Int64 point_left = reader.ReadInt64();
			Int64 cash_left = reader.ReadInt64();

			// Only positive balances are applied, so a zero or negative value leaves that currency
			// unchanged.
			if( 0 < point_left )
			{
				userBase.Point_Change( point_left );
			}
			if( 0 < cash_left )
			{
				userBase.Cash_Change( cash_left );
			}

			// InitPrevExchange runs after the balance changes here, whereas the daily-card reply
			// calls it before them.
			userBase.InitPrevExchange();

			return errCode;
		}

		/// <summary>
		/// Sends five ints, then a one-byte count and each special ball ID. specialBallList must be
		/// non-null because its Length is read, and only counts up to 255 fit the count byte.
		/// </summary>
		public static Result OnSend_R_HOMERUNMODE_END( int recordPoint, int recordHomrun, int recordCombo, int recordDistance, int playerInvenUID, int[] specialBallList )
		{
			if( !Packet.Lock( PROTOCOL_TYPE.R_HOMERUNMODE_END ) )
				return Result.Locked;
			WaitingUI.Active( true );

			PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE.R_HOMERUNMODE_END );
			writer.Serialize( recordPoint );
			writer.Serialize( recordHomrun );
			writer.Serialize( recordCombo );
			writer.Serialize( recordDistance );
			writer.Serialize( playerInvenUID );
			int special_count = specialBallList.Length;
			writer.Serialize( (byte)special_count );
			for( int i = 0; i < special_count; i++ )
			{
				writer.Serialize( specialBallList[i] );
			}

			if( !writer.SendPacketEx() )
				return Result.Failed;

			return Result.OK;
		}
	#endregion;
    }
}
