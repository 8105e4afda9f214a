/*
 * Drives the player-piece sub-scene of the recruit screen. On entry it activates the piece UI and
 * routes that UI's back, exchange, expand and detail events into this class. It then refreshes the
 * UI and sets the shared top and bottom bars. Each frame Execute pushes the remaining expire time
 * into the UI. Exchanging a piece and raising the daily limit both open a confirmation first, and
 * only an Ok answer sends the request through the scene protocol. The chosen slot is kept on the
 * piece manager between the click and the answer.
 */
using UnityEngine;

//----------------------------------------------------
public class PlayerRecruitPlayerPieceScene : PlayerRecruitSubScene
{
    //----------
    PlayerRecruitPlayerPieceSceneUI playerPieceSceneUI = null;

    //----------
    public PlayerRecruitPlayerPieceScene(PlayerRecruitScene root, bool bRootScene, bool bBackScene) : base(root, PlayerRecruitSubScene.Type.PlayerPiece, bRootScene, bBackScene)
    {
    }

    public override void Enter()
    {
        base.Enter();

        //----------
        playerPieceSceneUI = sceneUI.ActivePlayerRecruitPlayerPieceUI();
        // Handlers are wired only when the UI was obtained.
        if(playerPieceSceneUI != null)
        {
            playerPieceSceneUI.onClickBack = new dgOnClickEvent(OnBack);
            playerPieceSceneUI.onClickExchange = new dgOnClickExchange(OnClickExchange);
            playerPieceSceneUI.onClickExpandPiece = new dgOnUIEvent(OnClickExpandPiece);
            playerPieceSceneUI.onPlayerDetail = new dgOnUIEventArg1(OnPlayerDetail);
        }

        //----------
        Refresh();

        //----------
        MainBottomUI.Active(MainBottomUI.Type.Default);
        MainTopUI.Active(true, Manage.Utility.GetString(933093), Manage.Utility.GetString(933096), null);
    }

    public override void Exit()
    {
        //----------
        playerPieceSceneUI = null;
        sceneUI.InactivePlayerRecruitPlayerPieceUI();

        //----------
        base.Exit();
    }

    /// <summary>
    /// Returns true every time, so the manager's OnBack stops here and never reaches its own
    /// Return. Back is handled as a forced change to Lobby instead.
    /// </summary>
    public override bool OnBack()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        sceneMgr.Change(PlayerRecruitSubScene.Type.Lobby, true);

        return true;
    }

    public override void Execute()
    {
        base.Execute();

        // Runs every frame through Execute, so the countdown label follows the manager's remaining
        // time continuously.
        RefreshPlayerPieceExpireTime();
    }

    public void Refresh()
    {
        playerPieceSceneUI.Refresh();
    }

    public void RefreshByPlayerPiece(PlayerPiece.PiecePlayerInfo info)
    {
        playerPieceSceneUI.RefreshByPlayerPiece(info);
    }

    public void RefreshPlayerPieceExpireTime()
    {
        playerPieceSceneUI.RefreshPlayerPieceExpireTime(playerPieceMgr.playerPieceData.expireTime.remainTime);
    }

    public void RefreshTodayPieceInfo()
    {
        playerPieceSceneUI.RefreshTodayPieceInfo();
    }

    void OnClickExchange(byte slotNo)
    {
        // Stored on the shared manager because the popup answer arrives later in
        // OnMsgPieceExchange, which sends this stored slot. A second click before answering
        // overwrites it.
        playerPieceMgr.selectedPlayerPieceSlotNo = slotNo;

        PlayerRecruitCommonPopupUI.Open(PlayerRecruitCommonPopupUI.Type.PlayerPiece_Exchange, OnMsgPieceExchange, string.Empty, string.Empty);
    }

    void OnMsgPieceExchange(MsgID id)
    {
        if (id == MsgID.Ok)
            sceneProtocol.OnSend_R_PIECE_EXCHANGE(playerPieceMgr.selectedPlayerPieceSlotNo);
    }


    //----------
    void OnClickExpandPiece()
    {
        // When expansion is not allowed, only a plain Ok message is shown.
        if (playerPieceMgr.IsEnableMaxPieceExpand())
        {
            //----------
            int count = playerPieceMgr.playerPieceData.todayMaxPiece;
            int addValue = ManagePieceAddTBL.GetPieceAddValue();

            //----------
            int costCash = ManagePieceAddTBL.GetPieceAddCostCash();
            long userCash = userBase.GetMoney(E_GAME_MONEY.eGM_CASH);

            // Short of cash, a question box is opened whose callback moves to the dia shop.
            // Otherwise a confirmation is shown with the current daily limit and the limit after
            // adding, and the cost is passed to the box. For example, a count of 5 and an addValue
            // of 3 show 5 and 8.
            if (userCash < costCash)
            {
                int iReceip = 1;
                MessageBoxUI.Open((MsgType)iReceip, new dgMsgInvoke(Manage.App.CallBackMsg.OnChangeDiaShopScene), NotiType.Question, 0, 900305);
            }
            else
            {
                string strValue = Manage.Utility.GetStringFormat(928023, count.ToString(), (count + addValue).ToString());
                string strMsg = string.Format("{0}\n{1}\n{2}", Manage.Utility.GetString(928020), Manage.Utility.GetString(928021), strValue);
                MessageBoxUI.Open(MsgType.OkCancel, OnMsgExpandPiece, NotiType.Notification, Manage.Utility.GetString(900088), strMsg, string.Empty, string.Empty, costCash);
            }
        }
        else
            MessageBoxUI.Open(MsgType.Ok, 928022);
    }

    //----------
    void OnPlayerDetail(int id)
    {
        PlayerPiece.PiecePlayerInfo info = playerPieceMgr.playerPieceData.FindPiecePlayer(id);
        // An id with no matching piece opens nothing.
        if (info != null)
        {
            PlayerDetailBoxUI.Open(info.playerUID, false, info.enchant, info.rank, PlayerDetailBoxUI.Type.DefaltOnly);
        }
    }

    /// <summary>
    /// Only Ok sends the extension request; any other answer just closes.
    /// </summary>
    void OnMsgExpandPiece(MsgID id)
    {
        if (id == MsgID.Ok)
            sceneProtocol.OnSend_R_PIECE_DAILYCOUNT_EXTEND();
    }
}
