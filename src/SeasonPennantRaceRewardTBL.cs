/*
 * Holds pennant-race reward rows, one per team rank and difficulty, each with a reward rate and
 * three ItemUnit rewards. LoadData parses three integers and then three value/count pairs per row,
 * and stores the row under a combined code. GetData finds a row through TryGetData, logging an
 * error and returning null when none matches.
 */
using UnityEngine;
using System;
using LitJson;
using System.Collections.Generic;


[Serializable]
public class SeasonPennantRaceRewardData
{
	public enum Value
	{
		Max = 3,
	}

	public int teamRank;
	public int difficult;
	public int rewardRate;
	/// <summary>
	/// Sized by Value.Max (3), and LoadData fills every slot from the table.
	/// </summary>
	public ItemUnit[] rewardItems = new ItemUnit[(int)Value.Max];

}



public class SeasonPennantRaceRewardTBL : Singleton<SeasonPennantRaceRewardTBL>, ITable
{
	private Dictionary<int, SeasonPennantRaceRewardData> dicData;

	public SeasonPennantRaceRewardTBL()
	{
		dicData = new Dictionary<int, SeasonPennantRaceRewardData>();
	}

	public override string ToString()
	{
		return string.Format("TABLE: SeasonPennantRaceRewardData, {0} rows", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData(TBLPath.MasterPath, TBLFile.SEASONPENNANT_RACEREWARD);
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
			SeasonPennantRaceRewardData item = new SeasonPennantRaceRewardData();
			int cnt = 0;

			item.teamRank = int.Parse(row[cnt++]);
			item.difficult = int.Parse(row[cnt++]);
			item.rewardRate = int.Parse(row[cnt++]);
			for (int i = 0; i < (int)SeasonPennantRaceRewardData.Value.Max; ++i)
			{
				int itemValue = int.Parse(row[cnt++]);
				int itemDelta = int.Parse(row[cnt++]);
				item.rewardItems[i] = new ItemUnit(itemValue, itemDelta);
			}

			// MakeCode packs rank and difficulty: rank 2 with difficulty 3 gives 20003. A repeated
			// pair makes Add throw.
			dicData.Add(MakeCode(item.teamRank, item.difficult), item);
		}

		reader.Close();

		return true;
	}

	bool TryGetData(int rank, int difficult, out SeasonPennantRaceRewardData data)
	{
		data = null;

		// The lookup scans all values for a row whose teamRank and difficult both match, instead
		// of using the code key, and returns the first hit.
		foreach (SeasonPennantRaceRewardData row in dicData.Values)
		{
			if (row.teamRank != rank)
				continue;

			if (row.difficult != difficult)
				continue;

			data = row;

			return true;
		}

		return false;
	}

	static int MakeCode(int result, int difficult)
	{
		// Codes stay distinct only while difficult stays between 0 and 9999.
		return (result * 10000 + difficult);
	}

	public static SeasonPennantRaceRewardData GetData(int rank, int difficult)
	{
		SeasonPennantRaceRewardData val = null;
		if (!Inst.TryGetData(rank, difficult, out val))
		{
			Debug.LogErrorFormat("{0} can not find reward, rank: {1}", Inst.ToString(), rank);
			return null;
		}
		return val;
	}
}
