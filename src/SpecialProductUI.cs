/*
 * Shows a special-sale shop popup for a single goods entry and keeps it in sync until the offer
 * expires or sells out. The static Open asks GoodsManager for shop data, then OnOpen activates the
 * popup and passes the first BigSale goods to Apply. Apply fills two SpecialProductInfoUI panels
 * (special and roster) with the same goods, sets the price, buy icon, purchase-limit and
 * withdrawal notice, and registers Refresh for shop-buy events. A self-restarting coroutine ticks
 * once a second to update both panels' countdowns and hides the popup once the timer expires.
 * Destroy undoes the registration and hides everything.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using System.Text;
using DG.Tweening;
using Garlania.IAP;

public class SpecialProductUI : UIBase
{
    [SerializeField]
    UISprite sprite_BuyIcon;
    [SerializeField]
    UILabel label_Price;

    [SerializeField]
    UILabel label_PurchaseLimit;

    [SerializeField]
    GameObject group_Withdrawal;

    [SerializeField]
    SpecialProductInfoUI uiSpecialGoods;
    [SerializeField]
    SpecialProductInfoUI uiRosterGoods;

    /// <summary>
    /// One serialized panel layout; the outer class holds two of these and drives both from the
    /// same GoodsData. Every part of it reads only slotData[0], matching the selSlotIndex reset in
    /// Apply.
    /// </summary>
    [System.Serializable]
    public class SpecialProductInfoUI
    {
        public GameObject goGroupMain;
        public UITexture texture_ItemBG;
        public UILabel label_ItemName;
        public UILabel label_Desc;

        public GameObject SaleGroup;
        public UILabel label_SalePercent;
        public UILabel label_SaleDesc;

        public GameObject groupTimeLimitUI;
        public UILabel label_TimeLimit_title;
        public UILabel label_TimeLimit_Time;
        public UILabel label_TimeLimit_TimeSec;

        public GameObject bonusGroup;
        public UILabel label_BonusTitle;
        public UILabel label_BonusItemInfo;

        public Unit.ItemUnitUI[] itemUIs;
        [SerializeField]
        UIButton btn_PlayerList;

        GoodsData goodsData;

        /// <summary>
        /// Stores the goods, forces slot 0, then fills the panel in a fixed order. If the item
        /// table has no row, it returns after logging, and the labels keep whatever they showed
        /// before.
        /// </summary>
        public void Apply(GoodsData goods)
        {
            if (goods == null)
                return;

            goodsData = goods;
            goodsData.selSlotIndex = 0;
            ItemTBLData itemData = ItemTBL.GetData(goods.itemUID);
            if (itemData == null)
            {
                Debug.LogErrorFormat("[SpecialProductUI][SpecialProductInfoUI:Refresh():{0}] 아이템 테이블 정보가 없습니다.", goods.itemUID);
                return;
            }

            Apply_DefaultInfo();
            Apply_BG();
            Apply_Item(goodsData, itemData);

            Apply_Sale(goodsData);
            SetPlayerListBtn(itemData);
        }

        void Apply_DefaultInfo()
        {
            UIUtil.SetLabel(label_SaleDesc, Manage.Utility.GetString(936521));
            UIUtil.SetLabel(label_TimeLimit_title, Manage.Utility.GetString(936519));

            UIUtil.SetActive(groupTimeLimitUI, false);
        }

        /// <summary>
        /// Starts from the generic BG_2 texture and swaps in the popup artwork only when one is
        /// registered for this goods item and the out value is not null.
        /// </summary>
        void Apply_BG()
        {
            Texture2D textrue = Manage.Utility.GetBGTextrue(Unit.BG_TYPE.BG_2);
            PopupImageData popupitemData = null;
            if (Manage.Utility.HasPopupImageBySpecialProduct(goodsData.itemUID, out popupitemData) && popupitemData != null)
                textrue = Manage.Utility.GetPopupBGTextrue(popupitemData.popupImage);

            UIUtil.SetTexture(texture_ItemBG, textrue);
        }

        /// <summary>
        /// Works out which item's name to show and which package (if any) to list. For a
        /// TeamCheckPack, the rule row is chosen by the user's TeamNo. The resolved item replaces
        /// itemUID, and if that item is itself a Package its effect value becomes packageUID. If
        /// the rule or item lookup fails, the original item is shown with no package.
        /// </summary>
        void Apply_Item(GoodsData goods, ItemTBLData itemData)
        {
            int packageUID = 0;
            int itemUID = itemData.uID;
            int amount = goodsData.slotData[0].saleCount;

            if (itemData.effectCategory == ITEM_EFFECT_CATEGORY.TeamCheckPack)
            {
                RuleTeamCheckData teamCheckData = RuleTeamCheckTBL.GetData(itemData.itemEffectValue, (byte)Singleton<UserBase>.Inst.TeamNo);
                if (teamCheckData != null)
                {
                    ItemTBLData teamCheckItemData = ItemTBL.GetData(teamCheckData.itemUID);
                    if (teamCheckItemData != null)
                    {
                        if (teamCheckItemData.effectCategory == ITEM_EFFECT_CATEGORY.Package)
                            packageUID = teamCheckItemData.itemEffectValue;

                        itemUID = teamCheckItemData.uID;
                        amount = goodsData.slotData[0].saleCount;
                    }
                }
            }
            else if (itemData.effectCategory == ITEM_EFFECT_CATEGORY.Package)
            {
                packageUID = itemData.itemEffectValue;
            }

            RulePackageData packageData = null;
            // packageUID stays 0 unless a Package item was found, so packageData remains null for
            // non-package goods.
            if (0 < packageUID)
            { 
                // 패키지 상품이면
                packageData = RulePackageTBL.GetData(packageUID);
            }

            string itemName = string.Empty;
            // A sale count of exactly 1 is passed to GetItemName as 0, while any other count is
            // passed as is, e.g. 5 stays 5.
            if (amount == 1)
                itemName = Manage.Utility.GetItemName(itemUID, 0);
            else
                itemName = Manage.Utility.GetItemName(itemUID, amount);

            UIUtil.SetLabel(label_ItemName, Manage.Utility.SetNotUseNewLineText(itemName));

            SetItemDetailInfo(packageData, itemData);
            SetBonusInfo(goods);
        }

        /// <summary>
        /// Chooses the icon slots and description text using the numeric itemEffectCategory field,
        /// not the effectCategory enum used in Apply_Item. With no itemUIs configured, only the
        /// description is set.
        /// </summary>
        void SetItemDetailInfo(RulePackageData packageData, ItemTBLData itemData)
        {
            // 아이템 정보 설정
            string itemDesc = string.Empty;
            if (0 < itemUIs.Length)
            {
                // All slots are hidden first, so slots beyond the entries shown below stay hidden
                // from a previous Apply.
                for (int index = 0; index < itemUIs.Length; ++index)
                    itemUIs[index].SetActive(false);

                if (itemData.itemEffectCategory == 4)
                {
                    if (packageData != null)
                    {
                        // Indexes itemUIs and lstDetailsItem directly up to packageCount, so both
                        // must hold at least that many entries.
                        int packageItemCount = packageData.packageCount;
                        for (int idx = 0; idx < packageItemCount; ++idx)
                        {
                            itemUIs[idx].SetActive(true);
                            itemUIs[idx].SetToolTip(null);

                            // The first three entries (indexes 0–2) get the 64 icon prefab and any
                            // later ones the 128 prefab; for example, a 5-item package gives 64,
                            // 64, 64, 128, 128.
                            if (idx > 2)
                                itemUIs[idx].SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128));
                            else
                                itemUIs[idx].SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64));
                            itemUIs[idx].Apply(new ItemUnit(packageData.lstDetailsItem[idx].uID, 0), true);
                        }
                    }

                    itemDesc = Manage.Utility.GetString(itemData.itemDesc);
                }
                else if (itemData.itemEffectCategory == 23)
                {
                    if (itemUIs[0] != null)
                    {
                        itemUIs[0].SetActive(true);
                        itemUIs[0].SetToolTip(null);
                        itemUIs[0].SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128));
                        itemUIs[0].Apply(new ItemUnit(itemData.uID, 0), true);
                    }

                    if (packageData != null)
                    {
                        int packageItemCount = packageData.packageCount;
                        for (int i = 0; i < packageItemCount; ++i)
                        {
                            string strItemName = Manage.Utility.GetItemName(packageData.lstDetailsItem[i].uID, packageData.lstDetailsItem[i].itemCount);
                            itemDesc += Manage.Utility.SetNotUseNewLineText(strItemName);
                            // The newline test uses lstDetailsItem.Count rather than packageCount,
                            // so with two entries the text is "A\nB" with no trailing break.
                            if (i < packageData.lstDetailsItem.Count - 1)
                                itemDesc += "\n";
                        }
                    }
                    else
                        itemDesc = Manage.Utility.GetString(itemData.itemDesc);
                }
                else if (itemUIs[0] != null)
                {
                    itemUIs[0].SetActive(true);
                    itemUIs[0].SetToolTip(null);
                    itemUIs[0].SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128));
                    itemUIs[0].Apply(new ItemUnit(itemData.uID, 0), true);
                    itemDesc = Manage.Utility.GetString(itemData.itemDesc);
                }
            }
            else if (itemData.itemEffectCategory == 23)
            {
                RuleTeamCheckData teamCheckData = RuleTeamCheckTBL.GetData(itemData.itemEffectValue, (byte)Singleton<UserBase>.Inst.TeamNo);
                if (teamCheckData != null)
                {
                    ItemTBLData teampCheckItemData = ItemTBL.GetData(teamCheckData.itemUID);
                    if (teampCheckItemData != null)
                        itemDesc = Manage.Utility.GetString(teampCheckItemData.itemDesc);
                }
            }
            else
            {
                itemDesc = Manage.Utility.GetString(itemData.itemDesc);
            }

            UIUtil.SetLabel(label_Desc, itemDesc);
        }

        /// <summary>
        /// Shows the bonus group only when slot 0 has a bonus item or bonus mileage. The mileage
        /// line comes first, and the item line is appended after a newline only if mileage text
        /// already exists. For example, mileage 500 plus an item gives "&lt;500 money
        /// text&gt;&lt;suffix string&gt;\n&lt;item name&gt;".
        /// </summary>
        void SetBonusInfo(GoodsData goods)
        {
            if (goods.slotData[0].bonusItemUID > 0 || goods.slotData[0].bonusMileage > 0)
            {
                UIUtil.SetActive(bonusGroup, true);

                string strBonus = string.Empty;

                if (goods.slotData[0].bonusMileage > 0)
                    strBonus = string.Format("{0}{1}", Manage.Utility.GetMoneyText(goods.slotData[0].bonusMileage), Manage.Utility.GetString(900085));

                if (goods.slotData[0].bonusItemUID > 0)
                {
                    if (0 < strBonus.Length)
                        strBonus += "\n";
                    strBonus += Manage.Utility.GetItemName(goods.slotData[0].bonusItemUID, goods.slotData[0].bonusCount);
                }

                UIUtil.SetLabel(label_BonusItemInfo, strBonus);
            }
            else
            {
                UIUtil.SetActive(bonusGroup, false);
                // The early return means the bonus title label is only written when the group is
                // visible.
                return;
            }

            UIUtil.SetLabel(label_BonusTitle, 936520);
        }

        void Apply_Sale(GoodsData goods)
        {
            if (goodsData == null)
                return;

            // A chargeTag of 0 means no sale badge; any other value is turned into a string key
            // for the percent label.
            if (goods.chargeTag == 0)
                UIUtil.SetActive(SaleGroup, false);
            else
            {
                UIUtil.SetActive(SaleGroup, true);
                UIUtil.SetLabel(label_SalePercent, string.Format("s_{0}_wtf", goods.chargeTag));
            }
        }

        void SetPlayerListBtn(ItemTBLData itemData)
        {
            if (goodsData == null)
            {
                UIUtil.SetActive(btn_PlayerList, false);
                return;
            }

            // The item id is mapped through ExchangeTeamCheckGoodsItemUID before the list checks,
            // so team-check goods are judged by their mapped item. OnClick_PlayerList applies the
            // same mapping.
            int itemUID = Manage.Utility.ExchangeTeamCheckGoodsItemUID(itemData.uID);
            if (Manage.Utility.IsMarketPlayerListItem(itemUID) || Manage.Utility.IsRosterPlayerListItem(itemUID))
            {
                UIUtil.SetActive(btn_PlayerList, true);
                UIUtil.SetButton(btn_PlayerList, true, Manage.Utility.GetString(936428));
            }
            else
                UIUtil.SetActive(btn_PlayerList, false);
        }

        /// <summary>
        /// Called by the outer class's one-second coroutine, and only while this panel's main group
        /// is active. When at least one day remains, the seconds label is hidden and only the
        /// minutes text is shown.
        /// </summary>
        public void SetLimitTime()
        {
            if (goodsData == null)
                return;

            UIUtil.SetActive(groupTimeLimitUI, true);
            UIUtil.SetLabel(label_TimeLimit_Time, goodsData.expireTimer.ToStringMin());

            if (0 < goodsData.expireTimer.days)
                UIUtil.SetActive(label_TimeLimit_TimeSec, false);
            else
            {
                UIUtil.SetActive(label_TimeLimit_TimeSec, true);
                UIUtil.SetLabel(label_TimeLimit_TimeSec, goodsData.expireTimer.ToStringSec());
            }
        }
    }

    #region Open Close
    /// <summary>
    /// The waiting indicator is turned off in both the success and the failure callback.
    /// </summary>
    public static void Open()
    {
        WaitingUI.Active(true);
        Singleton<GoodsManager>.Inst.ShopOpen(OnOpen, OpenFail);
    }

    /// <summary>
    /// If the BigSale list is empty, no popup opens. Otherwise only the first goods entry is shown.
    /// </summary>
    public static void OnOpen(int mainCategory, int subCategory)
    {
        WaitingUI.Active(false);

        List<GoodsData> data = Singleton<GoodsManager>.Inst.GetGoodsList(GoodsCategory.BigSale);
        if (0 < data.Count)
        {
            SpecialProductUI ui = MainUI.ActiveUI<SpecialProductUI>(UI.SpecialProductUI, new UIResc(AppResc.uiSpecialProduct));
            if (ui != null)
                ui.Apply(data[0]);
        }
    }

    static void OpenFail()
    {
        WaitingUI.Active(false);
    }

    #endregion Open Close
    /// <summary>
    /// Clearing m_goodsData lets Refresh and OnClick_Buy return early until Apply supplies new
    /// goods.
    /// </summary>
    public override void Init()
    {
        base.Init();

        m_goodsData = null;

        if (uiSpecialGoods != null)
            UIUtil.SetActive(uiSpecialGoods.goGroupMain, false);

        if (uiRosterGoods != null)
            UIUtil.SetActive(uiRosterGoods.goGroupMain, false);
    }

    public override void Clear()
    {
        m_goodsData = null;

        base.Clear();
    }

    /// <summary>
    /// Always reports success after hiding, so closing through the base class cannot be refused.
    /// </summary>
    public override bool Shuts()
    {
        Destroy();

        return true;
    }

    /// <summary>
    /// Removes the SHOP_BUY registration made in Apply, so Refresh stops firing while hidden.
    /// Deactivating the object also stops the running timer coroutine, as Unity halts coroutines on
    /// inactive GameObjects.
    /// </summary>
    void Destroy()
    {
        RefreshUI.Remove(REFRESH_KEY.SHOP_BUY);

        if (uiSpecialGoods != null)
            UIUtil.SetActive(uiSpecialGoods.goGroupMain, false);

        if (uiRosterGoods != null)
            UIUtil.SetActive(uiRosterGoods.goGroupMain, false);

        SetActive(false);
    }

    #region Apply
    GoodsData m_goodsData;
    /// <summary>
    /// Expects non-null goods, since selSlotIndex is written without a check. Both panels get the
    /// same goods, and each Apply call also starts a new timer chain through UpdateTime(0f), so the
    /// first countdown update happens without the one-second delay.
    /// </summary>
    public void Apply(GoodsData goods)
    {
        m_goodsData = goods;
        m_goodsData.selSlotIndex = 0;

        if (uiSpecialGoods != null)
        {
            UIUtil.SetActive(uiSpecialGoods.goGroupMain, true);
            uiSpecialGoods.Apply(goods);
        }

        if (uiRosterGoods != null)
        {
            UIUtil.SetActive(uiRosterGoods.goGroupMain, true);
            uiRosterGoods.Apply(goods);
        }

        RefreshUI.Register(REFRESH_KEY.SHOP_BUY, RefreshType.Shop_Buy, Refresh, false);

        SmallBoxBaseFrameUI frameUI = GetComponent<SmallBoxBaseFrameUI>();
        if (frameUI != null)
            frameUI.SetTitleString(936518);

        PopupImageData popupitemData = null;
        Manage.Utility.HasPopupImageBySpecialProduct(goods.itemUID, out popupitemData);

        Apply_Cost(goods);
        Apply_PerchaseLimit(goods);
        Apply_BuyMehtod(goods);

        UpdateTime(0f);
    }

    /// <summary>
    /// Runs on shop-buy refresh events. It only matters for per-user limited goods with a positive
    /// limit. Once limitNowCount reaches limitCount (e.g. 3 of 3), the popup is hidden and the
    /// bottom-bar special shop entry is cleared. Otherwise the count label is updated.
    /// </summary>
    public void Refresh()
    {
        if (null == m_goodsData)
            return;

        if (m_goodsData.eventType != GoodsEventType.PersonalCount)
            return;

        if (0 >= m_goodsData.limitCount)
            return;

        if (m_goodsData.limitCount <= m_goodsData.limitNowCount)
        {
            SetActive(false);
            MainBottomUI.ApplySpacialShop(null);
            return;
        }

        UIUtil.SetLabel(label_PurchaseLimit, Manage.Utility.GetStringFormat(936522, m_goodsData.limitNowCount, m_goodsData.limitCount));
    }

    /// <summary>
    /// Matches Refresh's conditions: the limit label is shown only for PersonalCount goods with a
    /// positive limitCount, formatted from the current and maximum counts.
    /// </summary>
    void Apply_PerchaseLimit(GoodsData goods)
    {
        if (goods.eventType != GoodsEventType.PersonalCount)
        {
            // 무제한
            UIUtil.SetActive(label_PurchaseLimit, false);
            return;
        }

        if (0 >= goods.limitCount)
            UIUtil.SetActive(label_PurchaseLimit, false);
        else
            UIUtil.SetLabel(label_PurchaseLimit, Manage.Utility.GetStringFormat(936522, goods.limitNowCount, goods.limitCount));
    }

    void Apply_Cost(GoodsData goods)
    {
        // The icon is set before the switch, so a Directly purchase hides it even when the price
        // lookup below returns early.
        SetBuyIcon(goods.buyMethod);

        switch (goods.buyMethod)
        {
            case GoodsBuyMethod.Directly:
                // Store purchases take their price text from the platform product found through
                // the charge table for the current market. If either lookup fails, the price label
                // keeps its previous text.
                NewChargeData newChargeData = ChargeTBL.GetData(goods.chargeID, AppConfig.goodsMarket);
                if (newChargeData == null)
                    return;

                Garlania.IAP.Product product = Singleton<GoodsManager>.Inst.ProductInfo(newChargeData.itemID);
                if (null == product)
                    return;
                UIUtil.SetLabel(label_Price, product.GetUseMoney(Config.isSYVIZO));
                break;

            case GoodsBuyMethod.Gold:
            case GoodsBuyMethod.Diamond:
            case GoodsBuyMethod.Mileage:
            case GoodsBuyMethod.ClubGold:
                // Currency purchases show slot 0's salePrice as money text.
                UIUtil.SetLabel(label_Price, Manage.Utility.GetMoneyText(goods.slotData[0].salePrice));
                break;
        }
    }

    void SetBuyIcon(GoodsBuyMethod buyMethod)
    {
        // Activates the icon before the switch; only store purchases hide it again, and ClubGold
        // shows the gold icon.
        UIUtil.SetActive(sprite_BuyIcon, true);

        switch (buyMethod)
        {
            case GoodsBuyMethod.Mileage:
                sprite_BuyIcon.spriteName = AppResc.ui_icon_purchase_mileage;
                sprite_BuyIcon.width = 18;
                sprite_BuyIcon.height = 18;
                break;

            case GoodsBuyMethod.Gold:
            case GoodsBuyMethod.ClubGold:
                sprite_BuyIcon.spriteName = AppResc.ui_icon_purc;
                sprite_BuyIcon.width = 18;
                sprite_BuyIcon.height = 18;
                break;

            case GoodsBuyMethod.Diamond:
                sprite_BuyIcon.spriteName = AppResc.ui_icon_dia;
                sprite_BuyIcon.width = 18;
                sprite_BuyIcon.height = 18;
                break;

            case GoodsBuyMethod.Directly:
                UIUtil.SetActive(sprite_BuyIcon, false);
                break;
        }
    }

    /// <summary>
    /// Decides whether the withdrawal notice is shown. It appears only for Directly purchases while
    /// the game language is Korean, and the JSON behind it is loaded only once, while
    /// WithdrawalUI.withdrawalURL is still null. If the item row is missing, the group is left
    /// unchanged.
    /// </summary>
    void Apply_BuyMehtod(GoodsData goods)
    {
        ItemTBLData data = ItemTBL.GetData(goods.itemUID);
        if (data == null)
        {
            Debug.LogErrorFormat("SpecialProdectUI Apply_BuyMethod : {0} TB 존재하지 않음 ", goods.itemUID);
            return;
        }

        switch (goods.buyMethod)
        {
            case GoodsBuyMethod.Directly:
                {
                    if (GameSetting.Language == GameSetting.LANGUAGE.KOR)
                    {
                        if (null == WithdrawalUI.withdrawalURL)
                            StartCoroutine(WithdrawalUI.AsyncLoadJson(MilaTix.URL.withdrawalJsonURL));
                        group_Withdrawal.SetActive(true);
                        UIUtil.SetLabel(group_Withdrawal, "s_9001220_wtf", Manage.Utility.GetWithdrawalComment());
                    }
                    else
                        group_Withdrawal.SetActive(false);
                }
                break;

            case GoodsBuyMethod.Gold:
            case GoodsBuyMethod.Diamond:
            case GoodsBuyMethod.Mileage:
            case GoodsBuyMethod.ClubGold:
                {
                    group_Withdrawal.SetActive(false);
                }
                break;
        }
    }

    #region Time Update
    /// <summary>
    /// Waits, then either hides the popup for good when the timer has expired or refreshes both
    /// visible panels' countdowns. It then starts a fresh coroutine for the next one-second tick,
    /// so the loop runs until expiry or deactivation.
    /// </summary>
    IEnumerator doUpdateTime(float fSecond)
    {
        yield return new WaitForSeconds(fSecond);

        if (m_goodsData.expireTimer.isExpire)
        {
            UIUtil.SetActive(gameObject, false);
            yield break;
        }

        if (uiSpecialGoods.goGroupMain.activeSelf)
            uiSpecialGoods.SetLimitTime();

        if (uiRosterGoods.goGroupMain.activeSelf)
            uiRosterGoods.SetLimitTime();

        UpdateTime(1f);
    }

    void UpdateTime(float t = 1f)
    {
        StartCoroutine(doUpdateTime(t));
    }
    #endregion
    #endregion Apply

    #region OnClick
    /// <summary>
    /// Hides the popup directly through Destroy rather than going through Shuts.
    /// </summary>
    public void OnClick_Close()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        Destroy();
    }

    public void OnClick_Withdrawal()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        WithdrawalUI.Open();
    }

    public void OnClick_PlayerList()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        int itemUID = Manage.Utility.ExchangeTeamCheckGoodsItemUID(m_goodsData.itemUID);
        PackagePlayerListBoxUI.Open(itemUID);
    }

    /// <summary>
    /// Hands the current goods to PurchaseManager. Any later result reaches this popup through the
    /// SHOP_BUY refresh registered in Apply.
    /// </summary>
    public void OnClick_Buy()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null == m_goodsData)
            return;

        PurchaseManager.Purchase(m_goodsData);
    }
    #endregion OnClick
}
