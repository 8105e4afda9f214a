/*
 * Opens and fills a player detail window that shows either one player or two players compared side
 * by side, reusing the instance that MainUI.ActiveUI returns for every static entry point. Each
 * entry point writes the players, box type and button type into the shared SetInfo, then sets the
 * title, shows or hides the player toggle group and activates either the compare view or the
 * single-player view. Init has to run before any entry point, because setInfo is only created
 * there. Selling from the detail view registers a callback that reopens the window on the same
 * player once the shop closes.
 */
using Manage;
using System;
using UnityEngine;
using Auction;
using Net;

/// <summary>
/// 選手詳細情報　全体
/// 比較するか否かで対応する
/// </summary>
public class PlayerDetailBoxUI : UIBase
{
    public enum Type
    {
        /// <summary>比較</summary>
        Compare,
        /// <summary>通常表示</summary>
        Defalut,
        /// <summary>通常表示 トグルなし</summary>
        DefaltOnly,
    }

    /// <summary>
    /// Chooses how Refresh treats its object argument: record casts it to PlayerRecordInfo, Auction
    /// casts it to WeeklyPrice, and Price ignores it.
    /// </summary>
    public enum eRefreshType
    {
        /// <summary>戦績</summary>
        record,
        /// <summary>オークション</summary>
        Auction,
        /// <summary>売却表示</summary>
        Price,
    }

    /// <summary>
    /// どちらの選手情報表示しているのか判断するタイプ
    /// </summary>
    public enum ToggleType
    {
        Player1,
        Player2,
        /// <summary>
        /// Compare's value 2 is used as an index into TogglePlayer, so that array needs at least
        /// three entries, with the compare toggle at index 2.
        /// </summary>
        Compare,
    }

    /// <summary>設定した情報群</summary>
    public SetInfo setInfo { get; private set; }

    /// <summary>
    /// SetPage keeps exactly one of these two views active at a time.
    /// </summary>
    [SerializeField] private PlayerCompareUI playerCompareUI;       //比較画面
    [SerializeField] private PlayerDetailUI playerDetailUI;         //通常画面

    [SerializeField] private BoxBaseFrameUI baseFrameUI;            //PlayerFrameUI

    [SerializeField] private GameObject TogglePlayerGroup;          //選手一覧ボタン格納Obj
    [SerializeField] private UIToggle[] TogglePlayer;               //選手一覧ボタン　Cardの時だけ使用

    /// <summary>
    /// Unique ID handed over by the detail view's sell button, kept so that OnShopClose can find
    /// the same player again after the shop closes.
    /// </summary>
    private int tempUID;
    /// <summary>このボックス内でチェンジがあったら出す</summary>
    public Action onChangePlayer;
    /// <summary>
    /// Both actions are run by the compare view's callbacks; the window closes only when the
    /// matching action is set.
    /// </summary>
    public Action onChangePosition;
    //---------------------------------------------------------------------------------------------

    /// <summary>
    /// 開く（詳細のみ）
    /// </summary>
    public static PlayerDetailBoxUI OpenDetail(PlayerBase mainPB, Type boxType, int btnType = 0)
    {
        // When ActiveUI returns null, nothing is applied and null is returned to the caller.
        var ui = MainUI.ActiveUI<PlayerDetailBoxUI>(UI.PlayerDetailBoxUI, new UIResc("Prefab/UI/Box/PlayerDetailBoxWindow"));
        if (ui != null)
        {
            ui.ApplyDetail(mainPB, boxType, btnType);
        }

        return ui;
    }
    /// <summary>
    /// 開く（比較のみ）
    /// </summary>
    public static PlayerDetailBoxUI OpenCompare(int rosterNo, PlayerBase mainPB, PlayerBase subPB, PlayerDetailStateUI.btnType btnType)
    {
        PlayerDetailBoxUI ui = MainUI.ActiveUI<PlayerDetailBoxUI>(UI.PlayerDetailBoxUI, new UIResc("Prefab/UI/Box/PlayerDetailBoxWindow"));
        if (ui != null)
        {
            ui.ApplyCompare(rosterNo, mainPB, subPB, btnType);
        }

        return ui;
    }

    /// <summary>
    /// ゲストプレイヤー詳細情報ウインドウを開く
    /// </summary>
    /// <param name="playerID">選手ID</param>
    /// <param name="enchant">強化段階</param>
    public static PlayerDetailBoxUI OpenOtherDetail(int playerID, byte enchant = 1, byte rank = 0)
    {
        // Builds a new card from the ID, enchant level and rank instead of looking up an owned
        // one, then opens it as DefaltOnly so that no player toggles are shown.
        var player = PlayerFactory.BuildNewCard(playerID, enchant, rank);

        if( player != null)
            return OpenDetail( player, Type.DefaltOnly );

        return null;
    }

    /// <summary>
    /// 情報をセット　単体
    /// </summary>
    private void ApplyDetail(PlayerBase mainPB, Type type, int btnType)
    {
        // Players and button type must be set before OnPlayer1, because it reads
        // setInfo.mainPlayer and setInfo.detailButton.
        SetPlayers(mainPB);     //情報をセットする
        setInfo.SetBoxType(type);
        setInfo.SetButtonType(btnType);
        SetTitleName(type);
        SetTogglePlayerGroup(type);  //トグルプレイヤー群がつくのか
        OnPlayer1();            //Main
    }

    private void ApplyCompare(int rosterNo, PlayerBase mainPB, PlayerBase subPB, PlayerDetailStateUI.btnType btnType)
    {
        SetPlayers(mainPB, subPB);  //情報をセットする
        SetTogglePlayerGroup(Type.Compare);  //トグルプレイヤー群がつくのか
        SetPage(ToggleType.Compare);
        SetTitleName(Type.Compare);
        setInfo.SetButtonType((int)btnType);

        //比較画面にポジションの情報を渡す
        playerCompareUI.Apply(rosterNo, setInfo, OnPositionChange, OnPlayerChange);
    }

    /// <summary>
    /// 情報をセットする
    /// インフォメーションが同一の時は弾かれる。
    /// </summary>
    /// <param name="mainPB">メイン選手</param>
    /// <param name="subPB">サブ選手 通常表示の時はnull</param>
    private void SetPlayers(PlayerBase mainPB, PlayerBase subPB = null)
    {
        setInfo.SetPlayers(mainPB, subPB);
    }

    /// <summary>
    /// タイトルのタイプ名を設定
    /// </summary>
    private void SetTitleName(Type type)
    {
        switch (type)
        {
            //比較を表示
            case Type.Compare:
                UIUtil.SetLabel(baseFrameUI.Title, 921014);
                break;
            //単体で表示
            case Type.Defalut:
            case Type.DefaltOnly:
                UIUtil.SetLabel(baseFrameUI.Title, 921013);
                break;
        }
    }

    /// <summary>
    /// 選手切り替え用トグルグループ
    /// </summary>
    private void SetTogglePlayerGroup(PlayerDetailBoxUI.Type type)
    {
        UIUtil.SetActive(TogglePlayerGroup, IsActiveByTogglePlayerGroup(type));
        // The compare toggle's checked state follows the group's visibility: on in compare mode
        // and off in both single modes.
        TogglePlayer[(int)PlayerDetailBoxUI.ToggleType.Compare].value = IsActiveByTogglePlayerGroup(type);
    }

    /// <summary>
    /// 選手切り替え用トグルグループ　有効か
    /// </summary>
    private bool IsActiveByTogglePlayerGroup(PlayerDetailBoxUI.Type type)
    {
        switch (type)
        {
            //比較を表示
            case Type.Compare:
                return true;
            //単体で表示
            case Type.Defalut:
            case Type.DefaltOnly:
                return false;
        }
        // Fallback for values outside the enum.
        return false;
    }

    /// <summary>
    /// 開く 既存のユニークIDを使
    /// </summary>
    public static PlayerDetailBoxUI Open(int nUID, bool bUniqueId = true, byte btEnchant = 1, byte btRank = 0, Type type = Type.Defalut, int btnType = 63)
    {
        // When bUniqueId is true, nUID is looked up as the unique ID of an existing card;
        // otherwise it is used as a player ID to build a new card with btEnchant and btRank.
        PlayerBase player = null;

        if (bUniqueId)
        {
            player = Utility.FindPlayerCard(nUID);
        }
        else
        {
            player = PlayerFactory.BuildNewCard(nUID, btEnchant, btRank);
        }

        if (player == null)
        {
            Debug.LogError("DBにデータがありません。");
            return null;
        }

        return Open(player, null, type, btnType);
    }

    public static PlayerDetailBoxUI Open(PlayerBase info, PlayerBase info2, Type type = Type.Defalut, int btnType = 63, int rosterID = 0)
    {
        var ui = MainUI.ActiveUI<PlayerDetailBoxUI>(UI.PlayerDetailBoxUI, new UIResc("UI/Box/PlayerDetailBoxWindow"));
        if (ui != null)
        {
            ui.Apply(info, info2, type, btnType, rosterID);
        }

        return ui;
    }
    /// <summary>
    /// 指定値項目をリフレッシュ
    /// </summary>
    /// <param name="ob">Objectに戦績、オークションのDataを格納</param>
    public static void Refresh(eRefreshType type, System.Object ob)
    {
        // The cast must match type, so a record refresh with anything other than a
        // PlayerRecordInfo makes the explicit cast throw; nothing happens if the window is not
        // obtained.
        var ui = MainUI.ActiveUI<PlayerDetailBoxUI>(UI.PlayerDetailBoxUI);

        if (null != ui)
        {
            //戦績
            if (type == eRefreshType.record)
            {
                ui.RefreshRecord((PlayerRecordInfo)ob);
            }
            //オークション
            else if (type == eRefreshType.Auction)
            {
                ui.RefreshAuction((WeeklyPrice)ob);
            }
            //売却時の詳細表示の更新
            else if (type==eRefreshType.Price)
            {
                ui.RefreshPrice();
            }
        }
    }

    /// <summary>
    /// 微調整の合計値を出す
    /// </summary>
    public static void Adjust()
    {
        var ui = MainUI.ActiveUI<PlayerDetailBoxUI>(UI.PlayerDetailBoxUI);

        if (null != ui)
        {
            ui.playerDetailUI.Adjust();
        }
    }

    #region override

    public override void Init()
    {
        // base.Init runs first, then Initialize creates a fresh SetInfo, discarding any players
        // from an earlier open.
        base.Init();

        Initialize();
    }

    public override void Clear()
    {
        base.Clear();
    }

    #endregion override

    #region bool Shuts()

    /// <summary>
    /// Plays the cancel sound, closes the window through OnClose and returns true.
    /// </summary>
    public override bool Shuts()
    {
        // SE
        AppSound.PlayUISound(UIEffectSound.Cancel);

        OnClose();

        return true;
    }
    #endregion bool Shuts()

    private void Setup()
    {
        RefreshUI.Register( eRefresh.PlayerDetailBoxUI.ToString(), RefreshType.Shop_Close, null);
    }

    public void OnClose()
    {
        // リフレッシュの解除
        RefreshUI.Remove(Lang.PlayerDetailClose);

        SetActive(false);

        // お気に入りの表示を更新する
        RefreshUI.Action(RefreshType.Auction_Favorite);
    }


    /// <summary>
    /// Box　展開
    /// </summary>
    private void Apply(PlayerBase _player1, PlayerBase _player2, Type type, int btnType,int rosterID)
    {
        // SetBoxType runs before the override below, so Open(a, b) with the default type stores
        // Defalut in setInfo.boxType while still showing the compare view.
        setInfo.SetPlayers(_player1, _player2);

        // ボックスー種類指定
        setInfo.SetBoxType(type);
        // ボタン表示を指定
        setInfo.SetButtonType((int)btnType);

        //選手が二人揃っていれば比較表示
        if (null != _player1 && null != _player2)
        {
            // Two non-null players always force the compare layout, whatever type the caller
            // passed.
            type = PlayerDetailBoxUI.Type.Compare;
        }

        //比較用
        if ((int)type == (int)PlayerDetailBoxUI.Type.Compare)    //比較対象表示
        {
            UIUtil.SetLabel(baseFrameUI.Title, 921014);

            TogglePlayerGroup.SetActive(true);

            TogglePlayer[(int)PlayerDetailBoxUI.ToggleType.Compare].value = true;

            //比較画面にポジションの情報を渡す
            playerCompareUI.Apply(rosterID,
                                  setInfo,
                                  OnPositionChange,
                                  OnPlayerChange);
            // The page switches only after the compare view has received setInfo and its
            // callbacks.
            this.SetPage(ToggleType.Compare);
        }
        else
        {
            UIUtil.SetLabel(baseFrameUI.Title, 921013);

            TogglePlayerGroup.SetActive(false);

            // In single mode OnPlayer1 fills the detail view with the main player; if mainPlayer
            // is null, no page is switched.
            OnPlayer1();
        }
    }

    //ページを変更するトグル
    private void SetPage(ToggleType type)
    {
        //比較
        if(type== ToggleType.Compare)
        {
            playerCompareUI.gameObject.SetActive(true);
            playerDetailUI.gameObject.SetActive(false);
        }
        else //比較以外
        {
            playerCompareUI.gameObject.SetActive(false);
            playerDetailUI.gameObject.SetActive(true);
        }
    }

    //change on Player1 Toggle
    public void OnPlayer1()
    {
        // Does nothing when there is no main player, which leaves the current page in place.
        if (null != setInfo.mainPlayer)   //存在してる
        {
            SetPage(ToggleType.Player1);
            playerDetailUI.Apply(setInfo.mainPlayer, setInfo.isMyMain, setInfo.boxType, setInfo.detailButton, OnShopAction);
        }
    }

    //change on Player2 Toggle
    public void OnPlayer2()
    {
        // In single-player opens subPlayer is null, so the Player2 toggle changes nothing.
        if(null != setInfo.subPlayer)   //存在してる
        {
            SetPage(ToggleType.Player2);
            playerDetailUI.Apply(setInfo.subPlayer, setInfo.isMySub, setInfo.boxType, setInfo.detailButton, OnShopAction);
        }
    }

    //change on Compare Toggle
    public void OnPlayerCompare()
    {
        // Only the compare toggle plays the OK sound; the player toggles switch pages silently.
        AppSound.PlayUISound(UIEffectSound.Ok);

        SetPage(ToggleType.Compare);
    }


    /// <summary>
    /// 売却が呼ばれたとき
    /// </summary>
    private void OnShopAction(int uID)
    {
        // Swaps the PlayerDetailOpen refresh entry for a Shop_Close entry that calls OnShopClose,
        // then opens the shop popup.
        tempUID = uID;
        RefreshUI.Remove(Lang.PlayerDetailOpen);
        RefreshUI.Register( eRefresh.PlayerDetailBoxUI.ToString(), RefreshType.Shop_Close, OnShopClose, true);
        ShopPopUp.Open(3);
    }
    private void OnShopClose()
    {
        // Looks only at the players held in setInfo; if neither has tempUID, the window is not
        // reopened. The current button type number is carried over into the reopened single view.
        var player = setInfo.FindPlayer(tempUID);
        if(null != player)
        {
            Open(player, null, Type.Defalut, setInfo.buttonTypeNo);
        }
    }

    /// <summary>
    /// The roster and unique ID arguments are not used; if no action is assigned, the window stays
    /// open.
    /// </summary>
    private void OnPositionChange(int roster, int uniqueID1, int uniqueID2)
    {
        if (onChangePosition != null)
        {
            onChangePosition();
            OnClose();
        }
    }

    private void OnPlayerChange(int roster, int uniqueID1, int uniqueID2)
    {
        if (onChangePlayer != null)
        {
            onChangePlayer();
            OnClose();
        }
    }

    //戦績
    private void RefreshRecord(PlayerRecordInfo info)
    {
        // Record, auction and price refreshes all go to the single-player view, even while the
        // compare page is showing.
        playerDetailUI.RefreshRecord(info);
    }

    //オークション
    private void RefreshAuction(WeeklyPrice auctionOldData)
    {
        playerDetailUI.RefreshAuction(auctionOldData);
    }

    //売却
    private void RefreshPrice()
    {
        playerDetailUI.RefreshPrice();
    }

    private bool Initialize()
    {
        // Always returns true.
        setInfo = new SetInfo();

        return true;
    }

    //------------------------------------------------------------------------------
    /// <summary>セットする情報</summary>
    public class SetInfo
    {
        #region property
        /// <summary>
        /// Main and sub players are replaced together through SetPlayers, so passing no sub player
        /// clears an earlier one.
        /// </summary>
        public PlayerBase mainPlayer { get; private set; }
        public PlayerBase subPlayer { get; private set; }
        public Type boxType { get; private set; }
        public eRefreshType refreshType { get; private set; }
        public ToggleType toggleType { get; private set; }
        public DetailBox.DetailButton detailButton { get; private set; }
        /// <summary>
        /// Returns 0 until SetButtonType has created the detail button.
        /// </summary>
        public int buttonTypeNo {get{ return detailButton == null ? 0 : detailButton.typeNo; }}
        public bool isMyMain { get; private set; }
        public bool isMySub { get; private set; } 

        public void SetPlayerMain(PlayerBase player)
        {
            this.mainPlayer = player;
            // isMyMain is true only when the player is non-null and CardManager finds a card with
            // the same unique ID.
            isMyMain = (this.mainPlayer != null && Singleton<CardManager>.Inst.FindCard(this.mainPlayer.uniqueID) != null)? true:false;
        }

        public void SetPlayerSub(PlayerBase player)
        {
            this.subPlayer = player;
            // Same test for the sub player; a null sub player always gives false.
            isMySub = (this.subPlayer != null && Singleton<CardManager>.Inst.FindCard(this.subPlayer.uniqueID) != null) ? true : false;
        }
        #endregion property

        public void SetPlayers(PlayerBase mainPB, PlayerBase subPB = null)
        {
            SetPlayerMain(mainPB);
            SetPlayerSub(subPB);
        }

        public PlayerBase FindPlayer(int uID)
        {
            // The main player is checked first, so when both players share the ID, the main player
            // is returned; null is returned when neither matches.
            if (null != mainPlayer)
            {
                if (mainPlayer.uniqueID == uID) return mainPlayer;
            }
            if (null != subPlayer)
            {
                if (subPlayer.uniqueID == uID) return subPlayer;
            }
            return null;
        }

        public void SetBoxType(Type _boxType)
        {
            this.boxType = _boxType;
        }

        public void SetButtonType (int typeNo)
        {
            // The detail button is created on first use and then reused, so later calls only
            // change its type number.
            if(detailButton == null)
                detailButton = new DetailBox.DetailButton();
            
            this.detailButton.SetTypeNo(typeNo);
        }
    }
    //---------------------------------------------------------------------------------------------
}
