/*
 * Loads inclusive price bands, each with a min, a max and a unit, into a list, and maps a price to
 * the unit of the band that contains it. GetPriceUnit goes through the singleton instance to the
 * private TryGetData scan, so Initialize must have loaded the bands first, and Destroy clears
 * them.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

//==================================================
// Informer
//==================================================
public class MarketSalePriceRangeTBL : Singleton<MarketSalePriceRangeTBL>, ITable
{
	/// <summary>
	/// Bands are checked in file order, so where two bands overlap the earlier one wins.
	/// </summary>
	List<MarketSalePriceRangeData>	lstData;

	//--------------------------------------------------
	//
	//--------------------------------------------------
	public MarketSalePriceRangeTBL()
	{
		lstData = new List<MarketSalePriceRangeData>();
	}

	//--------------------------------------------------
	//
	//--------------------------------------------------
	public override string ToString()
	{
		return string.Format("{0} Count<{1}>", GetType().Name, lstData.Count);
	}

	//--------------------------------------------------
	//
	//--------------------------------------------------
	public bool Initialize()
	{
		return LoadData("Tables", "MarketSalePriceRangeTBL.bytes");
	}

	//--------------------------------------------------
	//
	//--------------------------------------------------
	public void Destroy()
	{
		lstData.Clear();
	}

	//--------------------------------------------------
	//
	//--------------------------------------------------
	bool LoadData(string path, string file)
	{
		string[]					arrStrBuffer;

		MarketSalePriceRangeData	data;

		int							nIndex;

		//----------
		TableReader	reader = new TableReader();

		if (reader.Open(path, file, false) == false)
			return false;

		while (reader.ReadLine(out arrStrBuffer) == true)
		{
			data = new MarketSalePriceRangeData();
			nIndex = 0;

			// Bounds are parsed as 64-bit integers and the unit as a 32-bit integer.
			data.min = Int64.Parse(arrStrBuffer[nIndex++]);
			data.max = Int64.Parse(arrStrBuffer[nIndex++]);
			data.unit= Int32.Parse(arrStrBuffer[nIndex++]);

			lstData.Add(data);
		}

		reader.Close();
		return true;
	}

	//--------------------------------------------------
	//
	//--------------------------------------------------
	bool TryGetData(Int64 price, out MarketSalePriceRangeData data)
	{
		for (int i = 0; i < lstData.Count; i++)
		{
			// Both ends are inclusive. With bands 0–999 and 1000–9999, a price of 999 falls in the
			// first band and 1000 in the second.
			if (lstData[i].min <= price && price <= lstData[i].max)
			{
				data = lstData[i];
				return true;
			}
		}

		data = null;
		return false;
	}

	//--------------------------------------------------
	//
	//--------------------------------------------------
	public static int GetPriceUnit(Int64 price)
	{
		MarketSalePriceRangeData data = null;

		if (Inst.TryGetData(price, out data) == false)
		{
			Debug.LogErrorFormat("TBL<{0}> Invalid price<{1}>", Inst, price);
			// A price in no band, which includes every price when no bands are loaded, is logged
			// and gets 100 instead of a failure value.
			return 100;
		}

		return data.unit;
	}
}
