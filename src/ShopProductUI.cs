using UnityEngine;

/// <summary>
/// One shop product shown big before it is bought: its name, what comes with it and its price.
/// The buy button hands the goods to onClickBuy; the caller buys and closes.
/// </summary>
public class ShopProductUI : UIBase
{
	public delegate void dgOnClickEventElement(GoodsData goods);

	public dgOnClickEventElement onClickBuy;

	[SerializeField] private UILabel label_Name;
	[SerializeField] private UILabel label_Bonus;
	[SerializeField] private GoodsPriceUI uiPrice;

	public GoodsData goods { get; private set; }

	public static ShopProductUI Open(GoodsData goods)
	{
		if (goods == null)
			return null;
		ShopProductUI ui = MainUI.ActiveUI<ShopProductUI>(UI.ShopProductUI, new UIResc("UI/Shop/ShopProductUI"));
		if (ui != null)
		{
			ui.onClickBuy = null;
			ui.Apply(goods);
		}
		return ui;
	}

	public static void Close()
	{
		MainUI.InactiveUI<ShopProductUI>(UI.ShopProductUI);
	}

	public override bool Shuts()
	{
		Close();
		return true;
	}

	void Apply(GoodsData goods)
	{
		this.goods = goods;
		GoodsSlotData slot = 0 < goods.slotData.Count ? goods.slotData[0] : null;
		UIUtil.SetLabel(label_Name, Manage.Utility.GetItemName(new ItemUnit(goods.itemUID, slot != null ? slot.saleCount : 1)));
		UIUtil.SetActive(label_Bonus, slot != null && 0 < slot.bonusItemUID && 0 < slot.bonusCount);
		if (slot != null && 0 < slot.bonusItemUID && 0 < slot.bonusCount)
			UIUtil.SetLabel(label_Bonus, Manage.Utility.GetItemName(new ItemUnit(slot.bonusItemUID, slot.bonusCount)));
		if (uiPrice != null && slot != null)
			uiPrice.Apply(goods, slot);
	}

	public void OnClickBuy()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onClickBuy != null && goods != null)
			onClickBuy(goods);
	}

	public void OnClickClose()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		Close();
	}
}
