/*
 * Describes one purchasable product: game and market product ids, currency, a numeric price and a
 * separate display price string, plus a block of obsolete fields for titles, descriptions, image
 * URLs, sales window, product type and series info. An instance is built from arguments or from a
 * JSONObject whose keys match the field names. IAPShop builds one per productList entry and
 * IAPReceipt builds one from its product key. A nested seriesInfo object, when present, is handed
 * to IAPSeriesInfo, and toString dumps every field as labelled lines.
 */
using System.Text;

namespace hive
{
	public class IAPProduct
	{
		public string gamePid;
		public string marketPid;
		public string currency;
		/// <summary>
		/// price is numeric while displayPrice is a separate string, and nothing here computes one
		/// from the other, so both must be kept in step by whoever fills them.
		/// </summary>
		public double price;
		public string displayPrice;
		[System.ObsoleteAttribute("Deprecated")]
		public string title;
		[System.ObsoleteAttribute("Deprecated")]
		public string productDescription;
		[System.ObsoleteAttribute("Deprecated")]
		public string productImageUrl;
		[System.ObsoleteAttribute("Deprecated")]
		public string badgeImageUrl;
		[System.ObsoleteAttribute("Deprecated")]
		public string titleLandscapeImageUrl;
		[System.ObsoleteAttribute("Deprecated")]
		public string titlePortraitImageUrl;
		[System.ObsoleteAttribute("Deprecated")]
		public string descLandscapeImageUrl;
		[System.ObsoleteAttribute("Deprecated")]
		public string descPortraitImageUrl;
		[System.ObsoleteAttribute("Deprecated")]
		public long salesStartUTC;			// Have to use Timezone UTC zero
		[System.ObsoleteAttribute("Deprecated")]
		public long salesExpireUTC;			// Have to use Timezone UTC zero
		[System.ObsoleteAttribute("Deprecated")]
		public string productType;
		[System.ObsoleteAttribute("Deprecated")]
		public IAPSeriesInfo seriesInfo;
		public string originalJson;
		
		public IAPProduct()
		{
		}

		/// <summary>
		/// Arguments are positional in field order and the obsolete ones must still be passed, for
		/// example null strings and 0 timestamps when unused.
		/// </summary>
		public IAPProduct(string gamePid, string marketPid, string currency, double price, string displayPrice, string title, string productDescription, string productImageUrl, string badgeImageUrl, string titleLandscapeImageUrl, string titlePortraitImageUrl, string descLandscapeImageUrl, string descPortraitImageUrl, long salesStartUTC, long salesExpireUTC, string productType, IAPSeriesInfo seriesInfo, string originalJson)
		{
			this.gamePid				= gamePid;
			this.marketPid				= marketPid;
			this.currency				= currency;
			this.price					= price;
			this.displayPrice			= displayPrice;
			this.title					= title;
			this.productDescription		= productDescription;
			this.productImageUrl		= productImageUrl;
			this.badgeImageUrl			= badgeImageUrl;
			this.titleLandscapeImageUrl	= titleLandscapeImageUrl;
			this.titlePortraitImageUrl	= titlePortraitImageUrl;
			this.descLandscapeImageUrl	= descLandscapeImageUrl;
			this.descPortraitImageUrl	= descPortraitImageUrl;
			this.salesStartUTC			= salesStartUTC;
			this.salesExpireUTC			= salesExpireUTC;
			this.productType			= productType;
			this.seriesInfo				= seriesInfo;
			this.originalJson			= originalJson;
		}

		public IAPProduct(JSONObject resJsonParam)
		{
			// Null or empty input leaves all fields at their defaults, with price 0 and seriesInfo
			// null. IAPReceipt depends on this when its product key is missing, because it still
			// gets a non-null product back.
			if (resJsonParam == null || resJsonParam.Count <= 0) {
				return;
			}
			resJsonParam.GetField(ref gamePid,    "gamePid",    null);
			resJsonParam.GetField(ref marketPid,  "marketPid",  null);
			resJsonParam.GetField(ref currency,   "currency",   null);
			resJsonParam.GetField(ref price,      "price",      null);
			resJsonParam.GetField(ref displayPrice,  "displayPrice",  null);
			
			// seriesInfo is an object rather than a scalar, so it is fetched as a JSONObject and
			// parsed by IAPSeriesInfo. When the lookup returns null, seriesInfo stays null rather
			// than becoming an empty instance.
			JSONObject seriesInfoJson = resJsonParam.GetField("seriesInfo");
				
			if (seriesInfoJson != null) {
				var seriesinfo = new IAPSeriesInfo(seriesInfoJson);
				seriesInfo = seriesinfo;
			}
	
			resJsonParam.GetField(ref title,				"title",				null);
			resJsonParam.GetField(ref productDescription,	"productDescription",	null);
			resJsonParam.GetField(ref productImageUrl,		"productImageUrl",		null);
			resJsonParam.GetField(ref badgeImageUrl,		"badgeImageUrl",		null);
			resJsonParam.GetField(ref titleLandscapeImageUrl,	"titleLandscapeImageUrl",	null);
			resJsonParam.GetField(ref titlePortraitImageUrl,	"titlePortraitImageUrl",	null);
			resJsonParam.GetField(ref descLandscapeImageUrl,	"descLandscapeImageUrl",	null);
			resJsonParam.GetField(ref descPortraitImageUrl,		"descPortraitImageUrl",		null);
			resJsonParam.GetField(ref salesStartUTC,			"salesStartUTC",		null);
			resJsonParam.GetField(ref salesExpireUTC,			"salesExpireUTC",		null);
			resJsonParam.GetField(ref productType,	"productType",	null);
			resJsonParam.GetField(ref originalJson, "originalJson", null);
		}
		
		/// <summary>
		/// The lower-case name means Object.ToString is not overridden, so only explicit calls
		/// produce this dump.
		/// </summary>
		public string toString() {
			StringBuilder strBuilder = new StringBuilder();
			strBuilder.Append(" --- IAPProduct ---");
			strBuilder.Append("\ngamePid = ");	strBuilder.Append(gamePid);
			strBuilder.Append("\nmarketPid = ");	strBuilder.Append(marketPid);
			strBuilder.Append("\ncurrency = ");	strBuilder.Append(currency);
			// price goes through StringBuilder.Append(double), so its text follows the current
			// culture; 1.99 may print as 1,99.
			strBuilder.Append("\nprice = ");		strBuilder.Append(price);
			strBuilder.Append("\ndisplayPrice = ");	strBuilder.Append(displayPrice);
			strBuilder.Append("\ntitle = ");		strBuilder.Append(title);
			strBuilder.Append("\nproductDescription = ");		strBuilder.Append(productDescription);
			strBuilder.Append("\nproductImageUrl = ");	strBuilder.Append(productImageUrl);
			strBuilder.Append("\nbadgeImageUrl = ");	strBuilder.Append(badgeImageUrl);
			strBuilder.Append("\ntitleLandscapeImageUrl = ");	strBuilder.Append(titleLandscapeImageUrl);
			strBuilder.Append("\ntitlePortraitImageUrl = ");	strBuilder.Append(titlePortraitImageUrl);
			strBuilder.Append("\ndescLandscapeImageUrl = ");	strBuilder.Append(descLandscapeImageUrl);
			strBuilder.Append("\ndescPortraitImageUrl = ");	strBuilder.Append(descPortraitImageUrl);
			strBuilder.Append("\nsalesStartUTC = ");	strBuilder.Append(salesStartUTC);
			strBuilder.Append("\nsalesExpireUTC = ");	strBuilder.Append(salesExpireUTC);
			strBuilder.Append("\nproductType = ");	strBuilder.Append(productType);
			strBuilder.Append("\nseriesInfo = ");	strBuilder.Append(seriesInfo);
			strBuilder.Append("\noriginalJson = ");	strBuilder.Append(originalJson);
			strBuilder.Append("\n --- IAPProduct ---");
			
			return strBuilder.ToString();
		}
	}
}
