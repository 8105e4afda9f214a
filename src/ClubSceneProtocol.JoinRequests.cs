/*
 * Handles the client side of club join traffic: cancelling a join request the user sent, and, for
 * members of sub-master level or above, listing, approving and denying requests the club received,
 * plus asking for the invite list. Each send method casts its enum or page argument to a byte and
 * passes it to GProtocol. Each receive handler has GProtocol parse the packet, then branches on
 * result.server. Success codes refresh the search scene, the main scene list or ClubJoinRecvBoxUI,
 * and other codes show a numbered message. Some codes also re-request member data, and unknown
 * codes are formatted into message 970093.
 */
using Sfs2X.Entities;
using Sfs2X.Logging;
using Sfs2X.Requests;
using System.Collections.Generic;
using Net;
using Manage;

public partial class ClubSceneProtocol : IProtocol
{
    #region A_CLUB_JOIN_SEND_CANCEL                  /* 결성 가입 요청 취소 */
    /// <summary>
    /// GProtocol parses the packet and returns, through the out parameter, the key of the club
    /// whose join request was cancelled; the local search results are matched against that key.
    /// </summary>
    private void OnRecv_A_CLUB_JOIN_SEND_CANCEL(PacketRead reader)
    {
        int clubKey;
        var result = GProtocol.OnRecv_A_CLUB_JOIN_SEND_CANCEL(reader, out clubKey);

        switch (result.server)
        {
            // Codes 0 and 2 share the same list update, and code 2 shows message 970199 first, so
            // both end with the search list brought up to date.
            case 0:
            case 2:
                if (result.server == 2)
                {
                    MessageUI.Active(970199, -1, true, false, null, true);
                }
                // The search results are only changed while searchScene exists; with no search
                // scene open, a success code changes nothing here.
                if (searchScene != null)
                {
                    var info = clubMgr.searchInfo;
                    // Every entry whose clubKey matches is handled. joinSendCount goes down by one
                    // for each match, so two matching entries lower it by two.
                    for (int i = 0; i < info.lstResult.Count; i++)
                    {
                        var club = info.lstResult[i];
                        if (club.clubBase.clubKey == clubKey)
                        {
                            // In a non-Normal search state the club is removed from the results,
                            // while in the Normal state it stays listed and only its waiting flag
                            // is cleared.
                            if (info.searchState != Club.SearchInfo.SearchState.Normal)
                            {
                                info.lstResult.Remove(club);
                            }
                            else
                            {
                                club.isWait = false;
                            }
                            info.joinSendCount--;
                        }
                    }

                    // For example, if a non-Normal search held one club and that club was removed,
                    // the count is 0, so the state is reset to Normal and OnSearch(true) runs a
                    // fresh search instead of refreshing an empty list.
                    if (info.lstResult.Count > 0)
                    {
                        clubMgr.searchInfo.isRefresh = true;
                        searchScene.subSceneUI.Refresh();
                    }
                    else
                    {
                        clubMgr.searchInfo.searchState = Club.SearchInfo.SearchState.Normal;
                        clubMgr.searchInfo.OnSearch(true);
                    }
                }
                break;
            case 1:
                MessageUI.Active(970420, -1, true, false, null, true);
                break;
            // The SYS_PROTOCOL cases and the default case repeat in every receive handler here,
            // each mapping one server-side condition to a fixed message id.
            case (int)SYS_PROTOCOL.CLUBSERVER_FULLUSER:
                MessageUI.Active(970265, -1, true, false, null, true);
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSED:
                MessageUI.Active(970266, -1, true, false, null, true);
                break;
            case (int)SYS_PROTOCOL.CSERVER_ERROR_USER_KEY:
                MessageUI.Active(970267, -1, true, false, null, true);
                break;
            case (int)SYS_PROTOCOL.SERVER_ERROR:
                MessageUI.Active(970268, -1, true, false, null, true);
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSETTING:
                MessageUI.Active(970269, -1, true, false, null, true);
                break;
            default:
                // Any code not handled above is passed to Utility.GetStringFormat with message
                // 970093, so the raw numeric code is shown to the user.
                MessageUI.Active(Utility.GetStringFormat(970093, result.server), -1, true, false, null, true);
                break;
        }
    }
    #endregion

    #region R_CLUB_JOIN_RECV_INFO                    /* 결성 서브 마스터 이상의 가입 신청 리스트 요청 */
    /// <summary>
    /// The level and the page number are each sent as one byte, so pageNO is meant to stay within 0
    /// to 255.
    /// </summary>
    public void OnSend_R_CLUB_JOIN_RECV_INFO(ClubMemberLevel authLevel, int pageNO)
    {
        GProtocol.OnSend_R_CLUB_JOIN_RECV_INFO((byte)authLevel, (byte)pageNO);
    }
    /**
     * 결성 서브 마스터 이상의 가입 신청 리스트 요청시 응답
     */
    private void OnRecv_A_CLUB_JOIN_RECV_INFO(PacketRead reader)
    {
        byte page;
        var result = GProtocol.OnRecv_A_CLUB_JOIN_RECV_INFO(reader, out page);

        switch (result.server)
        {
            // Codes 0 and 4 both open the request box with the received page; code 4 additionally
            // marks that page as the last one.
            case 0:
            case 4:
                if (mainScene != null)
                {
                    // An existing SetInfo from the box is reused and only the fields below are
                    // overwritten; a new one is made only when GetSetInfo returns null.
                    ClubJoinRecvBoxUI.SetInfo recvBoxInfo = ClubJoinRecvBoxUI.GetSetInfo();
                    if (recvBoxInfo == null)
                    {
                        recvBoxInfo = new ClubJoinRecvBoxUI.SetInfo();
                    }
                    recvBoxInfo.pageNO = page;
                    recvBoxInfo.isLastPage = result.server == 4 ? true : false;
                    // The waiting count and user list are read from clubMgr at this point rather
                    // than from the reader, so the box shows whatever clubMgr holds once GProtocol
                    // has parsed the packet.
                    recvBoxInfo.waitingCount = clubMgr.joinRecvCount;
                    recvBoxInfo.waitingUsers = clubMgr.waitingUsers;

                    ClubJoinRecvBoxUI.Open(recvBoxInfo);
                    mainScene.subSceneUI.RefreshInfoList();
                }
                break;
            case 1:
                MessageUI.Active(970234, -1, true, false, null, true);
                break;
            case 2:
                MessageUI.Active(970162, -1, true, false, null, true);
                break;
            // Code 3 shows message 970197 and then asks the server to resync membership, the same
            // pairing used by code 8 on confirm and code 5 on deny.
            case 3:
                MessageUI.Active(970197, -1, true, false, null, true);
                OnSend_R_CLUB_MEMBER_SYNC();
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_FULLUSER:
                MessageUI.Active(970265, -1, true, false, null, true);
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSED:
                MessageUI.Active(970266, -1, true, false, null, true);
                break;
            case (int)SYS_PROTOCOL.CSERVER_ERROR_USER_KEY:
                MessageUI.Active(970267, -1, true, false, null, true);
                break;
            case (int)SYS_PROTOCOL.SERVER_ERROR:
                MessageUI.Active(970268, -1, true, false, null, true);
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSETTING:
                MessageUI.Active(970269, -1, true, false, null, true);
                break;
            default:
                MessageUI.Active(Utility.GetStringFormat(970093, result.server), -1, true, false, null, true);
                break;
        }
    }
    #endregion

    #region R_CLUB_JOIN_RECV_CONFIRM                 /* 결성 서브 마스터 이상의 가입 승인 요청 */
    /// <summary>
    /// Approves one applicant at a time, identified by userKey, with the caller's level sent as a
    /// byte.
    /// </summary>
    public void OnSend_R_CLUB_JOIN_RECV_CONFIRM(int userKey, ClubMemberLevel authLevel)
    {
        GProtocol.OnSend_R_CLUB_JOIN_RECV_CONFIRM(userKey, (byte)authLevel);
    }
    /**
     * 서브 마스터 이상의 결성 가입 승인 요청 시 응답
     */
    private void OnRecv_A_CLUB_JOIN_RECV_CONFIRM(PacketRead reader)
    {
        int joinMemberKey;
        // The out value is the key of the member whose request was approved, used only in the
        // success log.
        var result = GProtocol.OnRecv_A_CLUB_JOIN_RECV_CONFIRM(reader, out joinMemberKey);

        switch (result.server)
        {
            // On success the box and main list are refreshed and a log entry records the club key,
            // the joined member key and the string "0".
            case 0:
                MessageUI.Active(970198, -1, true, false, null, true);
                ClubJoinRecvBoxUI.Refresh();
                if (mainScene != null)
                {
                    mainScene.subSceneUI.RefreshInfoList();
                }
                // The club key for the log comes from clubMgr.userClub.clubBase, while code 7
                // below uses clubMgr.clubBase.
                Log.LogSystem.OnSend_ClubJoinExit_Log(clubMgr.userClub.clubBase.clubKey, joinMemberKey, 0.ToString());
                break;
            case 1:
                MessageUI.Active(970234, -1, true, false, null, true);
                break;
            // Codes 2, 5 and 6 refresh the box and main list before showing their message, so the
            // lists are already current when the message appears.
            case 2:
                ClubJoinRecvBoxUI.Refresh();
                if (mainScene != null)
                {
                    mainScene.subSceneUI.RefreshInfoList();
                }
                MessageUI.Active(970163, -1, true, false, null, true);
                break;
            case 3:
                MessageUI.Active(970164, -1, true, false, null, true);
                break;
            // Code 4 shows its message and refreshes only the main scene list; the request box is
            // left as it is.
            case 4:
                MessageUI.Active(970162, -1, true, false, null, true);
                if (mainScene != null)
                {
                    mainScene.subSceneUI.RefreshInfoList();
                }
                break;
            case 5:
                ClubJoinRecvBoxUI.Refresh();
                if (mainScene != null)
                {
                    mainScene.subSceneUI.RefreshInfoList();
                }
                MessageUI.Active(970191, -1, true, false, null, true);
                break;
            case 6:
                ClubJoinRecvBoxUI.Refresh();
                if (mainScene != null)
                {
                    mainScene.subSceneUI.RefreshInfoList();
                }
                MessageUI.Active(970192, -1, true, false, null, true);
                break;
            // Code 7 refreshes the box and re-requests the full member list for
            // clubMgr.clubBase.clubKey instead of refreshing the main scene list.
            case 7:
                ClubJoinRecvBoxUI.Refresh();
                OnSend_R_CLUB_MEMBER_LIST(clubMgr.clubBase.clubKey);
                MessageUI.Active(970193, -1, true, false, null, true);
                break;
            case 8:
                MessageUI.Active(970197, -1, true, false, null, true);
                OnSend_R_CLUB_MEMBER_SYNC();
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_FULLUSER:
                MessageUI.Active(970265, -1, true, false, null, true);
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSED:
                MessageUI.Active(970266, -1, true, false, null, true);
                break;
            case (int)SYS_PROTOCOL.CSERVER_ERROR_USER_KEY:
                MessageUI.Active(970267, -1, true, false, null, true);
                break;
            case (int)SYS_PROTOCOL.SERVER_ERROR:
                MessageUI.Active(970268, -1, true, false, null, true);
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSETTING:
                MessageUI.Active(970269, -1, true, false, null, true);
                break;
            default:
                MessageUI.Active(Utility.GetStringFormat(970093, result.server), -1, true, false, null, true);
                break;
        }
    }
    #endregion

    #region R_CLUB_JOIN_RECV_DENY                    /* 결성 서브 마스터 이상의 가입 거절 요청 */
    /// <summary>
    /// Deny takes a list of user keys, so several applicants can be refused in one request, unlike
    /// confirm's single key.
    /// </summary>
    public void OnSend_R_CLUB_JOIN_RECV_DENY(List<int> userKeys, ClubMemberLevel authLevel)
    {
        GProtocol.OnSend_R_CLUB_JOIN_RECV_DENY(userKeys, (byte)authLevel);
    }
    /**
     * 서브 마스터 이상의 결성 가입 거절 요청 시 응답
     */
    private void OnRecv_A_CLUB_JOIN_RECV_DENY(PacketRead reader)
    {
        var result = GProtocol.OnRecv_A_CLUB_JOIN_RECV_DENY(reader);

        switch (result.server)
        {
            // A successful deny refreshes the box and main list without showing any message,
            // unlike a successful confirm.
            case 0:
                ClubJoinRecvBoxUI.Refresh();
                if (mainScene != null)
                {
                    mainScene.subSceneUI.RefreshInfoList();
                }
                break;
            case 1:
                MessageUI.Active(970234, -1, true, false, null, true);
                break;
            case 2:
                ClubJoinRecvBoxUI.Refresh();
                if (mainScene != null)
                {
                    mainScene.subSceneUI.RefreshInfoList();
                }
                MessageUI.Active(970163, -1, true, false, null, true);
                break;
            case 3:
                MessageUI.Active(970164, -1, true, false, null, true);
                break;
            // Code 4 follows the same pattern as in confirm: message 970162 and a main list
            // refresh, with the box untouched.
            case 4:
                MessageUI.Active(970162, -1, true, false, null, true);
                if (mainScene != null)
                {
                    mainScene.subSceneUI.RefreshInfoList();
                }
                break;
            case 5:
                MessageUI.Active(970197, -1, true, false, null, true);
                OnSend_R_CLUB_MEMBER_SYNC();
                break;
            // Code 6 shows message 970420, the same id as cancel's code 1, and then refreshes the
            // box and main list.
            case 6:
                MessageUI.Active(970420, -1, true, false, null, true);
                ClubJoinRecvBoxUI.Refresh();
                if (mainScene != null)
                {
                    mainScene.subSceneUI.RefreshInfoList();
                }
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_FULLUSER:
                MessageUI.Active(970265, -1, true, false, null, true);
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSED:
                MessageUI.Active(970266, -1, true, false, null, true);
                break;
            case (int)SYS_PROTOCOL.CSERVER_ERROR_USER_KEY:
                MessageUI.Active(970267, -1, true, false, null, true);
                break;
            case (int)SYS_PROTOCOL.SERVER_ERROR:
                MessageUI.Active(970268, -1, true, false, null, true);
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSETTING:
                MessageUI.Active(970269, -1, true, false, null, true);
                break;
            default:
                MessageUI.Active(Utility.GetStringFormat(970093, result.server), -1, true, false, null, true);
                break;
        }
    }
    #endregion

    #region R_CLUB_INVITE_RECV_INFO                 /* 결성에서의 초대 리스트 요청 */
    /// <summary>
    /// Requests the club's invite list; no arguments are sent, so the server decides what the list
    /// contains.
    /// </summary>
    public void OnSend_R_CLUB_INVITE_RECV_INFO()
    {
        GProtocol.OnSend_R_CLUB_INVITE_RECV_INFO();
    }
    #endregion
}
