/*
 * Runs the versus lobby screen. Enter activates the lobby UI, wires its buttons to the handlers
 * here, registers a refresh for when the shop closes and asks the server for versus info. Each
 * Execute redraws the season date and ticket count in the top bar, adding a ticket locally when
 * the refill timer runs out. Roster changes and match joins go through dialogs whose callbacks
 * read curVsInfo and uiCurrVsMode, so the click handler must store them before the dialog answers.
 * Exit undoes the UI and refresh setup made in Enter.
 */
using System;
using System.Collections.Generic;
using Versus;

public class VersusMainScene : VersusSubScene
{
    /// <summary>
    /// Mode panel whose roster button was pressed; OnApplyPlayRoster updates the roster it shows
    /// once the dialog is confirmed.
    /// </summary>
    IVersusMode  uiCurrVsMode;
    bool isSendPacket;

    public VersusMainScene( VersusScene root )
        : base( root, Type.VersusMain )
    {

    }

    public VersusMainSceneUI versusMainUI { get; private set; }
    public VersusInfo curVsInfo { get; private set; }

    //
    // Base Override
    //
    public override void Enter()
    {
        base.Enter();

        versusMainUI = sceneUI.ActiveVersusMainUI();
        if( versusMainUI != null ) {
            versusMainUI.onRosterChange = OnClickRosterChange;
            versusMainUI.onRule         = OnClickRuleChange;
            versusMainUI.onHistory      = OnClickRankHistory;
            versusMainUI.onMatchJoin    = OnClickMatchJoin;
            versusMainUI.onPrevResult   = OnClickPrevResult;
            isSendPacket    = true;

            // The key must match the one passed to RefreshUI.Remove in Exit, or the shop-close
            // handler stays registered after leaving the scene.
            RefreshUI.Register( "VersusMainScene", RefreshType.Shop_Close, OnRefreshVersusTicket );

            // The modes' list, filled again when their info comes back.
            versusMainUI.Apply( versusMgr );
            sceneProtocol.OnSend_R_VERSUS_INFO( eModeType.Simulation );
        }
    }
    public override void Execute()
    {
        base.Execute();

        // Both write into versusMainUI.uiTopBarBox, so they rely on the UI set up in Enter.
        UpdateDateInfo();
        UpdateTicketInfo();
    }
    public override void Exit()
    {
        // Nulling it before deactivating makes Refresh do nothing once exit has begun.
        versusMainUI = null;
        sceneUI.InactiveVersusMainUI();

        RefreshUI.Remove( "VersusMainScene" );

        base.Exit();
    }
    public override bool OnBack()
    {
        return false;
    }

    //    
    // Refresh
    //
    public override void Refresh()
    {
        if( versusMainUI != null )
            versusMainUI.Refresh();
    }

    //
    // Date Info
    //
    void UpdateDateInfo()
    {
        bool bExpire = versusMgr.vsDescInfo.seasonExpireTime.isExpire;
        // If the season is still running and the flag is clear, this update is skipped and the
        // flag is set; in every other case the top bar is redrawn from vsDescInfo.
        if( !bExpire && !isSendPacket ) {
            isSendPacket = true;
            return;
        }
        versusMainUI.uiTopBarBox.ApplyDateInfo( versusMgr.vsDescInfo );
    }

    //
    // Ticket Info
    //    
    public void UpdateTicketInfo()
    {        
        bool    bFull;
        bool    bExpire;
       
        // Example: if ticketCount is 2 and not full, and the refill timer has expired, the count
        // becomes 3 and the timer restarts. bFull is then recomputed from 3, and the top bar shows
        // the new state.
        bFull       = Utility.IsFullTicket( versusMgr.vsDescInfo.ticketCount );
        if( !bFull ) {
            bExpire     = versusMgr.vsDescInfo.ticketRefillTime.isExpire; 
            if( bExpire ) {
                // 패킷 서버에서 리턴이 1이 온다, 여기서 count 증가 시킨 후 실제 바뀐 이후에 round-trip -1이 일어나면서 값을 맞춤
                versusMgr.vsDescInfo.ticketCount++;

                // Restarting the timer keeps the next Execute from adding a second ticket for the
                // same expiry.
                versusMgr.vsDescInfo.ticketRefillTime.Active( Utility.ticketRefilleTime );
                bFull = Utility.IsFullTicket( versusMgr.vsDescInfo.ticketCount );

                // The new count is sent to the server only after the desc info has been
                // initialized.
                if( versusMgr.vsDescInfo.isInitialize )
                    sceneProtocol.OnSene_R_VERSUS_TICKET( versusMgr.vsDescInfo.ticketCount );
            }
        }        
        // The second argument is true only while the count is below full.
        versusMainUI.uiTopBarBox.ApplyTicketInfo( versusMgr.vsDescInfo, !bFull);
    }

    //
    // Mode
    //
    void OnClickRuleChange( eModeType eMode, Match.GameRule eRule, eInningType inningType )
    {
        VersusInfo  vsInfo = versusMgr.GetVersusInfo( eMode );
        if( vsInfo != null && vsInfo.setInfo != null ) {
            vsInfo.setInfo.SetGameRule( eRule );
            vsInfo.setInfo.SetPlayInning( inningType );
        }
    }
    
    void OnClickRankHistory( Match.PlayType ePlay )
    {
        eRankType   eType = eRankType.RankPoint;
        sceneProtocol.OnSene_R_VERSUS_RANKING_USER( ePlay, eType, 1 );
        sceneProtocol.OnSend_R_VERSUS_PLAYER_RECORD();
    }

    void OnClickRosterChange( eModeType eMode, IVersusMode uiVsMode )
    {
        // Saved for OnApplyPlayRoster, which runs later when the dialog is answered; nothing
        // happens if the mode has no info or set info.
        curVsInfo = versusMgr.GetVersusInfo( eMode );
        if( curVsInfo != null && curVsInfo.setInfo != null ) {            
            MessageBoxUI.Open( MsgType.OkCancel, OnApplyPlayRoster, NotiType.Question, 911150, 911151 );            
            uiCurrVsMode = uiVsMode;            
        }
    }

    void OnApplyPlayRoster( MsgID id )
    {        
        if ( id == MsgID.Ok ) {
           int     iNextSquad;

            // Only Ok changes anything. If GetChangeRoster returns the current roster, both the
            // set info and the panel are left as they were.
            iNextSquad = Manage.Utility.GetChangeRoster( curVsInfo.setInfo.playRoster );
            if( iNextSquad != curVsInfo.setInfo.playRoster ) {
                curVsInfo.setInfo.SetPlayRoster( iNextSquad );
                if( uiCurrVsMode != null ) {                    
                    uiCurrVsMode.SetRoster( iNextSquad );
                }
            }
        }        
    }

    void OnClickPrevResult( eModeType eMode )
    {
        // Simulation uses vsSimulation and any other mode uses vsAction. The prev-result flag is
        // cleared and the UI refreshed before the weekly reward box opens.
        if( eMode == eModeType.Simulation ) {
            versusMgr.vsSimulation.SetPrevResult( false );
            scene.RefreshUI();
            VersusWeeklyRewardBoxUI.Open( versusMgr.vsSimulation );
        }
        else {
            versusMgr.vsAction.SetPrevResult( false );
            scene.RefreshUI();
            VersusWeeklyRewardBoxUI.Open( versusMgr.vsAction );
        }        
    }

    void OnClickModeManage( eModeType eMode )
    {
        VersusInfo  vsInfo = versusMgr.GetVersusInfo(eMode);
        TeamRecord  teamRecord = vsInfo != null ? versusMgr.GetVersusRecord(vsInfo.setInfo.playType) : null;
    }

    // 라인업 변경
    void OnChangeLineup()
    {
        MessageBoxUI.Open( MsgType.OkCancel, OnChangeLineup, NotiType.Alert, 912048, 912049);
    }

    void OnChangeLineup( MsgID id )
    {
        if( id == MsgID.Ok ) {
            
        }
    }

    //
    // Match Join
    //
    public void OnClickMatchJoin( eModeType eMode )
    {
        // With zero or fewer tickets the join stops here and a dialog offers the shop instead; the
        // mode type is not set.
        if( versusMgr.vsDescInfo.ticketCount <= 0 ) {
            MessageBoxUI.Open( MsgType.OkCancel, OnMsgItemShop, NotiType.Question, 912011, 912042 );
            return;
        }
        versusMgr.SetModeType( eMode );

        if( eMode == eModeType.Simulation )
            ApplyMatchJoin( versusMgr.vsSimulation );
        else
            ApplyMatchJoin( versusMgr.vsAction );
    }

    // 확인버튼을 누르면 샵으로 이동
    public void OnMsgItemShop( MsgID id )
    {
        if( id == MsgID.Ok ) {
            ShopPopUp.Open( 3, 0 );
        }
    }

    void ApplyMatchJoin(VersusInfo vsInfo)
    {        
        // OnSendVersusJoinPacket reads curVsInfo later, so it must be set before the waiting box
        // opens.
        curVsInfo   = vsInfo;
        OnStartMatch();
    }

    void OnStartMatch()
    {
        // The join packet is sent through the waiting box's callback; cancelling from the box
        // sends the cancel packet.
        VersusMatchWaitingBoxUI ui = VersusMatchWaitingBoxUI.Open( OnSendVersusJoinPacket);
        if( ui != null )
            ui.onCancelEvent = OnSendVersusCancel;
    }

    void OnSendVersusJoinPacket()
    {
        sceneProtocol.OnSend_R_VERSUS_JOIN( curVsInfo.setInfo );
    }

    void OnSendVersusCancel()
    {
        sceneProtocol.OnSend_R_VERSUS_CANCEL();
    }

    void OnRefreshVersusTicket()
    {
        // A ticket bought in the shop is counted by the server's versus info.
        sceneProtocol.OnSend_R_VERSUS_INFO( eModeType.Simulation );
    }
}
