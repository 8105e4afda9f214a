/*
 * Fills in a price button from child widgets that the constructor looks up once by name: an event
 * marker, a name label, a currency icon, an original-price label and a cost label. Each Apply
 * method sets the marker, icons and price labels for one kind of sale, and the currency icon is
 * chosen through SetMoneyIcon.
 */
using UnityEngine;

public class TriggerBtnUI : Garlania.Object.IGameObject
{
    public enum MoneyType
    {
        Gold,
        Diamond,
        Coin,
        Directly
    }

    private GameObject goEvt;
    private UILabel txtName;
    private UISprite spMoneyIcon;
    /// <summary>
    /// Second price label; ApplyWithEvtAndCash shows it only for event sales, and ApplyOnlyCoin
    /// always hides it.
    /// </summary>
    private UILabel txtOriginMoney;
    private UILabel txtCostMoney;

    public GameObject gameObject { get; private set; }

    public Transform transform { get; private set; }

    public TriggerBtnUI(GameObject root)
    {
        gameObject = root;
        transform = gameObject.transform;

        if (gameObject != null)
        {
            // Children are matched by the names "Evt", "Name", "Icon", "origin" and "cost" under
            // the root.
            goEvt = GameObjectUtil.FindChildByName(gameObject, "Evt");
            txtName = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Name");
            spMoneyIcon = GameObjectUtil.FindChildComponentByName<UISprite>(transform, "Icon");
            txtOriginMoney = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "origin");
            txtCostMoney = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "cost");
        }
    }

    public void SetActive(bool active)
    {
        if (gameObject != null)
        {
            gameObject.SetActive(active);
        }
    }

    //金币资源单价出售
    public void ApplyOnlyCoin(MoneyType type, string name, int cost)
    {
        // Hides both the event marker and the original price, so the button shows just the name
        // and a single cost.
        UIUtil.SetActive(goEvt, false);

        UIUtil.SetActive(txtOriginMoney.gameObject, false);

        UIUtil.SetLabel(txtName, name);

        SetMoneyIcon(type);

        UIUtil.SetLabel(txtCostMoney, Manage.Utility.GetMoneyText(cost));
    }

    public void ApplyWithEvtAndCash(MoneyType type, string name, bool isEvt, int originMoney, int costMoney)
    {
        UIUtil.SetActive(goEvt, isEvt);

        UIUtil.SetLabel(txtName, name);

        UIUtil.SetActive(txtOriginMoney.gameObject, isEvt);
        // The original price text is written only when its label is visible.
        if (isEvt)
        {
            UIUtil.SetLabel(txtOriginMoney, Manage.Utility.GetMoneyText(originMoney));
        }

        SetMoneyIcon(type);

        UIUtil.SetLabel(txtCostMoney, Manage.Utility.GetMoneyText(costMoney));
    }

    public void ApplyCharge(GoodsData goods, GoodsSlotData slotData, bool isEvt)
    {
        // Only direct purchases are handled; any other buy method leaves the button as it was.
        if (goods.buyMethod == GoodsBuyMethod.Directly)
        {
            // 直购
            UIUtil.SetActive(goEvt, isEvt);

            SetMoneyIcon(MoneyType.Directly);

            var chargeData = ChargeTBL.GetData(goods.chargeID, AppConfig.goodsMarket);
            // A missing charge row or product info returns early, so the cost label keeps its
            // previous text.
            if (chargeData == null) return; 

            var product = Singleton<GoodsManager>.Inst.ProductInfo(chargeData.itemID);
            if (product == null) return;
            
            // A zero real price hides the original-price label; otherwise its visibility is left
            // as it was.
            if (slotData.realPrice == 0)
            {
                UIUtil.SetActive(txtOriginMoney, false);
            }

            UIUtil.SetLabel(txtCostMoney, product.GetUseMoney(Config.isSYVIZO), CustomColor.Color_05);
        }        
    }

    public void SetCostMoney(int cost, int evtCost)
    {
        // With cost 100 and evtCost 80, origin shows 100 and cost shows 80; with evtCost 0, origin
        // shows 0 and cost shows 100.
        UIUtil.SetLabel(txtOriginMoney, Manage.Utility.GetMoneyText(0 >= evtCost ? evtCost : cost));

        UIUtil.SetLabel(txtCostMoney, Manage.Utility.GetMoneyText(0 >= evtCost ? cost : evtCost));
    }

    private void SetMoneyIcon(MoneyType type)
    {
        // The icon is shown for Gold, Diamond and Coin and hidden for direct purchases.
        UIUtil.SetActive(spMoneyIcon, type != MoneyType.Directly);

        switch (type)
        {
            case MoneyType.Gold:

                spMoneyIcon.spriteName = "Item_i0001";

                break;
            case MoneyType.Diamond:

                spMoneyIcon.spriteName = "Item_i0002";

                break;
            case MoneyType.Coin:

                spMoneyIcon.spriteName = "Item_i0004";

                break;
            case MoneyType.Directly:

                UIUtil.SetActive(spMoneyIcon, false);

                break;
        }
    }
}
