using UnityEngine;

/// <summary>
/// One goods in a shop list: its name and price; a click hands the goods to onClick_ShopElement.
/// </summary>
public class ElementShop : MonoBehaviour
{
	public delegate void dgOnClickShopElement(GoodsData goods);

	public dgOnClickShopElement onClick_ShopElement;

	[SerializeField] private UILabel label_Name;
	[SerializeField] private GoodsPriceUI uiPrice;

	public GoodsData goods { get; private set; }

	public void ApplyElementShop(GoodsData goods)
	{
		this.goods = goods;
		if (goods == null)
			return;
		GoodsSlotData slot = 0 < goods.slotData.Count ? goods.slotData[0] : null;
		UIUtil.SetLabel(label_Name, Manage.Utility.GetItemName(new ItemUnit(goods.itemUID, slot != null ? slot.saleCount : 1)));
		if (uiPrice != null && slot != null)
			uiPrice.Apply(goods, slot);
	}

	public void OnClick()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onClick_ShopElement != null && goods != null)
			onClick_ShopElement(goods);
	}
}
