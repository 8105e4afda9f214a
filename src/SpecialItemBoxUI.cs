using UnityEngine;

/// <summary>
/// The special goods box: the special goods the server sent and whether the premium service is
/// on. A goods opens ShopProductUI, whose buy button buys it from the server.
/// </summary>
public class SpecialItemBoxUI : UIBase
{
	[SerializeField] private Unit.ScrollViewUI uiGoodsList;
	[SerializeField] private GameObject go_PremiumService;

	static bool isPremiumService;

	public static SpecialItemBoxUI Open()
	{
		SpecialItemBoxUI ui = MainUI.ActiveUI<SpecialItemBoxUI>(UI.SpecialItemBoxUI, new UIResc("UI/Shop/SpecialItemBoxUI"));
		if (ui != null)
			ui.Apply();
		return ui;
	}

	public static void Close()
	{
		MainUI.InactiveUI<SpecialItemBoxUI>(UI.SpecialItemBoxUI);
	}

	public override bool Shuts()
	{
		Close();
		return true;
	}

	/// <summary>
	/// The premium service turned on or off: the open box shows it.
	/// </summary>
	public static void Refresh_PremiumServiceUI(bool active)
	{
		isPremiumService = active;
		SpecialItemBoxUI ui = MainUI.GetUI<SpecialItemBoxUI>(UI.SpecialItemBoxUI);
		if (ui != null)
			UIUtil.SetActive(ui.go_PremiumService, active);
	}

	/// <summary>
	/// A mission package's reward count changed: the open box lists its goods again.
	/// </summary>
	public static void Refresh_MissionPackageUI(int missionProductUID, byte currentRecvCount)
	{
		if (MainUI.IsActiveUI(UI.SpecialItemBoxUI))
			Open();
	}

	void Apply()
	{
		UIUtil.SetActive(go_PremiumService, isPremiumService);
		if (uiGoodsList == null)
			return;
		uiGoodsList.RemoveAll();
		foreach (GoodsData goods in Singleton<GoodsManager>.Inst.GetGoodsList(GoodsCategory.Special))
		{
			ElementShop item = uiGoodsList.AddItem<ElementShop>();
			if (item == null)
				continue;
			item.onClick_ShopElement = OnClick_Goods;
			item.ApplyElementShop(goods);
		}
	}

	void OnClick_Goods(GoodsData goods)
	{
		ShopProductUI ui = ShopProductUI.Open(goods);
		if (ui != null)
			ui.onClickBuy = OnClick_Buy;
	}

	void OnClick_Buy(GoodsData goods)
	{
		PurchaseManager.Purchase(goods);
		ShopProductUI.Close();
	}

	public void OnClickClose()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		Close();
	}
}
