using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The diamond recharge box: the goods that are bought directly (charged), in catalogue order.
/// </summary>
public class RechargeCashBoxUI : UIBase
{
	List<GoodsData> goodsList = new List<GoodsData>();

	public static void Open()
	{
		WaitingUI.Active(true);
		Singleton<GoodsManager>.Inst.ShopOpen(OnOpen, OpenFail);
	}

	private static void OnOpen(int mainCategory, int subCategory)
	{
		WaitingUI.Active(false);

		var ui = MainUI.ActiveUI<RechargeCashBoxUI>(UI.RechargeCashBoxUI, new UIResc("Shop/RechargeCashBoxUI"), true, false);
		if (null != ui)
			ui.Apply();
	}

	private static void OpenFail()
	{
		WaitingUI.Active(false);
	}

	/// <summary>
	/// Reads the goods again after the catalogue changed (a purchase, a new list from the server).
	/// </summary>
	public static void RefreshList()
	{
		var ui = MainUI.GetUI<RechargeCashBoxUI>(UI.RechargeCashBoxUI);
		if (null != ui)
			ui.Apply();
	}

	void Apply()
	{
		goodsList.Clear();
		foreach (GoodsCategory category in System.Enum.GetValues(typeof(GoodsCategory)))
		{
			foreach (GoodsData goods in Singleton<GoodsManager>.Inst.GetGoodsList(category))
			{
				if (goods.btBuyMethod == (byte)GoodsBuyMethod.Directly)
					goodsList.Add(goods);
			}
		}
	}
}
