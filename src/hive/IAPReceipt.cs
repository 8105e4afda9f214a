/*
 * Pairs a purchased IAPProduct with its transaction id, additional info and raw JSON. It is built
 * from arguments or from a JSONObject whose product key is parsed by IAPProduct, and toString
 * nests the product's dump inside its own.
 */
using System.Text;

namespace hive
{
	public class IAPReceipt
	{
		public IAPProduct product;
		public string iapTransactionId;
		public string additionalInfo;
		public string originalJson;

		public IAPReceipt()
		{
		}

		public IAPReceipt(IAPProduct product, string iapTransactionId, string additionalInfo, string originalJson)
		{
			this.product = product;
			this.iapTransactionId = iapTransactionId;
			this.additionalInfo = additionalInfo;
			this.originalJson = originalJson;
		}

		public IAPReceipt(JSONObject resJsonParam)
		{
			if (resJsonParam == null || resJsonParam.Count <= 0) {
				return;
			}
			var productJson = resJsonParam.GetField("product");
			
			// This runs even when the product key is missing, because IAPProduct accepts null and
			// returns an instance with default fields. As a result, product is never null after a
			// non-empty parse.
			product = new IAPProduct(productJson);
			resJsonParam.GetField(ref iapTransactionId,  "iapTransactionId",  null);
			resJsonParam.GetField(ref additionalInfo,    "additionalInfo",    null);
			resJsonParam.GetField(ref originalJson,      "originalJson",      null);
		}
		
		public string toString() {
			StringBuilder strBuilder = new StringBuilder();
			strBuilder.Append(" --- IAPReceipt ---\nproduct = "); strBuilder.Append(product.toString());
			strBuilder.Append("\niapTransactionId = "); strBuilder.Append(iapTransactionId);
			strBuilder.Append("\nadditionalInfo = "); strBuilder.Append(additionalInfo);
			strBuilder.Append("\n --- IAPReceipt ---");
			
			return strBuilder.ToString();
		}
	}
}
