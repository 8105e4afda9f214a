/*
 * Keeps the client's shop state: the catalogue of goods records, today's featured player slots,
 * per-category goods events, a chain-purchase counter and a mileage timer, with calls into the
 * store interface passed through. Initialize must run before any goods, player or event method,
 * because it creates the lists those methods read. ShopOpen records the requested categories and
 * callbacks, then asks the store for products, and OnShopOpen reports the result back through
 * them. Destroy drops the lists, while Cleanup only empties them. Buy results come back through
 * Adjust_EventGoodsState, which updates limited-goods counters or timers and then hands the goods
 * record to LocalPush.
 */
using UnityEngine;

using System.Collections.Generic;

using System.Linq;

using Garlania;
using Garlania.IAP;
using Garlania.Wrapper;

public class GoodsManager : Singleton<GoodsManager> {
    public delegate void OnOpen(int m, int s);
    
    public IIAP appIAP { get; private set; }

    List<GoodsData> goodsList;
    public List<TodayPlayerInfo> todayPlayerList {get; private set;}
    public GoodsData todayplayerGoods { get { return GetTodayPlayerGoods(); } }
    public bool isFixedPlayerEvt;
    public byte todayPlayerEvtPer;

    /// <summary>
    /// Write-only: assigning a number of seconds arms mileageRemainTime with it; reads go through
    /// the timer itself.
    /// </summary>
    public int nMileageRemainTime { set { mileageRemainTime.Active(value); } }
    public ExpireTimer mileageRemainTime = new ExpireTimer();

    public void Initialize() {
        goodsList = new List<GoodsData>();
        todayPlayerList = new List<TodayPlayerInfo>();

        this.InitGoodsEvent();

    }

    /// <summary>
    /// Until this is called, appIAP is null, so IsInitializedIAP returns false and ShopOpen,
    /// ProductInfo, Purchase and Remain do nothing or return null.
    /// </summary>
    public void InitIAP(IIAP iap) {
        appIAP = iap;
    }

    public bool IsInitializedIAP() {
        if (appIAP != null) {
            return appIAP.IsInitializedIAP();
        }
        return false;
    }

    /// <summary>
    /// Held from ShopOpen until OnShopOpen runs, so a second ShopOpen before the product list
    /// returns overwrites the categories and callbacks of the first.
    /// </summary>
    int mainCategory, subCategory;
    OnOpen openCallback;
    public System.Action openFailCallBack;
    /// <summary>
    /// With no store set, the product request is never made and neither callback fires.
    /// </summary>
    public void ShopOpen(OnOpen cb, System.Action failcb = null, int mc = 0, int sc = 0) {
        mainCategory = mc;
        subCategory = sc;
        openCallback = cb;

        openFailCallBack = failcb;

        if (appIAP != null) {
            appIAP.GetProducts(this.OnShopOpen);
        }
    }

    /// <summary>
    /// Only result success is checked, and the product list is not read here; the stored category
    /// pair goes to the success callback unchanged.
    /// </summary>
    void OnShopOpen(Result result, List<Product> lstProduct) {
        if (result.IsSuccess()) {
            if (openCallback != null) {
                openCallback(mainCategory, subCategory);
            }
        }
        else {
            if (openFailCallBack != null) {
                openFailCallBack();
            }
        }
    }

    public void Destroy() {
        if (goodsList != null) {
            goodsList.Clear();
            goodsList = null;
        }

        if (todayPlayerList != null) {
            todayPlayerList.Clear();
            todayPlayerList = null;
        }
    }

    public void Cleanup() {
        if (goodsList != null) {
            goodsList.Clear();
            todayPlayerList.Clear();
        }
    }

    #region goods
    /// <summary>
    /// Acts as an upsert keyed by goodsID: the old record is dropped and the new one appended at
    /// the end, so list order changes until SortGoods runs.
    /// </summary>
    public void AddGoods(GoodsData data) {
        RemoveGoods(data.goodsID);
        goodsList.Add(data);
    }

    /// <summary>
    /// Removes only the first record with that ID; AddGoods keeps IDs unique, so there is at most
    /// one.
    /// </summary>
    public void RemoveGoods(int goodsID) {
        for (int i = 0; i < goodsList.Count; ++i) {
            if (goodsID == goodsList[i].goodsID) {
                goodsList.RemoveAt(i);
                break;
            }
        }
    }

    public void RemoveGoods(GoodsCategory category) {
        goodsList.RemoveAll(value => value.category == category);
    }

    public void SortGoods() {
        goodsList.Sort(GoodsData.CompareByOrder);
    }

    public void Adjust_EventGoodsState(int goodsID, Net.GoodsBuyData buyData = null) {
        var data = this.GetGoodsData(goodsID);
        if (data != null) {
            this.Adjust_EventGoodsState(data, buyData);
        }
    }

    /// <summary>
    /// Counted types add one use, capped at limitCount (with limit 3 and now 3, it stays 3). Period
    /// goods re-arm their timer from the server expiry only if the timer had been started and
    /// buyData was given. Free types add one to both counters only while the timer has time left.
    /// None and unknown types return before the LocalPush call; all other types reach it, even when
    /// nothing changed.
    /// </summary>
    public void Adjust_EventGoodsState(GoodsData goods, Net.GoodsBuyData buyData) {
        
        if (goods == null) {
            return;
        }

        switch (goods.eventType) {
            case GoodsEventType.None: {
                    return;
                }
            case GoodsEventType.TotalCount:
            case GoodsEventType.PersonalCount: {
                    if (goods.limitNowCount < goods.limitCount) {
                        ++goods.limitNowCount;
                    }
                }
                break;
            case GoodsEventType.Period: {
                    if (goods.expireTimer.totalSeconds > 0) {
                        if (buyData != null) {
                            goods.expireTimer.Active(buyData.expireTime);
                        }
                    }
                }
                break;
            case GoodsEventType.FreeNormal:
            case GoodsEventType.FreeLuxury:
            case GoodsEventType.FreeHot:
            case GoodsEventType.FreeEvent: {
                    if (0 < goods.expireTimer.remainTime.TotalSeconds) {
                        ++goods.limitNowCount;
                        ++goods.limitNowCount2;
                    }
                }
                break;
            default: {
                    return;
                }
        }

        Singleton<LocalPush>.Inst.SendGoods(goods);
    }

    public GoodsData GetGoodsData(int goodsID) {
        for (int i = 0; i < goodsList.Count; ++i) {
            if (goodsID == goodsList[i].goodsID) {
                return goodsList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns a new list in the stored order, so callers may change it without touching goodsList;
    /// the capacity is the full catalogue size.
    /// </summary>
    public List<GoodsData> GetGoodsList(GoodsCategory category) {
        var goodsList = new List<GoodsData>(this.goodsList.Count);
        for (int i = 0; i < this.goodsList.Count; ++i) {
            if (category == this.goodsList[i].category) {
                goodsList.Add(this.goodsList[i]);
            }
        }
        return goodsList;
    }

    public bool IsExistGoodsList(GoodsCategory category) {
        var goodsList = GetGoodsList(category);
        if (0 < goodsList.Count) {
            return true;
        }
        return false;
    }
    #endregion

    #region iap
    /// <summary>
    /// Returns null when no store is set, so callers must handle a missing product.
    /// </summary>
    public Product ProductInfo(string pid) {
        if (appIAP != null) {
            return appIAP.ProductInfo(pid);
        }
        return null;
    }

    public void Purchase(string pid, IAP.OnPurchase onPurchase) {
        if (appIAP != null) {
            appIAP.Purchase(pid, onPurchase);
        }
    }

    public void Remain(IAP.OnRemain onRemain) {
        if (appIAP != null) {
            appIAP.Remain(onRemain);
        }
    }
    #endregion

    #region gacha

    public TodayPlayerInfo GetTodayPlayerInfoByPlayerID(int playerID) {
        foreach (var data in todayPlayerList) {
            if (playerID == data.playerID) {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Slot index is the identity used by AddTodayPlayerInfo; the first match in list order wins.
    /// </summary>
    public TodayPlayerInfo GetTodayPlayerInfoBySlotIdx(int slotIndex) {
        foreach (var data in todayPlayerList) {
            if (slotIndex == data.slotIndex) {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// An entry for an existing slot is copied into the stored object rather than replacing it, so
    /// references callers already hold stay current.
    /// </summary>
    public void AddTodayPlayerInfo(TodayPlayerInfo info) {
        var data = GetTodayPlayerInfoBySlotIdx(info.slotIndex);
        if (data != null) {
            data.Copy(info);
            return;
        }
        todayPlayerList.Add(info);
    }

    /// <summary>
    /// Returns the first TodayPlayer goods in list order, so after SortGoods it is the one with the
    /// lowest order value.
    /// </summary>
    private GoodsData GetTodayPlayerGoods() {
        List<GoodsData> goodsList = GetGoodsList(GoodsCategory.TodayPlayer);
        if (goodsList != null && 0 < goodsList.Count) {
            return goodsList[0];
        }
        return null;
    }
    #endregion

    #region chain
    struct ChainGoodsData {
        public int purchaseCount;
        public ExpireTimer expireTimer;
    }
    ChainGoodsData chainGoods;
    public int chainGoodsPurchaseCount { get { return chainGoods.purchaseCount; } }
    /// <summary>
    /// One-based number of the next purchase in the chain: after 2 purchases this reads 3.
    /// </summary>
    public int chainGoodsPurchaseOrger { get { return chainGoods.purchaseCount + 1; } }
    public System.TimeSpan chainGoodsRemainTime { get { return chainGoods.expireTimer.remainTime; } }

    /// <summary>
    /// Resets the chain from server values; NextChainGoods then advances the count locally without
    /// touching the timer.
    /// </summary>
    public void InitChainGoods(int purchaseCount, int remainSecond) {
        chainGoods.purchaseCount = purchaseCount;
        chainGoods.expireTimer.Active(remainSecond);
    }

    public void NextChainGoods() {
        ++chainGoods.purchaseCount;            
    }
    #endregion

    #region GoodsEvenet
    List<GoodsEventInfo> goodsEventList;
    void InitGoodsEvent() {
        goodsEventList = new List<GoodsEventInfo>();
    }

    public void ResetGoodsEventInfo() {
        if (goodsEventList != null) {
            goodsEventList.Clear();
        }
    }

    /// <summary>
    /// Keyed by category: a matching entry is overwritten in place, otherwise the new one is
    /// appended; before Initialize the call is silently ignored.
    /// </summary>
    public void AddGoodsEventInfo(GoodsEventInfo newInfo) {
        if (goodsEventList != null)
        {
            foreach (var info in goodsEventList)
            {
                if (info.category == newInfo.category)
                {
                    info.Copy(newInfo);
                    return;
                }
            }
            goodsEventList.Add(newInfo);
        }
    }

    /// <summary>
    /// Unlike AddGoodsEventInfo this has no null check, so it needs Initialize to have run.
    /// </summary>
    public GoodsEventInfo GetGoodsEventInfo(byte category)
    {
        foreach (var goodsEvent in goodsEventList)
        {
            if (goodsEvent.category == category)
                return goodsEvent;
        }

        return null;
    }
    #endregion
}
