/*
 * Loads a table of price bands per player kind and answers charge-price lookups from it.
 * Initialize reads each row into a list through TableReader and Destroy empties it. The static
 * GetChargePrice searches the shared singleton list for the first band that holds a price.
 * Initialize must run first, or every lookup misses and returns zero.
 */
using System.Collections.Generic;
using UnityEngine;

internal class MarketCommonPriceData
{
	public int playerKind;

	public long minPrice;

	public long maxPrice;

	public long chargePrice;
}

public class MarketCommonPriceTBL : Singleton<MarketCommonPriceTBL>, ITable
{
	private List<MarketCommonPriceData> lstData;

	public MarketCommonPriceTBL()
	{
		lstData = new List<MarketCommonPriceData>();
	}

	public override string ToString()
	{
		return string.Format(Module1.ke<string>(3563687841u), lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData(Module1.kg<string>(2944297942u), Module1.kf<string>(3492839105u));
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	/// <summary>
	/// Returns false only when the file cannot be opened. A row with too few columns or a
	/// non-numeric field throws out of the loop. Columns are read as kind, min, max, charge.
	/// </summary>
	private bool LoadData(string path, string file)
	{
		TableReader tableReader = new TableReader();
		if (!tableReader.Open(path, file, false))
		{
			return false;
		}
		string[] columns;
		while (tableReader.ReadLine(out columns))
		{
			MarketCommonPriceData marketCommonPriceData = new MarketCommonPriceData();
			int index = 0;
			marketCommonPriceData.playerKind = int.Parse(columns[index++]);
			marketCommonPriceData.minPrice = long.Parse(columns[index++]);
			marketCommonPriceData.maxPrice = long.Parse(columns[index++]);
			marketCommonPriceData.chargePrice = long.Parse(columns[index++]);
			lstData.Add(marketCommonPriceData);
		}
		tableReader.Close();
		return true;
	}

	private bool TryGetData(int playerKind, long price, out MarketCommonPriceData data)
	{
		data = null;
		for (int i = 0; i < lstData.Count; i++)
		{
			// Both bounds are inclusive and the first matching row wins, so with overlapping bands
			// the earlier row in the file decides; a band of 100 to 500 accepts a price of exactly
			// 500.
			if (lstData[i].playerKind == playerKind && lstData[i].minPrice <= price && price <= lstData[i].maxPrice)
			{
				data = lstData[i];
				return true;
			}
		}
		return false;
	}

	public static long GetChargePrice(int playerKind, long price)
	{
		MarketCommonPriceData data = null;
		if (Singleton<MarketCommonPriceTBL>.Inst.TryGetData(playerKind, price, out data))
		{
			return data.chargePrice;
		}
		Debug.LogErrorFormat(Module1.kf<string>(187495793u), new object[3] { Singleton<MarketCommonPriceTBL>.Inst.ToString(), playerKind, price });
		// With no matching band, the error is logged with the table summary, kind and price, and
		// zero is returned.
		return 0L;
	}
}
