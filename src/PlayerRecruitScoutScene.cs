/*
 * Runs the scout step of player recruitment on top of the shared ScoutManager. Enter opens the
 * scout panel and wires its buttons to the handlers here. It then draws from scout data already
 * loaded, or resets the manager and asks the server for it. Each Execute tick counts down every
 * scouter and every free event against per-kind start times and sends a release when a scouter
 * runs out. Dispatch and recruit requests go out only from the OK callbacks of confirmation
 * popups, after money checks. Exit drops the panel and clears the lobby scouter list.
 */
using UnityEngine;

public class PlayerRecruitScoutScene : PlayerRecruitSubScene {
	PlayerRecruitScoutSceneUI	scoutSceneUI;
	/// <summary>
	/// Created on first use in OnSendScoutOK and then reused, so every shop-jump message box gets
	/// the same delegate.
	/// </summary>
	static dgMsgInvoke	diaShopMsgInvoke;

	public PlayerRecruitScoutScene(PlayerRecruitScene root, bool bRootScene, bool bBackScene ) :
	base( root, Type.Scout, bRootScene, bBackScene )
	{
	}

	ScoutManager scoutMgr { get { return ScoutManager.Inst; } }
	public override void Enter(){
		base.Enter();
		
		// Start times are set once for the manager's lifetime, one per scouter kind (four), at
		// index kind minus one. Later visits keep the old times, so countdowns continue across
		// visits.
		if( scoutMgr.m_EnterSceneTime == null ){
			scoutMgr.m_EnterSceneTime = new System.DateTime[4];
			for(int i=0;i<scoutMgr.m_EnterSceneTime.Length;i++){
				scoutMgr.m_EnterSceneTime[i] = System.DateTime.Now;
			}
		}
		
		scoutSceneUI = sceneUI.ActivePlayerRecruitScoutUI();
		if( scoutSceneUI != null ){
			scoutSceneUI.onClickBack = OnBack;
			scoutSceneUI.onClickScout = OnClickScout;
			scoutSceneUI.onClickRecruit = OnClickRecruit;
			scoutSceneUI.onClickRefreshReport = OnClickScoutRefreshReport;
		}

		// When the data is not loaded, the state is forced to the send view and an info request is
		// sent. The scouter display is not redrawn here.
		if( scoutMgr.isLoaded_ScoutPacket )
			RefreshScouterInfo();
		else{
			scoutMgr.OnStatus( SCOUT_STATE.eSTS_SCOUT_SEND );
			scoutMgr.Initialize();
			sceneProtocol.OnSend_R_SCOUT_INFO();
		}

		MainBottomUI.Active( MainBottomUI.Type.Default );
		MainTopUI.Active(true, Manage.Utility.GetString(933093), Manage.Utility.GetString(933095));
	}

	public override void Exit(){
		
		scoutSceneUI = null;
		sceneUI.InactivePlayerRecruitScoutUI();
		
		scoutMgr.lstLobbyScouter.Clear();
		
		base.Exit();
	}

	public override bool		OnBack(){
		AppSound.PlayUISound( UIEffectSound.Cancel );
		
		// Back is consumed only while a report is shown: it returns to the send view and returns
		// true. Otherwise it returns false and the caller handles back.
		if( scoutMgr.sceneState == SCOUT_STATE.eSTS_SCOUT_REPORT ){
			scoutMgr.OnStatus( SCOUT_STATE.eSTS_SCOUT_SEND );

			RefreshScouterInfo();

			return true;			
		}
		
		return false;
	}

	public override void Execute(){
		base.Execute();
		
		UpdateScouterTime();
		UpdateFreeScoutTime();
	}
	
	void UpdateScouterTime(){
		// Outside the send view the panel's player timer is given int.MinValue.
		if( scoutMgr.sceneState != SCOUT_STATE.eSTS_SCOUT_SEND ){
			scoutSceneUI.SetScouterTime_Player(int.MinValue);

			return;
		}
		
		Scouter selectOne = null;
		         
		foreach( Scouter e in scoutMgr.lstScouter){
			// Remaining seconds are expiry minus time elapsed since the kind's start time, e.g.
			// 600 with 250 s elapsed gives 350.
			System.TimeSpan ts = System.DateTime.Now - scoutMgr.m_EnterSceneTime[e.btScoutKind-1];
			int second = e.nExpireSecond - (int)ts.TotalSeconds;
			if( second > 0 ){
				scoutSceneUI.SetScouterTimeInfo(e.btScoutKind, second );
			}
			else{
				// IsEmpty is set before the release is sent, so the request goes out once per
				// expiry rather than on every frame.
				if( e.IsEmpty != 1 ){
					e.IsEmpty = 1;
					sceneProtocol.OnSend_R_SCOUT_RELEASE( e.btScoutKind );
				}
			}
				
			if( e.btScoutKind == scoutMgr.selectedScouterIndex ){
				selectOne = e;
			}
		}
		
		if( selectOne == null ){
			scoutSceneUI.SetScouterTime_Player(int.MinValue);
			return;
		}
		
		System.TimeSpan ts2 = System.DateTime.Now - scoutMgr.m_EnterSceneTime[selectOne.btScoutKind-1];
		int second2 = selectOne.nExpireSecond - (int)ts2.TotalSeconds;
		
		// A value of zero or below marks the selected scouter empty and is still passed to the
		// panel.
		if( second2 <= 0 ){
			selectOne.IsEmpty = 1;
		}
		scoutSceneUI.SetScouterTime_Player(second2);
	}
	
	void UpdateFreeScoutTime(){
		if( scoutMgr.sceneState != SCOUT_STATE.eSTS_SCOUT_SEND )
			return;

		int freeKind = 0;	ScoutFreeEvent freeEvent = null;
		// Free-event kinds are 1-based while the loop index and the start-time array are 0-based.
		// Kinds with no active free event are skipped.
		for( ;freeKind< scoutMgr.scoutEventInfo.lstFreeEvent.Length;freeKind++){
			freeEvent = scoutMgr.GetScoutFreeEvent( (byte)( freeKind+1 ) );
			if( freeEvent == null || freeEvent.isFreeEvent == false )
				continue;
				
			System.TimeSpan ts = System.DateTime.Now - scoutMgr.m_EnterSceneTime[ freeKind ];
			// For example, eventRemainTime 3600 with 100 s elapsed shows 3500. Negative values are
			// passed on unchanged.
			int second = freeEvent.eventRemainTime - (int)ts.TotalSeconds;
			scoutSceneUI.RefreshFreeTimeInfo((byte) (freeKind+1), second );
		}
	}
	
	//----------------------------- Action
	public void RefreshScouterInfo() {
		if( scoutSceneUI != null ){
			scoutSceneUI.ChangeScoutSceneState( SCOUT_STATE.eSTS_SCOUT_SEND );
			scoutSceneUI.uiScoutSendBox.Refresh();

			scoutSceneUI.InitScouterDefaultInfo();
		}
	}
	
	public void RefreshScoutPlayerInfo( Scouter scouter )
	{
		if (scoutSceneUI == null)
			return;
		scoutSceneUI.ChangeScoutSceneState( SCOUT_STATE.eSTS_SCOUT_REPORT );
		scoutSceneUI.uiScoutPlayerBox.Apply(scouter );
	}
	
	public void CompleteScouterPlayerInfo(int playerIndex ){
		// No null check is made on the panel, so this must only be called while the scene is
		// entered.
		scoutSceneUI.uiScoutPlayerBox.RefreshScouterPlayer(playerIndex);
	}

	void OnClickScout(byte scoutKind )
	{	
		scoutMgr.SetSelectScouter(scoutKind);
		if( scoutMgr.IsEnableScoutBySelectedScouter() == false){
			scoutMgr.ResetSelectedScouterOptionState();
			ScouterSendPopupUI.Open( OnSendScoutOK);
			return;
		}
		
		
		Scouter scouter = scoutMgr.selectedScouter;
		if( scouter == null ){
			Debug.LogError("Scouter is null ");
			return;
		}

		// Player details are requested only when none are cached for the scouter. Otherwise the
		// report opens at once.
		if( scouter.lstPlayerData.Count == 0 )
			sceneProtocol.OnSend_R_SCOUT_DETAIL_INFO( (byte)scoutMgr.selectedScouterIndex );
		else
			RefreshScoutPlayerInfo(scouter );
	}
	
	void OnSendScoutOK(MsgID id){
	
		if( id == MsgID.Ok ){
			int	eventKind = scoutMgr.selectedScouterIndex;
			// An index of zero or less means no scouter is selected, so nothing is sent.
			if( eventKind <= 0 )
				return;
				
			int coinMoney=0, pointMoney=0;
			
			// Option costs go into the point and coin totals first. The base dispatch cost is
			// added only when no free event is active.
			scoutMgr.CheckSelectedScouterOptionCostAll(ref pointMoney, ref coinMoney);
			if( scoutMgr.IsActiveSelectedScoutFreeEvent() == false ){
				int moneyKind=0;
				int cost = 0;
				
				ManageScoutSendData manageData = ManageScoutSendTBL.GetData(scoutMgr.selectedScouterIndex);
				if( manageData != null ){
					moneyKind = manageData.nCostsKind;
					cost = manageData.nSendCosts;

					byte sale = scoutMgr.GetSelectedScoutDispatchSale();
					if( 0 < sale ){
						// The sale is a percent off: cost 1000 with sale 15 becomes 1000 - 150 =
						// 850, and any fraction is cut off by the int cast.
						cost -= (int)( (float)cost * (sale/100f));
					}
				}

				// Cost kind 1 adds to points and kind 2 to coins. Any other kind adds nothing.
				if( moneyKind == 1 ){
					pointMoney += cost;
				}else if ( moneyKind == 2 ){
					coinMoney += cost;
				}
			}

			if( Manage.App.Utility.IsValidByMoney( E_GAME_MONEY.eGM_POINT,  pointMoney ) == false )
				return;
			
			// A coin shortfall offers the shop through a message box instead of sending.
			if( coinMoney > userBase.GetMoney(E_GAME_MONEY.eGM_CASH) )
			{
				if( diaShopMsgInvoke == null )
					diaShopMsgInvoke =new dgMsgInvoke( Manage.App.CallBackMsg.OnChangeDiaShopScene ) ;

				MessageBoxUI.Open( MsgType.OkCancel, diaShopMsgInvoke, NotiType.Question, 0, 900305 );
				return;
			}

			int[] state = scoutMgr.GetSelectedScouterOptionState();
			sceneProtocol.OnSend_R_SCOUT_DISPATCH( (byte)eventKind, state );
		}
		
	}

	void OnClickRecruit(byte playerIndex)
	{	
		scoutMgr.selectedPlayerIndex = playerIndex;

		
		ScouterPlayer player = scoutMgr.GetSelectedScoutPlayer();
		if( player == null ){
			return ;
		}
				
		// The confirm popup opens only when the cost is strictly below the points held. An equal
		// or larger cost shows a message and resets the selected player to 0.
		if( player.nScoutCost < userBase.GetMoney(E_GAME_MONEY.eGM_POINT) )
			PlayerRecruitCommonPopupUI.Open( PlayerRecruitCommonPopupUI.Type.Scout_Confirm, OnSendRecruitOK ,string.Empty , string.Empty );
		else{
			MessageUI.Active( 931022, -1,true, false);
			
			scoutMgr.selectedPlayerIndex = 0;
			return;
		}
	}
	
	void OnSendRecruitOK(MsgID id){
		
		if( id == MsgID.Ok ){
			int scouterIndex = scoutMgr.selectedScouterIndex;
			// Both indices must be positive before the recruit request, and each is cast to byte.
			if( 0 < scouterIndex ){
				int playerIndex = scoutMgr.selectedPlayerIndex;
				if( 0 < playerIndex ){
					sceneProtocol.OnSend_R_SCOUT_RECRUIT((byte)scouterIndex, (byte)playerIndex);
				}
			}
		}
	}
	public void OnClickScoutRefreshReport( ){
		// Confirming a report refresh leads to the same dispatch popup, with options reset, so it
		// reuses OnSendScoutOK.
		MessageBoxUI.Open( MsgType.OkCancel, OnClickScoutRefreshReportOk, NotiType.Question, 900088, 931024 );	
	}
	
	public void OnClickScoutRefreshReportOk(MsgID id){
		if( id != MsgID.Ok )
			return;
		scoutMgr.ResetSelectedScouterOptionState();
		
		ScouterSendPopupUI.Open( OnSendScoutOK);

	}
	
}
