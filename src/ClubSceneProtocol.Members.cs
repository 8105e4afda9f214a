/*
 * Handles the club scene's member messages. Each OnSend_ method hands its arguments to GProtocol
 * to send the request. Each OnRecv_ handler has GProtocol parse the packet into a Result plus out
 * data, then branches on the response code. Success paths update clubMgr, open a UI box or refresh
 * whichever scene field (searchScene, mainScene, scene) is set. Listed error codes each show a
 * fixed string ID through MessageUI, and any other code is formatted into a generic message. The
 * quit and expelled flows disconnect the club server and pop the scene only after the user
 * confirms a message box.
 */
using UnityEngine;
using Net;
using Manage;

public partial class ClubSceneProtocol : IProtocol {

    /** 
     * @brief 클럽 검색확인 요청 응답 
     **/
    private void OnRecv_A_CLUB_INVITE_RECV_INFO(PacketRead reader)
    {
        // Filled by the parser; it is checked for null below before any field is read.
        GProtocol.SearchResultInfo clubInfo;
        var result = GProtocol.OnRecv_A_CLUB_INVITE_RECV_INFO(reader, out clubInfo);
        switch (result.server)
        {
            case RES_CODE.SUCCESS:
                // Search results are stored only when searchScene is set; with searchScene null a
                // successful reply changes nothing.
                if (searchScene != null)
                {
                    // These checks guard only the data copy; Refresh below still runs, reading the
                    // previous searchInfo, if subSceneUI or clubInfo is null.
                    if (searchScene.subSceneUI != null && clubInfo != null)
                    {
                        // Replaces the result list reference and the invite and join-request
                        // counts so the Refresh below reads the new values from
                        // clubMgr.searchInfo.
                        clubMgr.searchInfo.lstResult = clubInfo.lstSearch;
                        clubMgr.searchInfo.inviteCount = clubInfo.inviteColunt;
                        clubMgr.searchInfo.joinSendCount = clubInfo.joinSendCount;
                    }

                    searchScene.Refresh();
                }
                break;

            case RES_CODE.ALREADY_EXIT_CLUB:
                MessageUI.Active(970420);
                break;

            case RES_CODE.NOT_CLUB_USER:
                MessageUI.Active(970265);
                break;

            case RES_CODE.CANT_SEARCH_USERINFO:
                MessageUI.Active(970266);
                break;

            case RES_CODE.LOW_USER_RANK:
                MessageUI.Active(970267);
                break;

            case RES_CODE.CLUB_CLOSED:
                MessageUI.Active(970268);
                break;

            case RES_CODE.NOT_EXISTS_CLUB:
                MessageUI.Active(970269);
                break;

            default:
                // Every code without its own case lands here, and the raw server code is passed to
                // GetStringFormat so it appears in the shown text.
                MessageUI.Active(Utility.GetStringFormat(970093, result.server));
                break;
        }
    }

    /** @brief 클럽 탈퇴 요청(유져) */
    public void OnSend_R_CLUB_QUIT()
    {
        // Only sends; the outcome arrives through OnRecv_A_CLUB_QUIT.
        GProtocol.OnSend_R_CLUB_QUIT();
    }

    /** @brief 클럽 탈퇴 요청(유져) 응답 */
    public void OnRecv_A_CLUB_QUIT(PacketRead reader)
    {
        // Key of the club that was left, used for the log entry below.
        int clubKey;
        var result = GProtocol.OnRecv_A_CLUB_QUIT(reader, out clubKey);
        switch (result.code)
        {
            case RES_CODE.SUCCESS:
                // The teardown runs inside the confirm callback, so no connection or club state
                // changes until the user closes the box.
                MessageBoxUI.Open(MsgType.Ok, 970186, (id) => {
                    // The sequence is: drop the club-server connection, let go of the club's
                    // data, return club state to Search, adjust the scene, then pop it.
                    netMgr.Disconnect(SERVER_TYPE.CSERVER);
                    clubMgr.OnLeaveClub();
                    clubMgr.OnStatus(ClubSceneState.Search);
                    scene.AdjustScene();
                    scene.sceneMgr.Pop();
                });
                // The log call runs at once on success, before the box is dismissed; this handler
                // passes "1" where the expel handler passes "2" to the same log method.
                Log.LogSystem.OnSend_ClubJoinExit_Log(clubKey, userBase.nUserKey, "1");
                break;

            case RES_CODE.ALREADY_EXIT_CLUB:
                MessageUI.Active(970165);
                break;

            // These three codes share one message.
            case RES_CODE.NOT_ENOUGH_RESOURCE:
            case RES_CODE.IN_HALFTIME:
            case RES_CODE.SERIES_CLUBEVENT:
                MessageUI.Active(970234);
                break;

            case RES_CODE.CLUBCHIEF:
                MessageUI.Active(970166);
                break;

            case RES_CODE.COOLTIME_NOT_COMPLETE:
                // The cooldown text is formatted with the LeaveWaitTime value from ClubDefineTBL,
                // so the shown wait follows the table.
                MessageUI.Active(Utility.GetStringFormat(970260, ClubDefineTBL.GetData(ClubDefine.LeaveWaitTime)));
                break;

            case RES_CODE.NOT_CLUB_USER:
                MessageUI.Active(970265);
                break;

            case RES_CODE.CANT_SEARCH_USERINFO:
                MessageUI.Active(970266);
                break;

            case RES_CODE.LOW_USER_RANK:
                MessageUI.Active(970267);
                break;

            case RES_CODE.CLUB_CLOSED:
                MessageUI.Active(970268);
                break;

            case RES_CODE.NOT_EXISTS_CLUB:
                MessageUI.Active(970269);
                break;

            default:
                MessageUI.Active(Utility.GetStringFormat(970093, result.server));
                break;
        }
    }

    /** @brief 클럽 강퇴(권한변경) 요청(운영진) */
    public void OnSned_R_CLUB_MEMBER_EXPEL(int userKey, ClubMemberLevel myAuthLevel)
    {
        // The caller's own level is cast to byte for the packet; the target user key is passed
        // unchanged.
        GProtocol.OnSned_R_CLUB_MEMBER_EXPEL(userKey, (byte)myAuthLevel);
    }

    /** @brief 클럽 강퇴(권한변경) 요청(운영진) 응답 */
    private void OnRecv_A_CLUB_MEMBER_EXPEL(PacketRead reader)
    {
        string nickName;
        int userKey;
        // The parser returns the removed member's nickname for the confirmation text and their key
        // for the log.
        Result result = GProtocol.OnRecv_A_CLUB_MEMBER_EXPEL(reader, out nickName, out userKey);
        switch (result.code)
        {
            case RES_CODE.SUCCESS:
                MessageBoxUI.Open(MsgType.Ok, Utility.GetStringFormat(970168, nickName), (id) => {
                    // Only the UI is refreshed after confirmation; no member data is changed by
                    // this handler.
                    scene.RefreshUI();
                });
                // Logs against the club key read from clubMgr.userClub, so userClub and its
                // clubBase must be non-null when this reply succeeds.
                Log.LogSystem.OnSend_ClubJoinExit_Log(clubMgr.userClub.clubBase.clubKey, userKey, "2");
                break;

            case RES_CODE.ALREADY_EXIT_CLUB:
                MessageUI.Active(970162);
                break;

            case RES_CODE.CLUBCHIEF:
                MessageUI.Active(970166);
                break;

            case RES_CODE.NOT_ENOUGH_RESOURCE:
                MessageUI.Active(970234);
                break;

            case RES_CODE.COOLTIME_NOT_COMPLETE:
                MessageUI.Active(970197);
                // After the cooldown message a member sync is requested, so
                // OnRecv_A_CLUB_MEMBER_SYNC runs next and refreshes mainScene if it succeeds.
                OnSend_R_CLUB_MEMBER_SYNC();
                break;

            case RES_CODE.DAILY_KICK_MAX:
                // The limit in the text comes from the DailyKickMax entry of ClubDefineTBL.
                MessageUI.Active(Utility.GetStringFormat(970259, ClubDefineTBL.GetData(ClubDefine.DailyKickMax)));
                break;

            case RES_CODE.NOT_ENOUGH_MEMBER_LEVEL:
                MessageUI.Active(Utility.GetString(970262));
                break;

            case RES_CODE.NOT_CLUB_USER:
                MessageUI.Active(970265);
                break;

            case RES_CODE.CANT_SEARCH_USERINFO:
                MessageUI.Active(970266);
                break;

            case RES_CODE.LOW_USER_RANK:
                MessageUI.Active(970267);
                break;

            case RES_CODE.CLUB_CLOSED:
                MessageUI.Active(970268);
                break;

            case RES_CODE.NOT_EXISTS_CLUB:
                MessageUI.Active(970269);
                break;

            default:
                MessageUI.Active(Utility.GetStringFormat(970093, result.server));
                break;
        }
    }

    /** @brief 클럽 강퇴(권한변경) 처리 왼료*/
    public void OnRecv_E_CLUB_EXPELLED(PacketRead reader)
    {
        // No request in this file leads to this handler; if the parse does not report OK it
        // returns without showing anything.
        var result = GProtocol.OnRecv_E_CLUB_EXPELLED(reader);
        if (result.isOK == false)
            return;

        // Unlike the quit flow, this teardown does not call clubMgr.OnLeaveClub and pops through
        // sceneMgr rather than scene.sceneMgr.
        MessageBoxUI.Open(MsgType.Ok, 970236, (id) => {
            netMgr.Disconnect(SERVER_TYPE.CSERVER);
            clubMgr.OnStatus(ClubSceneState.Search);
            scene.AdjustScene();
            sceneMgr.Pop();
        });
    }

    /** @brief 클럽 멤버 리스트 요청 */
    public void OnSend_R_CLUB_MEMBER_LIST(int clubKey)
    {
        GProtocol.OnSend_R_CLUB_MEMBER_LIST(clubKey);
    }

    /** @brief 클럽 멤버 리스트 요청 응답 */
    private void OnRecv_A_CLUB_MEMBER_LIST(PacketRead reader)
    {
        ClubMemberBoxUI.SetInfo boxInfo;
        GProtocol.MemberListInfo memberInfo;
        var result = GProtocol.OnRecv_A_CLUB_MEMBER_LIST(reader, out memberInfo);
        switch (result.server)
        {
            case RES_CODE.SUCCESS:
                {
                    // The member box opens only when searchScene exists and data was parsed; the
                    // mainScene and community refreshes below run either way.
                    if (searchScene != null && memberInfo != null)
                    {
                        boxInfo = new ClubMemberBoxUI.SetInfo();

                        // The club's base info is taken from the top-ranker list while that box is
                        // open, otherwise from the stored search results, matching on clubKey with
                        // the first match winning; if the search list holds keys 5 and 9 and the
                        // reply is for 9, the second entry's clubBase is used, and with no match
                        // clubBase keeps the default from the new SetInfo.
                        if (ClubTopRankBoxUI.isOpen == true)
                        {
                            for (int i = 0; i < ClubTopRankBoxUI.boxSetInfo.lstRanker.Count; i++)
                            {
                                if (ClubTopRankBoxUI.boxSetInfo.lstRanker[i].clubKey == memberInfo.clubKey)
                                {
                                    boxInfo.clubBase = ClubTopRankBoxUI.boxSetInfo.lstRanker[i].clubBase;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; clubMgr.searchInfo.lstResult.Count > i; i++)
                            {
                                if (clubMgr.searchInfo.lstResult[i].clubBase.clubKey == memberInfo.clubKey)
                                {
                                    boxInfo.clubBase = clubMgr.searchInfo.lstResult[i].clubBase;
                                    break;
                                }
                            }
                        }

                        // The member list always comes from the reply, whichever source supplied
                        // clubBase.
                        boxInfo.clubUsers = memberInfo.users;
                        ClubMemberBoxUI.Open(boxInfo);
                    }

                    if (mainScene != null)
                    {
                        // Each successful member list adds one to mainScene.loadDataCount before
                        // the refresh.
                        mainScene.loadDataCount += 1;
                        mainScene.Refresh();
                    }

                    // Runs on every success, even when neither scene field is set.
                    ClubCommunityBoxUI.RefreshOnline();
                    break;
                }

            case RES_CODE.ALREADY_EXIT_CLUB:
                MessageUI.Active(970070);
                break;

            case RES_CODE.CLUB_NOT_INSTANCED:
                MessageUI.Active(970094);
                break;

            case RES_CODE.NOT_CLUB_USER:
                MessageUI.Active(970265);
                break;

            case RES_CODE.CANT_SEARCH_USERINFO:
                MessageUI.Active(970266);
                break;

            case RES_CODE.LOW_USER_RANK:
                MessageUI.Active(970267);
                break;

            case RES_CODE.CLUB_CLOSED:
                MessageUI.Active(970268);
                break;

            case RES_CODE.NOT_EXISTS_CLUB:
                MessageUI.Active(970269);
                break;

            default:
                MessageUI.Active(Utility.GetStringFormat(970093, result.server));
                break;
        }
    }

    /** @brief 클럽 멤버 정보 요청 */
    public void OnSend_R_CLUB_MEMBER_INFO(int userKey)
    {
        GProtocol.OnSend_R_CLUB_MEMBER_INFO(userKey);
    }

    /** @brief 클럽 멤버 정보 요청 응답 */
    private void OnRecv_A_CLUB_MEMBER_INFO(PacketRead reader)
    {
        // Constructed before the call because it is passed by ref; the parser fills it in place
        // and it is shown only on success.
        GProtocol.MemberWeeklyInfos weeklyInfos = new GProtocol.MemberWeeklyInfos(0);
        Result result = GProtocol.OnRecv_A_CLUB_MEMBER_INFO(reader, ref weeklyInfos);
        switch (result.server)
        {
            case RES_CODE.SUCCESS:
                {
                    ClubDetailMemberInfoBoxUI.Open(weeklyInfos);
                    break;
                }

            case RES_CODE.NOT_ENOUGH_RESOURCE:
                MessageUI.Active(970234);
                break;

            case RES_CODE.CLUBCHIEF:
                {
                    MessageUI.Active(970166);
                    // Only the CLUBCHIEF error also refreshes the scene UI after its message.
                    scene.RefreshUI();
                    break;
                }

            case RES_CODE.NOT_CLUB_USER:
                MessageUI.Active(970265);
                break;

            case RES_CODE.CANT_SEARCH_USERINFO:
                MessageUI.Active(970266);
                break;

            case RES_CODE.LOW_USER_RANK:
                MessageUI.Active(970267);
                break;

            case RES_CODE.CLUB_CLOSED:
                MessageUI.Active(970268);
                break;

            case RES_CODE.NOT_EXISTS_CLUB:
                MessageUI.Active(970269);
                break;

            default:
                MessageUI.Active(Utility.GetStringFormat(970093, result.server));
                break;
        }
    }

    /** @brief 클럽 멤버 리스트 동기화 요청 */ 
    public void OnSend_R_CLUB_MEMBER_SYNC()
    {
        GProtocol.OnSend_R_CLUB_MEMBER_SYNC();
    }

    /** @brief 클럽 멤버 리스트 동기화 요청 응답 */
    private void OnRecv_A_CLUB_MEMBER_SYNC(PacketRead reader)
    {
        // The reply yields only a Result; on success just mainScene is refreshed, and only if it
        // is set.
        Result result = GProtocol.OnRecv_A_CLUB_MEMBER_SYNC(reader);
        switch (result.server)
        {
            case RES_CODE.SUCCESS:
                if (mainScene != null)
                    mainScene.Refresh();
                break;

            case RES_CODE.NOT_EXISTS_CLUB:
                MessageUI.Active(970269);
                break;

            case RES_CODE.NOT_CLUB_USER:
                MessageUI.Active(970265);
                break;

            case RES_CODE.LOW_USER_RANK:
                MessageUI.Active(970267);
                break;

            case RES_CODE.CANT_SEARCH_USERINFO:
                MessageUI.Active(970266);
                break;

            case RES_CODE.CLUB_CLOSED:
                MessageUI.Active(970268);
                break;

            default:
                MessageUI.Active(Utility.GetStringFormat(970093, result.server));
                break;
        }
    }

    /** @brief 클럽 계급 변경 요청 */
    public void OnSend_R_CLUB_MEMBER_LEVEL_CHANGE(int userKey, ClubMemberLevel myAuthLevel, ClubMemberLevel authLevel)
    {
        // The argument order changes here: own level first, then the target user key, then the new
        // level, with both levels cast to byte.
        GProtocol.OnSend_R_CLUB_MEMBER_LEVEL_CHANGE((byte)myAuthLevel, userKey, (byte)authLevel);
    }
}
