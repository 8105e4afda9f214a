/*
 * A single reusable confirmation popup for the auction, scout and player-piece exchange flows. The
 * static Open and Refresh methods activate the shared instance through MainUI and call Apply,
 * which hides every content group, sets the button labels and the title, and then fills the groups
 * from the current selection held by the AuctionManager, ScoutManager or PlayerPieceManager
 * singletons. Button handlers end in OnMessage, which hides the popup and hands a MsgID to the
 * stored callback exactly once. For Scout_Confirm and PlayerPiece_Exchange, the first button
 * instead plays a card effect and starts a 1.15-second timer. Update counts that timer down and
 * sends Ok when it expires; while it runs, close and cancel requests are ignored.
 */
using UnityEngine;
using Auction;
using PlayerPiece;

/// <summary>
/// 공용 플레이어 영입 팝업
/// </summary>
public partial class PlayerRecruitCommonPopupUI : UIBase
{
    /// <summary>
    /// Content groups shown per popup type. Init null-checks them, but ResetGroupUI and the Set
    /// methods call them directly, so all five must be assigned on the prefab.
    /// </summary>
    [SerializeField] PRCardFrontGroupUI    uiCardFrontGroup;
    [SerializeField] PRCardComboGroupUI    uiCardComboGroup;
    [SerializeField] PRDealOnlyGroupUI     uiDealOnlyGroup;

    [SerializeField] PRBottomDescOnlyGroupUI uiBottomDescOnlyGroup;
    [SerializeField] PRBottomComboGroupUI  uiBottomComboGroup;

    /// <summary>
    /// Whether each button is active decides whether SetButtonText writes its label and which
    /// message OnBreak sends.
    /// </summary>
    [SerializeField] GameObject go_1stBtn;
    [SerializeField] GameObject go_2ndBtn;

    SmallBoxBaseFrameUI uiBoxFrame;

    /// <summary>
    /// Apply sets this to true only for Scout_Confirm and PlayerPiece_Exchange. It makes the first
    /// button run the effect delay instead of sending Ok immediately.
    /// </summary>
    bool        isEffectPopup;
    /// <summary>
    /// Created in Init. While Active is true, Shuts, OnClose and OnClick2ndBtn do nothing, and
    /// Update decrements Time.
    /// </summary>
    CustomTimer effAniTimer;
    /// <summary>
    /// Stored by Apply so that ActiveAnimation, called later from a click, knows which effect to
    /// play.
    /// </summary>
    Type        currType;
    
    /// <summary>
    /// One-shot callback. OnMessage clears it before invoking it.
    /// </summary>
    dgMsgInvoke onMessage { get; set; }

    AuctionManager auctionMgr { get { return Singleton<AuctionManager>.Inst; } }
    ScoutManager   scoutMgr   { get { return Singleton<ScoutManager>.Inst; } }
    PlayerPieceManager playerPieceMgr { get { return Singleton<PlayerPieceManager>.Inst; } }
    const string PrefabPath = "UI/PlayerRecruitScene/PlayerRecruitCommonPopupUI";

    #region Static Method

    public enum Type
    {
        Auction_Regist,
        Auction_Recruit,
        Auction_RecvAll,
        Auction_EventSell,
        Scout_Confirm,
        PlayerPiece_Exchange,
    }

    /// <summary>
    /// ActiveUI may return null, in which case nothing is applied. Apply runs before the callback
    /// is assigned. Empty button texts fall back to string-table defaults in SetButtonText.
    /// </summary>
    public static PlayerRecruitCommonPopupUI Open(Type type, dgMsgInvoke onMsg = null, string btn1Text = "", string btn2Text = "")
    {
        PlayerRecruitCommonPopupUI ui = MainUI.ActiveUI<PlayerRecruitCommonPopupUI>(UI.PlayerRecruitCommonPopupUI, new UIResc(PrefabPath), true, false);

        if (ui != null)
        {
            ui.Apply(type, btn1Text, btn2Text);
            ui.onMessage = onMsg;
        }
        
        return ui;
    }

    /// <summary>
    /// Re-applies the type with the default button labels, then fills the card and description
    /// groups from the given info. It does not touch onMessage, so any callback already stored is
    /// kept. For Auction_EventSell, Apply only sets the title, so the content comes from this call.
    /// </summary>
    public static PlayerRecruitCommonPopupUI Refresh(Type type, Auction.EventSellInfo info)
    {
        PlayerRecruitCommonPopupUI ui = MainUI.ActiveUI<PlayerRecruitCommonPopupUI>(UI.PlayerRecruitCommonPopupUI, new UIResc(PrefabPath), true, false);

        if (ui != null)
        {
            ui.Apply(type);
            ui.Refresh(info);
        }

        return ui;
    }

    public static void Close()
    {
        MainUI.InactiveUI<PlayerRecruitCommonPopupUI>(UI.PlayerRecruitCommonPopupUI);
    }

    #endregion // Static Method


    #region Override Method

    /// <summary>
    /// The timer is created only here, so Shuts, OnClose and the click handlers depend on Init
    /// having run first.
    /// </summary>
    public override void Init()
    {
        base.Init();
        if(uiCardFrontGroup != null)
        {
            uiCardFrontGroup.Init();
        }
        if(uiCardComboGroup != null)
        {
            uiCardComboGroup.Init();
        }
        if(uiDealOnlyGroup != null)
        {
            uiDealOnlyGroup.Init();
        }
        if(uiBottomDescOnlyGroup != null)
        {
            uiBottomDescOnlyGroup.Init();
        }
        if(uiBottomComboGroup != null)
        {
            uiBottomComboGroup.Init();
        }

        uiBoxFrame = gameObject.GetComponent<SmallBoxBaseFrameUI>();
        onMessage = null;

        isEffectPopup = false;
        effAniTimer = new CustomTimer();
    }

    public override void Clear()
    {
        base.Clear();

    }

    /// <summary>
    /// Returns true in both branches. While the effect timer runs, the close request is consumed
    /// without hiding the popup.
    /// </summary>
    public override bool Shuts()
    {
        if (effAniTimer.Active == true)
        {
            return true;
        }

        OnClose();
        return true;
    }

    /// <summary>
    /// The countdown only runs for effect popups. For example, at 0.016 s per frame, 1.15 s reaches
    /// zero after 72 frames (1.15 / 0.016 ≈ 71.9). Active is cleared before OnMessage, so Ok is
    /// sent only once.
    /// </summary>
    public void Update()
    {
        if (isEffectPopup == true)
        {
            if (effAniTimer.Active == true)
            {
                effAniTimer.Time -= Time.deltaTime;
                if (effAniTimer.Time <= 0f)
                {
                    effAniTimer.Active = false;
                    OnMessage(MsgID.Ok);
                }
            }
        }
    }

    #endregion


    #region Control Method

    /// <summary>
    /// Plays the cancel sound and hides the popup without invoking onMessage, so the stored
    /// callback is neither called nor cleared.
    /// </summary>
    public void OnClose()
    {
        if (effAniTimer.Active == true)
        {
            return;
        }

        AppSound.PlayUISound(UIEffectSound.Cancel);
        
        isEffectPopup = false;
        SetActive(false);
    }

    /// <summary>
    /// For effect popups, the first click starts the card effect and the 1.15 s timer, and further
    /// clicks are ignored while it is active. The Ok message then comes from Update. Other popups
    /// send Ok at once.
    /// </summary>
    public void OnClick1stBtn()
    {
        if (isEffectPopup == true)
        {
            if (effAniTimer.Active == false)
            {
                AppSound.PlayUISound(UIEffectSound.Ok);
                ActiveAnimation();
                effAniTimer.Active = true;
                effAniTimer.Time = 1.15f;
            }
        }
        else
        {
            AppSound.PlayUISound(UIEffectSound.Ok);
            OnMessage(MsgID.Ok);
        }
    }

    /// <summary>
    /// Ignored while the effect timer runs; otherwise sends Cancel.
    /// </summary>
    public void OnClick2ndBtn()
    {
        if (effAniTimer.Active == true)
        {
            return;
        }

        AppSound.PlayUISound(UIEffectSound.Cancel);
        OnMessage(MsgID.Cancel);
    }

    /// <summary>
    /// If the first button is visible, this sends Cancel. Only when the first is hidden and the
    /// second is visible does it send Ok. With neither visible, nothing happens. The effect timer
    /// is not checked here.
    /// </summary>
    public void OnBreak()
    {
        if(go_1stBtn != null && go_1stBtn.activeSelf == true)
        {
            OnMessage(MsgID.Cancel);
        }
        else if(go_2ndBtn != null && go_2ndBtn.activeSelf == true)
        {
            OnMessage(MsgID.Ok);
        }
    }

    /// <summary>
    /// Hides the popup first, then copies and clears the callback before invoking it. A repeated
    /// call therefore cannot invoke it twice, and a callback that assigns a new one through Open
    /// keeps that new assignment.
    /// </summary>
    void OnMessage(MsgID msgID)
    {            
        SetActive(false);
        if (onMessage != null)
        {
            dgMsgInvoke tempReceiver = onMessage;
            onMessage = null;
            tempReceiver(msgID);
        }
    }
    #endregion // Control Method

    #region UI Method

    /// <summary>
    /// Hides every group so that content from the previous type does not remain visible.
    /// </summary>
    private void ResetGroupUI()
    {
        uiCardFrontGroup    .SetActive(false);
        uiCardComboGroup    .SetActive(false);
        uiDealOnlyGroup     .SetActive(false);
        uiBottomDescOnlyGroup  .SetActive(false);
        uiBottomComboGroup  .SetActive(false);
    }

    /// <summary>
    /// Only active buttons are relabelled. The first label is the first UILabel found under the
    /// button; the second is the child named "Label". Empty text falls back to string IDs 900081
    /// and 900082.
    /// </summary>
    private void SetButtonText(string btn1Text, string btn2Text)
    {
        if(go_1stBtn == null == false && go_1stBtn.activeSelf == true)
        {
            UILabel text = GameObjectUtil.FindChildInComponent<UILabel>(go_1stBtn.transform);

            if (text != null)
            {
                if (string.IsNullOrEmpty(btn1Text))
                {
                    btn1Text = Manage.Utility.GetString(900081);
                }

                text.text = btn1Text;
            }
        }


        if (go_2ndBtn == null == false && go_2ndBtn.activeSelf == true)
        {
            UILabel text = GameObjectUtil.FindChildComponentByName<UILabel>(go_2ndBtn.transform, "Label");

            if (text != null)
            {
                if (string.IsNullOrEmpty(btn2Text))
                {
                    btn2Text = Manage.Utility.GetString(900082);
                }

                text.text = btn2Text;
            }
        }
    }

    /// <summary>
    /// Resets the effect flag and hides all groups before the switch fills in the content for the
    /// given type.
    /// </summary>
    private void Apply(Type type, string btn1Text = "", string btn2Text = "")
    {
        currType = type;
        isEffectPopup = false;
        ResetGroupUI();
        SetButtonText(btn1Text, btn2Text);

        switch (type)
        {
            case Type.Auction_Regist:
                SetTitle(933020); // 매각 지원
                SetAuctionRegistInfo();
                break;
            case Type.Auction_Recruit:
                SetTitle(933034); // 지원하기
                SetAuctionRecruitInfo();
                break;
            case Type.Auction_RecvAll:
                SetTitle(933026); // 일괄 정산 & 마진 회수                
                SetAuctionRecvAllInfo();
                break;
            case Type.Auction_EventSell:
                SetTitle(933139); // 판매이벤트                
                break;
            case Type.Scout_Confirm:
                SetTitle(931018); // 스카우트 출항 확인
                SetScoutConfirmInfo();
                // Only these two types set the effect flag. Apply clears it first for every type.
                isEffectPopup = true;
                break;
            case Type.PlayerPiece_Exchange:
                SetTitle(928018); // 소스 교환
                SetPlayerPieceExchangeInfo();
                isEffectPopup = true;
                break;
        }
    }

    private void Refresh(Auction.EventSellInfo info)
    {
        SetAuctionEventSell(info);
    }

    /// <summary>
    /// 타이틀 표시
    /// </summary>
    /// <param name="stringID"></param>
    void SetTitle(int stringID)
    {
        if (uiBoxFrame != null)
        {
            uiBoxFrame.Title.text = Manage.Utility.GetString(stringID);
        }
    }

    /// <summary>
    /// 매각지원 카드 및 금액표시
    /// </summary>
    void SetAuctionRegistInfo()
    {        
        // Nothing is shown when no selection exists. The displayed price comes from building a
        // temporary card from the player ID to get its cardKind, then passing that and userPrice
        // to MarketCommonPriceTBL.GetChargePrice.
        Auction.DefaultRegistInfo selectedInfo = auctionMgr.registInfo.selectInfo;

        if (selectedInfo != null)
        {
            uiBottomComboGroup.SetActive(true);
            uiCardComboGroup.SetActive(true);
            uiCardComboGroup.SetComboInfo(selectedInfo, 0);

            long selectPrice = 0L;

            PlayerBase tempBase = PlayerFactory.BuildNewCard(selectedInfo.defInfo.playerID);
            selectPrice = MarketCommonPriceTBL.GetChargePrice(tempBase.cardKind, selectedInfo.userPrice);

            uiBottomComboGroup.SetComboGroupInfo(1, selectPrice, Manage.Utility.GetString(933019)); // "코인"
        }
    }

    /// <summary>
    /// 지원하기 카드 및 금액표시
    /// </summary>
    void SetAuctionRecruitInfo()
    {
        // The card group depends on the selection and the description group depends on the lobby
        // info; each is shown independently.
        Auction.DefaultRegistInfo selectedInfo = auctionMgr.registInfo.selectInfo;
        Auction.LobbyInfo lobbyInfo = auctionMgr.lobbyInfo;

        if (selectedInfo != null)
        {
            uiCardComboGroup.SetActive(true);
            uiCardComboGroup.SetComboInfo(selectedInfo, (int)lobbyInfo.btEventPer, false);
        }
        
        if(lobbyInfo != null)
        {
            uiBottomDescOnlyGroup.SetActive(true);
            uiBottomDescOnlyGroup.SetDesc(Manage.Utility.GetString(933024));
        }
    }

    /// <summary>
    /// 정산/마진 회수 정보
    /// </summary>
    void SetAuctionRecvAllInfo()
    {
        // The sellable limit is the table value plus the premium service value. Example: with a
        // limit of 10, no premium and 3 sold, the deal group stays hidden and text 933154 shows 3.
        // With a premium value of 5, the limit becomes 15 and text 933153 shows 3 and 12.
        Auction.LobbyInfo lobbyInfo = auctionMgr.lobbyInfo;
        Auction.RegistRecord record = auctionMgr.registRecord;
        
        if(lobbyInfo != null && record != null)
        {
            int countSold = 0;
            int premiumDealCheck = 0;
            long totalSalePrice = 0;
            // 정산 가능 수량         
            int maxSellableCount = GameCommonTBL.GetData(GameCommonData.Auction_RecvMaxCount);
            premiumDealCheck = Singleton<UserBase>.Inst.GetPremiumServiceValue(2);
            maxSellableCount += premiumDealCheck;

            // 낙찰 횟수 및 총 가치 계산:
            foreach(var info in record.lstRecordInfo)
            {
                if(info.stat == AuctionRegistState.SaleOk)
                {
                    countSold ++;
                    totalSalePrice += info.defInfo.price;
                }                               
            }

            // The deal group becomes visible only when the sold count reaches or exceeds the
            // limit.
            if(maxSellableCount <= countSold)
            {
                uiDealOnlyGroup.SetActive(true);    
            }

            if (0 >= premiumDealCheck)
            {
                uiDealOnlyGroup.SetDealInfo(totalSalePrice, lobbyInfo.btEventPer);
                uiBottomDescOnlyGroup.SetActive(true);
                uiBottomDescOnlyGroup.SetDesc(Manage.Utility.GetStringFormat(933154, countSold));
            }
            else
            {
                uiBottomDescOnlyGroup.SetActive(true);
                uiBottomDescOnlyGroup.SetDesc(Manage.Utility.GetStringFormat(933153, countSold, maxSellableCount - countSold));
            }
        }        
    }

    /// <summary>
    /// Shows the event-sell card and a fixed description from string 933158.
    /// </summary>
    void SetAuctionEventSell(Auction.EventSellInfo info)
    {
        uiCardComboGroup.SetActive(true);
        uiCardComboGroup.SetComboInfo(info);

        uiBottomDescOnlyGroup.SetActive(true);
        uiBottomDescOnlyGroup.SetDesc(Manage.Utility.GetString(933158));
    }
    
    // 스카우트 출항 확인
    void SetScoutConfirmInfo()
    {
        // Nothing is shown without a selected scout player. The card uses the player ID, enchant,
        // rank and play style, and the cost uses label string 931019.
        ScouterPlayer playInfo = scoutMgr.GetSelectedScoutPlayer();

        if(playInfo != null)
        {
            uiCardFrontGroup.SetActive(true);
            uiCardFrontGroup.SetCardFrontInfo(playInfo.nPlayerID, playInfo.btEnchantValue, playInfo.btRankValue, playInfo.btPlayStyle);

            uiBottomComboGroup.SetActive(true);
            uiBottomComboGroup.SetComboGroupInfo(1, playInfo.nScoutCost, Manage.Utility.GetString(931019));
        }
    }    

    // 플레이어 조각 교환
    void SetPlayerPieceExchangeInfo()
    {
        // The card is shown with play style 0. The gold cost is labelled with string 928011,
        // formatted with the required piece count.
        PlayerPiece.PiecePlayerInfo pieceInfo = playerPieceMgr.GetSelectedPlayerPieceData(); 

        if(pieceInfo != null)
        {
            uiCardFrontGroup.SetActive(true);
            uiCardFrontGroup.SetCardFrontInfo(pieceInfo.playerUID, pieceInfo.enchant, pieceInfo.rank, 0); 

            uiBottomComboGroup.SetActive(true);
            uiBottomComboGroup.SetComboGroupInfo(1, pieceInfo.needGold, Manage.Utility.GetStringFormat(928011, pieceInfo.needPiece));
        }
    }

    /// <summary>
    /// Only Scout_Confirm and PlayerPiece_Exchange trigger the card effect; the other types fall
    /// through without action.
    /// </summary>
    void ActiveAnimation()
    {
        if(isEffectPopup == false)
        {
            return;
        }

        Type type = currType;

        switch(type)
        {
        case Type.Auction_Regist :          break;
        case Type.Auction_Recruit:          break;
        case Type.Auction_RecvAll:          break;
        case Type.Auction_EventSell:          break;

        case Type.Scout_Confirm :
        case Type.PlayerPiece_Exchange :
            uiCardFrontGroup.ActiveCardEffect();
            break;
        }
    }
    #endregion // UI Method

}
