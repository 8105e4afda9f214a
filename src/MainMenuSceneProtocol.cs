/*
 * Routes server replies while the main menu scene is active. Initialize binds to a MainMenuScene
 * and registers OnRecvMessage with the NetworkManager, and Destroy clears the scene and hands
 * receiving back to GlobalProtocol.OnRecvMessage. OnRecvMessage sends attendance, comeback,
 * event-attendance, mission-reward, attendance-info and hot-time replies to private handlers and
 * forwards every other type to GlobalProtocol. Most handlers let Net.GProtocol parse the packet,
 * return early when its result fails, then update UserBase singleton data, DailyCheckBox and the
 * scene. The hot-time request locks its protocol type and shows WaitingUI, and its reply handler
 * unlocks and hides them.
 */
using UnityEngine;

public class MainMenuSceneProtocol : IProtocol
{
	#region Properties

	/// <summary>
	/// Null until Initialize succeeds and again after Destroy, so every handler checks it before
	/// refreshing the scene.
	/// </summary>
	private MainMenuScene scene { get; set; }
	/// <summary>
	/// Resolved from the singleton on each access instead of being cached.
	/// </summary>
	private NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }

	#endregion

	#region Initialize - Destroy

	public bool Initialize( IScene obj )
	{
		// The as cast yields null for any IScene that is not a MainMenuScene, so Initialize logs
		// and returns false without registering the callback.
		scene = obj as MainMenuScene;
		if ( scene == null )
		{
			Debug.LogError( "ERROR scene == null" );
			return false;
		}

		// Reached only after the cast succeeds, so a failed Initialize leaves the receive callback
		// as it was.
		netMgr.CallBackRecv( OnRecvMessage );
		return true;
	}

	public void Destroy()
	{
		scene = null;
		// Restores global routing so replies keep being handled once this scene's protocol is
		// gone.
		netMgr.CallBackRecv( GlobalProtocol.OnRecvMessage );
	}

	#endregion


	#region Send - Recv

	public void OnRecvMessage( PROTOCOL_TYPE pType, PacketRead reader )
	{        
		switch ( pType )
		{
		case PROTOCOL_TYPE.A_DAILY_UPDATE_ATTENDANCE:									OnRecv_A_DAILY_UPDATE_ATTENDANCE( reader );					break;        
        case PROTOCOL_TYPE.A_DAILY_UPDATE_ACCUMULATE_ATTENDANCE:                         OnRecv_A_DAILY_UPDATE_ACCUMULARE_ATTENDANCE(reader);        break;            
		case PROTOCOL_TYPE.A_DAILY_UPDATE_COMEBACK:										OnRecv_A_DAILY_UPDATE_COMEBACK( reader );					break;        
		case PROTOCOL_TYPE.A_DAILY_UPDATE_ATTENDANCE_EVENT_7DAY:							OnRecv_A_DAILY_UPDATE_ATTENDANCE_EVENT_7DAY( reader );		break;
		case PROTOCOL_TYPE.A_DAILY_UPDATE_ATTENDANCE_EVENT_14DAY:						OnRecv_A_DAILY_UPDATE_ATTENDANCE_EVENT_14DAY( reader );		break;
		case PROTOCOL_TYPE.A_COMEBACKMISSION_REWARD:                                    OnRecv_A_COMEBACK_MISSION_REWARD(reader);                   break;
		case PROTOCOL_TYPE.A_ATTENDANCE_INFO: 											OnRecv_A_ATTENDANCE_INFO( reader );							break;
        case PROTOCOL_TYPE.A_HOTTIME_INFO: OnRecv_A_HOTTIME_INFO(reader); break;
		// Unlisted types fall through to the global handler, so shared messages still work while
		// this scene is active.
		default:																					GlobalProtocol.OnRecvMessage( pType, reader );				break;
		}
	}
	//OnSend
	//핫타임 정보
	public void OnSend_R_HOTTIME_INFO()
	{
		// If the lock is refused, nothing is sent and WaitingUI is not shown; the lock is released
		// in OnRecv_A_HOTTIME_INFO.
		if (!Packet.Lock(PROTOCOL_TYPE.R_HOTTIME_INFO))
			return;
		WaitingUI.Active(true);

		// The request carries only its type and is sent unencrypted.
		PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_HOTTIME_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
		writer.SendPacketEx();
	}
	//핫타임 정보
	private void OnRecv_A_HOTTIME_INFO(PacketRead reader)
	{
		System.Collections.Generic.List<HotTimeEvent> hoting = new System.Collections.Generic.List<HotTimeEvent>();

		// Unlocking and hiding WaitingUI happen before parsing, so they take effect even if a read
		// below fails.
		Packet.Unlock(PROTOCOL_TYPE.R_HOTTIME_INFO);
		WaitingUI.Active(false);

		HotTimeEvent ex;

		// The first byte is read and discarded to move the reader past it.
		reader.ReadByte();
		// Byte count, so at most 255 entries; each entry reads 1+1+4+1+4 = 11 bytes, so a count of
		// 2 consumes 22 bytes.
		byte ExCount = reader.ReadByte();

		for (int i = 0; i < ExCount; i++)
		{
			ex = new HotTimeEvent();
			ex.btMode = reader.ReadByte();
			ex.btDetail = reader.ReadByte();
			ex.nExpireTime = reader.ReadInt32();
			ex.btType = reader.ReadByte();
			ex.nValue = reader.ReadInt32();
			hoting.Add(ex);
		}

		HotTimeEvent it;

		// The second section follows directly after the first; each entry reads
		// 4+1+1+4+1+1+4+4+4+4 = 24 bytes, and field order must match the packet layout exactly.
		byte ItemAlertCount = reader.ReadByte();
		for (int i = 0; i < ItemAlertCount; i++)
		{
			it = new HotTimeEvent();
			it.nSeq = reader.ReadInt32();
			it.btMode = reader.ReadByte();
			it.btDetail = reader.ReadByte();
			it.nExpireTime = reader.ReadInt32();
			it.btType = reader.ReadByte();
			it.btPlayType = reader.ReadByte();
			it.nPlayCount = reader.ReadInt32();
			it.nMaxCount = reader.ReadInt32();
			it.nItemUID = reader.ReadInt32();
			it.nItemCount = reader.ReadInt32();
			hoting.Add(it);
		}

        
	}


	//OnSend

	/// <summary>
	/// 출석
	/// </summary>
	private void OnSend_R_DAILY_UPDATE_ATTENDANCE()
	{
        Net.GProtocol.OnSend_R_DAILY_UPDATE_ATTENDANCE();
	}

	/// <summary>
	/// 출석
	/// </summary>
	private void OnRecv_A_DAILY_UPDATE_ATTENDANCE( PacketRead reader )
	{
		System.Collections.Generic.List< DailyReward > lstData = new System.Collections.Generic.List<DailyReward>();

		byte nLogicDailyCheckCount = 0;

        // GProtocol fills the count and reward list through ref parameters.
        Net.Result result = Net.GProtocol.OnRecv_A_DAILY_UPDATE_ATTENDANCE(reader, ref nLogicDailyCheckCount, ref lstData);
        if(!result.isOK)
        {
            return;
        }

		// Even with an OK result, an empty reward list skips every update below.
		if ( lstData.Count > 0 )
		{
			Singleton<UserBase>.Inst.dailyData.SetLogintCount( nLogicDailyCheckCount );

            //보상 엘리먼트 뿌리기
			DailyCheckBox.Adjust_CheckElement( nLogicDailyCheckCount );
			Singleton<UserBase>.Inst.InitPrevExchange();

			if ( scene != null )
			{
				scene.Adjust_UserProperty();
			}
		}
	}


	//OnSend

	/// <summary>
	/// 귀환자 출석
	/// </summary>
	private void OnSend_R_DAILY_UPDATE_COMEBACK()
	{
        Net.GProtocol.OnSend_R_DAILY_UPDATE_COMEBACK();
	}

	/// <summary>
	/// 귀환자 출석
	/// </summary>
	private void OnRecv_A_DAILY_UPDATE_COMEBACK( PacketRead reader )
	{
		byte    nLogicDailyCheckCount = 0;
		int 	itemId = 0;
		int 	nValue = 0;
		// This handler checks result.server, so any nonzero server code returns before anything is
		// updated.
		Net.Result result = Net.GProtocol.OnRecv_A_DAILY_UPDATE_COMEBACK(reader, ref nLogicDailyCheckCount, ref itemId, ref nValue);
        if(result.server != 0)
        {
            return;
        }

        var itemTbl = ItemTBL.GetData(itemId);
        // An item id missing from ItemTBL aborts before the login counts are stored.
        if (itemTbl == null)
        {
            return;
        }

        Singleton<UserBase>.Inst.newDailyData.SetLoginCount(nLogicDailyCheckCount);
        // The same day count is stored as both the login count and the received count.
        Singleton<UserBase>.Inst.newDailyData.SetAttendRecvCount(nLogicDailyCheckCount);

		DailyCheckBox.Adjust_CheckElement( nLogicDailyCheckCount );
		OnSendLogRecvCombackGift( Singleton<UserBase>.Inst.newDailyData.term, Singleton<UserBase>.Inst.newDailyData.userCase , nLogicDailyCheckCount );

		if ( scene != null )
		{
			scene.Adjust_MoneyInfo();
		}
	}

	/// <summary>
	/// Resets the previous exchange state, then logs by user case; cases other than NEW and RETURN
	/// log nothing.
	/// </summary>
	public void OnSendLogRecvCombackGift( int term, int userCase, int day )
	{
		Singleton<UserBase>.Inst.InitPrevExchange();
        NewDailyData.UserCase eUserCase = (NewDailyData.UserCase)userCase;

		if ( eUserCase == NewDailyData.UserCase.NEW )
		{
			Log.LogSystem.OnSend_ItemGet_NewbeDailyCheck_Log( day ); 
		}
		else if ( eUserCase == NewDailyData.UserCase.RETURN )
		{
			Log.LogSystem.OnSend_ItemGet_ReturnDailyCheck_Log( day );
		}
	}

	/// <summary>
	/// 뉴비 미션 보상 수신
	/// </summary>
	private void OnRecv_A_COMEBACK_MISSION_REWARD( PacketRead reader )
	{
        // Stays null unless GProtocol fills it, and is used only after the OK check, inside the
        // NEW or RETURN branches.
        ItemUnitEx item = null;

        Net.Result result = Net.GProtocol.OnRecv_A_COMEBACK_MISSION_REWARD(reader, ref item);
        if(!result.isOK)
        {
            return;
        }
			
		string strContent = "";

		if ( Singleton<UserBase>.Inst.newDailyData.userCase == (int)NewDailyData.UserCase.NEW )
		{
			// Both branches use format string 936036 with the current mission stage and differ
			// only in the second string id, 936003 or 936031.
			strContent = string.Format( Manage.Utility.GetString ( 936036 ), Singleton<UserBase>.Inst.newDailyData.mission_Current, Manage.Utility.GetString ( 936003 ) );
			MessageItemBoxExUI.OpenDialog(item.itemID, item.itemCount, MsgType.Ok, null, NotiType.Notification, null, strContent, null, null);
		}
		else if ( Singleton<UserBase>.Inst.newDailyData.userCase == (int)NewDailyData.UserCase.RETURN )
		{
			strContent = string.Format( Manage.Utility.GetString ( 936036 ), Singleton<UserBase>.Inst.newDailyData.mission_Current, Manage.Utility.GetString ( 936031 ) );
			MessageItemBoxExUI.OpenDialog(item.itemID, item.itemCount, MsgType.Ok, null, NotiType.Notification, null, strContent, null, null);
		}

		if(scene != null)
			scene.Adjust_MoneyInfo();

		// Mission progress is redrawn from newDailyData after the dialog has been opened.
		DailyCheckBox.Adjust_NewDailyMission(Singleton<UserBase>.Inst.newDailyData.mission_Current, Singleton<UserBase>.Inst.newDailyData.mission_RecvCount);

		// These three values form the key for the mission table lookup in
		// WriteLogRecvComebackMissionReward.
		int term = Singleton<UserBase>.Inst.newDailyData.term;
		int userCase = Singleton<UserBase>.Inst.newDailyData.userCase;
		int missionStage = Singleton<UserBase>.Inst.newDailyData.mission_Current;

        WriteLogRecvComebackMissionReward(term, userCase, missionStage);
	}

	private void WriteLogRecvComebackMissionReward(int term, int userCase, int missionStage)
	{
		NewDailyData.UserCase eUserCase = (NewDailyData.UserCase) userCase;

		// A missing table row only logs an error; InitPrevExchange and hiding WaitingUI below
		// still run in every case.
		NewDailyMissionTBLData newDailyTBLData = Singleton<NewDailyMissionTBL>.Inst.GetData(term, userCase, missionStage );

		if ( newDailyTBLData == null )
		{
			Debug.LogError( "ERROR newDailyTBLData == null" );
		}
		else
		{
			if ( eUserCase == NewDailyData.UserCase.NEW )
			{
				Log.LogSystem.OnSend_MissionComplete_Newbe_Log( newDailyTBLData.nUID, newDailyTBLData.nMission_Stage );
			}
			else if ( eUserCase == NewDailyData.UserCase.RETURN )
			{
				Log.LogSystem.OnSend_MissionComplete_Return_Log( newDailyTBLData.nUID, newDailyTBLData.nMission_Stage );
			}
		}
		Singleton<UserBase>.Inst.InitPrevExchange();
		WaitingUI.Active(false);
	}

	//OnSend

	private void OnSend_R_DAILY_UPDATE_ACCUMULARE_ATTENDANCE()
	{
        Net.GProtocol.OnSend_R_DAILY_UPDATE_ACCUMULARE_ATTENDANCE();
	}

	/// <summary>
	/// 출석
	/// </summary>
	private void OnRecv_A_DAILY_UPDATE_ACCUMULARE_ATTENDANCE(PacketRead reader)
	{
        //누적출석
		var lstData = new System.Collections.Generic.List<DailyReward>();

		// GProtocol fills the accumulated reward list through the ref parameter.
		Net.Result result = Net.GProtocol.OnRecv_A_DAILY_UPDATE_ACCUMULARE_ATTENDANCE(reader, ref lstData);

        if (!result.isOK)
        {
            return;
        }

        if (lstData.Count > 0)
        {
            // Accumulated attendance redraws the check elements with 0 instead of a count from the
            // packet.
            DailyCheckBox.Adjust_CheckElement(0);
            Singleton<UserBase>.Inst.InitPrevExchange();

            if (scene != null)
            {
                scene.Adjust_UserProperty();
            }
        }
	}

	//OnSend

	private void OnSend_R_DAILY_UPDATE_ATTENDANCE_EVENT_7DAY()
	{
		Net.GProtocol.OnSend_R_DAILY_UPDATE_ATTENDANCE_EVENT_7DAY();
	}

	/// <summary>
	/// 출석이벤트(1주)
	/// </summary>
	private void OnRecv_A_DAILY_UPDATE_ATTENDANCE_EVENT_7DAY( PacketRead reader )
	{
		byte    nCount = 0;

		Net.Result result = Net.GProtocol.OnRecv_A_DAILY_UPDATE_ATTENDANCE_EVENT_7DAY(reader, ref nCount);
		if ( !result.isOK )
		{
			return;
		}

		// 보상 아이템은 돌려보냈지만 출석체크 이벤트라 보상이 없어도 무조건 들어옴. 우편이니까.
		if ( Singleton<UserBase>.Inst.eventDailyData.weeklyData.lstReward.Count > 0 )
		{
			// The week count is stored only when the weekly reward list is non-empty, so otherwise
			// the old count remains.
			Singleton<UserBase>.Inst.eventDailyData.weeklyData.attendanceCount = nCount;

			DailyCheckBox.Adjust_CheckElement( nCount );
			Singleton<UserBase>.Inst.InitPrevExchange();

			if ( scene != null )
			{
				scene.Adjust_UserProperty();
			}
		}
	}

	//OnSend

	private void OnSend_R_DAILY_UPDATE_ATTENDANCE_EVENT_14DAY()
	{
		Net.GProtocol.OnSend_R_DAILY_UPDATE_ATTENDANCE_EVENT_14DAY();
	}

	/// <summary>
	/// 출석이벤트(2주)
	/// </summary>
	private void OnRecv_A_DAILY_UPDATE_ATTENDANCE_EVENT_14DAY( PacketRead reader )
	{
		byte    nCount = 0;
		// Same pattern as the 7-day handler, but against periodData and with the result check
		// inline.
		if(Net.GProtocol.OnRecv_A_DAILY_UPDATE_ATTENDANCE_EVENT_14DAY(reader, ref nCount).isOK)
        {
            //보상 추가때문에 보냄.
			if ( Singleton<UserBase>.Inst.eventDailyData.periodData.lstReward.Count > 0 )
            {
				Singleton<UserBase>.Inst.eventDailyData.periodData.attendanceCount = nCount;

                //보상 엘리먼트 뿌리기
				DailyCheckBox.Adjust_CheckElement(nCount );
				Singleton<UserBase>.Inst.InitPrevExchange();

				if(scene != null)
				{
					scene.Adjust_UserProperty();
				}
            }
        }
	}

	/// <summary>
	/// 출석 정보
	/// </summary>
	private void OnRecv_A_ATTENDANCE_INFO( PacketRead reader )
	{
        Net.Result result = Net.GProtocol.OnRecv_A_ATTENDANCE_INFO(reader);
        if(!result.isOK)
        {
            return;
        }
        
		// The attendance dialog opens on the DailyCheck tab only when parsing succeeded.
		DailyCheckBox.Open(DailyCheckBoxTapType.DailyCheck);
	}

	#endregion
}
