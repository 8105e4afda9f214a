// Stand-in for the platform SDK's billing (IAP). Nothing is ever paid here: a purchase answers NOT_PAID
// and a restore finds no receipts. Only a test's own call to SetPaidForTest lets one purchase succeed.
// The market's product list is what the game registered with the market: its Charge table's rows.
using System.Collections.Generic;
using System.Globalization;

namespace hive
{
	public static class IAP
	{
		public delegate void onIAPInitialize(ResultAPI result);
		public delegate void onIAPPurchase(ResultAPI result, IAPReceipt receipt);
		public delegate void onIAPRestore(ResultAPI result, List<IAPReceipt> receiptList);
		public delegate void onIAPProductInfo(ResultAPI result, List<IAPProduct> productInfoList);

		static readonly List<string> paidForTest = new List<string>();
		static int transactionCount;

		public static void initialize(onIAPInitialize listener)
		{
			if (listener != null)
				listener(ResultAPI.Success());
		}

		public static void purchase(string gamePid, string additionalInfo, onIAPPurchase listener)
		{
			if (listener == null)
				return;
			if (paidForTest.Remove(gamePid))
			{
				IAPProduct product = new IAPProduct();
				product.gamePid = gamePid;
				listener(ResultAPI.Success(), new IAPReceipt(product, "test-" + (++transactionCount), additionalInfo, null));
			}
			else
			{
				listener(new ResultAPI(ResultAPI.ErrorCode.NOT_PAID, "not paid"), null);
			}
		}

		/// <summary>
		/// The game's market's products, each at the price and currency its Charge table row gives.
		/// </summary>
		public static void getProductInfo(onIAPProductInfo listener)
		{
			if (listener == null)
				return;
			List<IAPProduct> productList = new List<IAPProduct>();
			foreach (NewChargeData charge in ChargeTBL.GetList(AppConfig.goodsMarket))
			{
				IAPProduct product = new IAPProduct();
				product.gamePid = charge.itemID;
				product.marketPid = charge.productID;
				product.currency = charge.getCurrencyCd();
				product.price = double.Parse(charge.useMoney, CultureInfo.InvariantCulture);
				product.displayPrice = charge.getCurrencySymbol() + charge.useMoney;
				productList.Add(product);
			}
			listener(ResultAPI.Success(), productList);
		}

		public static void restore(onIAPRestore listener)
		{
			if (listener != null)
				listener(ResultAPI.Success(), new List<IAPReceipt>());
		}

		/// <summary>
		/// For tests only: the next purchase of gamePid succeeds once. No setting, command or start
		/// path calls this.
		/// </summary>
		public static void SetPaidForTest(string gamePid)
		{
			paidForTest.Add(gamePid);
		}
	}
}
