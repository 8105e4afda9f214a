using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shop pop-up over the lobby screens, opened on a main tab and a sub tab. Inst is the open
/// one (null when closed). A tab lists the goods the server sent for it (a goods' category is its
/// main tab, its sub category its sub tab); picking one opens ShopProductUI, whose buy button buys
/// it from the server. The goods are asked of the server when a tab opens.
/// </summary>
public class ShopPopUp : UIBase
{
	public const string PREFAB_PATH = "UI/Shop/ShopPopUp";

	/// <summary>
	/// Main tab indices.
	/// </summary>
	public enum MAIN_ITEMS
	{
		/// <summary>
		/// Today's players and the recruit goods.
		/// </summary>
		RECRUIT = 0,
		/// <summary>
		/// Items: tickets, materials, equipment.
		/// </summary>
		ETC = 3,
		/// <summary>
		/// Gold and mystic goods.
		/// </summary>
		GOLD = 6,
	}

	public static ShopPopUp Inst { get; private set; }

	public int selectMainTabIdx { get; private set; }
	public int selectSubTabIdx { get; private set; }

	[SerializeField] private UIToggle[] toggle_MainTabs = new UIToggle[7];	// one a main tab, by its index, as the prefab holds them
	[SerializeField] private Unit.ScrollViewUI uiProductList;

	/// <summary>
	/// The goods the open tab lists.
	/// </summary>
	public List<GoodsData> productList { get; private set; } = new List<GoodsData>();

	public override void Init()
	{
		base.Init();
		Inst = this;
		RefreshUI.Register(PREFAB_PATH, RefreshType.Shop_ReqeustList, ApplyProductList);
		for (int i = 0; i < toggle_MainTabs.Length; ++i)
		{
			if (toggle_MainTabs[i] != null)
				EventDelegate.Add(toggle_MainTabs[i].onChange, OnToggle_MainTab);
		}
	}

	public override void Clear()
	{
		if (Inst == this)
			Inst = null;
		RefreshUI.Remove(PREFAB_PATH);
		base.Clear();
	}

	public override bool Shuts()
	{
		CloseBox();
		return true;
	}

	/// <summary>
	/// Opens the shop (or moves the open one) on the tabs.
	/// </summary>
	public static ShopPopUp Open(int mainTabIdx, int subTabIdx = 0)
	{
		ShopPopUp ui = MainUI.ActiveUI<ShopPopUp>(UI.ShopPopup, new UIResc(PREFAB_PATH));
		if (ui != null)
			ui.SelectTab(mainTabIdx, subTabIdx);
		return ui;
	}

	public static ShopPopUp Open(ShopKind kind, int subTabIdx)
	{
		return Open((int)kind, subTabIdx);
	}

	public static ShopPopUp Open(ShopCategory category, int subTabIdx = 0)
	{
		return Open((int)category, subTabIdx);
	}

	public static ShopPopUp Open(UIShop.dgOnShopPurchase3.TYPE type, int subTabIdx)
	{
		return Open((int)type, subTabIdx);
	}

	public static ShopPopUp Open(Protocol.MARKET_MAIN_TYPE type, int subTabIdx)
	{
		return Open((int)type, subTabIdx);
	}

	public static ShopPopUp Open(TeamManage.Category category, int subTabIdx)
	{
		return Open((int)category, subTabIdx);
	}

	/// <summary>
	/// Closes the open shop; the screens that wait for it (Shop_Close) show what was bought.
	/// </summary>
	public static void CloseBox()
	{
		bool open = MainUI.IsActiveUI(UI.ShopPopup);
		MainUI.InactiveUI<ShopPopUp>(UI.ShopPopup);
		if (open)
			RefreshUI.Action(RefreshType.Shop_Close);
	}

	/// <summary>
	/// Whether the shop is open over the current scene.
	/// </summary>
	public static bool IsOpenShopBySceneType()
	{
		return Inst != null && MainUI.IsActiveUI(UI.ShopPopup);
	}

	/// <summary>
	/// The mileage changed: the open shop shows its tab again.
	/// </summary>
	public static void Refresh_Mileage()
	{
		if (Inst != null)
			Inst.SelectTab(Inst.selectMainTabIdx, Inst.selectSubTabIdx);
	}

	/// <summary>
	/// An event goods changed: the open shop shows its tab again.
	/// </summary>
	public static void Check_EventGoods(int goodsID)
	{
		Refresh_Mileage();
	}

	public static void Check_ChainGoods(int goodsID)
	{
		Refresh_Mileage();
	}

	void SelectTab(int mainTabIdx, int subTabIdx)
	{
		selectMainTabIdx = mainTabIdx;
		selectSubTabIdx = subTabIdx;
		for (int i = 0; toggle_MainTabs != null && i < toggle_MainTabs.Length; ++i)
			UIUtil.SetToggle(toggle_MainTabs[i], i == mainTabIdx);
		// The tab's goods come from the server; its answer lists them again (Shop_ReqeustList).
		Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_LIST((GoodsCategory)mainTabIdx);
		ApplyProductList();
	}

	/// <summary>
	/// A main tab tapped on shows its goods (the tab switched off, or the one shown, changes nothing).
	/// </summary>
	void OnToggle_MainTab()
	{
		int tab = System.Array.IndexOf(toggle_MainTabs, UIToggle.current);
		if (0 <= tab && UIToggle.current.value && tab != selectMainTabIdx)
			SelectTab(tab, 0);
	}

	/// <summary>
	/// Lists the goods of the open tab, in catalogue order.
	/// </summary>
	void ApplyProductList()
	{
		productList = Singleton<GoodsManager>.Inst.GetGoodsList((GoodsCategory)selectMainTabIdx);
		productList.RemoveAll(x => x.subCategory != selectSubTabIdx);

		if (uiProductList == null)
			return;
		uiProductList.RemoveAll();
		for (int i = 0; i < productList.Count; ++i)
		{
			ElementShop item = uiProductList.AddItem<ElementShop>();
			if (item == null)
				continue;
			item.name = "Goods_" + productList[i].goodsID;	// a row by its goods, as the game's lists name theirs
			item.onClick_ShopElement = OnClick_Product;
			item.ApplyElementShop(productList[i]);
		}
	}

	void OnClick_Product(GoodsData goods)
	{
		ShopProductUI ui = ShopProductUI.Open(goods);
		if (ui != null)
			ui.onClickBuy = OnClick_Buy;
	}

	/// <summary>
	/// Buys from the server; its answer refreshes the shop (Refresh_Mileage).
	/// </summary>
	void OnClick_Buy(GoodsData goods)
	{
		PurchaseManager.Purchase(goods);
		ShopProductUI.Close();
	}
}
