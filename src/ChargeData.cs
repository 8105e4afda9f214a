/// <summary>
/// Holds one charge product's fields, with both bonus arrays allocated at three slots. GetUseMoney
/// returns UseMoney reformatted only when currencyType is "KRW" and the text parses as a number.
/// </summary>
public class ChargeData
{
	public string szProductID;
	public ChargeType eChargeType;
	public string szName;
	public string UseMoney;
	public string OriginalMoney;
	public int nChargeMoney;
	public int nBonusMoney;
	public int[] nBonusItem;
	public int[] nBonusItem_Value;
	public string szCommon_Icon;
	public byte btTag;
	public int nLinkID;
	public string currencyType;
	public byte btMarketType;
	public string szItemID;
	public int nUseCheck;

	public ChargeData()
	{
		this.nBonusItem = new int[3];
		this.nBonusItem_Value = new int[3];
	}

	public string GetUseMoney()
	{
		string text = string.Copy(this.UseMoney);
		if (!string.IsNullOrEmpty(this.currencyType))
		{
			double price = 0.0;
			if (double.TryParse(this.UseMoney, out price))
			{
				// Example: "1000" with "KRW" scales to about 1100.0, and "#,0" rounds and groups
				// it to "1,100". Any other non-empty currency code, or text that does not parse,
				// returns UseMoney unchanged.
				double scaledPrice = price * 1.1;
				if (this.currencyType.Equals("KRW"))
				{
					text = string.Format("{0:#,0}", scaledPrice);
				}
			}
		}
		return text;
	}
}
