/*
 * Holds a product's series position as a sequence number, total count and purchase status code,
 * plus raw JSON. The data is read from the seriesInfo object of a product's JSON or set directly,
 * and can be rendered as a labelled dump for logs. The whole class is marked obsolete, as is
 * IAPProduct.seriesInfo.
 */
using System.Text;

namespace hive
{
	[System.ObsoleteAttribute("Deprecated")]
	public class IAPSeriesInfo
	{
		public int seriesSeq;
		public int seriesTotalCount;
		public int seriesPurchaseStatus;
		public string originalJson;
		
		public IAPSeriesInfo()
		{
		}

		public IAPSeriesInfo(int seriesSeq, int seriesTotalCount, int seriesPurchaseStatus, string originalJson)
		{
			this.seriesSeq = seriesSeq;
			this.seriesTotalCount = seriesTotalCount;
			this.seriesPurchaseStatus = seriesPurchaseStatus;
			this.originalJson = originalJson;
		}

		public IAPSeriesInfo(JSONObject resJsonParam)
		{
			// For null or empty input all three ints stay 0 and originalJson stays null, so a
			// seriesTotalCount of 0 cannot tell a missing block from a real zero.
			if (resJsonParam == null || resJsonParam.Count <= 0) {
				return;
			}
			resJsonParam.GetField(ref seriesSeq,				"seriesSeq",				null);
			resJsonParam.GetField(ref seriesTotalCount,			"seriesTotalCount",			null);
			resJsonParam.GetField(ref seriesPurchaseStatus,		"seriesPurchaseStatus",		null);
			resJsonParam.GetField(ref originalJson,				"originalJson",				null);
		}
		
		public string toString() {
			StringBuilder strBuilder = new StringBuilder();
			strBuilder.Append(" --- IAPSeriesInfo ---\nseriesSeq = ");	strBuilder.Append(seriesSeq);
			strBuilder.Append("\nseriesTotalCount = ");		strBuilder.Append(seriesTotalCount);
			strBuilder.Append("\nseriesPurchaseStatus = ");	strBuilder.Append(seriesPurchaseStatus);
			strBuilder.Append("\noriginalJson = ");	strBuilder.Append(originalJson);
			strBuilder.Append("\n --- IAPSeriesInfo ---");
			
			return strBuilder.ToString();
		}
	}
}
