/*
 * Loads the club daily-gift table, where each row ties a month and day to an experience entry and
 * a reward item, each with a count. GetReward scans the rows in file order for the first exact
 * month and day match, logging an error and returning null when none is found. The rows belong to
 * the singleton instance, so Initialize must run first.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ClubDailyGiftData
{
	public int				month;
	public int				day;
	public int				expUID;
	public int				expCount = 0;
	public int				rewardItem = 0;
	public int				rewardItemCount = 0;
}

public class ClubDailyGiftTBL : Singleton<ClubDailyGiftTBL>, ITable
{
	/// <summary>
	/// Kept in file order. Duplicate month and day pairs load without error, but only the first is
	/// ever returned.
	/// </summary>
	private List<ClubDailyGiftData>		lstData;

	public ClubDailyGiftTBL()
	{
		lstData = new List<ClubDailyGiftData>();
	}

	public override string ToString () 
	{
		return string.Format("ClubDailyGiftTBL count : {0}", lstData.Count);
	}
	
	public bool Initialize()
	{
		return LoadData("Data/BattleData", "ClubDailyGift");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader iReader = new TableReader();
		if (iReader.Open(path, file, false) == false)
			return false;

		string[] arData;
		while (iReader.ReadLine(out arData))
		{
			ClubDailyGiftData daily = new ClubDailyGiftData();

			int index = 0;
			// Six integer columns in fixed order; a short row or a non-integer cell throws and
			// aborts the load.
			daily.month = int.Parse(arData[index++]);
			daily.day = int.Parse(arData[index++]);
			daily.expUID = int.Parse(arData[index++]);
			daily.expCount = int.Parse(arData[index++]);
			daily.rewardItem = int.Parse(arData[index++]);
			daily.rewardItemCount = int.Parse(arData[index++]);

			lstData.Add(daily);
		}

		iReader.Close();
		return true;
	}

	/// <summary>
	/// Both fields must match exactly. For example, GetReward(2, 29) logs an error and returns null
	/// unless the table has a row for that date.
	/// </summary>
	static public ClubDailyGiftData GetReward(int month, int day)
	{
		foreach (ClubDailyGiftData data in Singleton<ClubDailyGiftTBL>.Inst.lstData)
		{
			if(month != data.month)
				continue;

			if(day != data.day)
				continue;

			return data;
		}

		Debug.LogErrorFormat("Cant Found Daily Gift Reward with (month,day)=>({0},{1})", month, day);
		return null;
	}
}
