/*
 * Runs the recruit lobby's shop panel: a scroll list of goods in the Hot category plus a separate
 * today-player card. Init prepares the item pool, starts or resumes IAP setup and ties refresh
 * types to this panel's handlers. Apply opens the shop through GoodsManager; on success it asks
 * the server for the Hot list, and on failure it shows the empty-state label. The registered
 * refresh handlers then rebuild the list and card from GoodsManager's data or refresh the card
 * alone. Clicking an item checks its limits by event type before opening a product popup whose buy
 * button starts the purchase.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Unit;
using DSM = System.DateTime;
using TSM = System.TimeSpan;
using Garlania.IAP;

public class PlayerRecruitLobbyShopUI : UIBase
{
    #region variable

    [SerializeField]
    ScrollViewUI uiScrollView;
    [SerializeField]
    UITable uiTable;

    [SerializeField]
    GameObject goRoot_todayPlayer;
    /// <summary>
    /// Loaded lazily by SetTodayPlayerUI and dropped by ClearGoods; AdjustTodayPlayer does nothing
    /// while it is null.
    /// </summary>
    TodayPlayerCardUI todayPlayerCardUI;
    [SerializeField]
    UILabel label_EmptyDesc;

    #endregion

    #region property
    GoodsManager goodsMgr { get { return Singleton<GoodsManager>.Inst; } }
    /// <summary>
    /// Each read queries GoodsManager again, so OnApplyList's null check and its loop are two
    /// separate calls.
    /// </summary>
    public List<GoodsData> goodsList
    {
        get
        {   
            return Singleton<GoodsManager>.Inst.GetGoodsList(GoodsCategory.Hot);
        }
    }
    #endregion

    #region Mono Function
    public override void Init()
    {   
        base.Init();

        // Pool sizes are passed only when the scroll view is assigned; the AddItem and Reposition
        // calls later in the class do not repeat this null check.
        if (uiScrollView != null)
            uiScrollView.MakeGameObjectPool(5, 1);

        UIUtil.SetActive(label_EmptyDesc, false);
        // The empty-state label gets its text here but stays hidden until OnOpenFail shows it.
        UIUtil.SetLabel(label_EmptyDesc, 936390);

        // If IAP is not yet initialized, Remain is deferred to OnResultInitIAP; without an appIAP
        // object neither path runs.
        if (Singleton<GoodsManager>.Inst.IsInitializedIAP() == false)
        {
            if (Singleton<GoodsManager>.Inst.appIAP != null)
                Singleton<GoodsManager>.Inst.appIAP.Initialize((rtn) => OnResultInitIAP(rtn));
        }
        else
            Singleton<GoodsManager>.Inst.Remain(null);

        // Ties each RefreshType to a handler: a today-player refresh requests the daily card list,
        // its refresh variant updates the card in place, and both hot-goods and shop-buy refreshes
        // rebuild the whole list.
        RefreshUI.Register(Module1.kh<string>(1440668370u), RefreshType.Shop_TodayPlayer, () => OnSend_R_SHOP_DAILY_CARD_LIST());
        RefreshUI.Register(Module1.ke<string>(2299312658u), RefreshType.Shop_TodayPlayerRefresh, () => AdjustTodayPlayer());
        RefreshUI.Register(Module1.kf<string>(3038003796u), RefreshType.PlayerRecruit_HotGoods, () => OnApplyList());
        RefreshUI.Register(Module1.kh<string>(2883752421u), RefreshType.PlayerRecruit_ShopBuy, () => OnApplyList());
    }

    /// <summary>
    /// Unregisters the refresh keys and clears the scroll view before the base class tears down.
    /// </summary>
    public override void Clear()
    {
        if(uiScrollView != null)
            uiScrollView.Clear();

        RefreshUI.Remove(Module1.kg<string>(1428207421u));
        RefreshUI.Remove(Module1.kh<string>(921637088u));
        RefreshUI.Remove(Module1.kf<string>(3180746273u));
        base.Clear();
    }

    #endregion

    public void Apply()
    {
        // The waiting overlay stays up until ShopOpen reports back through either callback.
        WaitingUI.Active(true);
        Singleton<GoodsManager>.Inst.ShopOpen(OnOpenShop, OnOpenFail);        
    }

    private void OnOpenShop(int mc, int sc)
    {
        WaitingUI.Active(false);
        // Requesting the Hot list is what eventually fills the scroll view, through the refresh
        // handlers registered in Init.
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_LIST(GoodsCategory.Hot);
    }

    private void OnOpenFail()
    {
        WaitingUI.Active(false);

        // A failed open leaves the list empty and shows the label prepared in Init.
        UIUtil.SetActive(label_EmptyDesc, true);
    }

    public void OnResultInitIAP(Garlania.Result result)
    {
        // On failure nothing is marked and Remain is not called.
        if (result.IsSuccess())
        {
            if (goodsMgr.appIAP != null)
                goodsMgr.appIAP.SetInitialiedIAP(true);

            Singleton<GoodsManager>.Inst.Remain(null);
        }
    }
    #region UIScrollView
    void OnApplyList()
    {
        // Rebuilds from scratch, so calling it twice never duplicates items.
        ClearGoods();
        if (goodsList != null)
        {
            foreach (var data in goodsList)
            {
                AddShopList(data);
            }
        }

        // The card is shown only when the today-player list has at least one entry; otherwise the
        // card reference stays null after ClearGoods.
        if (Singleton<GoodsManager>.Inst.todayPlayerList != null)
        {
            if (0 < Singleton<GoodsManager>.Inst.todayPlayerList.Count)
            {
                List<GoodsData> cashList = Singleton<GoodsManager>.Inst.GetGoodsList(GoodsCategory.TodayPlayer);
                SetTodayPlayerUI(Singleton<GoodsManager>.Inst.todayPlayerList, Singleton<GoodsManager>.Inst.todayplayerGoods);
            }
        }
        RefreshScrollView();
    }

    void ClearGoods()
    {
        if (uiScrollView == null)
            return;

        // Dropping the reference makes the next SetTodayPlayerUI fetch the prefab again.
        todayPlayerCardUI = null;
        uiScrollView.RemoveAll();
    }
    void AddShopList(GoodsData shopData)
    {
        var item = uiScrollView.AddItem<ElementShop>();
        if (item != null)
        {
            // The click handler is set before the data is applied, so each pooled item routes
            // clicks to this panel.
            item.onClick_ShopElement = OnClick_SelectShopList;
            item.ApplyElementShop(shopData);
        }
    }
    
    void SetTodayPlayerUI(List<TodayPlayerInfo> lstTodayPlayer, GoodsData goods)
    {   
        if (todayPlayerCardUI == null)
            todayPlayerCardUI = UIUtil.GetPrefab<TodayPlayerCardUI>(goRoot_todayPlayer, new UIResc(Module1.kh<string>(2142279161u)));
         
        todayPlayerCardUI.SetActive(true);
        // GetComponentInParent returns null when no UIPanel is above this object, which would
        // throw here.
        todayPlayerCardUI.Apply(goods, GetComponentInParent<UIPanel>().depth);

    }

    void RefreshScrollView()
    {
        // The table is laid out first so the scroll view's reposition and reset to the start use
        // the new item bounds.
        uiTable.Reposition();
        uiScrollView.Reposition();
        uiScrollView.ResetPosition();
    }

    public void AdjustTodayPlayer()
    {
        if(todayPlayerCardUI == null)
        {   
            return;
        }
        todayPlayerCardUI.Refresh(Singleton<GoodsManager>.Inst.todayPlayerList);
    }
    #endregion
    #region Event
    /// <summary>
    /// Each event type has its own availability check; when a check fails, a message is shown and
    /// the popup is not opened. Unlisted types and null data do nothing.
    /// </summary>
    void OnClick_SelectShopList(GoodsData data)
    {
        ShopProductUI productUI = null;

        if (data != null)
        {
            GoodsEventType eventType = data.eventType;
            switch (eventType)
            {
                case GoodsEventType.TotalCount:
                    {
                        // Sold out when the bought count reaches the limit: limitCount 3 and
                        // limitNowCount 3 shows message 936350.
                        if (data.limitNowCount >= data.limitCount)
                        {
                            MessageUI.Active(936350, -1f, true, false, null, true);
                            return;
                        }
                        productUI = ShopProductUI.Open(data);
                        if (productUI != null)
                            productUI.onClickBuy = OnClickBuy;

                    }
                    break;
                case GoodsEventType.Period:
                    {
                        TSM remainTime = data.expireTimer.remainTime;

                        // A remaining time of zero or less counts as ended, for example a timer
                        // that has just run out.
                        if (remainTime.TotalSeconds <= 0)
                        {
                            MessageUI.Active(936348, -1f, true, false, null, true);
                            return;
                        }
                        productUI = ShopProductUI.Open(data);
                        if (productUI != null)
                            productUI.onClickBuy = OnClickBuy;
                    }
                    break;
                case GoodsEventType.PersonalCount:
                    {
                        if (data.limitNowCount >= data.limitCount)
                        {
                            MessageUI.Active(936350, -1f, true, false, null, true);
                            return;
                        }
                        productUI = ShopProductUI.Open(data);
                        if (productUI != null)
                            productUI.onClickBuy = OnClickBuy;
                    }
                    break;
                case GoodsEventType.FreeNormal:
                case GoodsEventType.FreeLuxury:
                    {
                        productUI = ShopProductUI.Open(data);
                        if (productUI != null)
                            productUI.onClickBuy = OnClickBuy;
                    }
                    break;
                case GoodsEventType.FreeHot:
                case GoodsEventType.FreeEvent:
                    {
                        // After the timer expires, the item is blocked once limitNowCount reaches
                        // limitCount; before expiry, it is blocked whenever limitCount is at least
                        // limitNowCount, so limitCount 1 with limitNowCount 0 shows message
                        // 936256.
                        if (data.expireTimer.isExpire == true)
                        {
                            if (data.limitNowCount >= data.limitCount)
                            {
                                MessageUI.Active(936256, -1f, true, false, null, true);
                                return;
                            }
                        }
                        else if (data.limitCount >= data.limitNowCount)
                        {
                            MessageUI.Active(936256, -1f, true, false, null, true);
                            return;
                        }
                        productUI = ShopProductUI.Open(data);
                        if (productUI != null)
                            productUI.onClickBuy = OnClickBuy;
                    }
                    break;
                default:
                    break;
            }
        }
    }
    void OnClickBuy(GoodsData goods)
    {
        // The popup closes right after the purchase is started; this method does not wait for a
        // result.
        PurchaseManager.Purchase(goods);
        ShopProductUI.Close();
    }
    void OnSend_R_SHOP_DAILY_CARD_LIST()
    {
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_DAILY_CARD_LIST();
    }
    #endregion
}
