/*
 * Loads a weekly ranking reward table from the "1.Data/" folder into a list held by a singleton,
 * and looks up the reward row for a given rank. Initialize must run before the static lookups,
 * which read the singleton's list, and Destroy empties that list. Each row maps an inclusive rank
 * range to a money amount and two item/value pairs.
 */
using System.Collections.Generic;
using UnityEngine;

public class HomerunWeeklyResultRewardTBL : Singleton<HomerunWeeklyResultRewardTBL>, ITable
{
	// 주간 보상 데이타 리스트
	private List<HomerunWeeklyResultRewardData> lstData;

	public HomerunWeeklyResultRewardTBL()
	{
		lstData = new List<HomerunWeeklyResultRewardData>();
	}

	public string ToString()
	{
		string log = string.Format(" HomerunWeeklyResultRewardTBL : main list_count : {0}\n", lstData.Count);

		return log;
	}

	public bool Initialize()
	{
		if (!LoadData("1.Data/", "HomerunWeeklyResultRewardTBL"))
			return false;

		return true;
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader csv = new TableReader();
		if (csv.Open(path, file, false) == false)
			return false;

		string[] elems;
		// Each line needs at least seven columns, in the order read below. int.Parse throws on a
		// non-numeric cell, and indexing throws on a short line.
		while (csv.ReadLine(out elems))
		{
			HomerunWeeklyResultRewardData data = new HomerunWeeklyResultRewardData();
			int idx = 0;
			data.rankingMIN = int.Parse(elems[idx++]);
			data.rankingMAX = int.Parse(elems[idx++]);

			data.rewardMoney = int.Parse(elems[idx++]);

			data.rewardItem = int.Parse(elems[idx++]);
			data.rewardItem_Value = int.Parse(elems[idx++]);

			data.rewardItem2 = int.Parse(elems[idx++]);
			data.rewardItem2_Value = int.Parse(elems[idx++]);

			lstData.Add(data);
		}

		csv.Close();
		return true;
	}


	public static HomerunWeeklyResultRewardData GetRewardItemData(int rank)
	{
		HomerunWeeklyResultRewardData item = null;
		HomerunWeeklyResultRewardData returnVal = null;

		// Rows are scanned in file order and the first whose inclusive range holds rank wins. For
		// example, with rows 1 to 1 and 2 to 10, rank 5 matches the second row. When no row
		// matches, the table size and rank are logged and null is returned.
		foreach (var v in Singleton<HomerunWeeklyResultRewardTBL>.Inst.lstData)
		{
			item = v;

			if (v.rankingMIN > rank)
				continue;

			if (v.rankingMAX < rank)
				continue;

			returnVal = item;
			break;
		}

		if (returnVal == null)
		{
			Debug.LogErrorFormat("<color=yellow>[DesingTest/HomerunWeeklyResultRewardTBL]</color> invalid rank : [{0}/{1}]", Singleton<HomerunWeeklyResultRewardTBL>.Inst.ToString(), rank);
			return null;
		}

		return returnVal;
	}

	public static List<HomerunWeeklyResultRewardData> GetRewardItemDataList()
	{
		return Singleton<HomerunWeeklyResultRewardTBL>.Inst.lstData;
	}
}
