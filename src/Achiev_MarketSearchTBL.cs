/*
 * Loads a three-column table of named minimum and maximum integer pairs into a list when
 * Initialize runs, and answers lookups by name through the static GetData. GetData goes through
 * the singleton instance to the private linear search TryGetData, so Initialize must have loaded
 * the rows first. Destroy empties the list, and later lookups then fail and log an error.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class MarketSearchData
{
	public string	kindName	;
	public int		minRange	;
	public int		maxRange	;
}

//==================================================
// Informer
//==================================================
public class MarketSearchTBL : Singleton<MarketSearchTBL>, ITable
{
	/// <summary>
	/// Rows are kept in file order. Nothing stops two rows from sharing a kindName, and lookups
	/// then only ever see the first.
	/// </summary>
	List<MarketSearchData>	lstData;

	//--------------------------------------------------
	//
	//--------------------------------------------------
	public MarketSearchTBL()
	{
		lstData = new List<MarketSearchData>();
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
		return LoadData("Tables", "MarketSearchTBL.bytes");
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
		string[]			arrStrBuffer	;
		MarketSearchData	data			;
		int					nIndex			;

		//----------
		TableReader	reader = new TableReader();

		// If the file cannot be opened, false is returned and the list is left as it was.
		if (reader.Open(path, file, false) == false)
			return false;

		while (reader.ReadLine(out arrStrBuffer) == true)
		{
			data = new MarketSearchData();
			nIndex = 0;

			// Columns are read by position: kindName, then minRange, then maxRange. A non-numeric
			// range throws from int.Parse and stops loading, with earlier rows already added.
			data.kindName = arrStrBuffer[nIndex++];
			data.minRange = int.Parse(arrStrBuffer[nIndex++]);
			data.maxRange = int.Parse(arrStrBuffer[nIndex++]);

			lstData.Add(data);
		}

		reader.Close();
		return true; 
	}

	//--------------------------------------------------
	//
	//--------------------------------------------------
	bool TryGetData(string name, out MarketSearchData data)
	{
		for (int i = 0; i < lstData.Count; i++)
		{
			// String == compares ordinal, case-sensitive values, so "Sword" and "sword" are
			// different keys.
			if (lstData[i].kindName == name)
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
	public static MarketSearchData GetData(string kindName)
	{
		MarketSearchData data = null;

		if (Inst.TryGetData(kindName, out data) == false)
		{
			// A missing name is logged with the table's ToString text, which includes its row
			// count, and null is returned, so callers must check for null.
			Debug.LogErrorFormat("TBL<{0}> Invalid key<{1}>", Inst, kindName);
			return null;
		}

		return data;
	}
}
