/*
 * Renders one step of a chained goods offer: the item icon, the step number, and a bottom area
 * that is locked, priced or marked complete, depending on how the step's order compares with the
 * current chain count. Apply must run first, because it stores the goods and the click callback
 * that OnClick later hands back.
 */
using UnityEngine;
using Unit;

public class ChainGoodsListItemUI : MonoBehaviour
{
	[SerializeField] private ItemUnitUI itemUI;
	[SerializeField] private UISprite sprite_NextArrow;
	[SerializeField] private UISprite sprite_Level;
	[SerializeField] private UILabel label_Level;
	[SerializeField] private GameObject LockGroup;
	[SerializeField] private GoodsPriceUI priceGroup;
	[SerializeField] private ChainGoodsCompleteUI completeGroup;

	public GoodsData goods { get; private set; }

	private dgOnClick dgGoodsClick;
	public delegate void dgOnClick(GoodsData data);
	public void Apply(GoodsData goods, int currChainCnt, dgOnClick dg)
	{
		// Null goods leave the row showing whatever it displayed before.
		if (goods == null) return;

		this.goods = goods;
		dgGoodsClick = dg;

		// Level
		Apply_Level(goods.order == currChainCnt);
		// Item
		Apply_Item();
		// Bottom State
		Apply_State(goods, currChainCnt);
		// The price is filled in for every state; whether it is visible is decided in Apply_State.
		Apply_Price(this.goods);
	}

	private void Apply_Item()
	{
		if( itemUI != null )
		{
			itemUI.SetToolTip(null);
			itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128));
			itemUI.Apply(new ItemUnit(goods.itemUID));
		}
	}

	private void Apply_Level(bool state)
	{
		if (label_Level != null)
		{
			// Only the current step (order equals the chain count) gets the highlight colors;
			// every other step gets the second pair.
			UIUtil.SetColor(sprite_Level, state ? CustomColor.Color_21 : CustomColor.Color_09);
			UIUtil.SetColor(label_Level, state ? CustomColor.Color_13 : CustomColor.Color_11);
			UIUtil.SetLabel(label_Level, string.Format(Manage.Utility.GetString(936333), goods.order));
		}
	}

	private void Apply_State(GoodsData goods, int currChainCnt)
	{
		//버튼 비활성화
		var isActive = currChainCnt < goods.order;
		UIUtil.SetActive(LockGroup, isActive);

		// Example: with a chain count of 2, order 3 is locked, order 2 is buyable and order 1 is
		// complete.
		if (currChainCnt < goods.order) // 잠김
		{
			UIUtil.SetActive(completeGroup, false);
		}
		else 
		{
			if (this.goods.order == currChainCnt) // 가격(구매가능)
			{
				UIUtil.SetActive(completeGroup, false);
				Apply_Price(this.goods);
			}
			else // 구매완료
			{
				UIUtil.SetActive(priceGroup, false);
				UIUtil.SetActive(completeGroup, true);
				completeGroup.Setup();
			}
		}
	}

	private void Apply_Price(GoodsData goods)
	{
		// Only the first slot is read, so slotData needs at least one entry.
		priceGroup.Apply(goods, goods.slotData[0]);
	}

	private void Set_ChargeSale() {
		NewChargeData chargeData = ChargeTBL.GetData(goods.chargeID, AppConfig.goodsMarket);
		if (chargeData == null) return;
		Garlania.IAP.Product inappProduct = Singleton<GoodsManager>.Inst.ProductInfo(chargeData.itemID);
	}

	private void Apply_BuyIcon()
	{
	}

	public void ActiveNextArrow(bool active)
	{
		if (sprite_NextArrow != null)
		{
			UIUtil.SetActive(sprite_NextArrow, active);
		}
	}

    public void OnClick()
    {
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		// With no callback set, a click only plays the sound.
		if (dgGoodsClick != null)
			dgGoodsClick(goods);
    }
}
