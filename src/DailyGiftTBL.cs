/*
 * Reads gift rows from a table file and groups them into one DailyGiftList per month, held in a
 * dictionary keyed by month. LoadData parses each row and hands it to AddData, which keeps the
 * current month's list across rows, so consecutive rows of the same month skip the dictionary
 * lookup. GetDataList serves a month's list from the singleton instance and logs an error when the
 * month is absent.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class DailyGiftTBL : Singleton<DailyGiftTBL>, ITable
{
	Dictionary<int, DailyGiftList> dicData;

	public DailyGiftTBL()
	{
		dicData = new Dictionary<int, DailyGiftList>();
	}

	public override string ToString()
	{
		return string.Format(Module1.kf<string>(1861286682u), dicData.Count);
	}	

	public bool Initialize()
	{
		return LoadData(Module1.kf<string>(893929039u), Module1.kg<string>(3240972203u));
	}	

	public void Destroy()
	{
		dicData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if( reader.Open(path, file, false) == false )
			return false;

		
		// Carried across rows through the ref parameters of AddData. The -1 only seeds it, because
		// the null list forces a lookup on the first row.
		int lstKey = -1;
		DailyGiftList lstData = null;
		string[] list;
		while( reader.ReadLine(out list) )
		{
			DailyGiftData data = new DailyGiftData();
			
			int i=0;
			data.nMonth = int.Parse(list[i++]);
			data.nDay	= int.Parse(list[i++]);

			data.nItemUID	= int.Parse(list[i++]);
			data.nItemValue = int.Parse(list[i++]);

			data.nBonusItemUID	= int.Parse(list[i++]);
			data.nBonusItemValue= int.Parse(list[i++]);

			AddData( data, ref lstKey, ref lstData );
		}

		reader.Close();
		return true;
	}

	void AddData( DailyGiftData data, ref int lstKey, ref DailyGiftList lstData )
	{
		if( lstData == null )
		{
			lstKey = data.nMonth;
			// A month that reappears after other months reuses its existing list instead of adding
			// a duplicate key.
			if( dicData.TryGetValue(lstKey, out lstData) == false)
			{
				dicData.Add(lstKey, lstData = new DailyGiftList(lstKey));
			}
		}
		else if( lstKey != data.nMonth )
		{
			lstKey = data.nMonth;
			if( dicData.TryGetValue(lstKey, out lstData) == false)
			{
				dicData.Add(lstKey, lstData = new DailyGiftList(lstKey));
			}
		}
		lstData.Add(data);
	}

	public static DailyGiftList GetDataList(int nMonth)
	{
		DailyGiftList value = null;
		if( Singleton<DailyGiftTBL>.Inst.dicData.TryGetValue(nMonth, out value) == false )
		{
			Debug.LogErrorFormat(Module1.ki<string>(1497359941u),
					Singleton<DailyGiftTBL>.Inst.ToString(), nMonth);
			return null;
		}
		return value;
	}
}
