/*
 * Holds one shop's badge data as set directly or read key by key from a JSONObject: location code,
 * shop id and type, whether a badge exists, its image URL and the raw JSON. It can also render
 * that data as a labelled multi-line string for logs. The class is marked obsolete, and IAPShop
 * carries the same six fields plus a product list.
 */
using System.Text;

namespace hive
{
	[System.ObsoleteAttribute("Deprecated")]
	public class IAPBadge
	{
		public string locationCode;
		public int	  shopId;
		public string shopType;
		public bool   badgeExist;
		public string badgeImageUrl;
		public string originalJson;

		public IAPBadge()
		{
		}

		public IAPBadge(string locationCode, int shopId, string shopType, bool badgeExist, string badgeImageUrl, string originalJson)
		{
			this.locationCode = locationCode;
			this.shopId = shopId;
			this.shopType = shopType;
			this.badgeExist = badgeExist;
			this.badgeImageUrl = badgeImageUrl;
			this.originalJson = originalJson;
		}

		public IAPBadge(JSONObject resJsonParam)
		{
			// A null or empty object leaves every field at its default: null strings, shopId 0 and
			// badgeExist false.
			if (resJsonParam == null || resJsonParam.Count <= 0) {
				return;
			}
			resJsonParam.GetField(ref locationCode,  "locationCode",     null);
			resJsonParam.GetField(ref shopId,        "shopId",           null);
			resJsonParam.GetField(ref shopType,      "shopType",         null);
			resJsonParam.GetField(ref badgeExist,    "badgeExist",       null);
			resJsonParam.GetField(ref badgeImageUrl, "badgeImageUrl",    null);
			resJsonParam.GetField(ref originalJson,  "originalJson",     null);
		}
		
		/// <summary>
		/// The lower-case name means this does not override Object.ToString, so string formatting
		/// never calls it and callers must call it explicitly.
		/// </summary>
		public string toString() {
			StringBuilder strBuilder = new StringBuilder();
			strBuilder.Append(" --- IAPBadge ---\nlocationCode = "); strBuilder.Append(locationCode);
			strBuilder.Append("\nshopId = "); strBuilder.Append(shopId);
			strBuilder.Append("\nshopType = "); strBuilder.Append(shopType);
			strBuilder.Append("\nbadgeExist = "); strBuilder.Append(badgeExist);
			strBuilder.Append("\nbadgeImageUrl = "); strBuilder.Append(badgeImageUrl);
			strBuilder.Append("\noriginalJson = "); strBuilder.Append(originalJson);
			strBuilder.Append("\n --- IAPBadge ---");
			
			return strBuilder.ToString();
		}
	}
}
