/*
 * Sends club-scene requests through GProtocol and handles the parsed replies. Most replies first
 * turn the server status code into either a fixed message or a formatted generic one. Search and
 * pending-request replies update the shared clubMgr.searchInfo list and then redraw searchScene.
 * Club creation and join success both set a connect state on ClubManager and then call
 * OnSend_R_CLUB_CONNECT, so they continue in OnRecv_A_CLUB_CONNECT. That handler hides the waiting
 * UI shown by the send, then on success opens the C server connection.
 */
using Manage;
using Net;
using System;
using System.Collections.Generic;
using UnityEngine;
using Dic = System.Collections.Generic.Dictionary<int, object>;
using Klb = Club;

/// <summary>
/// 协议类: 길드 씬(전체리스트창) 전용 packet send/recv
/// </summary>
public partial class ClubSceneProtocol : IProtocol
{
    #region 리시브
    /// <summary> 클럽 검색 응답 </summary>
    void OnRecv_A_CLUB_SEARCH(PacketRead reader)
    {
        // searchInfo is only assigned once every early exit has been passed, so no stored state
        // changes on any failure path.
        Klb.SearchInfo searchInfo    = null;
        var            schList       = null as GProtocol.SearchResultInfo;
        // GProtocol parses the packet and returns the status, handing the search page back through
        // the out parameter.
        var            result        = GProtocol.OnRecv_A_CLUB_SEARCH(reader, out schList);
        SYS_PROTOCOL   serverFlag    = (SYS_PROTOCOL)result.server;

        // These five server-status failures are checked in order; each shows its fixed message and
        // returns before the scene or the stored list is touched.
        if ( serverFlag == SYS_PROTOCOL.CLUBSERVER_FULLUSER    )       { MessageUI.Active(970265, -1, true, false, null, true); return; }
        if ( serverFlag == SYS_PROTOCOL.CLUBSERVER_CLOSED      )       { MessageUI.Active(970266, -1, true, false, null, true); return; }
        if ( serverFlag == SYS_PROTOCOL.CSERVER_ERROR_USER_KEY )       { MessageUI.Active(970267, -1, true, false, null, true); return; }
        if ( serverFlag == SYS_PROTOCOL.SERVER_ERROR           )       { MessageUI.Active(970268, -1, true, false, null, true); return; }
        if ( serverFlag == SYS_PROTOCOL.CLUBSERVER_CLOSETTING  )       { MessageUI.Active(970269, -1, true, false, null, true); return; }

        // ERR_CLUB_INVALID passes through with SUCCESS and is handled as a normal result; any
        // other code shows message 970093 formatted with the raw server value.
        if ( serverFlag != SYS_PROTOCOL.SUCCESS && serverFlag != SYS_PROTOCOL.ERR_CLUB_INVALID )
        {
            MessageUI.Active(Utility.GetStringFormat(970093, result.server), -1, true, false, null, true);
            return;
        }

        // With no search scene open there is nothing to update, so the reply is dropped without a
        // message.
        if ( searchScene == null )
            return;

        // An empty page shows a message and leaves the stored list as it was, even when a refresh
        // was requested.
        if ( schList.lstSearch == null || schList.lstSearch.Count <= 0 )
        {
            MessageUI.Active(970003, -1, true, false, null, true);
            return;
        }

        // When subSceneUI is null or destroyed, the screen is only redrawn and the stored list is
        // not touched.
        if ( searchScene.subSceneUI == null || schList == null )
        {
            searchScene.Refresh();
            return;
        }

        // The stored list is created on first use. When isRefresh is set it is cleared so this
        // page replaces the old results; otherwise the page is appended.
        searchInfo = clubMgr.searchInfo;
        if ( searchInfo.lstResult == null )
            searchInfo.lstResult = new List<Klb.ClubSearch>();
        else if ( searchInfo.isRefresh )
            searchInfo.lstResult.Clear();

        // Entries are deduplicated by clubKey: each incoming club is added only if no stored entry
        // has the same key. Example: stored keys {5, 7} and incoming {7, 9} give {5, 7, 9}. Clubs
        // added earlier in the same loop are also checked, so repeats within one page are kept
        // once.
        bool isExist = false;
        int idx = 0;
        for (int i = 0; i < schList.lstSearch.Count; ++i)
        {
            isExist = false;
            for (idx = 0; idx < searchInfo.lstResult.Count; ++idx)
            {
                if ( searchInfo.lstResult[idx].clubKey == schList.lstSearch[i].clubKey )
                {
                    isExist = true;
                    break;
                }
            }

            if ( isExist == false )
                searchInfo.lstResult.Add(schList.lstSearch[i]);
        }
        // Both counters are overwritten with the server's values whatever the merge added.
        searchInfo.joinSendCount = schList.joinSendCount;
        searchInfo.inviteCount   = schList.inviteColunt;

        searchScene.Refresh();
    }
    #endregion // 리시브

    #region Cserver Send & Recv
    /// <summary>
    /// WaitingUI is shown here and hidden in OnRecv_A_CLUB_CONNECT when the reply is handled.
    /// </summary>
    public void OnSend_R_CLUB_CONNECT()
    {
        WaitingUI.Active(true);
        GProtocol.OnSend_R_CLUB_CONNECT();
    }

    void OnRecv_A_CLUB_CONNECT(PacketRead reader)
    {
        var result         = GProtocol.OnRecv_A_CLUB_CONNECT(reader);

        // The waiting UI is hidden before the status is checked, so every outcome below clears it.
        WaitingUI.Active(false);

        SYS_PROTOCOL retrun = (SYS_PROTOCOL)result.server;

        switch (retrun)
        {
            // Opens the C server connection with OnCServerConnectResult as its result callback,
            // and registers OnRecvMessageCX to receive that server's messages.
            case SYS_PROTOCOL.SUCCESS:
                netMgr.ConnectToServerEx(OnCServerConnectResult, SERVER_TYPE.CSERVER);
                netMgr.CallBackRecvCx(OnRecvMessageCX);
                break;
            // The box waits for confirmation. Only after it closes does the club manager switch to
            // the Search state and the scene rearrange itself.
            case SYS_PROTOCOL.ERR_CLUB_INVALID: // 클럽 전용서버가 없음
                {
                    MessageBoxUI.Open(MsgType.Ok, 970167, delegate(MsgID msgID)
                    {
                        clubMgr.OnStatus(ClubSceneState.Search);
                        scene.AdjustScene();
                        return;
                    }, NotiType.Notification);
                }
                break;
            case SYS_PROTOCOL.CLUBSERVER_CLOSETTING: MessageUI.Active(970269, -1f, true, false, null, true); break;
            case SYS_PROTOCOL.CLUBSERVER_FULLUSER:   MessageUI.Active(970265, -1f, true, false, null, true); break;
            case SYS_PROTOCOL.CLUBSERVER_CLOSED:     MessageUI.Active(970266, -1f, true, false, null, true); break;
            case SYS_PROTOCOL.CLUBSERVER_WRONG_CK:   MessageUI.Active(970195, -1f, true, false, null, true); break;
            case SYS_PROTOCOL.CSERVER_ERROR_USER_KEY:MessageUI.Active(970267, -1f, true, false, null, true); break;
            case SYS_PROTOCOL.SERVER_ERROR:          MessageUI.Active(970268, -1f, true, false, null, true); break;
            default:
                // Codes not listed above show the generic message with the numeric code filled in.
                MessageUI.Active(Utility.GetStringFormat(970093, result.server), -1f, true, false, null, true);
                break;
        }
    }
    #endregion // Cserver Send & Recv

    #region 길드 성사 관련(send which goes to Cserver & Nserver & recv)
    /// <summary>
    /// Parameters go to GProtocol unchanged; the reply is handled in OnRecv_A_CLUB_CREATE.
    /// </summary>
    public void OnSend_R_CLUB_CREATE(string name, string introduce, int emblemKey, byte joinType, byte accessType, byte nationID)
    {
        GProtocol.OnSend_R_CLUB_CREATE(name, introduce, emblemKey, joinType, accessType, nationID);
    }

    void OnRecv_A_CLUB_CREATE(PacketRead reader)
    {
        var result           = GProtocol.OnRecv_A_CLUB_CREATE(reader);
        SYS_PROTOCOL retrun  = (SYS_PROTOCOL)result.server;

        switch (retrun)
        {
            case SYS_PROTOCOL.SUCCESS:                          
                // On success the creation is logged with the club key read from userClub. The
                // money display is refreshed and the state set to Create, and the connect request
                // then carries the flow into OnRecv_A_CLUB_CONNECT.
                Log.LogSystem.OnSend_ClubCreate_Log(Singleton<ClubManager>.Inst.userClub.clubBase.clubKey); //길드 생성 로그

                MainTopUI.RefreshMyMoney();
                Singleton<ClubManager>.Inst.OnConnectStatus(Klb.ConnectState.Create);
                OnSend_R_CLUB_CONNECT();                                                                                     break;
            
            case SYS_PROTOCOL.ERR_CLUB_INVALID:                 MessageUI.Active(970420, -1, true, false, null, true);   break;
            case SYS_PROTOCOL.CLUB_CREATE_ERR_FAIL:             MessageUI.Active(970421, -1, true, false, null, true);   break;
            case SYS_PROTOCOL.CLUB_CREATE_ERR_NO_MONEY:         MessageUI.Active(970423, -1, true, false, null, true);   break;
            // The message is formatted with the Reentrance_Time value from ClubDefineTBL.
            case SYS_PROTOCOL.CLUB_CREATE_ERR_REENTRANCE:       MessageUI.Active(Utility.GetStringFormat( 970157, ClubDefineTBL.GetData(ClubDefine.Reentrance_Time))
                                                                                                                 , -1, true, false, null, true);  break;
            case SYS_PROTOCOL.CLUB_CREATE_ERR_EXIST:            MessageUI.Active(970158, -1, true, false, null, true);  break; // 이미 길드에 가입되어 있다
            case SYS_PROTOCOL.CLUB_CREATE_ERR_NO_SPACE:         MessageUI.Active(970422, -1, true, false, null, true);   break;
            case SYS_PROTOCOL.CLUB_CREATE_ERR_NO_LEVEL:         MessageUI.Active(970156, -1, true, false, null, true);  break;
            case SYS_PROTOCOL.CLUB_CREATE_ERR_NO_NAME:          MessageUI.Active(970159, -1, true, false, null, true);  break;
            case SYS_PROTOCOL.CLUB_CREATE_ERR_SERVER_ERROR:     MessageUI.Active(970422, -1, true, false, null, true);   break;
            case SYS_PROTOCOL.CLUBSERVER_CLOSETTING:            MessageUI.Active(970269, -1, true, false, null, true);   break;//길드서버가 점검중입니다.
            case SYS_PROTOCOL.CLUBSERVER_FULLUSER:              MessageUI.Active(970265, -1, true, false, null, true);   break;//서버에 접속중인 이용자가 너무 많습니다
            case SYS_PROTOCOL.CLUBSERVER_CLOSED:                MessageUI.Active(970266, -1, true, false, null, true);   break;//서버가 매진되었습니다
            case SYS_PROTOCOL.SERVER_ERROR:                     MessageUI.Active(970268, -1, true, false, null, true);   break;
            case SYS_PROTOCOL.CSERVER_ERROR_USER_KEY:           MessageUI.Active(970267, -1, true, false, null, true);   break;
            default:
                // Unlisted codes fall back to the generic message with the code filled in.
                MessageUI.Active(Utility.GetStringFormat(970093, result.server), -1f, true, false, null, true);
                break;
        }
    }

    #endregion // 길드 성사 관련

    #region 클럽 가입 (검색, 가입 요청)

    /// <summary>
    /// 가입요청 눌렀을때
    /// </summary>
    public void OnSend_N_CLUB_JOIN_SEND(int clubKey, string introduce)
    {
        // The reply arrives as E_CLUB_JOIN_FINISH and is handled in OnRecv_E_CLUB_JOIN_FINISH.
        GProtocol.OnSend_N_CLUB_JOIN_SEND(clubKey, introduce);
    }

    // 검색리스트내부에서 가입신청 눌렀을때
    void OnRecv_E_CLUB_JOIN_FINISH(PacketRead reader)
    {
        // The parser fills clubKey. It is used only in the JOIN_SEND_MAX branch to find the
        // matching stored entry.
        int  clubKey = 0;
        var  result  = GProtocol.OnRecv_E_CLUB_JOIN_FINISH(reader, out clubKey);

        // On success the state is set to Enter and the connect flow starts. The join is logged
        // with userClub's club key, the user key and "0".
        if ( result.isOK )
        {
            Singleton<ClubManager>.Inst.OnConnectStatus(Klb.ConnectState.Enter);
            OnSend_R_CLUB_CONNECT();
            Log.LogSystem.OnSend_ClubJoinExit_Log(Singleton<ClubManager>.Inst.userClub.clubBase.clubKey, Singleton<UserInfoManager>.Inst.userBase.nUserKey, "0");
            return;
        }

        // An already-member reply takes the same enter-and-connect path as success, but no join
        // log is sent.
        if ( result.server == (int)SYS_PROTOCOL.CLUBNAW_ERR_ALREADY_MEMBER )
        {
            Singleton<ClubManager>.Inst.OnConnectStatus(Klb.ConnectState.Enter);
            OnSend_R_CLUB_CONNECT();
            return;
        }

        // Every remaining outcome closes the entry box before its message is shown.
        ClubEnterBoxUI.Close();
        // The ushort code is compared against int casts of the enum values in the switch below.
        ushort retrun = result.server;

        switch (retrun)
        {
            case (int)SYS_PROTOCOL.CLUBNAW_ERR_ALREADY_SEND: MessageUI.Active(970263, -1, true, false, null); break;  // 이미가입요청한 길드
            case (int)SYS_PROTOCOL.CLUBNAW_SEARCH_NO_EXIST:  MessageUI.Active(970264, -1, true, false, null); break;  //존재하지않는 길드
            case (int)SYS_PROTOCOL.CLUBNAW_SEARCH_CLOSED:    MessageUI.Active(970161, -1, true, false, null); break; //이가입은 종료되었습니다
            case (int)SYS_PROTOCOL.CLUBNAW_ERR_ENTERING_MAX: MessageUI.Active(970155, -1, true, false, null); break;

            // Besides the message, if the search scene is open, each stored entry whose clubKey
            // matches the reply is marked isWait. The local joinSendCount is then raised by one
            // and the scene redrawn.
            case (int)SYS_PROTOCOL.CLUBNAW_ERR_JOIN_SEND_MAX:
                {
                    MessageUI.Active(970153, -1, true, false, null);

                    if ( searchScene != null )
                    {
                        clubMgr.searchInfo.lstResult.Count.Loop((i) => 
                        {
                            if ( clubMgr.searchInfo.lstResult[i].clubKey == clubKey ) clubMgr.searchInfo.lstResult[i].isWait = true;
                            return false;
                        });
                        clubMgr.searchInfo.joinSendCount++;
                        searchScene.Refresh();
                    }
                }
                break;
            case (int)SYS_PROTOCOL.CLUBNAW_ERR_NOT_QUIT_TIME:
                // Formatted with the same Reentrance_Time value that the creation handler uses.
                MessageUI.Active(Utility.GetStringFormat(970154, ClubDefineTBL.GetData(ClubDefine.Reentrance_Time))
                                                              , -1, true, false, null); break;
            case (int)SYS_PROTOCOL.CLUBNAW_ERR_ALREADY:       MessageUI.Active(970151, -1, true, false, null); break; //이미 가입한 길드
            case (int)SYS_PROTOCOL.CLUBNAW_ERR_NO_EXIST:      MessageUI.Active(970152, -1, true, false, null); break;
            case (int)SYS_PROTOCOL.ERR_CLUB_INVALID:          MessageUI.Active(970420, -1, true, false, null); break;
            case (int)SYS_PROTOCOL.CLUBNAW_ERR_NO_LEVEL:      MessageUI.Active(970070, -1, true, false, null); break;
            case (int)SYS_PROTOCOL.CLUBNAW_ERR_WRONG_CK:      MessageUI.Active(970178, -1, true, false, null); break;

            case (int)SYS_PROTOCOL.CSERVER_ERROR_USER_KEY:    MessageUI.Active(970267, -1, true, false, null); break;
            case (int)SYS_PROTOCOL.SERVER_ERROR:              MessageUI.Active(970268, -1, true, false, null); break;

            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSETTING:     MessageUI.Active(970269, -1, true, false, null); break;
            case (int)SYS_PROTOCOL.CLUBSERVER_FULLUSER:       MessageUI.Active(970265, -1, true, false, null); break;
            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSED:         MessageUI.Active(970266, -1, true, false, null); break;

            default:
                // Any other code shows the generic message with the raw value.
                MessageUI.Active(Utility.GetStringFormat(970093, retrun), -1, true, false, null, true);
                break;
        }
    }
    #endregion // 클럽 가입 (검색, 가입 요청)

    #region 클럽 가입 신청 정보 받아오기(접속햇을때 서버에서 보냄)
    public void OnSend_R_CLUB_JOIN_SEND_INFO()
    {
        // The reply is handled in OnRecv_A_CLUB_JOIN_SEND_INFO.
        GProtocol.OnSend_R_CLUB_JOIN_SEND_INFO();
    }

    void OnRecv_A_CLUB_JOIN_SEND_INFO(PacketRead reader)
    {
        SYS_PROTOCOL    retrun;
        var             schList = null as GProtocol.SearchResultInfo;
        // Parsing fills schList through the out parameter, as in the search handler.
        var result = GProtocol.OnRecv_A_CLUB_JOIN_SEND_INFO(reader, out schList);
        retrun     = (SYS_PROTOCOL)result.server;

        switch (retrun)
        {
            case SYS_PROTOCOL.SUCCESS:
                {
                    // A reply that arrives with no search scene open is ignored.
                    if ( searchScene == null )
                        break;

                    if ( searchScene.subSceneUI != null && schList != null )
                    {
                        // Unlike a search, the stored list is replaced outright by the server's
                        // pending-request list. This happens only when subSceneUI (not destroyed)
                        // and schList are non-null.
                        clubMgr.searchInfo.lstResult     = schList.lstSearch;
                        // The counters are taken from the server only when the list itself was
                        // replaced.
                        clubMgr.searchInfo.joinSendCount = schList.joinSendCount;
                        clubMgr.searchInfo.inviteCount   = schList.inviteColunt;
                    }

                    // The count check reads the stored list, whether or not it was just replaced.
                    // If it is empty, the search state resets to Normal and OnSearch(true) is
                    // called; otherwise the scene redraws the pending list.
                    if ( clubMgr.searchInfo.lstResult.Count <= 0 )
                    {
                        clubMgr.searchInfo.searchState = Klb.SearchInfo.SearchState.Normal;
                        clubMgr.searchInfo.OnSearch(true);
                    }
                    else
                        searchScene.Refresh();
                }
                break;

            case SYS_PROTOCOL.CLUBSERVER_CLOSETTING:   MessageUI.Active(970269, -1, true, false, null, true); break;
            case SYS_PROTOCOL.CLUBSERVER_FULLUSER:     MessageUI.Active(970265, -1, true, false, null, true); break;
            case SYS_PROTOCOL.CLUBSERVER_CLOSED:       MessageUI.Active(970266, -1, true, false, null, true); break;
            case SYS_PROTOCOL.CSERVER_ERROR_USER_KEY:  MessageUI.Active(970267, -1, true, false, null, true); break;
            case SYS_PROTOCOL.SERVER_ERROR:            MessageUI.Active(970268, -1, true, false, null, true); break;

            case SYS_PROTOCOL.ERR_CLUB_INVALID:        MessageUI.Active(970420, -1, true, false, null, true); break;

            default:
                // Unlisted codes show the generic message with the code filled in.
                MessageUI.Active(Utility.GetStringFormat(970093, result.server), -1, true, false, null, true);
                break;
        }
    }

    #endregion // 클럽 가입 신청 정보 받아오기(접속햇을때 서버에서 보냄)

    #region 클럽 가입 신청 취소 요청
    public void OnSend_R_CLUB_JOIN_SEND_CANCEL(int clubKey)
    {
        // Sends the club key of the pending join request to cancel through GProtocol.
        GProtocol.OnSend_R_CLUB_JOIN_SEND_CANCEL(clubKey);
    }
    #endregion // 클럽 가입 신청 취소 요청
}
