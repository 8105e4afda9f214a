using UnityEngine;

/// <summary>
/// The price of one buy button of a goods: the price paid, the price before a sale (shown only
/// when it is higher) and the background colour.
/// </summary>
public class GoodsPriceUI : MonoBehaviour
{
	[SerializeField] private UILabel label_Price;
	[SerializeField] private UILabel label_RealPrice;
	[SerializeField] private UISprite sprite_BG;

	public UIColor bgColor
	{
		get { return sprite_BG != null ? (UIColor)sprite_BG.color : new UIColor(); }
		set { if (value != null) UIUtil.SetColor(sprite_BG, value); }
	}

	public void Apply(GoodsData goods, GoodsSlotData slot)
	{
		if (goods == null || slot == null)
			return;
		UIUtil.SetLabel(label_Price, goods.IsFree() ? "0" : slot.salePrice.ToString("N0"));
		bool sale = slot.salePrice < slot.realPrice;
		UIUtil.SetActive(label_RealPrice, sale);
		if (sale)
			UIUtil.SetLabel(label_RealPrice, slot.realPrice.ToString("N0"));
	}
}
