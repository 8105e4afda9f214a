/// <summary>
/// Where a purchase was made, as the shop purchase answer sends it back: the shop, the mission
/// package shop or the mail sale.
/// </summary>
public enum G_PurchasePlaceID
{
	eShop,
	eMissPackShop,
	eShopPostSale,
}
