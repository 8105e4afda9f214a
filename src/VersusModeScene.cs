/*
 * Runs the versus-mode lobby sub-scene. Enter activates the mode UI, wires its callbacks and
 * registers refresh hooks, and Execute redraws the season date and ticket count on every tick. The
 * shared setInfo carries the mode type and the match settings. The inning, rule and roster
 * handlers edit it, and the join packet sends it. Joining a match runs OnMatchJoin, then the
 * penalty and ticket checks, then a waiting box whose confirm sends the join packet and whose
 * cancel sends a cancel packet.
 */
using UnityEngine;
using System;


// -------------------------------------------------------------------------
public class VersusModeScene : VersusSubScene
{

	/// <summary>
	/// Guards the versus info request so it goes out once. Each send sets it to true first, and
	/// nothing in this class sets it back to false.
	/// </summary>
	bool							isSendPacket;

	public VersusModeSceneUI		versusModeUI		{ get; private set; }

	public VersusMode.SetInfo		setInfo		{ get; private set; }
	public IVersusMode				iVsMode		{ get; private set; }


	// -------------------------------------------------------------------------
	public VersusModeScene( VersusScene root, Versus.eModeType type ) : base(root, type == Versus.eModeType.Single ? Type.VersusMode : Type.Multi )
	{
		// Single registers with the base as Type.VersusMode and every other mode as Type.Multi,
		// while setInfo keeps the exact mode type.
		setInfo		= new VersusMode.SetInfo(type);

		if ( versusModeUI != null )
			versusModeUI.Init();

	}




	public override void Enter()
	{
		base.Enter();

		// The UI has to be active before callbacks are bound; the Execute helpers later
		// dereference versusModeUI without a null check.
		versusModeUI	= sceneUI.ActiveVersusModeUI();

		if ( versusModeUI != null )
		{
			versusModeUI.onClickMode		= OnClickTab;
			versusModeUI.onInningRule		= OnClickInningRule;

			versusModeUI.onInGameStart		= OnMatchJoin;

			versusModeUI.onRankHistory		= OnClickRankHistory;
			versusModeUI.onHistory			= OnClickRecordHistory;

			versusModeUI.onRosterChange		= OnClickRosterChange;

			Singleton<DataGlobalProtocol>.Inst.OnSend_R_SERVER_EVENT_INFO();

			Refresh();
		}

		if ( !isSendPacket )
		{
			isSendPacket = true;
			sceneProtocol.OnSend_R_VERSUS_INFO( setInfo.modeType );
		}


		// After the shop closes, for example after buying through OnMsgItemShop, versus info is
		// requested again so the ticket count reloads from the server.
		RefreshUI.Register( _S._V_(708398598u), RefreshType.Shop_Close, OnRefreshVersusTicket );

		RefreshUI.Register( _S._V_(956579519u), RefreshType.Club_WarEvent, Refresh_ClubWarEvent );

	}

	public override void Execute()
	{
		base.Execute();

		// Both helpers assume Enter found an active UI.
		UpdateDateInfo();
		UpdateTicketInfo();
	}

	public override void Exit()
	{
		EffectVersusGrade.Close();


		// Clearing the reference turns Refresh and Refresh_ClubWarEvent into no-ops, because both
		// check for null.
		versusModeUI	= null;

		sceneUI.InactiveVersusModeUI();

		RefreshUI.Remove( _S._V_(708398598u) );

		base.Exit();
	}


	public override bool OnBack()
	{
		return	false;
	}




	// -------------------------------------------------------------------------
    public override void Refresh()
    {
		if ( versusModeUI			!= null		)	versusModeUI.Apply(setInfo);		
	}


	// -------------------------------------------------------------------------
	void UpdateDateInfo()
    {
        // If the season has not expired and no request has gone out yet, this sends one and skips
        // the date redraw for this tick.
        if (!versusMgr.vsDescInfo.seasonExpireTime.isExpire)
        {
            if (!isSendPacket)
            {
                isSendPacket = true;
                sceneProtocol.OnSend_R_VERSUS_INFO(setInfo.modeType);
                return;
            }
        }

        versusModeUI.uiTopBarBox.ApplyDateInfo(versusMgr.vsDescInfo);
    }

    public void UpdateTicketInfo()
    {
        // Refills at most one ticket per call. Example: the count is 2 below full and the timer
        // has expired, so the count becomes 3 and the timer restarts with ticketRefilleTime.
        // Fullness is then checked again, so the refill indicator, the second ApplyTicketInfo
        // argument, turns off once the count is full.
        bool isFull = Versus.Utility.IsFullTicket(versusMgr.vsDescInfo.ticketCount);

        if (!isFull)
        {
            if (versusMgr.vsDescInfo.ticketRefillTime.isExpire)
            {
                versusMgr.vsDescInfo.ticketCount++;
                versusMgr.vsDescInfo.ticketRefillTime.Active(Versus.Utility.ticketRefilleTime);

                isFull = Versus.Utility.IsFullTicket(versusMgr.vsDescInfo.ticketCount);

                // The server is told the new count only after vsDescInfo is initialised.
                if (versusMgr.vsDescInfo.isInitialize)
                    sceneProtocol.OnSene_R_VERSUS_TICKET(versusMgr.vsDescInfo.ticketCount);
            }
        }

        versusModeUI.uiTopBarBox.ApplyTicketInfo(versusMgr.vsDescInfo, !isFull);
    }


    // -------------------------------------------------------------------------
    void OnRefreshVersusTicket()
    {
        sceneProtocol.OnSend_R_VERSUS_INFO( setInfo.modeType );
    }


	void Refresh_ClubWarEvent()
	{
		if ( versusModeUI != null )
			versusModeUI.RefreshClubWarState();
	}







	// ------------------------------------------------------------------------
	void OnPrevWeeklyReward()
	{
		if ( !setInfo.vsInfo.isPrevResultValid )		
			return;

		VersusWeeklyRewardBoxUI ui = VersusWeeklyRewardBoxUI.Open( setInfo.vsInfo );
	}




	// -------------------------------------------------------------------------
	void OnClickTab( VersusMode.ModeMoveType type )
	{
		switch( type )
		{
		case VersusMode.ModeMoveType.Simul	:	sceneMgr.ChangeState( VersusSubScene.Type.VersusSimul, false );									break;
		case VersusMode.ModeMoveType.Friendly:	AppScene.Load( SceneType.FriendScene, false );													break;
		// Every value other than Simul and Friendly, including the action mode, moves to
		// VersusAction.
		default								:	sceneMgr.ChangeState( VersusSubScene.Type.VersusAction, false );								break;
		}

	}




	void OnClickInningRule( Match.GameRule rule, Versus.eInningType inning )
	{
		// These settings go into the shared setInfo that OnSendVersusJoinPacket later sends.
		setInfo.vsInfo.setInfo.SetGameRule(rule);
		setInfo.vsInfo.setInfo.SetPlayInning(inning);

		versusModeUI.SetInningRule(setInfo);
	}


	






	// ------------------------------------------------------------------------
	void OnMatchJoin()
	{	
		// The penalty is checked before tickets, so a penalised player gets the message even with
		// tickets left.
		if ( setInfo.vsInfo.isPenalty )
		{
			MessageUI.Active(913068, 1.5f, true, false, null, true );	
			return;
		}

		// 티킷 체크
		if ( versusMgr.vsDescInfo.ticketCount <= 0 )
		{
			// With zero or fewer tickets, choosing OK opens the shop.
			MessageBoxUI.Open( MsgType.OkCancel, OnMsgItemShop, NotiType.Question, 912011, 912042 );
			return;
		}



		// The mode type is set on the manager before the waiting box opens.
		versusMgr.SetModeType( setInfo.modeType );
		ApplyMatchJoin();
	}




	void OnClickRecordHistory()
	{
		sceneProtocol.OnSene_R_VERSUS_RANKING_USER( setInfo.vsInfo.playType, Versus.eRankType.RankPoint, 1 );
		sceneProtocol.OnSend_R_VERSUS_PLAYER_RECORD();
	}


	void OnClickRankHistory()
	{
		// Differs from OnClickRecordHistory only in the last argument, 0 instead of 1.
		sceneProtocol.OnSene_R_VERSUS_RANKING_USER( setInfo.vsInfo.playType, Versus.eRankType.RankPoint, 0 );
		sceneProtocol.OnSend_R_VERSUS_PLAYER_RECORD();
	}



	// -------------------------------------------------------------------------
	void OnClickRosterChange( IVersusMode uiVsMode )
	{
		if ( setInfo.vsInfo			== null		)	return;
		if ( setInfo.vsInfo.setInfo	== null		)	return;


		// Kept so that OnApplyPlayRoster, which runs after confirmation, can update that UI.
		iVsMode = uiVsMode;
		MessageBoxUI.Open( MsgType.OkCancel, OnApplyPlayRoster, NotiType.Question, 911150, 911151 );
	}


	void OnApplyPlayRoster( MsgID id )
	{
		if ( id == MsgID.Ok )
		{
			// The new roster is derived from the current one. It is always pushed to the UI, but
			// written into setInfo only when it differs.
			int roster = Manage.Utility.GetChangeRoster( setInfo.vsInfo.setInfo.playRoster );
			if ( iVsMode != null )
				iVsMode.SetRoster( roster );

			if ( roster != setInfo.vsInfo.setInfo.playRoster )
				setInfo.vsInfo.setInfo.SetPlayRoster( roster );
		}
	}



	void ApplyMatchJoin()
	{		
		OnStartMatch();		
	}




	// ------------------------------------------------------------------------
	void OnStartMatch()
	{
		// Nothing is sent here; the box calls OnSendVersusJoinPacket on confirm and
		// OnSendVersusCancel on cancel.
		VersusMatchWaitingBoxUI box = VersusMatchWaitingBoxUI.Open( OnSendVersusJoinPacket );
		if ( box != null )
			box.onCancelEvent = OnSendVersusCancel;
	}




	void OnSendVersusCancel()
	{
		sceneProtocol.OnSend_R_VERSUS_CANCEL();
	}




	void OnSendVersusJoinPacket()
	{
		// Simulation uses the AI join packet, and every other mode uses the regular join, both
		// with the same settings.
		if ( setInfo.vsInfo.modeType == Versus.eModeType.Simulation )
		{
			sceneProtocol.OnSend_R_VERSUS_AI_JOIN( setInfo.vsInfo.setInfo );
			return;
		}		

		sceneProtocol.OnSend_R_VERSUS_JOIN( setInfo.vsInfo.setInfo );
	}



	// ---------------------------------------------------------------------
	void OnMsgMatchStart( MsgID id )
	{
		// Choosing OK reopens the waiting flow.
		if ( id == MsgID.Ok )
			OnStartMatch();
	}


	public void OnMsgItemShop( MsgID id )
	{
		if ( id == MsgID.Ok )
			ShopPopUp.Open(3,0);
	}
}
