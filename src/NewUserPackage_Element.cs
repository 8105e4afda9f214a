/*
 * Fills one purchasable package entry from a GoodsData record and passes a buy click to a callback
 * supplied by the caller. Apply sets the banner, price, bonus and player-list button, then stores
 * the goods for the click handlers. Because the callback is cleared after use, it fires at most
 * once per Apply.
 */
using Garlania.IAP;
using Manage;
using System;
using UnityEngine;

public class NewUserPackage_Element : UIBase
{
    [SerializeField] private UISprite sprite_Banner;
    [SerializeField] private GameObject bonus_Group;
    [SerializeField] private UILabel label_Cost;
    [SerializeField] private UILabel label_Mileage;
    [SerializeField] private UIButton btn_Buy;
    [SerializeField] private UIButton btn_PlayerList;

    private Action<int> onClickBuy;
    private GoodsData goodsData;

    public void Apply(GoodsData goods, Action<int> buy)
    {
        onClickBuy = buy;

        Apply_Banner(goods);
        Apply_Cost(goods);
        Apply_Bonus(goods);
        Apply_PlayerListBtn(goods);
        // Stored after the helpers run; both click handlers later read chargeTag and itemUID from
        // it.
        goodsData = goods;
    }

    public void OnClickBuy()
    {
        if (onClickBuy != null)
            onClickBuy(goodsData.chargeTag);
        // Cleared so repeated clicks do nothing until Apply supplies a new callback.
        onClickBuy = null;
    }

    private void Apply_Banner(GoodsData goods)
    {
        // Image type 2 is used when subCategory is 1, otherwise type 1.
        AppAtlas.Utility.SetEventBanner(sprite_Banner, CommonShopImageTBL.GetImageName(goods.subCategory == 1 ? 2 : 1, goods.chargeTag), false);
    }
    private void Apply_Cost(GoodsData goods)
    {
        // Only PersonalCount goods with purchases left stay buyable, e.g. 1 bought of a limit of
        // 2; anything else disables the button and shows a fixed text.
        if (goods.eventType != GoodsEventType.PersonalCount || goods.limitNowCount >= goods.limitCount)
        {
            btn_Buy.isEnabled = false;

            UIUtil.SetLabel(label_Cost, 936334);

            return;
        }

        btn_Buy.isEnabled = true;

        NewChargeData charge = ChargeTBL.GetData(goods.chargeID, AppConfig.goodsMarket);
        // If either lookup fails, the button stays enabled and the cost label keeps its previous
        // text.
        if (charge == null)
            return;

        Product product = GoodsManager.Inst.ProductInfo(charge.itemID);
        if (product == null)
            return;

        UIUtil.SetLabel(label_Cost, product.GetUseMoney(Config.isSYVIZO));
    }
    private void Apply_Bonus(GoodsData goods)
    {
        // Only the first slot is read; a zero or negative bonus hides the whole bonus group.
        if (0 < goods.slotData[0].bonusMileage)
            UIUtil.SetLabel(label_Mileage, string.Format(Utility.GetString(936505), Utility.GetMoneyText(goods.slotData[0].bonusMileage)));
        else
            UIUtil.SetActive(bonus_Group, false);
    }

    private void Apply_PlayerListBtn(GoodsData goods)
    {
        if (goods == null)
        {
            UIUtil.SetActive(btn_PlayerList, false);
            return;
        }

        // The button shows only for items that one of the two player-list checks recognizes.
        if (Utility.IsMarketPlayerListItem(goods.itemUID) || Utility.IsRosterPlayerListItem(goods.itemUID))
        {
            UIUtil.SetActive(btn_PlayerList, true);
            UIUtil.SetButton(btn_PlayerList, true, Utility.GetString(936428));
        }
        else
            UIUtil.SetActive(btn_PlayerList, false);
    }
    public void OnClick_PlayerList()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        PackagePlayerListBoxUI.Open(goodsData.itemUID);
    }
}
