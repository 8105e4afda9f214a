/*
 * Sends club information and club buff requests for the club scene and turns each server reply
 * into UI updates or messages. Every OnSend_ method forwards its arguments to Net.GProtocol. Each
 * OnRecv_ handler has Net.GProtocol parse the reply packet, then switches on the returned result
 * code to pick a string ID for MessageUI or MessageBoxUI, or to refresh scene, scene, mainScene or
 * the buff box. Some failure codes send a follow-up OnSend_R_CLUB_MEMBER_SYNC request. The buff
 * shop reuses the generic shop list and buy calls, narrowed to GoodsCategory.Club.
 */
using UnityEngine;

//  ※ Protocol
//  Interface와 버전 정보가 동일 할 때, 하나의 Scene이 갖는 Class임에 따라
//  '~Scene.cs'로 끝날 수 있도록 파일명을 '~SceneProtocol.cs'로 통일 합니다.
public partial class ClubSceneProtocol : IProtocol
{
    #region [ 클럽 정보 ]    
    //--------------------------------------------------------------
    private void OnRecv_A_CLUB_MEMBER_LEVEL_CHANGE( PacketRead reader )
    {
        // Net.GProtocol reads the packet. This handler only maps result.server to a message and,
        // for some codes, a follow-up action.
        Net.Result result = Net.GProtocol.OnRecv_A_CLUB_MEMBER_LEVEL_CHANGE(reader);

        // Codes 0 and 2 show their message and then refresh the scene UI. Codes 1 and 3 only show
        // a message.
        switch(result.server)
        {
            case   0:  MessageUI.Active(970242, -1f, true, false, null, true)
                 ; scene.RefreshUI();
                break;
            case   1:  MessageUI.Active(970234, -1f, true, false, null, true); break;
            case   2:  MessageUI.Active(970166, -1f, true, false, null, true)
                 ; scene.RefreshUI();
                break;
            case   3:  MessageUI.Active(970162, -1f, true, false, null, true); break;
            // Codes 4 and 5 show the same message and then request a member sync, so the member
            // list is reloaded from the server.
            case   4:  MessageUI.Active(970197, -1f, true, false, null, true)
                 ; OnSend_R_CLUB_MEMBER_SYNC();
                break;
            case   5:  MessageUI.Active(970197, -1f, true, false, null, true)
                 ; OnSend_R_CLUB_MEMBER_SYNC();
                break;
            case  95:  MessageUI.Active(970265, -1f, true, false, null, true); break;
            case  96:  MessageUI.Active(970266, -1f, true, false, null, true); break;
            case  97:  MessageUI.Active(970267, -1f, true, false, null, true); break;
            case  98:  MessageUI.Active(970268, -1f, true, false, null, true); break;
            case  99:  MessageUI.Active(970269, -1f, true, false, null, true); break;
            // Any unlisted code is formatted into template 970093. For example, server code 42
            // shows that template with 42 filled in.
            default:   MessageUI.Active(Manage.Utility.GetStringFormat(970093, result.server), -1f, true, false, null, true); break;
        }
    }
    public void OnSend_R_CLUB_MYCLUB_INFO()
    {
        Net.GProtocol.OnSend_R_CLUB_MYCLUB_INFO();
    }
    private void OnRecv_A_CLUB_MYCLUB_INFO( PacketRead reader )
    {
        Net.Result result = Net.GProtocol.OnRecv_A_CLUB_MYCLUB_INFO(reader);

        switch(result.server)
        {
            case  0:
                // When mainScene is null, a successful reply updates no UI.
                if(mainScene != null) 
                {
                    // The counter goes up once per successful reply, before the scene redraws.
                    mainScene.loadDataCount += 1;
                    mainScene.Refresh();
                }
                break;
            case  1:  MessageUI.Active(970234, -1f, true, false, null, true); break;
            // The SYS_PROTOCOL enum members are cast to int so they can serve as case labels next
            // to the literal codes.
            case (int)SYS_PROTOCOL.CLUBSERVER_FULLUSER:  MessageUI.Active(970265, -1f, true, false, null, true); break;
            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSED:  MessageUI.Active(970266, -1f, true, false, null, true); break;
            case (int)SYS_PROTOCOL.CSERVER_ERROR_USER_KEY:  MessageUI.Active(970267, -1f, true, false, null, true); break;
            case (int)SYS_PROTOCOL.SERVER_ERROR:  MessageUI.Active(970268, -1f, true, false, null, true); break;
            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSETTING:  MessageUI.Active(970269, -1f, true, false, null, true); break;
            default:  MessageUI.Active(Manage.Utility.GetStringFormat(970093, result.server), -1f, true, false, null, true); break;
        }
    }
    public void OnSend_R_CLUB_INFO_CHANGE(int memberLebel, string clubName, string clubDesc, int emblemKey, int joinType, int accessType, byte nationID)
    {
        Net.GProtocol.OnSend_R_CLUB_INFO_CHANGE(memberLebel, clubName, clubDesc, emblemKey, joinType, accessType, nationID);
    }
    private void OnRecv_A_CLUB_INFO_CHANGE(PacketRead reader)
    {
        // Both values start at 0 and are filled by reference during parsing. If either comes back
        // nonzero, the success box uses 970419 instead of 970418.
        int    nameResult   = 0
        ,      notiResult   = 0;
        Net.Result result   = Net.GProtocol.OnRecv_A_CLUB_INFO_CHANGE(reader, ref nameResult, ref notiResult);
        // This handler reads success from isOK and branches on result.code. The other handlers
        // branch on result.server.
        if(result.isOK)
        {
            if(nameResult != 0
            || notiResult != 0)
                MessageBoxUI.Open(MessageBoxUI.MsgType.Ok, 970419);
            else
                MessageBoxUI.Open(MessageBoxUI.MsgType.Ok, 970418);

            // After a successful change, the create box closes, the scene redraws and the top bar
            // money display is refreshed.
            ClubCreateBoxUI.Close();
            mainScene   .Refresh();
            MainTopUI   .RefreshMyMoney();
        }
        else
        {
            // Codes 1 to 11, except 8, open an Ok message box. Code 8 and the SYS_PROTOCOL codes
            // use the transient MessageUI.
            switch(result.code)
            {
                case  1: MessageBoxUI.Open(MessageBoxUI.MsgType.Ok, 970425); break;
                case  2: MessageBoxUI.Open(MessageBoxUI.MsgType.Ok, 970417); break;
                case  3: MessageBoxUI.Open(MessageBoxUI.MsgType.Ok, 970422); break;
                case  4: MessageBoxUI.Open(MessageBoxUI.MsgType.Ok, 970433); break;
                case  5: MessageBoxUI.Open(MessageBoxUI.MsgType.Ok, 970158); break;
                case  6: MessageBoxUI.Open(MessageBoxUI.MsgType.Ok, 970423); break;
                case  7: MessageBoxUI.Open(MessageBoxUI.MsgType.Ok, 970187); break;
                // As with member level codes 4 and 5, the message is followed by a member sync
                // request.
                case  8: MessageUI.Active(970197, -1f, true, false, null, true)
                     ; OnSend_R_CLUB_MEMBER_SYNC();
                    break;
                case  9: MessageBoxUI.Open(MessageBoxUI.MsgType.Ok, 970156); break;
                case 10: MessageBoxUI.Open(MessageBoxUI.MsgType.Ok, 970159); break;
                case 11: MessageBoxUI.Open(MessageBoxUI.MsgType.Ok, 970436); break;
                case (int)SYS_PROTOCOL.CLUBSERVER_FULLUSER: MessageUI.Active(970265, -1f, true, false, null, true); break;
                case (int)SYS_PROTOCOL.CLUBSERVER_CLOSED: MessageUI.Active(970266, -1f, true, false, null, true); break;
                case (int)SYS_PROTOCOL.CSERVER_ERROR_USER_KEY: MessageUI.Active(970267, -1f, true, false, null, true); break;
                case (int)SYS_PROTOCOL.SERVER_ERROR: MessageUI.Active(970268, -1f, true, false, null, true); break;
                case (int)SYS_PROTOCOL.CLUBSERVER_CLOSETTING: MessageUI.Active(970269, -1f, true, false, null, true); break;
                default: MessageUI.Active(Manage.Utility.GetStringFormat(970093, result.server), -1f, true, false, null, true); break;
            }
        }
    }
    /// <summary>
    /// The club level is sent as a single byte.
    /// </summary>
    public void OnSend_R_CLUB_LEVELUP(byte clubLevel)
    {
        Net.GProtocol.OnSend_R_CLUB_LEVELUP(clubLevel);
    }
    private void OnRecv_A_CLUB_LEVELUP( PacketRead reader )
    {
        Net.Result result = Net.GProtocol.OnRecv_A_CLUB_LEVELUP(reader);
        switch(result.server)
        {
            // On success with a live mainScene, the sub-scene UI refreshes. A message then shows
            // the level read from clubMgr after parsing. For example, level 3 formats template
            // 971011 with 3.
            case   0:
                if(mainScene != null) 
                {
                    mainScene.subSceneUI.Refresh();
                    MessageUI.Active(Manage.Utility.GetStringFormat(971011, clubMgr.userClub.clubBase.level), -1f, true, false, null, true);
                }
                break;
            case  95:  MessageUI.Active(970265, -1f, true, false, null, true); break;
            case  96:  MessageUI.Active(970266, -1f, true, false, null, true); break;
            case  97:  MessageUI.Active(970267, -1f, true, false, null, true); break;
            case  98:  MessageUI.Active(970268, -1f, true, false, null, true); break;
            case  99:  MessageUI.Active(970269, -1f, true, false, null, true); break;
            default:   MessageUI.Active(Manage.Utility.GetStringFormat(970093, result.server), -1f, true, false, null, true); break;
        }
    }
    #endregion
    #region [ 버프 ]
    //--------------------------------------------------------------
    public void OnSend_R_CLUB_BUFF_INFO()
    {
        Net.GProtocol.OnSend_R_CLUB_BUFF_INFO();
    }
    private void OnRecv_A_CLUB_BUFF_INFO( PacketRead reader )
    {
        // Reply parsing is left to Net.GProtocol. This handler only refreshes or closes UI.
        Net.Result result = Net.GProtocol.OnRecv_A_CLUB_BUFF_INFO(reader);
        switch(result.server)
        {
            case  0:
                // The buff box is refreshed whether or not mainScene exists. Only the scene
                // refresh is null-guarded.
                ClubBuffBoxUI.Refresh();
                if(mainScene != null) mainScene.Refresh();
                break;
            case  1:
                // Code 1 closes the buff box before showing its message.
                ClubBuffBoxUI.Close();
                MessageUI.Active(970070, -1f, true, false, null, true);
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_FULLUSER:  MessageUI.Active(970265, -1f, true, false, null, true); break;
            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSED:  MessageUI.Active(970266, -1f, true, false, null, true); break;
            case (int)SYS_PROTOCOL.CSERVER_ERROR_USER_KEY:  MessageUI.Active(970267, -1f, true, false, null, true); break;
            case (int)SYS_PROTOCOL.SERVER_ERROR:  MessageUI.Active(970268, -1f, true, false, null, true); break;
            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSETTING:  MessageUI.Active(970269, -1f, true, false, null, true); break;
            // Unlisted codes also close the buff box. The SYS_PROTOCOL cases above leave it open.
            default:
                ClubBuffBoxUI.Close();
                MessageUI.Active(Manage.Utility.GetStringFormat(970093, result.server), -1f, true, false, null, true);
                break;
        }
    }
    public void OnSend_R_CLUB_BUFF_SHOP_INFO()
    {
        // The buff shop has no dedicated request. It asks for the general shop list filtered to
        // GoodsCategory.Club.
        Net.GProtocol.OnSend_R_SHOP_LIST(GoodsCategory.Club);
    }
    private void OnRecv_A_CLUB_BUFF_SHOP_INFO(PacketRead reader)
    {
        // The reply is parsed with the general shop list parser, matching the request above.
        Net.Result result = Net.GProtocol.OnRecv_A_SHOP_LIST(reader);
        switch(result.server)
        {
            case  0:
                ClubBuffBoxUI.Refresh();
                // A Shop_ReqeustList refresh is broadcast so other listeners can redraw with the
                // new list.
                RefreshUI.Action(RefreshType.Shop_ReqeustList);

                // The shop popup is closed if either check finds it open, whether as an active UI
                // or opened for this scene type.
                if(MainUI.IsActiveUI(UI.ShopPopup) ||
                   ShopPopUp.IsOpenShopBySceneType())
                   ShopPopUp.CloseBox();
                break;
            case (int)SYS_PROTOCOL.CLUBSERVER_FULLUSER:  MessageUI.Active(970265, -1f, true, false, null, true); break;
            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSED:  MessageUI.Active(970266, -1f, true, false, null, true); break;
            case (int)SYS_PROTOCOL.CSERVER_ERROR_USER_KEY:  MessageUI.Active(970267, -1f, true, false, null, true); break;
            case (int)SYS_PROTOCOL.SERVER_ERROR:  MessageUI.Active(970268, -1f, true, false, null, true); break;
            case (int)SYS_PROTOCOL.CLUBSERVER_CLOSETTING:  MessageUI.Active(970269, -1f, true, false, null, true); break;
        }
    }
    public void OnSend_R_CLUB_BUFF_SHOP_BUY(GoodsData goods, ClubMemberLevel authLevel)
    {
        // Only the goods ID and the selected slot index are taken from goods. The third argument
        // is passed as null. The auth level is cast to byte, so its enum value must lie between 0
        // and 255.
        Net.GProtocol.OnSend_R_SHOP_BUY(goods.goodsID, goods.selSlotIndex, null, (byte)authLevel);
    }
    #endregion

}
