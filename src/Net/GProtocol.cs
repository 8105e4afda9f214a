/*
 * Builds and parses the client's network packets for account login, game-server handoff, daily
 * updates, attendance and comeback rewards, event popups, user options and cash info, as part of
 * the static partial GProtocol class. Request senders lock their protocol type with Packet.Lock,
 * show the waiting UI, serialize fields into a writer from netMgr.PacketEx and send it. The
 * matching OnRecv_A_ handler unlocks the same type, hides the waiting UI and reads the reply in
 * the exact order the fields were written. N_ senders send without a lock or waiting UI, and
 * received values are pushed into shared state such as userBase, dailyData, eventDailyData and
 * BannerManager.
 */
using Garlania.Service.Patch;
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;

namespace Net
{
    public static partial class GProtocol
	{		
		#region R_GAMEACCOUNT_LOGIN(로그인), E_LOAD_*(로비정보)
		//	로그인
		public static Result OnSend_R_GAMEACCOUNT_LOGIN ( string userID, string gameToken, string HiveUID, string versionName, byte buildMarket, string HiveDID, string DeviceName, byte language, int pushOption, bool nightPush, double deviceTime )
		{
			// While the type is still locked, this returns Locked without sending, so a second
			// login cannot go out until OnRecv_A_GAMEACCOUNT_LOGIN unlocks it.
			if( Packet.Lock( PROTOCOL_TYPE.R_GAMEACCOUNT_LOGIN ) == false ) 
				return Result.Locked;

			WaitingUI.Active( true );

			// The login packet is the only one here, besides the verify notice, built with AES
			// encryption; the receiver depends on this exact field order, so inserting or
			// reordering fields breaks parsing.
			PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE.R_GAMEACCOUNT_LOGIN, PACKET_ENCRYPT_TYPE.pET_AES );
			writer.SerializeA( userID );
			writer.SerializeA( gameToken );
			writer.SerializeA( HiveUID );
			writer.SerializeA( versionName );
			writer.Serialize( (byte)buildMarket );
			writer.SerializeA( HiveDID );
			writer.SerializeA( DeviceName );
			writer.SerializeA( Garlania.Analytics.ClientIP );
			writer.Serialize((byte)language);
			// pushOption is narrowed from int to byte, so out-of-range values wrap, e.g. 300 is
			// sent as 44.
			writer.Serialize((byte)pushOption);
			writer.Serialize(nightPush);
			writer.Serialize(deviceTime);

			// The final field is "new" when PatchDir.resourcesJsonPath is non-empty; otherwise it
			// is the crc32 of the MetaData entry in the locally read resources data.
			string version = "new";
			if (string.IsNullOrEmpty(PatchDir.resourcesJsonPath))
			{
				ResourcesData resData = PatchResources.ReadLocalData();
				version = resData[ResName.MetaData.ToString()].crc32;
			}
		
			writer.SerializeA(version);
			if( writer.SendPacketEx() == false )
				return Result.Failed;

			return Result.OK;
		}

		/// <summary>
		/// securityToken is assigned only for codes 0, 1, 77 and 78; for any other code the
		/// caller's value is left as it was.
		/// </summary>
		public static Result OnRecv_A_GAMEACCOUNT_LOGIN ( PacketRead reader, ref string securityToken )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_GAMEACCOUNT_LOGIN );

			WaitingUI.Active( false );

			//	규칙위반
			byte code_	=reader.ReadByte(); 	Debug.LogWarningFormat( "[Recv] LoadLobby : {0}", code_ );
			// Codes 0 and 77 lock the five E_LOAD_ types and then store the game-server address
			// and ticket; codes 1 and 78 read the same fields but call GServer.OnLogin and
			// OnLoadDataCount instead; every other code disconnects both servers.
			if( code_ == 0 || code_ == 77 )
			{
				Packet.Lock( PROTOCOL_TYPE.E_LOAD_GAMEINFO );
				Packet.Lock( PROTOCOL_TYPE.E_LOAD_CARDINFO );
				Packet.Lock( PROTOCOL_TYPE.E_LOAD_CARDINFO_EX );
				Packet.Lock( PROTOCOL_TYPE.E_LOAD_ITEMINFO );
				Packet.Lock( PROTOCOL_TYPE.E_LOAD_CLUBINFO );

				int ticket		=reader.ReadInt32();
				// The address is read with ReadString and the token with ReadStringA; these reads
				// must match how each field was written or the rest of the stream is misread.
				string address	=reader.ReadString();
				ushort port		=reader.ReadUInt16();
				securityToken	=reader.ReadStringA();

				netMgr.UpdateAddress( SERVER_TYPE.GSERVER, address, port );

				// The ticket is paired with whatever token netMgr already holds for GSERVER, after
				// the new address has been stored.
				int token		=netMgr.FindToken( SERVER_TYPE.GSERVER );
				netMgr.UpdateTicket( SERVER_TYPE.GSERVER, token, ticket );
			}
			else if( code_ == 1 || code_ == 78 )
			{
				int ticket		=reader.ReadInt32();
				string address	=reader.ReadString();
				ushort port		=reader.ReadUInt16();
				securityToken	=reader.ReadStringA();

				netMgr.UpdateAddress( SERVER_TYPE.GSERVER, address, port );

				int token		=netMgr.FindToken( SERVER_TYPE.GSERVER );
				netMgr.UpdateTicket( SERVER_TYPE.GSERVER, token, ticket );

				GServer.OnLogin(true);
				GServer.OnLoadDataCount(0);
			}
			else
			{
				netMgr.Disconnect( SERVER_TYPE.GSERVER );
				netMgr.Disconnect( SERVER_TYPE.CSERVER );
			}

			// The raw code is returned so the caller can tell the 0/77 and 1/78 branches apart
			// from failures.
			return new Result((int)code_);
		}

		//	인증
		public static Result OnSend_N_GAMEACCOUNT_VERIFY ( string strCert )
		{
			// Verification sends one AES-encrypted string with no lock or waiting UI, and reports
			// only whether the send succeeded.
			PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE.N_GAMEACCOUNT_VERIFY, PACKET_ENCRYPT_TYPE.pET_AES );
			writer.SerializeA( strCert );
			if( writer.SendPacketEx() == false )
				return Result.Failed;

			return Result.OK;
		}

        #endregion

        #region E_USER_LOGOUT(타 기기 로그인 알림)
        /// <summary>
        /// Both server connections are dropped whatever code arrives; the code is only logged and
        /// handed back.
        /// </summary>
        public static Result OnRecv_E_USER_LOGOUT ( PacketRead reader )
		{
			byte code = reader.ReadByte();
			Debug.LogWarningFormat("[Recv] OnRecv_E_USER_LOGOUT : {0}", code);

			netMgr.Disconnect (SERVER_TYPE.GSERVER);
			netMgr.Disconnect (SERVER_TYPE.CSERVER);
			return new Result((int)code);
		}
        #endregion

        #region E_DAILY_UPDATE(로그인 등으로 인한 일간 데이터 변경)
		public static Result OnSend_N_DAILY_UPDATE ( byte btOverallA, byte btOverallB )
		{
			PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE.N_DAILY_UPDATE, PACKET_ENCRYPT_TYPE.pET_NONE );
			writer.Serialize( btOverallA );
			writer.Serialize( btOverallB );
			if( writer.SendPacketEx() == false )
				return Result.Failed;

			return Result.OK;
		}

		public static Result OnRecv_E_DAILY_UPDATE ( PacketRead reader )
		{
			Debug.LogWarning( "[Recv] OnRecv_E_DAILY_UPDATE_CHANGE" );

			// 일간갱신 ====================================================
			byte isUpdate				=reader.ReadByte();
			// All eleven flag bytes, three ints, the event fields and the banner list are read on
			// every call, even when isUpdate is zero, so the reader stays aligned.
			byte isNotice				=reader.ReadByte();
			byte attendaceCnt			=reader.ReadByte();
			byte liftRefillType		=reader.ReadByte();
			byte isNewWeek				=reader.ReadByte();
			byte isNewDay				=reader.ReadByte();
			byte isNewFlag				=reader.ReadByte();
			byte isNewMonth				=reader.ReadByte();
			byte isNewExchangeWeek		=reader.ReadByte();
			byte isNewYear				=reader.ReadByte();
			byte isNewExchangeDay		=reader.ReadByte();

			// 목숨추가
			int		liftRefillValue		=reader.ReadInt32();
			int accumLogin		=reader.ReadInt32();
			int contiLogin		=reader.ReadInt32();

			// 국지적이벤트,SIM_IMP
			int weeklyTile = reader.ReadInt32();
			double weeklyTime = reader.ReadDouble();
			int periodTile = reader.ReadInt32();
			double periodTime = reader.ReadDouble();
			// This count arrives as a double and is cast to byte below, dropping any fraction,
			// e.g. 3.7 becomes 3.
			double remainLoginCount = reader.ReadDouble();

			// Special banners are cleared first, so the received list replaces the previous one
			// rather than adding to it.
			Singleton<BannerManager>.Inst.ClearSpacialBanner();

			// The count is a single byte, so at most 255 banners; zero leaves the list empty.
			byte bannerCount = reader.ReadByte();
			for (int i = 0; i < bannerCount; i++)
			{
				BannerSpacialData bannerData = new BannerSpacialData();
				bannerData.type = (BannerSpacialData.E_BANNER_TYPE)reader.ReadByte();
				bannerData.titleName = reader.ReadString();
				bannerData.expireTimer.Active(reader.ReadInt32());
				Singleton<BannerManager>.Inst.Add(bannerData);
			}

			dailyData.SetRemainLoginCount((byte)remainLoginCount); //목숨갯수
			// accumLogin and contiLogin are narrowed from int to byte, so 300 would be stored as
			// 44.
			dailyData.SetAccumLogin( (byte)accumLogin );
			dailyData.SetContiLogin( (byte)contiLogin );
            // The weekly and period times are truncated from double to int.
            eventDailyData.ApplyWeeklyData(weeklyTile, (int)weeklyTime);
            eventDailyData.ApplyPeriodData(periodTile, (int)periodTime);

            // Attendance data and the new-day, week, month, year and exchange flags are applied
            // only when isUpdate is nonzero; otherwise they were read and discarded.
            if (isUpdate > 0) //출첵 업데이트 
            { 
				dailyData.SetLoginData(isNotice, isNewWeek, attendaceCnt);
				dailyData.isLoadDailyCheck = false;
				userBase.newDailyData.Apply(isNewDay, isNewWeek, liftRefillValue, isNewMonth, isNewYear, isNewExchangeDay, isNewExchangeWeek, false, isNewFlag);
				if (liftRefillType > 0)
					userBase.Mileage_Change(0L);
			}

			return Result.OK;
		}

        /// <summary>
        /// Clears all banners, not only the special ones, then reads a byte count and for each
        /// banner an int id, a name, four int16 scene codes and an int32 expiry; always returns
        /// true.
        /// </summary>
        private static bool OnRecv_LOAD_DirectBannerEvent(PacketRead reader)
        {
            Singleton<BannerManager>.Inst.Clear();

            byte bannerEventEnable = reader.ReadByte();
            for (int i = 0; i < bannerEventEnable; i++)
            {
                BannerData bannerData = new BannerData();
                bannerData.uIDx = reader.ReadInt32();
                bannerData.bannername = reader.ReadString();
                bannerData.openSceneCode = reader.ReadInt16();
                bannerData.openSceneSubCode = reader.ReadInt16();
                bannerData.moveSceneCode = reader.ReadInt16();
                bannerData.moveSceneSubCode = reader.ReadInt16();
                bannerData.expireTimer.Active(reader.ReadInt32());
                Singleton<BannerManager>.Inst.Add(bannerData);
            }

            return true;
        }
        
        //	출석
        public static void OnSend_R_DAILY_UPDATE_ATTENDANCE ()
		{
			// When locked this returns silently, so the caller gets no signal that nothing was
			// sent.
			if( Packet.Lock( PROTOCOL_TYPE.R_DAILY_UPDATE_ATTENDANCE ) == false ) {
				return;
			}

			WaitingUI.Active( true );

			PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE.R_DAILY_UPDATE_ATTENDANCE, PACKET_ENCRYPT_TYPE.pET_NONE );
			// The send result is not checked. The waiting UI is hidden only when the A_ reply is
			// received; a failed send releases the lock in the writer.
			writer.SendPacketEx();
		}

		/// <summary>
		/// lstReward must already be a list; rewards are appended to it, never cleared.
		/// </summary>
		public static Result OnRecv_A_DAILY_UPDATE_ATTENDANCE ( PacketRead reader, ref byte attendanceCnt, ref List<DailyReward> lstReward )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_DAILY_UPDATE_ATTENDANCE );

			WaitingUI.Active( false );

			//	규칙위반
			byte code	=reader.ReadByte(); 	Debug.LogWarning( "[Recv] A_DAILY_UPDATE_ATTENDANCE : " + code );
			if( code == 0 )
			{
				attendanceCnt	=reader.ReadByte();

				// The reply always carries exactly two reward slots; slots with an item id of zero
				// or less are still read but not added, e.g. ids 5 and 0 yield one reward.
				int rewardCnt	=2;
				for( int i = 0 ; i < rewardCnt ; ++i )
				{
					DailyReward reward	=new DailyReward();

					reward.rewardItemID	=reader.ReadInt32();
					reward.rewardCnt	=reader.ReadInt32(); 
					if (reward.rewardItemID > 0)
                        lstReward.Add( reward );
				}

				// Three int64 balances and a byte remaining count follow the rewards;
				// InitPrevExchange runs before the balances are applied.
				long point		=reader.ReadInt64();
				long cash		=reader.ReadInt64();
				long mileage	=reader.ReadInt64();
				byte remainCount = reader.ReadByte();
				userBase.InitPrevExchange();
				userBase.Point_Change( point );
				userBase.Cash_Change( cash );
				userBase.Mileage_Change( mileage );
				userBase.dailyData.SetRemainLoginCount(remainCount);
			}

			// For a nonzero code nothing further is read and the ref arguments are left unchanged.
			return new Result(code);
		}
		
		//	컴백이벤트 받기
		public static void OnSend_R_DAILY_UPDATE_COMEBACK ()
		{
			if( Packet.Lock( PROTOCOL_TYPE.R_DAILY_UPDATE_COMEBACK ) == false ) {
				return;
			}

			WaitingUI.Active( true );

			PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE.R_DAILY_UPDATE_COMEBACK, PACKET_ENCRYPT_TYPE.pET_NONE );
			writer.SendPacketEx();
		}

		/// <summary>
		/// Unlike attendance, the comeback reply carries one reward as an item id and count in ref
		/// arguments rather than a list.
		/// </summary>
		public static Result OnRecv_A_DAILY_UPDATE_COMEBACK ( PacketRead reader, ref byte attendanceCnt, ref int rewardItemCnt, ref int rewardCnt )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_DAILY_UPDATE_COMEBACK );

			WaitingUI.Active( false );
			
			//	규칙위반
			byte code	=reader.ReadByte(); 	Debug.LogWarning( "[Recv] DAILY_UPDATE_COMEBACK : " + code );
			if( code == 0 )
			{
				attendanceCnt	=reader.ReadByte(); // reward 갯수. 
				rewardItemCnt	=reader.ReadInt32();
				rewardCnt		=reader.ReadInt32();		

				long point		=reader.ReadInt64();
				long cash		=reader.ReadInt64();
				long mileage	=reader.ReadInt64();

				userBase.InitPrevExchange();
				userBase.Point_Change( point );
				userBase.Cash_Change( cash );
				userBase.Mileage_Change( mileage );
			}

			return new Result(code);
		}

		//	이벤트 팝업정보 요청
		public static Result OnSend_R_EVENT_POPUP_INFO ( byte language, byte upComming = 0 )
		{
			if( Packet.Lock( PROTOCOL_TYPE.R_EVENT_POPUP_INFO ) == false ) 
				return Result.Locked;

			WaitingUI.Active( true );

			PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE.R_EVENT_POPUP_INFO, PACKET_ENCRYPT_TYPE.pET_NONE );
			// upComming is written before language, the reverse of the parameter order.
			writer.Serialize(upComming);
			writer.Serialize(language);
			if( writer.SendPacketEx() == false )
				return Result.Failed;

			return Result.OK;
		}

		//	인게임 언어 변경
		public static void OnSend_N_UPDATE_USER_LANGUAGE_OPTION ( byte language )
		{
			// Language and push updates are fire-and-forget: no lock, no waiting UI and the send
			// result is ignored.
			PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE.N_UPDATE_USER_LANGUAGE_OPTION, PACKET_ENCRYPT_TYPE.pET_NONE );
			writer.Serialize( language );
			writer.SendPacketEx();
		}

		//	푸시 설정 변경
		public static void OnSend_N_UPDATE_USER_PUSH_OPTION(int optionType, bool nightPush)
		{
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_UPDATE_USER_PUSH_OPTION, PACKET_ENCRYPT_TYPE.pET_NONE);
			// optionType is narrowed to byte just as pushOption is at login.
			writer.Serialize((byte)optionType);
			writer.Serialize(nightPush);
			writer.SendPacketEx();
		}
		#endregion
		
		public static void OnSend_N_GUIDE_UPDATE(int mainScene, int subScene)
		{
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_GUIDE_UPDATE, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(mainScene);			// 메인 튜토리얼 종료위치
			writer.Serialize(subScene);				// 서브 튜토리얼 종료위치
			writer.SendPacketEx();
		}

		/// <summary>
		/// teamPower needs at least four elements; only the first four are sent, and a shorter
		/// array throws IndexOutOfRangeException.
		/// </summary>
		public static void OnSend_N_TEAM_POWER_UPDATE(int[] teamPower)
		{
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_TEAM_POWER_UPDATE, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(teamPower[0]);
			writer.Serialize(teamPower[1]);
			writer.Serialize(teamPower[2]);
			writer.Serialize(teamPower[3]);
			writer.SendPacketEx();
		}

		// 캐시정보 요청
		public static void OnSend_R_USER_CASH_INFO()
		{
			if(Packet.Lock(PROTOCOL_TYPE.R_USER_CASH_INFO) == false)
			{
				return;
			}

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_USER_CASH_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.SendPacketEx();
		}

		/// <summary>
		/// This reply has no leading result code; free cash is read before real cash, opposite to
		/// the parameter order, and both are written to the UserBase singleton as well as returned.
		/// </summary>
		public static Result OnRecv_A_USER_CASH_INFO(PacketRead reader, ref long realCash, ref long freeCash)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_USER_CASH_INFO);

			WaitingUI.Active(false);

			freeCash = reader.ReadInt64();				//무료캐시
			realCash = reader.ReadInt64();				//유료캐시
			Singleton<UserBase>.Inst.userCashInfo.SetRealCash(realCash);
			Singleton<UserBase>.Inst.userCashInfo.SetFreeCash(freeCash);
			return Result.OK;
		}

		// 출석 -> 추가 누적출석을 추가하기 위해 프로토콜을 추가한다.
		public static void OnSend_R_DAILY_UPDATE_ACCUMULARE_ATTENDANCE()
		{
			// Uses the same lock and waiting-UI pattern as daily attendance and sends an empty
			// payload.
			if (Packet.Lock(PROTOCOL_TYPE.R_DAILY_UPDATE_ACCUMULARE_ATTENDANCE) == false)
			{
				return;
			}

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_DAILY_UPDATE_ACCUMULARE_ATTENDANCE, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.SendPacketEx();
		}
    }
}
