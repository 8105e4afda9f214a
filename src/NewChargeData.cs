/*
 * Describes one charge product and formats its price for display. market 2 gives "₩" and KRW, and
 * any other market gives "$" and USD.
 */
using UnityEngine;

public class NewChargeData
{
	public int UID;
	public int market;
	public string productID;
	public string itemID;
	public byte chargeType;
	public string useMoney;
	public string realPrice;

	public string getCurrencyCd()
	{
		return this.market == 2 ? "KRW" : "USD";
	}

	public string getCurrencySymbol()
	{
		return this.market == 2 ? "₩" : "$";
	}

	public string getAmount()
	{
		// Markets 2 and 3 parse useMoney as an int and group thousands, so "12000" becomes
		// "12,000". Market 3 therefore shows "$12,000". Other markets return the raw text.
		if (this.market == 2)
		{
			return string.Format("{0:#,#0}", int.Parse(useMoney));
		}
		else if (this.market == 3)
		{
			return string.Format("{0:#,#0}", int.Parse(useMoney));
		}
		else
		{
			return useMoney;
		}
	}

	public string getDispAmount()
	{
		return string.Format("{0}{1}", getCurrencySymbol(), getAmount());
	}
}
