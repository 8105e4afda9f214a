/*
 * Shows one limited-sale package taken from the first entry of the GoodsManager BigSale list, with
 * its price, purchase limit, bonus, package contents and a countdown. Open shows a waiting
 * indicator while the shop data loads; OnOpen activates this UI and calls Apply, which fills every
 * section, starts a one-second timer loop and registers Refresh under "LimitShop" for Shop_Buy
 * updates. Refresh hides the UI once a personal purchase limit is used up, and Destroy drops the
 * registration and hides it. Item, package and button setup all resolve team-check packs the same
 * way, through the team-check table to the real item. PackageItem_Element is the row used in the
 * package contents list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Manage;
using Utility = Manage.Utility;
using Unit;
using System.Linq;
using Garlania.IAP;

/// <summary>
/// 패키지 상품 UI
/// </summary>
public class LimitProductUI : UIBase
{
    [Header("Common")]
    [SerializeField]
    StringUIs uiStrings;
    [SerializeField]
    UISprite sprite_BuyIcon;
    [SerializeField]
    UILabel label_PriceTitle;
    [SerializeField]
    UILabel label_Price;
    [SerializeField]
    UILabel label_Price_Org;
    [SerializeField]
    UILabel label_Price_Desc;      // 구매제한에 대한 텍스트
    [SerializeField]
    UILabel label_PurchaseLimit;
    [SerializeField]
    GameObject group_Withdrawal;
    /// <summary>
    /// Set by Apply and cleared by Init and Clear; Refresh, the timer, Buy and the player-list
    /// button read it.
    /// </summary>
    GoodsData     m_goodsData;


    // ITEM INFO ==============================================
    [Header("Goods Info")]
    [SerializeField]
    GameObject goGroupMain;
    [SerializeField]
    UITexture texture_ItemBG;
    [SerializeField]
    UILabel label_ItemName;
    [SerializeField]
    UILabel label_Desc;

    [SerializeField]
    ItemUnitUI uiItem;
    [SerializeField]
    GameObject groupTimeLimitUI;
    [SerializeField]
    UILabel label_TimeLimit_Time;        // 남은 시간
    [SerializeField]
    GameObject bonusGroup;
    [SerializeField]
    UILabel label_BonusItemInfo;            // 보너스 아이템 정보
    /// <summary>
    /// Set by ApplyGoods and read by the item, package, bonus and time-label code; Apply passes the
    /// same goods object, so both fields refer to it.
    /// </summary>
    GoodsData goodsData = null;

    // BUTTON INFO ============================================
    [Header("Button Info")]
    [SerializeField]
    UIButton btn_PlayerList;
    [SerializeField]
    UIButton btn_PackageList;
    [SerializeField]
    GameObject goPackageGroup;
    [SerializeField]
    GameObject goItemGroup;
    [SerializeField]
    ScrollViewUI uiScrollView;
  
    GameObjectPool goPool_ItemList;


    /// <summary>
    /// The waiting indicator stays up until ShopOpen calls back either OnOpen or OpenFail, and each
    /// of them turns it off.
    /// </summary>
    public static void Open()
    {
        WaitingUI.Active(true);
        Singleton<GoodsManager>.Inst.ShopOpen(OnOpen, OpenFail);
    }

    public static void OnOpen(int mainCategory, int subCategory)
    {
        WaitingUI.Active(false);

        var ui = MainUI.ActiveUI<LimitProductUI>(UI.LimitProductUI, new UIResc("Shop/LimitProductUI"), true, false);
        if (null != ui)
        {
            var goodsList = Singleton<GoodsManager>.Inst.GetGoodsList(GoodsCategory.BigSale);
            // Only the first BigSale entry is shown; with an empty list the UI opens without
            // Apply, so no timer or refresh registration starts.
            if (0 < goodsList.Count)
            {
                ui.Apply(goodsList[0]);
            }
        }
    }

    private static void OpenFail()
    {
        WaitingUI.Active(false);
    }


    public override void Init()
    {
        base.Init();
        this.m_goodsData = null;
        SetDefaultUI();
    }
    public override void Clear()
    {
        this.m_goodsData = null;
        base.Clear();
    }
    /// <summary>
    /// Runs the same teardown as the close button, then returns true.
    /// </summary>
    public override bool Shuts()
    {
        Destroy();
        return true;
    }
    void Destroy()
    {
        // Drops the registration made in Apply before hiding, so later Shop_Buy refreshes no
        // longer reach this UI.
        RefreshUI.Remove("LimitShop");
        SetActive(false);
    }

    void SetDefaultUI()
    {
        StringUIs.SetLabel(uiStrings, 0, 936519);   // 패키지 구성
        StringUIs.SetLabel(uiStrings, 1, 936570);   // 구매제한
        StringUIs.SetLabel(uiStrings, 2, 936572);   // 구매하기
    }

    public void Apply(GoodsData goods)
    {
        this.m_goodsData = goods;

        // Slot 0 is selected because price, sale count and bonus below are all read from
        // slotData[0].
        this.m_goodsData.selSlotIndex = 0;

        // Each Apply call starts its own timer chain through UpdateTime; the first tick runs after
        // a zero-second wait so the countdown appears at once.
        ApplyGoods(goods);
        Apply_BuyMehtod(goods);
        Apply_Cost(goods);
        Apply_PerchaseLimit(goods);

        UpdateTime(0f);
        RefreshUI.Register("LimitShop", RefreshType.Shop_Buy, Refresh);
    }

    // 구매 등 변경사항 발생시 갱신 처리
    public void Refresh()
    {
        if (this.m_goodsData == null)
            return;

        // Only personal-count goods with a positive limit are tracked; other goods are left as
        // they are.
        if (this.m_goodsData.eventType == GoodsEventType.PersonalCount && this.m_goodsData.limitCount > 0)
        {
            // With a limit of 3, a bought count of 3 hides the UI, while 2 updates the label to
            // show 2 of 3.
            if (m_goodsData.limitCount <= m_goodsData.limitNowCount)
            {
                SetActive(false);
                // Sub-category 1 closes through the special banner refresh; any other clears the
                // bottom bar's special shop entry.
                if (m_goodsData.subCategory == 1)
                {
                    RefreshUI.Action(RefreshType.SpacialBanner_Close);
                }
                else
                {
                   MainBottomUI.ApplySpacialShop(null);
                }
            }
            else
            {
                UIUtil.SetLabel(label_PurchaseLimit, Utility.GetStringFormat(936522, m_goodsData.limitNowCount, m_goodsData.limitCount));   // 구매 {0} / {1}
            }
        }
    }

    void Apply_PerchaseLimit(GoodsData goods)
    {
        // The description gets the limit count for every goods, even those without a personal
        // limit.
        UIUtil.SetLabel(label_Price_Desc, Utility.GetStringFormat(936571, goods.limitCount));   // {0}회 구매 가능!
        if (goods.eventType == GoodsEventType.PersonalCount && goods.limitCount > 0)
        {
            UIUtil.SetLabel(label_PurchaseLimit, Utility.GetStringFormat(936522, goods.limitNowCount, goods.limitCount));   // 구매 {0} / {1}
        }
        else
        {
            UIUtil.SetActive(label_PurchaseLimit, false);
        }
    }

    /// <summary>
    /// 가격 책정
    /// </summary>
    /// <param name="goods"></param>
    void Apply_Cost(GoodsData goods)
    {
        SetBuyIcon(goods.buyMethod);
        // Currency purchases show the sale price as a money amount, while Directly purchases show
        // the store product's price string.
        switch (goods.buyMethod)
        {
            case GoodsBuyMethod.Gold:
            case GoodsBuyMethod.Diamond:
            case GoodsBuyMethod.Mileage:
            case GoodsBuyMethod.ClubGold:
                {
                    UIUtil.SetLabel(label_Price, Utility.GetMoneyText(goods.slotData[0].salePrice));
                    if (goods.slotData[0].realPrice > 0)    //  정상가가 0원보다 높아야 노출. 원래 정상가가 0원인 애들도 있음
                    {
                        UIUtil.SetActive(label_Price_Org, true);
                        UIUtil.SetLabel(label_Price_Org, Utility.GetMoneyText(goods.slotData[0].realPrice));
                    }
                    break;
                }
            case GoodsBuyMethod.Directly:
                {
                    // chargeID is looked up in ChargeTBL for the configured market; if the row or
                    // store product is missing, label_Price is left unchanged.
                    var chargeData = ChargeTBL.GetData(goods.chargeID, AppConfig.goodsMarket);
                    if (chargeData != null)
                    {
                        Product product = Singleton<GoodsManager>.Inst.ProductInfo(chargeData.itemID);
                        if (product != null)
                        {
                            UIUtil.SetLabel(label_Price, product.GetUseMoney(Config.isSYVIZO));
                        }
                    }

                    // For Directly goods realPrice is used as a ChargeTBL key, not as an amount;
                    // its product's price becomes the original-price label.
                    var realPriceData = ChargeTBL.GetData(goods.slotData[0].realPrice, AppConfig.goodsMarket);
                    if (realPriceData != null)
                    {
                        Product priceProd = Singleton<GoodsManager>.Inst.ProductInfo(realPriceData.itemID);
                        if (priceProd != null)
                        {
                                UIUtil.SetLabel(label_Price_Org, priceProd.GetUseMoney(Config.isSYVIZO));
                        }
                    }
                    else
                    {
                        // No matching row hides the original-price label.
                        UIUtil.SetActive(label_Price_Org, false);
                    }
                    break;
                }
        }
    }

    void SetBuyIcon(GoodsBuyMethod buyMethod)
    {
        // Re-enabled first because a previous Directly item hides it; ClubGold shows the gold icon.
        UIUtil.SetActive(sprite_BuyIcon, true);
        switch (buyMethod)
        {
            case GoodsBuyMethod.Gold:
            case GoodsBuyMethod.ClubGold:
                sprite_BuyIcon.spriteName = "CASH_GOLD_001";
                // All three currency icons use the same 18 by 18 size.
                sprite_BuyIcon.width = 18;
                sprite_BuyIcon.height = 18;
                break;
            case GoodsBuyMethod.Diamond:
                sprite_BuyIcon.spriteName = "CASH_GOLD_002";
                sprite_BuyIcon.width = 18;
                sprite_BuyIcon.height = 18;
                break;
            case GoodsBuyMethod.Mileage:
                sprite_BuyIcon.spriteName = "CASH_GOLD_003";
                sprite_BuyIcon.width = 18;
                sprite_BuyIcon.height = 18;
                break;
            case GoodsBuyMethod.Directly:
                {
                    UIUtil.SetActive(sprite_BuyIcon, false);
                    break;
                }
        }
    }

    void Apply_BuyMehtod(GoodsData goods)
    {
        ItemTBLData item;
        // A missing item row logs an error and returns, leaving the withdrawal group in whatever
        // state it had.
        if( (item = ItemTBL.GetData(goods.itemUID)) == null )
        {
            Debug.LogErrorFormat("Find Error Item UID : {0}", goods.itemUID);
            return;
        }

        switch (goods.buyMethod)
        {
            case GoodsBuyMethod.Gold:
            case GoodsBuyMethod.Diamond:
            case GoodsBuyMethod.Mileage:
            case GoodsBuyMethod.ClubGold:
                {
                    group_Withdrawal.SetActive(false);
                    break;
                }
            case GoodsBuyMethod.Directly:
                {
                    // The withdrawal notice is shown only for Korean language with Directly
                    // purchases; every other case hides it.
                    if (GameSetting.Language == GameSetting.LANGUAGE.KOR)
                    {
                        // The notice JSON is loaded only while withdrawalURL is still null, so
                        // later opens skip the download.
                        if (WithdrawalUI.withdrawalURL == null)
                        {
                            // 유료 구매오픈시에 나오는 주의사항 json 가져오는거
                            StartCoroutine(WithdrawalUI.AsyncLoadJson(MilaTix.URL.withdrawalJsonURL));
                        }

                        group_Withdrawal.SetActive(true);
                        UIUtil.SetLabel(group_Withdrawal, "Label_Withdrawal", Utility.GetWithdrawalComment());
                    }
                    else
                    {
                        group_Withdrawal.SetActive(false);
                    }

                    break;
                }
        }
    }

    IEnumerator doUpdateTime(float fSecond)
    {
        yield return new WaitForSeconds(fSecond);
        // Once the goods expire, the whole object is hidden and no further tick is scheduled,
        // which ends the loop.
        if (this.m_goodsData.expireTimer.isExpire)
        {
            UIUtil.SetActive(this.gameObject, false);
        }
        else
        {
         
            // The label is refreshed only while the main group is visible, but the loop keeps
            // running either way.
            if (goGroupMain.activeSelf)
                SetLimitTime();
         
            // Each tick starts the next one, giving one update per second until expiry.
            UpdateTime(1);  // 1초마다 갱신
        }
    }
    void UpdateTime(float t = 1)
    {
        StartCoroutine(doUpdateTime(t));
    }

    // btn ==========================================
    public void OnClick_Close()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        Destroy();
    }

    // 유의사항 팝업
    public void OnClick_Withdrawal()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        WithdrawalUI.Open();
    }

    public void OnClick_Buy()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // The sound plays even when no goods were applied, but no purchase starts.
        if (this.m_goodsData == null)
            return;

        PurchaseManager.Purchase(this.m_goodsData);
    }

    public  void ApplyGoods(GoodsData goods)
    {
        // Null goods leave the display as it was.
        if (goods == null)
        {
            return;
        }
        goodsData = goods;
        this.goodsData.selSlotIndex = 0;

        ItemTBLData itemData;
        // Without an item row nothing below runs, so name, texture, buttons and package list keep
        // earlier values.
        if( (itemData = ItemTBL.GetData(goods.itemUID)) == null )
        {
            Debug.LogErrorFormat("Find Error Item UID : {0}", goods.itemUID);
            return;
        }

        // Apply Default Info
        Apply_DefaultInfo();

        // Apply BG Texture
        Apply_BG();

        // Apply Reward Item Info
        Apply_Item(goodsData, itemData);

        // 선수명단 버튼 생성
        SetPlayerListBtn(itemData);

        // 패키지 리스트 버튼 생성
        SetPackageListBtn(itemData);
    }

    void Apply_DefaultInfo()
    {
        UIUtil.SetActive(groupTimeLimitUI, false);
    }

    void Apply_BG()
    {
        // Default background, replaced when PopupImageTBL has an entry for this item UID.
        Texture2D bgTexture = Utility.GetPopupBGTextrue("E_SHOP_BG_001");
        PopupImageData popupImg;
        if (PopupImageTBL.GetData(goodsData.itemUID, out popupImg) && popupImg != null)
        {
            bgTexture = Utility.GetPopupBGTextrue(popupImg.popupImage);
        }
        UIUtil.SetTexture(texture_ItemBG, bgTexture);
    }

    void Apply_Item(GoodsData goods, ItemTBLData itemData)
    {
        int packageUID = 0;

        // Starts from the listed item; a team-check pack swaps it below for the item chosen for
        // the user's team.
        int realItemUID = itemData.uID;
        int count = goodsData.slotData[0].saleCount;

        if (itemData.effectCategory == ITEM_EFFECT_CATEGORY.TeamCheckPack)
        {
            // 단장급 상품 패키지인 경우
            RuleTeamCheckData teamCheckData;

            // The team-check row is keyed by the pack's effect value and the user's team number.
            if ((teamCheckData = RuleTeamCheckTBL.GetData(itemData.itemEffectValue, (byte)Singleton<UserBase>.Inst.TeamNo)) != null)
            {
                // 즉. 실제 팀원에게는 이 값이 적용됨
                ItemTBLData teamCheckItemData;

                if ((teamCheckItemData = ItemTBL.GetData(teamCheckData.itemUID)) != null)
                {
                    if (teamCheckItemData.effectCategory == ITEM_EFFECT_CATEGORY.Package)
                    {
                        // A team item that is itself a package supplies the package UID through
                        // its effect value.
                        packageUID = teamCheckItemData.itemEffectValue;
                    }

                    realItemUID = teamCheckItemData.uID;
                    count = goodsData.slotData[0].saleCount;
                }
                else
                {
                    // A missing team row or team item returns early, leaving name, description,
                    // package list and bonus untouched.
                    return;
                }
            }
            else
            {
                return;
            }
        }
        else if (itemData.effectCategory == ITEM_EFFECT_CATEGORY.Package)
        {
            packageUID = itemData.itemEffectValue;
        }

        // Set Package Desc.
        RulePackageData packageData = null;


        if (0 < packageUID)
        {
            packageData = RulePackageTBL.GetData(packageUID);
        }

        string itemName = string.Empty;

        // A single unit uses the plain name; larger counts use the overload that takes the count.
        if (count == 1)
        {
            itemName = Utility.GetItemName(realItemUID);
        }
        else
        {
            itemName = Utility.GetItemName(realItemUID, count);
        }

        UIUtil.SetLabel(label_ItemName, Utility.SetNotUseNewLineText( itemName ));
        // The description always comes from the listed item, even when a team-check pack changed
        // the displayed item.
        UIUtil.SetLabel(label_Desc, itemData.itemDesc);

        SetItemInfo(realItemUID);
        SetPackageItemDetailInfo(packageData, itemData);
        SetBonusInfo(goods);
    }

    void SetItemInfo(int itemUID)
    {
        if (null != uiItem)
        {
            uiItem.SetToolTip(null);
            uiItem.SetItemIconPrefab(new UIResc(AppResc.uiItemIconCMK128));
            uiItem.Apply(new ItemUnit(itemUID));
        }
    }

    /// <summary>
    /// 상품 판매처의 보너스 아이템 정보를 가져와서 활용함
    /// </summary>
    /// <param name="goods"></param>
    void SetBonusInfo(GoodsData goods)
    {
        // The bonus group shows when either a bonus item or bonus mileage exists; with both, the
        // label reads the mileage line, a newline, then the item name with its count.
        if (goods.slotData[0].bonusItemUID > 0 || goods.slotData[0].bonusMileage > 0)
        {
            // 보너스 즉 중요한 Bonus 아이템이 존재함
            UIUtil.SetActive(bonusGroup, true);

            string bonusInfo = string.Empty;

            if (goods.slotData[0].bonusMileage > 0)
            {
                bonusInfo = string.Format("{0} {1}", Utility.GetMoneyText(goods.slotData[0].bonusMileage), Utility.GetString(900085));
            }

            if (goods.slotData[0].bonusItemUID > 0)
            {
                if (bonusInfo.Length > 0)
                {
                    bonusInfo += "\n";
                }

                bonusInfo += Utility.GetItemName(goods.slotData[0].bonusItemUID, goods.slotData[0].bonusCount);
            }

            UIUtil.SetLabel(label_BonusItemInfo, bonusInfo);
        }
        else
        {
            // 보너스가 없음
            UIUtil.SetActive(bonusGroup, false);
        }
    }

    public void SetLimitTime()
    {
        if (null == this.goodsData)
            return;

        UIUtil.SetActive(groupTimeLimitUI, true);
        // The remaining time text comes from expireTimer's ToString.
        UIUtil.SetLabel(label_TimeLimit_Time, this.goodsData.expireTimer.ToString());
    }

    void SetPackageItemDetailInfo(RulePackageData packageData, ItemTBLData itemData)
    {
        if (packageData != null )
        {
            // Contents are listed only for packages with more than one entry; single-item packages
            // keep the main item view.
            if (packageData.packageCount > 1)
            {
                uiScrollView.MakeGameObjectPool(10, 5);
                uiScrollView.RemoveAll();

                for (int p = 0; p < packageData.lstDetailsItem.Count; p++)
                {
                    var element = uiScrollView.AddItem<PackageItem_Element>();

                    if (element != null)
                    {
                        element.ApplyItem(packageData.lstDetailsItem[p].uID, packageData.lstDetailsItem[p].itemCount);
                    }
                }

                uiScrollView.Reposition();

                // Up to four entries are centred; five or more are reset to the scroll start.
                if ( packageData.lstDetailsItem.Count <= 4)
                {
			        uiScrollView.SortCenterPivot(UIWidget.Pivot.Center);
                }
                else
                {
                    uiScrollView.ResetPosition();
                }
            }
        }
    }

    /// <summary>
    /// 가격정책.xml 판매처 id가 선수명단 검색용 아이템인지 체크
    /// </summary>
    /// <param name="itemData"></param>
    void SetPlayerListBtn(ItemTBLData itemData)
    {
        if (null == this.goodsData)
        {
            UIUtil.SetActive(btn_PlayerList, false);
            return;
        }

        // The listed item is mapped to its team-check result before testing whether it is a market
        // or roster player-list item.
        int realItemUID = Utility.ExchangeTeamCheckGoodsItemUID(itemData.uID);
        if (Utility.IsMarketPlayerListItem(realItemUID) || Utility.IsRosterPlayerListItem(realItemUID))
        {
            UIUtil.SetActive(btn_PlayerList, true);
            UIUtil.SetButton(btn_PlayerList, true, Utility.GetString(936428));      // 선수확인
        }
        else
        {
            UIUtil.SetActive(btn_PlayerList, false);
        }
    }

    /// <summary>
    /// 가격정책.xml 판매처 id가 패키지리스트 정보 보기 용 아이템인지 체크
    /// </summary>
    /// <param name="itemData"></param>
    void SetPackageListBtn(ItemTBLData itemData)
    {
        // Every call returns the panel to the item view, hiding the package contents.
        UIUtil.SetActive(goItemGroup, true);
        UIUtil.SetActive(goPackageGroup, false);

        if (null == this.goodsData)
        {
            UIUtil.SetActive(btn_PackageList, false);
            return;
        }

        int packageUID = 0;

        int realItemUID = itemData.uID;
        int count = goodsData.slotData[0].saleCount;

        if (itemData.effectCategory == ITEM_EFFECT_CATEGORY.TeamCheckPack)
        {
            // 단장급 상품 패키지인 경우
            RuleTeamCheckData teamCheckData;

            if ((teamCheckData = RuleTeamCheckTBL.GetData(itemData.itemEffectValue, (byte)Singleton<UserBase>.Inst.TeamNo)) != null)
            {
                // 즉. 실제 팀원에게는 이 값이 적용됨
                ItemTBLData teamCheckItemData;

                if ((teamCheckItemData = ItemTBL.GetData(teamCheckData.itemUID)) != null)
                {
                    if (teamCheckItemData.effectCategory == ITEM_EFFECT_CATEGORY.Package)
                    {
                        packageUID = teamCheckItemData.itemEffectValue;
                    }

                    realItemUID = teamCheckItemData.uID;
                    count = goodsData.slotData[0].saleCount;
                }
                else
                {
                    // Same early return as Apply_Item, so the button keeps its previous state when
                    // team rows are missing.
                    return;
                }
            }
            else
            {
                return;
            }
        }
        else if (itemData.effectCategory == ITEM_EFFECT_CATEGORY.Package)
        {
            packageUID = itemData.itemEffectValue;
        }


        RulePackageData packageData = null;


        if (0 < packageUID)
        {
            packageData = RulePackageTBL.GetData(packageUID);
        }

        if (null != packageData)
        {
            if (packageData != null)
            {
                // The button appears under the same packageCount > 1 rule that fills the contents
                // list.
                if (packageData.packageCount > 1)
                {
                    UIUtil.SetActive(btn_PackageList, true);
                    UIUtil.SetButton(btn_PackageList, true, 936573);
                }
                else
                {
                    UIUtil.SetActive(btn_PackageList, false);
                }
            }
        }
        else
        {
            UIUtil.SetActive(btn_PackageList, false);
        }
    }

    public void OnClick_PlayerList()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // The player list opens for the team-check result of the listed item, matching the check
        // in SetPlayerListBtn.
        int realItemUID = Utility.ExchangeTeamCheckGoodsItemUID(this.m_goodsData.itemUID);
        PackagePlayerListBoxUI.Open(realItemUID, 0, null);
    }

    public void OnClick_PackageList()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // Toggle: the package group takes the item group's current state, then the item group
        // flips, so exactly one of them ends up visible.
        UIUtil.SetActive(goPackageGroup, goItemGroup.activeSelf);
        UIUtil.SetActive(goItemGroup, !goItemGroup.activeSelf);

        // The button label names the view that the next click will switch to.
        if (goItemGroup.activeSelf != true)
        {
            UIUtil.SetButton(btn_PackageList, true, 936574);    //  구성정보
        }
        else
        {
            UIUtil.SetButton(btn_PackageList, true, 936573);    // 패키지 리스트

        }
    }
}

/// <summary>
/// Row of the package contents list, filled by SetPackageItemDetailInfo through AddItem.
/// </summary>
public class PackageItem_Element : MonoBehaviour
{
    [SerializeField]
    ItemUnitUI itemUI;


    /// <summary>
    /// Shows the item with its count using the 128-pixel icon prefab and no tooltip; does nothing
    /// when itemUI is unset.
    /// </summary>
    public void ApplyItem(int id, long count)
    {
        if (null != itemUI)
        {
            itemUI.SetToolTip(null);
            itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIconCMK128));
            itemUI.Apply(new ItemUnit(id, count));
        }
    }
}
