/*
 * Maps each player award type and ranking to a gold amount plus one ItemUnit. LoadData reads five
 * integers per row and stores the reward under a key built by MakeKey. GetData rebuilds that key
 * to look the reward up, and a missing pair logs an error and returns null.
 */
using UnityEngine;
using System;
using LitJson;
using System.Collections.Generic;


[Serializable]
public class SeasonPlayerRewardData
{
	public int gold;
	public ItemUnit item;
}


public class SeasonPlayerRewardTBL : Singleton<SeasonPlayerRewardTBL>, ITable
{
	private Dictionary<int, SeasonPlayerRewardData> dicData;

	public SeasonPlayerRewardTBL()
	{
		dicData = new Dictionary<int, SeasonPlayerRewardData>(90);
	}

	public override string ToString()
	{
		return string.Format("TABLE: SeasonPlayerRewardData, {0} rows", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData(TBLPath.MasterPath, TBLFile.SEASONPLAYER_REWARD);
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (reader.Open(path, file) == false)
			return false;

		string[] row;
		while (reader.ReadLine(out row) == true)
		{
			int cnt = 0;

			int type = int.Parse(row[cnt++]);
			int ranking = int.Parse(row[cnt++]);
			int gold = int.Parse(row[cnt++]);
			int itemID = int.Parse(row[cnt++]);
			int itemCount = int.Parse(row[cnt++]);

			SeasonPlayerRewardData item = new SeasonPlayerRewardData();
			item.gold = gold;
			item.item = new ItemUnit(itemID, itemCount);

			// The raw type column is cast to Season.PlayerAwardType without a range check. A
			// repeated type/ranking pair makes Add throw.
			dicData.Add(MakeKey((Season.PlayerAwardType)type, ranking), item);
		}

		reader.Close();

		return true;
	}

	public static int MakeKey(Season.PlayerAwardType type, int ranking)
	{
		// Type sits above bit 16 and ranking in the low 16 bits: type 2 with ranking 5 gives
		// 131072 | 5 = 131077. Rankings must stay within 0 to 65535 to keep keys distinct.
		return ((int)type << 16) | ranking;
	}

	public static SeasonPlayerRewardData GetData(Season.PlayerAwardType type, int ranking)
	{
		SeasonPlayerRewardData val = null;
		if (!Inst.dicData.TryGetValue(MakeKey(type, ranking), out val))
		{
			Debug.LogErrorFormat("{0} can not find type: {1}, ranking: {2}", Inst.ToString(), type, ranking);
			return null;
		}
		return val;
	}
}
