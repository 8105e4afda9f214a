/*
 * Handles the club scene's network traffic. Each OnSend_ method passes its arguments to
 * Net.GProtocol to send a request. Each OnRecv_ method hands the incoming PacketRead to the
 * matching Net.GProtocol parser, then reacts in the UI according to the returned Net.Result.server
 * code. In the handlers that check codes, zero leads to the success path; the newsfeed handler
 * also accepts 1. Codes 95–99 share one set of messages, and any other unlisted code shows a
 * formatted message carrying the raw value. The join flow runs in order: a connect result sends
 * the user-join request, which raises a waiting indicator that the join answer later hides.
 */
using Manage;
using UnityEngine;

public partial class ClubSceneProtocol : IProtocol
{
    /// <summary>
    /// Parses the friend-request answer and shows one message per result code. Only code 0 shows
    /// the friend's name and refreshes the scene; codes 1–9 each map to a fixed message from 961015
    /// to 961023.
    /// </summary>
    private void OnRecv_A_FRIEND_REQUEST(PacketRead reader)
    {
        FriendData friend;
        // friend is filled by the parser as an out value, but only the code-0 branch reads it.
        Net.Result result = Net.GProtocol.OnRecv_A_FRIEND_REQUEST(reader, out friend);
        ushort server = result.server;
        // Codes outside 0–9 reach the outer default, and the nested switch sorts them. For
        // example, server 97 lands on nested case 97 and shows 970267, while server 42 falls to
        // the nested default and shows 970093 formatted with 42.
        switch (server)
        {
            default:
                switch (server)
                {
                    case 95:
                        {
                            // Codes 95 to 99 map in order to messages 970265 to 970269; this same
                            // block repeats in every handler below that checks codes.
                            MessageUI.Active(970265, -1F, true, false, null, true);
                            break;
                        }

                    case 96:
                        {
                            MessageUI.Active(970266, -1F, true, false, null, true);
                            break;
                        }

                    case 97:
                        {
                            MessageUI.Active(970267, -1F, true, false, null, true);
                            break;
                        }

                    case 98:
                        {
                            MessageUI.Active(970268, -1F, true, false, null, true);
                            break;
                        }

                    case 99:
                        {
                            MessageUI.Active(970269, -1F, true, false, null, true);
                            break;
                        }

                    default:
                        {
                            // The fallback puts the raw server code into message 970093, so an
                            // unknown code is still shown to the user instead of being dropped.
                            MessageUI.Active(Utility.GetStringFormat(970093, new object[]
                            {
                                result.server
                            }), -1F, true, false, null, true);
                            break;
                        }
                }

                break;
            case 0:
                {
                    MessageUI.Active(Utility.GetStringFormat(912091, new object[]
                    {
                        friend.friendName
                    }), -1F, true, false, null, true);
                    // The scene is refreshed only after a successful request, so the UI picks up
                    // the friend data the parser just read.
                    scene.RefreshUI();
                    break;
                }

            case 1:
                {
                    MessageUI.Active(961015, -1F, true, false, null, true);
                    break;
                }

            case 2:
                {
                    MessageUI.Active(961016, -1F, true, false, null, true);
                    break;
                }

            case 3:
                {
                    MessageUI.Active(961017, -1F, true, false, null, true);
                    break;
                }

            case 4:
                {
                    MessageUI.Active(961018, -1F, true, false, null, true);
                    break;
                }

            case 5:
                {
                    MessageUI.Active(961019, -1F, true, false, null, true);
                    break;
                }

            case 6:
                {
                    MessageUI.Active(961020, -1F, true, false, null, true);
                    break;
                }

            case 7:
                {
                    MessageUI.Active(961021, -1F, true, false, null, true);
                    break;
                }

            case 8:
                {
                    MessageUI.Active(961022, -1F, true, false, null, true);
                    break;
                }

            case 9:
                {
                    MessageUI.Active(961023, -1F, true, false, null, true);
                    break;
                }
        }
    }

    /// <summary>
    /// Entry point of the join chain, called with the outcome of the club-server connection. On
    /// success it sends the user-join request; on failure it logs, shows message 912104 and loads
    /// the main menu scene.
    /// </summary>
    public void OnCServerConnectResult(NetworkResult result)
    {
        if (result.bResult)
        {
            OnSend_R_CLUB_USERJOIN();
        }
        else
        {
            Debug.LogError("ServerConnectFail");
            MessageUI.Active(912104, -1f, true, false, null, true);
            // Loading the main menu scene leaves the club scene, so no join request is attempted
            // after a failed connect.
            AppScene.Load(SceneType.MainMenuScene, true);
        }
    }

    /// <summary>
    /// Sends the player ID, build version name, build market narrowed to a byte, and the club key
    /// taken from clubMgr.clubBase, so clubBase must be set before this runs.
    /// </summary>
    public void OnSend_R_CLUB_USERJOIN()
    {
        Net.Result result = Net.GProtocol.OnSend_R_CLUB_USERJOIN(Singleton<ServiceModule>.Inst.GetPID(), BuildConfig.VersionName, (byte) BuildConfig.buildMarket, this.clubMgr.clubBase.clubKey);
        // The waiting indicator appears only when the send reports isOK. If the send fails, no
        // indicator is shown, and the join answer has nothing to hide.
        if (result.isOK)
        {
            WaitingUI.Active(true, null);
        }
    }

    /// <summary>
    /// Handles the join answer. Both the error path and the success path hide the waiting indicator
    /// raised by OnSend_R_CLUB_USERJOIN.
    /// </summary>
    private void OnRecv_A_CLUB_USERJOIN(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_CLUB_USERJOIN(reader);
        ushort server = result.server;
        switch (server)
        {
            default:
                switch (server)
                {
                    case 95:
                        {
                            MessageUI.Active(970265, -1F, true, false, null, true);
                            break;
                        }

                    case 96:
                        {
                            MessageUI.Active(970266, -1F, true, false, null, true);
                            break;
                        }

                    case 97:
                        {
                            MessageUI.Active(970267, -1F, true, false, null, true);
                            break;
                        }

                    case 98:
                        {
                            MessageUI.Active(970268, -1F, true, false, null, true);
                            break;
                        }

                    case 99:
                        {
                            MessageUI.Active(970269, -1F, true, false, null, true);
                            break;
                        }

                    default:
                        {
                            MessageUI.Active(Utility.GetStringFormat(970093, new object[]
                            {
                                result.server
                            }), -1F, true, false, null, true);
                            break;
                        }
                }

                // The indicator is hidden before returning on an error code, so it does not stay
                // up behind the error message.
                WaitingUI.Active(false, null);
                return;
            case 0:
                break;
        }
        WaitingUI.Active(false, null);
        // Without a searchScene, the handler finishes the connect directly and never looks at
        // clubMgr.connectState.
        if (searchScene == null)
        {
            ClubInterface.OnConnectComplete();
            return;
        }
        // connectState picks how to finish. Create moves the create box to its Result state, Enter
        // closes the enter box and completes entry, and any other state completes the plain
        // connect.
        Club.ConnectState connectState = clubMgr.connectState;
        if (connectState == Club.ConnectState.Create)
        {
            ClubCreateBoxUI.Change(ClubCreateBoxUI.State.Result, false);
        }
        else if (connectState == Club.ConnectState.Enter)
        {
            ClubEnterBoxUI.Close();
            ClubInterface.OnEnterCompelte();
        }
        else
        {
            ClubInterface.OnConnectComplete();
        }
    }

    /// <summary>
    /// The send result is not checked; the reply is handled in OnRecv_A_CLUB_COMMUNITY_INFO.
    /// </summary>
    public void OnSend_R_CLUB_COMMUNITY_INFO(int clubKey)
    {
        Net.GProtocol.OnSend_R_CLUB_COMMUNITY_INFO(clubKey);
    }

    private void OnRecv_A_CLUB_COMMUNITY_INFO(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_CLUB_COMMUNITY_INFO(reader);
        ushort server = result.server;
        switch (server)
        {
            default:
                switch (server)
                {
                    case 95:
                        {
                            MessageUI.Active(970265, -1F, true, false, null, true);
                            break;
                        }

                    case 96:
                        {
                            MessageUI.Active(970266, -1F, true, false, null, true);
                            break;
                        }

                    case 97:
                        {
                            MessageUI.Active(970267, -1F, true, false, null, true);
                            break;
                        }

                    case 98:
                        {
                            MessageUI.Active(970268, -1F, true, false, null, true);
                            break;
                        }

                    case 99:
                        {
                            MessageUI.Active(970269, -1F, true, false, null, true);
                            break;
                        }

                    default:
                        {
                            MessageUI.Active(Utility.GetStringFormat(970093, new object[]
                            {
                                result.server
                            }), -1F, true, false, null, true);
                            break;
                        }
                }

                return;
            case 0:
                break;
        }
        // On success, mainScene is updated only if it exists. loadDataCount is increased before
        // Refresh, so Refresh sees the new count.
        if (((mainScene != null)))
        {
            mainScene.loadDataCount += 1;
            mainScene.Refresh();
        }
    }

    /// <summary>
    /// The new-member event is only parsed here; no UI refresh is triggered.
    /// </summary>
    private void OnRecv_E_CLUB_NEW_MEMBERJOIN(PacketRead reader)
    {
        Net.GProtocol.OnRecv_E_CLUB_NEW_MEMBERJOIN(reader);
    }

    /// <summary>
    /// The member level enum is narrowed to a byte for the packet.
    /// </summary>
    public void OnSend_R_CLUB_CHAT(int clubKey, ClubMemberLevel authLevel, string desc)
    {
        Net.GProtocol.OnSend_R_CLUB_CHAT(clubKey, (byte) authLevel, desc);
    }

    /// <summary>
    /// Handles the chat-send answer. Code 0 does nothing more, codes 1 and 3 show a message each,
    /// and code 2 shows 970197 and also sends a member sync request.
    /// </summary>
    private void OnRecv_A_CLUB_CHAT(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_CLUB_CHAT(reader);
        ushort server = result.server;

        switch (server)
        {
            case 0:
            {
                break;
            }
            case 1:
            {
                MessageUI.Active(970162, -1f, true, false, null, true);
                break;
            }
            case 2:
            {
                MessageUI.Active(970197, -1f, true, false, null, true);
                // Requesting a member sync after code 2 makes the client reload member data,
                // rather than only reporting the error.
                this.OnSend_R_CLUB_MEMBER_SYNC();
                break;
            }
            case 3:
            {
                MessageUI.Active(970173, -1f, true, false, null, true);
                break;
            }
            default:
            {
                switch (server)
                {
                    case 95:
                    {
                        MessageUI.Active(970265, -1f, true, false, null, true);
                        break;
                    }
                    case 96:
                    {
                        MessageUI.Active(970266, -1f, true, false, null, true);
                        break;
                    }
                    case 97:
                    {
                        MessageUI.Active(970267, -1f, true, false, null, true);
                        break;
                    }
                    case 98:
                    {
                        MessageUI.Active(970268, -1f, true, false, null, true);
                        break;
                    }
                    case 99:
                    {
                        MessageUI.Active(970269, -1f, true, false, null, true);
                        break;
                    }
                    default:
                    {
                        MessageUI.Active(Utility.GetStringFormat(970093, new object[] {result.server}), -1f, true, false, null, true);
                        break;
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// After parsing the chat event, a Club_LiveTalk refresh is broadcast so any open chat view can
    /// update.
    /// </summary>
    private void OnRecv_E_CLUB_CHAT(PacketRead reader)
    {
        Net.GProtocol.OnRecv_E_CLUB_CHAT(reader);
        RefreshUI.Action(RefreshType.Club_LiveTalk);
    }

    /// <summary>
    /// As with chat, the level is narrowed to a byte; slotNO picks which notice slot the text is
    /// for.
    /// </summary>
    public void OnSend_R_CLUB_REGIST_NOTICE(int clubKey, ClubMemberLevel userLevel, string desc, byte slotNO)
    {
        Net.GProtocol.OnSend_R_CLUB_REGIST_NOTICE(clubKey, (byte) userLevel, desc, slotNO);
    }

    /// <summary>
    /// Handles the notice-register answer. The outer switch catches only codes 0–2, so codes 3 and
    /// 4 are handled inside the nested switch next to 95–99.
    /// </summary>
    private void OnRecv_A_CLUB_REGIST_NOTICE(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_CLUB_REGIST_NOTICE(reader);
        ushort server = result.server;

        switch (server)
        {
            case 0:
            {
                break;
            }
            case 1:
            {
                MessageUI.Active(970162, -1f, true, false, null, true);
                break;
            }
            case 2:
            {
                MessageUI.Active(970197, -1f, true, false, null, true);
                // As in the chat answer, code 2 shows 970197 and requests a member sync.
                this.OnSend_R_CLUB_MEMBER_SYNC();
                break;
            }
            default:
            {
                switch (server)
                {
                    case 95:
                    {
                        MessageUI.Active(970265, -1f, true, false, null, true);
                        break;
                    }
                    case 96:
                    {
                        MessageUI.Active(970266, -1f, true, false, null, true);
                        break;
                    }
                    case 97:
                    {
                        MessageUI.Active(970267, -1f, true, false, null, true);
                        break;
                    }
                    case 98:
                    {
                        MessageUI.Active(970268, -1f, true, false, null, true);
                        break;
                    }
                    case 99:
                    {
                        MessageUI.Active(970269, -1f, true, false, null, true);
                        break;
                    }
                    // Code 4 reaches here through the outer default and shows 970170; code 3, just
                    // below, shows 970171.
                    case 4:
                    {
                        MessageUI.Active(970170, -1f, true, false, null, true);
                        break;
                    }
                    case 3:
                    {
                        MessageUI.Active(970171, -1f, true, false, null, true);
                        break;
                    }
                    default:
                    {
                        MessageUI.Active(Utility.GetStringFormat(970093, new object[] {result.server}), -1f, true, false, null, true);
                        break;
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// A Club_Notice refresh follows the parse, so views listing notices update.
    /// </summary>
    private void OnRecv_E_CLUB_NOTICE(PacketRead reader)
    {
        Net.GProtocol.OnRecv_E_CLUB_NOTICE(reader);
        RefreshUI.Action(RefreshType.Club_Notice);
    }

    /// <summary>
    /// The parsed feed entry is not used here; after the parse, only a Club_NewsFeed refresh is
    /// broadcast.
    /// </summary>
    private void OnRecv_E_CLUB_NEWSFEED(PacketRead reader)
    {
        Club.NewsFeeds.Feed feed;
        Net.GProtocol.OnRecv_E_CLUB_NEWSFEED(reader, out feed);
        RefreshUI.Action(RefreshType.Club_NewsFeed);
    }

    /// <summary>
    /// pageNO is narrowed to a byte, so page numbers must fit in 0–255.
    /// </summary>
    public void OnSend_R_CLUB_NEWSFEED_INFO(int clubKey, int pageNO)
    {
        Net.GProtocol.OnSend_R_CLUB_NEWSFEED_INFO(clubKey, (byte) pageNO);
    }

    /// <summary>
    /// Handles a newsfeed page answer. Codes 0 and 1 both count as success and differ only in the
    /// last-page flag.
    /// </summary>
    private void OnRecv_A_CLUB_NEWSFEED_INFO(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_CLUB_NEWSFEED_INFO(reader);
        ushort server = result.server;
        switch (server)
        {
            default:
                switch (server)
                {
                    case 95:
                        {
                            MessageUI.Active(970265, -1F, true, false, null, true);
                            break;
                        }

                    case 96:
                        {
                            MessageUI.Active(970266, -1F, true, false, null, true);
                            break;
                        }

                    case 97:
                        {
                            MessageUI.Active(970267, -1F, true, false, null, true);
                            break;
                        }

                    case 98:
                        {
                            MessageUI.Active(970268, -1F, true, false, null, true);
                            break;
                        }

                    case 99:
                        {
                            MessageUI.Active(970269, -1F, true, false, null, true);
                            break;
                        }

                    default:
                        {
                            MessageUI.Active(Utility.GetStringFormat(970093, new object[]
                            {
                                result.server
                            }), -1F, true, false, null, true);
                            break;
                        }
                }

                return;
            case 0:
            case 1:
                break;
        }
        ClubCommunityBoxUI.SetInfo setInfo = ClubCommunityBoxUI.GetSetInfo();
        // When GetSetInfo returns null, the flag is skipped, but the newsfeed refresh below still
        // fires.
        if (setInfo != null)
        {
            // isLastPage is true for any non-zero success code. So server 1 marks the page just
            // loaded as the last one, and server 0 leaves more pages to fetch.
            setInfo.isLastPage = (result.server != 0);
        }
        RefreshUI.Action(RefreshType.Club_NewsFeed);
    }

    /// <summary>
    /// The send result is not checked; the reply arrives in OnRecv_A_CLUB_ONLINE_MEMBER.
    /// </summary>
    public void OnSend_R_CLUB_ONLINE_MEMBER()
    {
        Net.GProtocol.OnSend_R_CLUB_ONLINE_MEMBER();
    }

    /// <summary>
    /// No result code is checked. After parsing, the community box's online list is refreshed, and
    /// so is the main scene's sub-scene list when a mainScene exists.
    /// </summary>
    public void OnRecv_A_CLUB_ONLINE_MEMBER(PacketRead reader)
    {
        Net.GProtocol.OnRecv_A_CLUB_ONLINE_MEMBER(reader);
        ClubCommunityBoxUI.RefreshOnline();
        if (((mainScene != null)))
        {
            mainScene.subSceneUI.RefreshOnline();
        }
    }

    /// <summary>
    /// The expel event is only parsed; no message or refresh follows here.
    /// </summary>
    private void OnRecv_E_CLUB_OTHER_MEMBER_EXPEL(PacketRead reader)
    {
        Net.GProtocol.OnRecv_E_CLUB_OTHER_MEMBER_EXPEL(reader);
    }

    /// <summary>
    /// Every level-up event shows message 970194, and a present mainScene is refreshed to show the
    /// new level.
    /// </summary>
    private void OnRecv_E_CLUB_LEVEL_UP(PacketRead reader)
    {
        Net.GProtocol.OnRecv_E_CLUB_LEVEL_UP(reader);
        MessageUI.Active(970194, -1f, true, false, null, true);
        if (((mainScene != null)))
        {
            mainScene.Refresh();
        }
    }

    /// <summary>
    /// Forwards the member authority, slot index, buff ID and use count to Net.GProtocol; the send
    /// result is not checked.
    /// </summary>
    public void OnSend_R_CLUB_BUFF_CHANGE_CONFIRM(byte clubLevel, byte memAuth, byte slotIdx, int buffID, byte useCount)
    {
        Net.GProtocol.OnSend_R_CLUB_BUFF_CHANGE_CONFIRM(memAuth, slotIdx, buffID, useCount);
    }
}
