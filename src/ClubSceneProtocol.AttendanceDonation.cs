/*
 * Client-side handlers for club traffic: buff shop purchases, daily attendance check-in, money
 * donation, the club top-rank list and club mission notices. Each public OnSend_ method forwards
 * straight to the matching GProtocol sender, and the reply comes back through the private OnRecv_
 * method of the same name. Each OnRecv_ method parses the packet through GProtocol and then
 * switches on rt.server, where 0 is the success path. The same five SYS_PROTOCOL codes map to
 * fixed messages in every handler, and unknown codes show a template with the number filled in.
 * Success paths read and update the shared clubMgr, mainScene and sceneMgr state.
 */
using System.Collections.Generic;
using UnityEngine;
using Net;
using Manage;
using Log;

public partial class ClubSceneProtocol : IProtocol
{
    /// <summary>
    /// Handles a buy reply that can belong to two screens. If the shop popup is open, the raw
    /// reader goes to the global A_SHOP_BUY handler and the method returns before parsing anything,
    /// so the packet is read only once. Otherwise this method parses it itself as a club buff
    /// purchase.
    /// </summary>
    private void OnRecv_A_CLUB_BUFF_SHOP_BUY(PacketRead reader)
    {
        if (MainUI.IsActiveUI(UI.ShopPopup))
        {
            GlobalProtocol.OnRecvMessage(PROTOCOL_TYPE.A_SHOP_BUY, reader);
            return;
        }

        GoodsBuyData goodsBuyData;
        Result rt = GProtocol.OnRecv_A_SHOP_BUY(reader, out goodsBuyData);
        switch (rt.server)
        {
            case 0:
                {
                    MessageUI.Active(970241, -1f);
                    // After a successful buy, the buff info is requested again so the reply to
                    // that request can redraw the current buffs.
                    OnSend_R_CLUB_BUFF_INFO();
                    break;
                }
            case 1:
                {
                    MessageUI.Active(970210, -1f);
                    break;
                }
            case 7:
                MessageUI.Active(970235, -1f);
                break;
            case 8:
                MessageUI.Active(970185, -1f);
                break;
            case 11:
                MessageUI.Active(970197, -1f);
                // Code 11 shows its message and then also asks for a member sync, so the local
                // member list gets refreshed.
                OnSend_R_CLUB_MEMBER_SYNC();
                break;
            case 12:
                MessageUI.Active(970162, -1f);
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_FULLUSER:
                MessageUI.Active(970265, -1f);
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSED:
                MessageUI.Active(970266, -1f);
                break;
            case (int)SYS_PROTOCOL.CSERVER_ERROR_USER_KEY:
                MessageUI.Active(970267, -1f);
                break;
            case (int)SYS_PROTOCOL.SERVER_ERROR:
                MessageUI.Active(970268, -1f);
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSETTING:
                MessageUI.Active(970269, -1f);
                break;
            default:
                {
                    // Unknown codes fill the numeric result into template 970093. For example,
                    // rt.server = 99 shows that template with 99 inserted.
                    MessageUI.Active(Utility.GetStringFormat(970093, rt.server), -1f);
                    break;
                }
        }
    }


    /// <summary>
    /// The server's answer arrives in OnRecv_A_CLUB_ATTENDANCE_RECV below.
    /// </summary>
    public void OnSend_R_CLUB_ATTENDANCE_RECV()
    {
        GProtocol.OnSend_R_CLUB_ATTENDANCE_RECV();
    }

    private void OnRecv_A_CLUB_ATTENDANCE_RECV(PacketRead reader)
    {
        int serverDate = 0;
        int nCheckInSeq = 0;
        Result rt = GProtocol.OnRecv_A_CLUB_ATTENDANCE_RECV(reader, out nCheckInSeq, out serverDate);
        switch (rt.server)
        {
            case 0:
                {
                    // When mainScene is null, the success reply is dropped. No log is sent,
                    // isCheck is not set and nothing is refreshed.
                    if (mainScene != null)
                    {
                        // The log pairs the check-in sequence and server date from the packet with
                        // the club point and exp values held in clubMgr when the reply is handled.
                        LogSystem.OnSend_ClubAttendance_Log(
                            clubMgr.userClub.clubBase.clubKey,
                            nCheckInSeq,
                            serverDate,
                            clubMgr.userClub.clubBase.clubPoint,
                            clubMgr.userClub.clubBase.clubExp);
                        // The flag is set before the refresh calls so the sub-scene, daily-check
                        // info and money bar redraw in the checked state.
                        clubMgr.dailyCheck.isCheck = true;
                        mainScene.subSceneUI.Refresh();
                        ClubInterface.OnDailyCheckInfo();
                        MainTopUI.RefreshMyMoney();
                    }
                    break;
                }
            case 1:
                {
                    MessageUI.Active(970060, -1f);
                    // Code 1 shows a message and moves the club scene to the Search sub-scene.
                    sceneMgr.Change(ClubSubScene.Type.Search);
                    break;
                }
            case 2:
                {
                    if (mainScene != null)
                    {
                        // Code 2 shows a notification box and still marks the day as checked.
                        // Unlike code 0, it sends no log and does not refresh money or daily-check
                        // info.
                        MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, Utility.GetString(970408), Utility.GetString(970426));
                        clubMgr.dailyCheck.isCheck = true;
                        mainScene.subSceneUI.Refresh();
                    }
                    break;
                }
            case (int)SYS_PROTOCOL.CLUBSERVER_FULLUSER:
                MessageUI.Active(970265, -1f);
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSED:
                MessageUI.Active(970266, -1f);
                break;
            case (int)SYS_PROTOCOL.CSERVER_ERROR_USER_KEY:
                MessageUI.Active(970267, -1f);
                break;
            case (int)SYS_PROTOCOL.SERVER_ERROR:
                MessageUI.Active(970268, -1f);
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSETTING:
                MessageUI.Active(970269, -1f);
                break;
            default:
                {
                    // This builds the same kind of text as Utility.GetStringFormat elsewhere in
                    // this class, by formatting template 970093 with the code.
                    MessageUI.Active(string.Format(Utility.GetString(970093), rt.server), -1f);
                    break;
                }
        }
    }

    public void OnSend_R_CLUB_ATTENDANCE_INFO()
    {
        GProtocol.OnSend_R_CLUB_ATTENDANCE_INFO();
    }

    /// <summary>
    /// Requests no state change. On success the parsed check-in sequence list is passed to
    /// ClubDailyCheckBoxUI.Open, and on failure only a message is shown.
    /// </summary>
    private void OnRecv_A_CLUB_ATTENDANCE_INFO(PacketRead reader)
    {
        // The empty list is replaced by the out argument of the parse call on the next line.
        List<int> lstCheckInSeq = new List<int>();
        Result rt = GProtocol.OnRecv_A_CLUB_ATTENDANCE_INFO(reader, out lstCheckInSeq);
        switch (rt.server)
        {
            case 0:
                ClubDailyCheckBoxUI.Open(lstCheckInSeq);
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_FULLUSER:
                MessageUI.Active(970265, -1f);
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSED:
                MessageUI.Active(970266, -1f);
                break;
            case (int)SYS_PROTOCOL.CSERVER_ERROR_USER_KEY:
                MessageUI.Active(970267, -1f);
                break;
            case (int)SYS_PROTOCOL.SERVER_ERROR:
                MessageUI.Active(970268, -1f);
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSETTING:
                MessageUI.Active(970269, -1f);
                break;
            default:
                {
                    MessageUI.Active(string.Format(Utility.GetString(970093), rt.server), -1f);
                    break;
                }
        }
    }

    /// <summary>
    /// The reply is handled by OnRecv_A_CLUB_MONEY_DONATE_INFO, which refreshes or closes the
    /// donate box.
    /// </summary>
    public void OnSend_R_CLUB_MONEY_DONATE_INFO()
    {
        GProtocol.OnSend_R_CLUB_MONEY_DONATE_INFO();
    }

    private void OnRecv_A_CLUB_MONEY_DONATE_INFO(PacketRead reader)
    {
        List<Club.User> clubmemberList;
        GProtocol.ClubDonateInfo rewardInfo;
        Result rt = GProtocol.OnRecv_A_CLUB_MONEY_DONATE_INFO(reader, out rewardInfo, out clubmemberList);

        switch (rt.server)
        {
            case 0:
                {
                    // A success code with a missing reward info or member list closes the box
                    // instead of refreshing it with partial data.
                    if (rewardInfo == null || clubmemberList == null)
                        ClubDonateBoxUI.Close();
                    else
                        ClubDonateBoxUI.Refresh(clubmemberList, rewardInfo);
                    break;
                }
            case 1:
                MessageUI.Active(970206, -1f);
                // Code 1 and unknown codes close the donate box after their message. The five
                // SYS_PROTOCOL codes only show a message and leave the box open.
                ClubDonateBoxUI.Close();
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_FULLUSER:
                MessageUI.Active(970265, -1f);
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSED:
                MessageUI.Active(970266, -1f);
                break;
            case (int)SYS_PROTOCOL.CSERVER_ERROR_USER_KEY:
                MessageUI.Active(970267, -1f);
                break;
            case (int)SYS_PROTOCOL.SERVER_ERROR:
                MessageUI.Active(970268, -1f);
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSETTING:
                MessageUI.Active(970269, -1f);
                break;
            default:
                {
                    MessageUI.Active(Utility.GetStringFormat(970093, rt.server), -1f);
                    ClubDonateBoxUI.Close();
                    break;
                }
        }
    }

    /// <summary>
    /// The four amounts are passed to GProtocol unchanged. The reply lands in
    /// OnRecv_A_CLUB_MONEY_DONATE.
    /// </summary>
    public void OnSend_R_CLUB_MONEY_DONATE(int usePoint, int useCash, int changeCP, int changeExp)
    {
        GProtocol.OnSend_R_CLUB_MONEY_DONATE(usePoint, useCash, changeCP, changeExp);
    }
    private void OnRecv_A_CLUB_MONEY_DONATE(PacketRead reader)
    {
        GProtocol.ClubDonateRewardInfo donateResult;
        Result rt = GProtocol.OnRecv_A_CLUB_MONEY_DONATE(reader, out donateResult);
        switch (rt.server)
        {
            case 0:
                {
                    MessageUI.Active(970231, -1f);
                    // The donation log records the reward point and exp from the reply next to the
                    // club's current point and exp in clubMgr. After that, the money bar and club
                    // point display are refreshed.
                    LogSystem.OnSend_ClubDonation_Log(
                        clubMgr.userClub.clubBase.clubKey,
                        donateResult.rewardClubPoint,
                        donateResult.rewardClubExp,
                        clubMgr.userClub.clubBase.clubPoint,
                        clubMgr.userClub.clubBase.clubExp
                        );
                    MainTopUI.RefreshMyMoney();
                    ClubInterface.RefreshClubPoint();
                    break;
                }
            case 1:
                MessageUI.Active(970206, -1f);
                break;
            case 2:
                MessageUI.Active(970228, -1f);
                break;
            case 3:
                MessageUI.Active(970225, -1f);
                break;
            case 4:
                // Codes 1 to 4 each map to their own message and change no state.
                MessageUI.Active(971029, -1f);
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_FULLUSER:
                MessageUI.Active(970265, -1f);
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSED:
                MessageUI.Active(970266, -1f);
                break;
            case (int)SYS_PROTOCOL.CSERVER_ERROR_USER_KEY:
                MessageUI.Active(970267, -1f);
                break;
            case (int)SYS_PROTOCOL.SERVER_ERROR:
                MessageUI.Active(970268, -1f);
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSETTING:
                MessageUI.Active(970269, -1f);
                break;
            default:
                {
                    MessageUI.Active(Utility.GetStringFormat(970093, rt.server), -1f);
                    break;
                }
        }
    }

    /// <summary>
    /// Only the low 8 bits of the page number are sent because of the byte cast. For example, 256
    /// becomes 0 and 257 becomes 1.
    /// </summary>
    public void OnSend_R_CLUB_TOP_RANK(int pageNO)
    {
        GProtocol.OnSend_R_CLUB_TOP_RANK((byte)pageNO);
    }

    private void OnRecv_A_CLUB_TOP_RANK(PacketRead reader)
    {
        GProtocol.Top100Info rankInfo = null;
        Result rt = GProtocol.OnRecv_A_CLUB_TOP_RANK(reader, out rankInfo);

        switch (rt.server)
        {
            // Codes 0 and 1 share one path. A null rankInfo clears the ranker list and sets the
            // rank to 0, and RefreshBox is called even when boxSetInfo is null.
            case 0:
            case 1:
                {
                    ClubTopRankBoxUI.SetInfo boxSetInfo;
                    boxSetInfo = ClubTopRankBoxUI.boxSetInfo;
                    if (boxSetInfo != null)
                    {
                        boxSetInfo.lstRanker = (rankInfo == null) ? null : rankInfo.lstRank;
                        boxSetInfo.myClubRank = (rankInfo == null) ? 0 : rankInfo.myClubRanking;
                    }

                    ClubTopRankBoxUI.RefreshBox(boxSetInfo);
                    break;
                }
            case (int)SYS_PROTOCOL.CLUBSERVER_FULLUSER:
                MessageUI.Active(970265, -1f);
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSED:
                MessageUI.Active(970266, -1f);
                break;
            case (int)SYS_PROTOCOL.CSERVER_ERROR_USER_KEY:
                MessageUI.Active(970267, -1f);
                break;
            case (int)SYS_PROTOCOL.SERVER_ERROR:
                MessageUI.Active(970268, -1f);
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSETTING:
                MessageUI.Active(970269, -1f);
                break;
            default:
                {
                    // Only unknown codes close the rank box. The SYS_PROTOCOL codes leave it open
                    // with its previous data.
                    ClubTopRankBoxUI.Close();
                    MessageUI.Active(Utility.GetStringFormat(970093, rt.server), -1f);
                    break;
                }
        }
    }

    /// <summary>
    /// Handles a server event that fills eventID through ref and queues a mission notice with the
    /// mission's localized name.
    /// </summary>
    private void OnRecv_E_CLUB_MISSION_CHECK(PacketRead reader)
    {
        int eventID = 0;
        Result rt = GProtocol.OnRecv_E_CLUB_MISSION_CHECK(reader, ref eventID);

        switch (rt.server)
        {
            case 0:
                // 주간 일일 구분.
                MissionClubData tDailyData = null;
                MissionClubWeeklyData tWeeklyData = null;

                // The daily table is checked first, and the weekly table is searched only when the
                // daily lookup finds nothing. An id found in neither table queues no notice.
                if ((tDailyData = MissionClubDailyTBL.GetData(eventID)) != null)
                {   // 일일 미션.
                    Singleton<MissionNoticeManager>.Inst.Add(Utility.GetString(tDailyData.name));
                }
                else if ((tWeeklyData = MissionClubWeeklyTBL.GetData(eventID)) != null)
                {   // 주간 미션.
                    Singleton<MissionNoticeManager>.Inst.Add(Utility.GetString(tWeeklyData.defaultData.name));
                }
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_FULLUSER:
                MessageUI.Active(970265, -1f);
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSED:
                MessageUI.Active(970266, -1f);
                break;
            case (int)SYS_PROTOCOL.CSERVER_ERROR_USER_KEY:
                MessageUI.Active(970267, -1f);
                break;
            case (int)SYS_PROTOCOL.SERVER_ERROR:
                MessageUI.Active(970268, -1f);
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSETTING:
                MessageUI.Active(970269, -1f);
                break;
            default:
            {
                MessageUI.Active(Utility.GetStringFormat(970093, rt.server), -1f);
                break;
            }
        }
    }
}
