using UnityEngine;

/// <summary>
/// The shop pop-up over the lobby screens, opened on a main tab and a sub tab. Inst is the open
/// one (null when closed).
/// </summary>
public class ShopPopUp : UIBase
{
	public const string PREFAB_PATH = "UI/Shop/ShopPopUp";

	public static ShopPopUp Inst { get; private set; }

	public int selectMainTabIdx { get; private set; }
	public int selectSubTabIdx { get; private set; }

	[SerializeField] private UIToggle[] toggle_MainTabs;

	public override void Init()
	{
		base.Init();
		Inst = this;
	}

	public override void Clear()
	{
		if (Inst == this)
			Inst = null;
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

	public static void CloseBox()
	{
		MainUI.InactiveUI<ShopPopUp>(UI.ShopPopup);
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
		if (toggle_MainTabs != null && 0 <= mainTabIdx && mainTabIdx < toggle_MainTabs.Length)
			UIUtil.SetToggle(toggle_MainTabs[mainTabIdx], true);
	}
}
