/*
 * Routes server packets to the club scene. Initialize binds the protocol to a ClubScene and
 * registers its two receive methods with the network manager, and Destroy clears the scene and
 * hands the GlobalProtocol receivers back. Each receive method switches on the packet type, on the
 * standard or the CX channel, and calls a per-message handler with the same reader. Any type not
 * listed is forwarded to GlobalProtocol. The private properties look up the scene's UI and
 * manager, and the shared singletons, on every access.
 */
using Net;
using UnityEngine;

public partial class ClubSceneProtocol : IProtocol
{
    #region Value
    /// <summary>
    /// Set by Initialize and cleared by Destroy. The sceneUI, sceneMgr, mainScene and searchScene
    /// properties all go through it, so reading them before a successful Initialize or after
    /// Destroy throws a NullReferenceException.
    /// </summary>
    private ClubScene scene {
        get;
        set;
    }

    private ClubSceneUI sceneUI {
        get { return scene.sceneUI; }
    }

    private ClubSceneManager sceneMgr {
        get { return scene.sceneMgr; }
    }

    /// <summary>
    /// The singleton properties look up the instance on each access and cache nothing.
    /// </summary>
    private NetworkManager netMgr {
        get { return Singleton<NetworkManager>.Inst; }
    }

    private UserBase userBase {
        get { return Singleton<UserBase>.Inst; }
    }

    private ClubManager clubMgr {
        get { return Singleton<ClubManager>.Inst; }
    }

    private GoodsManager goodsMgr {
        get { return Singleton<GoodsManager>.Inst; }
    }

    private ClubMainScene mainScene {
        get {
            // Returns null unless the Main sub-scene is current. Because of the "as" cast, it also
            // returns null if the current object is not a ClubMainScene, so callers must check for
            // null.
            if (sceneMgr.currentScene == ClubSubScene.Type.Main)
                return sceneMgr.currentObject as ClubMainScene;

            return null;
        }
    }

    private ClubSearchScene searchScene {
        get {
            // The same rule applies here for the Search sub-scene and ClubSearchScene.
            if (sceneMgr.currentScene == ClubSubScene.Type.Search)
                return sceneMgr.currentObject as ClubSearchScene;

            return null;
        }
    }
    #endregion Value

    #region IProtocol override

    public bool Initialize(IScene obj)
    {
        // The "as" cast gives null both for a null argument and for any IScene that is not a
        // ClubScene, so the check below covers both cases.
        scene = obj as ClubScene;
        if( scene == null )
        {
            // Logs a localized message looked up by key and returns false before any callback is
            // registered, so this object receives no packets.
            Debug.LogError(UIString.instance.GetString("ProtocolError_1"));
            return false;
        }

        // From here on, incoming packets on both channels come to this object. Destroy passes the
        // GlobalProtocol receivers through the same two calls.
        netMgr.CallBackRecv(OnRecvMessage);
        netMgr.CallBackRecvCx(OnRecvMessageCX);

        return true;
    }

    public void Destroy()
    {
        // Clears the scene reference first, then gives packet handling back to GlobalProtocol's
        // receivers on both channels.
        scene = null;

        netMgr.CallBackRecvCx(GlobalProtocol.OnRecvMessageCX);
        netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
    }

    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader) //* 서버 -> 클라
    {
        // Logs every standard-channel packet type, including the types the default case forwards.
        Debug.LogFormat("<Recv> Club - {0}", pType);

        // Each case passes the reader to one handler, which reads the payload. Some handler names
        // differ from the packet names: A_CLUB_MONEY_DONATION goes to the MONEY_DONATE handler,
        // and the generic A_SHOP_LIST and A_SHOP_BUY go to the club buff shop handlers while this
        // protocol is registered.
        switch (pType)
        {
            case PROTOCOL_TYPE.A_CLUB_CREATE: { OnRecv_A_CLUB_CREATE(reader); break; }
            case PROTOCOL_TYPE.A_CLUB_CONNECT: { OnRecv_A_CLUB_CONNECT(reader); break; }
            case PROTOCOL_TYPE.A_CLUB_SEARCH: { OnRecv_A_CLUB_SEARCH(reader); break; }
            case PROTOCOL_TYPE.E_CLUB_JOIN_FINISH: { OnRecv_E_CLUB_JOIN_FINISH(reader); break; }
            case PROTOCOL_TYPE.A_CLUB_JOIN_SEND_INFO: { OnRecv_A_CLUB_JOIN_SEND_INFO(reader); break; } 
            case PROTOCOL_TYPE.A_CLUB_JOIN_SEND_CANCEL: { OnRecv_A_CLUB_JOIN_SEND_CANCEL(reader); break; }
            case PROTOCOL_TYPE.A_CLUB_JOIN_RECV_INFO: { OnRecv_A_CLUB_JOIN_RECV_INFO(reader); break; }
            case PROTOCOL_TYPE.A_CLUB_JOIN_RECV_CONFIRM: { OnRecv_A_CLUB_JOIN_RECV_CONFIRM(reader); break; }
            case PROTOCOL_TYPE.A_CLUB_JOIN_RECV_DENY: { OnRecv_A_CLUB_JOIN_RECV_DENY(reader); break; }
            case PROTOCOL_TYPE.A_CLUB_QUIT: { OnRecv_A_CLUB_QUIT(reader); break; }
            case PROTOCOL_TYPE.A_CLUB_MYCLUB_INFO: { OnRecv_A_CLUB_MYCLUB_INFO(reader); break; }
            case PROTOCOL_TYPE.A_CLUB_MEMBER_LIST: { OnRecv_A_CLUB_MEMBER_LIST(reader); break; }
            case PROTOCOL_TYPE.A_CLUB_MEMBER_INFO: { OnRecv_A_CLUB_MEMBER_INFO(reader); break; }
            case PROTOCOL_TYPE.A_CLUB_MEMBER_EXPEL: { OnRecv_A_CLUB_MEMBER_EXPEL(reader); break; }
            case PROTOCOL_TYPE.E_CLUB_EXPELLED: { OnRecv_E_CLUB_EXPELLED(reader); break; }
            case PROTOCOL_TYPE.A_CLUB_MEMBER_LEVEL_CHANGE: { OnRecv_A_CLUB_MEMBER_LEVEL_CHANGE(reader); break; }
            case PROTOCOL_TYPE.A_CLUB_MONEY_DONATION: { OnRecv_A_CLUB_MONEY_DONATE(reader); break; }
            case PROTOCOL_TYPE.A_CLUB_MONEY_DONATION_INFO: { OnRecv_A_CLUB_MONEY_DONATE_INFO(reader); break; }
            case PROTOCOL_TYPE.A_CLUB_ATTENDANCE_INFO: { OnRecv_A_CLUB_ATTENDANCE_INFO(reader); break; }
            case PROTOCOL_TYPE.A_CLUB_ATTENDANCE_RECV: { OnRecv_A_CLUB_ATTENDANCE_RECV(reader); break; }
            case PROTOCOL_TYPE.A_CLUB_BATTLE_INFO: { OnRecv_A_CLUB_BATTLE_INFO(reader); break; }
            case PROTOCOL_TYPE.A_CLUB_BATTLE_REWARD: { OnRecv_A_CLUB_BATTLE_REWARD(reader); break; }
            case PROTOCOL_TYPE.A_CLUB_LEVEL_UP: { OnRecv_A_CLUB_LEVELUP(reader); break; }
            case PROTOCOL_TYPE.A_SHOP_LIST: { OnRecv_A_CLUB_BUFF_SHOP_INFO(reader); break; }
            case PROTOCOL_TYPE.A_SHOP_BUY: { OnRecv_A_CLUB_BUFF_SHOP_BUY(reader); break; }
            case PROTOCOL_TYPE.A_CLUB_TOP_RANK: { OnRecv_A_CLUB_TOP_RANK(reader); break; }
            case PROTOCOL_TYPE.A_CLUB_BUFF_INFO: { OnRecv_A_CLUB_BUFF_INFO(reader); break; }
            case PROTOCOL_TYPE.A_CLUB_INFO_CHANGE: { OnRecv_A_CLUB_INFO_CHANGE(reader); break; }
            case PROTOCOL_TYPE.A_CLUB_REGIST_NOTICE: { OnRecv_A_CLUB_REGIST_NOTICE(reader); break; }
            case PROTOCOL_TYPE.A_CLUB_MEMBER_SYNC: { OnRecv_A_CLUB_MEMBER_SYNC(reader); break; }
            case PROTOCOL_TYPE.A_FRIEND_REQUEST: { OnRecv_A_FRIEND_REQUEST(reader); break; }
            case PROTOCOL_TYPE.A_CLUB_INVITE_RECV_INFO: { OnRecv_A_CLUB_INVITE_RECV_INFO(reader); break; }
            case PROTOCOL_TYPE.E_CLUB_MISSION_CHECK: { OnRecv_E_CLUB_MISSION_CHECK(reader); break; }
            // Unlisted packet types go to GlobalProtocol, so common messages are still handled
            // while the club scene is active.
            default: { GlobalProtocol.OnRecvMessage(pType, reader); break; }
        }
    }

    /// <summary>
    /// This CX handler logs nothing. Quit, the join-receive replies, member level change, member
    /// expel, attendance receive and notice registration can arrive on either channel, and both
    /// switches send them to the same handler.
    /// </summary>
    public void OnRecvMessageCX(PROTOCOL_TYPE_CX pType, PacketRead reader) //* 서버 -> 클라
    {
        switch (pType)
        {
            case PROTOCOL_TYPE_CX.A_CLUB_QUIT: { OnRecv_A_CLUB_QUIT(reader); break; }
            case PROTOCOL_TYPE_CX.A_CLUB_JOIN_RECV_INFO: { OnRecv_A_CLUB_JOIN_RECV_INFO(reader); break; }
            case PROTOCOL_TYPE_CX.A_CLUB_JOIN_RECV_CONFIRM: { OnRecv_A_CLUB_JOIN_RECV_CONFIRM(reader); break; }
            case PROTOCOL_TYPE_CX.A_CLUB_JOIN_RECV_DENY: { OnRecv_A_CLUB_JOIN_RECV_DENY(reader); break; }
            case PROTOCOL_TYPE_CX.E_CLUB_OTHER_MEMBER_EXPEL: { OnRecv_E_CLUB_OTHER_MEMBER_EXPEL(reader); break; }
            case PROTOCOL_TYPE_CX.A_CLUB_CHAT: { OnRecv_A_CLUB_CHAT(reader); break; }
            case PROTOCOL_TYPE_CX.E_CLUB_CHAT: { OnRecv_E_CLUB_CHAT(reader); break; }
            case PROTOCOL_TYPE_CX.E_CLUB_NEW_MEMBERJOIN: { OnRecv_E_CLUB_NEW_MEMBERJOIN(reader); break; }
            case PROTOCOL_TYPE_CX.E_CLUB_NOTICE: { OnRecv_E_CLUB_NOTICE(reader); break; }
            case PROTOCOL_TYPE_CX.A_CLUB_MEMBER_LEVEL_CHANGE: { OnRecv_A_CLUB_MEMBER_LEVEL_CHANGE(reader); break; }
            case PROTOCOL_TYPE_CX.E_CLUB_LEVEL_UP: { OnRecv_E_CLUB_LEVEL_UP(reader); break; }
            case PROTOCOL_TYPE_CX.A_CLUB_ATTENDANCE_RECV: { OnRecv_A_CLUB_ATTENDANCE_RECV(reader); break; }
            case PROTOCOL_TYPE_CX.E_CLUB_NEWSFEED: { OnRecv_E_CLUB_NEWSFEED(reader); break; }
            case PROTOCOL_TYPE_CX.A_CLUB_BUFF_CHANGE_CONFIRM: { OnRecv_A_CLUB_BUFF_CHANGE_CONFIRM(reader); break; }
            case PROTOCOL_TYPE_CX.A_CLUB_REGIST_NOTICE: { OnRecv_A_CLUB_REGIST_NOTICE(reader); break; }
            case PROTOCOL_TYPE_CX.A_CLUB_COMMUNITY_INFO: { OnRecv_A_CLUB_COMMUNITY_INFO(reader); break; }
            case PROTOCOL_TYPE_CX.A_CLUB_MEMBER_EXPEL: { OnRecv_A_CLUB_MEMBER_EXPEL(reader); break; }
            case PROTOCOL_TYPE_CX.A_CLUB_NEWSFEED_INFO: { OnRecv_A_CLUB_NEWSFEED_INFO(reader); break; }
            case PROTOCOL_TYPE_CX.A_CLUB_ONLINE_MEMBER: { OnRecv_A_CLUB_ONLINE_MEMBER(reader); break; }
            case PROTOCOL_TYPE_CX.A_CLUB_USERJOIN: { OnRecv_A_CLUB_USERJOIN(reader); break; }
            // Unlisted CX packet types fall through to GlobalProtocol's CX handler.
            default: { GlobalProtocol.OnRecvMessageCX(pType, reader); break; }
        }
    }
    #endregion IProtocol override

    #region Send
    //검색
    public void OnSend_R_CLUB_SEARCH(string name, byte level, byte filterType, byte searchType, byte pageNO) 
    {
        // Passes the arguments to GProtocol unchanged, with no checks here.
        GProtocol.OnSend_R_CLUB_SEARCH(name, level, filterType, searchType, pageNO);
    }
    #endregion Send
}
