using UnityEngine;

/// <summary>
/// Buys a shop product. A product paid in the game's goods is bought from the server, which takes
/// the price from the account and refuses when it is short. A real-money product is first made
/// known to the server (R_IAP_INIT) and then paid through the store; only a paid store result is
/// given to the server to verify.
/// </summary>
public static class PurchaseManager
{
	public static void Purchase(GoodsData goods)
	{
		if (goods == null)
			return;

		if (goods.buyMethod == GoodsBuyMethod.Directly)
		{
			NewChargeData chargeData = ChargeTBL.GetData(goods.chargeID, AppConfig.goodsMarket);
			if (chargeData == null)
			{
				Debug.LogErrorFormat("[PurchaseManager] no charge data {0} for goods {1}", goods.chargeID, goods.goodsID);
				return;
			}

			Singleton<DataGlobalProtocol>.Inst.OnSend_R_Init(Singleton<ServiceModule>.Inst.GetPID(), chargeData.productID, chargeData.itemID);
			return;
		}

		Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_BUY(goods.goodsID, goods.selSlotIndex, GetOption(goods));
	}

	/// <summary>
	/// The options picked for a selectable product, one byte each; null when none was picked.
	/// </summary>
	static byte[] GetOption(GoodsData goods)
	{
		bool picked = false;
		byte[] option = new byte[goods.selOption.Length];
		for (int i = 0; i < goods.selOption.Length; i++)
		{
			option[i] = (byte)goods.selOption[i];
			if (goods.selOption[i] != 0)
				picked = true;
		}
		return picked ? option : null;
	}
}
