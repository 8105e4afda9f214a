/*
 * Loads rows of an index, year, month and day into a list and finds the row for a given year and
 * month. The static GetData goes through the singleton instance to the private TryGetData scan, so
 * Initialize must have filled the list first, and Destroy clears it. A lookup that matches nothing
 * logs an error and yields null.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class MileageResetData
{
	public int nIndex;
	public int nYear;
	public int nMonth;
	public int nDay;
}

//==================================================
// Informer
//==================================================
public class MileageResetTBL : Singleton<MileageResetTBL>, ITable
{
	/// <summary>
	/// Rows are kept in file order. When two rows share a year and month, only the first is ever
	/// returned.
	/// </summary>
	List<MileageResetData> lstData;

	//--------------------------------------------------
	//
	//--------------------------------------------------
	public MileageResetTBL()
	{
		lstData = new List<MileageResetData>();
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
		return LoadData("Tables", "MileageResetTBL.bytes");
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
		string[]			arrStrBuffer;
		MileageResetData	data;
		int					nIndex		;

		//----------
		TableReader	reader = new TableReader();

		if (reader.Open(path, file, false) == false)
			return false;

		while (reader.ReadLine(out arrStrBuffer) == true)
		{
			data = new MileageResetData();
			nIndex = 0;

			// There are four integer columns in fixed order: index, year, month, day. Any
			// non-numeric or missing column throws and ends loading, with earlier rows kept.
			data.nIndex	= int.Parse(arrStrBuffer[nIndex++]);
			data.nYear	= int.Parse(arrStrBuffer[nIndex++]);
			data.nMonth	= int.Parse(arrStrBuffer[nIndex++]);
			data.nDay	= int.Parse(arrStrBuffer[nIndex++]);

			lstData.Add(data);
		}

		reader.Close();
		return true; 
	}

	//--------------------------------------------------
	//
	//--------------------------------------------------
	bool TryGetData(
		  int					nYear
		, int					nMonth
		, out MileageResetData	data)
	{
		// Only year and month are compared, and nDay and nIndex play no part in the match. A query
		// for year Y and month M therefore hits the first row with those two values, whatever its
		// day.
		for (int i = 0; i < lstData.Count; i++)
		{
			if (lstData[i].nYear != nYear)
				continue;

			if (lstData[i].nMonth != nMonth)
				continue;

			data = lstData[i];
			return true;
		}

		data = null;
		return false;
	}

	//--------------------------------------------------
	//
	//--------------------------------------------------
	public static MileageResetData GetData(
		  int	nYear
		, int	nMonth)
	{
		MileageResetData data = null;

		if (Inst.TryGetData(nYear, nMonth, out data) == false)
		{
			// Both parts of the failed key are written to the log.
			Debug.LogErrorFormat("TBL<{0}> Invalid date<{1}><{2}>", Inst, nYear, nMonth);
			return null;
		}

		return data;
	}
}
