/*
 * Describes a shop at a location: the same six fields IAPBadge holds plus the list of products on
 * sale, each parsed by IAPProduct from the productList array of the shop's JSON. Scalar fields are
 * read first, then the array is walked in order, so productList keeps the array's order.
 */
using System.Collections.Generic;
using System.Text;

namespace hive
{
    public class IAPShop
    {
		public string locationCode;
		public int	  shopId;
		public string shopType;
		public bool   badgeExist;
		public string badgeImageUrl;
		public string originalJson;
		public List<IAPProduct> productList;

		public IAPShop()
		{
		}

		public IAPShop(string locationCode, int shopId, string shopType, bool badgeExist, string badgeImageUrl, string originalJson, List<IAPProduct> productList)
		{
			this.locationCode = locationCode;
			this.shopId = shopId;
			this.shopType = shopType;
			this.badgeExist = badgeExist;
			this.badgeImageUrl = badgeImageUrl;
			this.originalJson = originalJson;
			this.productList = productList;
		}

		public IAPShop(JSONObject resJsonParam)
		{
			if (resJsonParam == null || resJsonParam.Count <= 0) {
				return;
			}
			resJsonParam.GetField(ref locationCode,   "locationCode",   null);
			resJsonParam.GetField(ref shopId,         "shopId",         null);
			resJsonParam.GetField(ref shopType,       "shopType",       null);
			resJsonParam.GetField(ref badgeExist,     "badgeExist",     null);
			resJsonParam.GetField(ref badgeImageUrl,  "badgeImageUrl",  null);
			resJsonParam.GetField(ref originalJson,   "originalJson",   null);
			
			// The list is built locally and assigned at the end, so after a non-empty parse
			// productList is never null. A missing productList key or a non-array value such as an
			// object yields an empty list, while an array of two objects yields two products.
			List<IAPProduct> _productList = new List<IAPProduct>();
			JSONObject _productListJson = resJsonParam.GetField("productList");
			if (_productListJson != null && _productListJson.IsArray) {
				List<JSONObject> jsonObjectList = _productListJson.list;
				foreach (JSONObject json in jsonObjectList) {
					IAPProduct product = new IAPProduct(json);
					_productList.Add(product);
				}
			}
			productList = _productList;
		}
		
		/// <summary>
		/// Prints only the scalar fields and leaves out the products; call toString on each element
		/// of productList to see those.
		/// </summary>
		public string toString() {
			StringBuilder strBuilder = new StringBuilder();
			strBuilder.Append(" --- IAPShop ---\nlocationCode = "); strBuilder.Append(locationCode);
			strBuilder.Append("\nshopId = "); strBuilder.Append(shopId);
			strBuilder.Append("\nshopType = "); strBuilder.Append(shopType);
			strBuilder.Append("\nbadgeExist = "); strBuilder.Append(badgeExist);
			strBuilder.Append("\nbadgeImageUrl = "); strBuilder.Append(badgeImageUrl);
			strBuilder.Append("\noriginalJson = "); strBuilder.Append(originalJson);
			strBuilder.Append("\n --- IAPShop ---");
			
			return strBuilder.ToString();
		}
    }
}
