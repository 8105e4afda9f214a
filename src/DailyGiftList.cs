/*
 * Holds the gift rows of one month, can sort them and mark them against a check day, and looks
 * them up by list index or by day number.
 */
using System;
using System.Collections.Generic;

public class DailyGiftList
{
	public int nMonth { get; private set; }
	public List<DailyGiftData> lstData { get; private set; }

	public int maxDay
	{			
		get
		{
			return lstData.Count;
		}
	}

	public DailyGiftList( int month, int capacity = 31 )
	{
		nMonth = month;
		lstData = new List<DailyGiftData>(capacity);
	}

	public void Add(DailyGiftData data)
	{
		lstData.Add(data);
	}

	public void Clear()
	{
		lstData.Clear();
	}

	/// <summary>
	/// Sorts the latest day first through DailyGiftData.Compare, then flags every row whose nDay is
	/// at or below checkDay. With checkDay 3, days 1 to 3 are checked and later days are not.
	/// </summary>
	public void Adjust(int checkDay)
	{
		lstData.Sort(DailyGiftData.Compare);
			
		for( int i = 0 ; i < lstData.Count ; ++i )
		{
			lstData[i].isCheck = lstData[i].nDay > checkDay ? false : true;
		}
	}

	public DailyGiftData At(int index)
	{
		if( 0 <= index && index < lstData.Count )
		{
			return lstData[index];
		}

		return null;
	}

	public DailyGiftData GetData(int day)
	{
		for( int i = 0; i < lstData.Count ; ++i )
		{
			if( lstData[i].nDay == day )
				return lstData[i];
		}

		return null;
	}
}
