/*
 * Loads season mission rows into a dictionary keyed by uID and serves lookups by that id. LoadData
 * parses nine integer columns per row and folds the seventh and eighth into one ItemUnit reward.
 * GetData logs an error and returns null for a missing id, while GetDataList exposes the live
 * dictionary.
 */
using UnityEngine;
using System;
using LitJson;
using System.Collections.Generic;


[Serializable]
public class SeasonMissionData
{
	public int uID;
	public int group;
	public int target;
	public int record;
	public int order;
	public int goals;

	public ItemUnit reward;
	public int stringID;
}



public class SeasonMissionTBL : Singleton<SeasonMissionTBL>, ITable
{
	private Dictionary<int, SeasonMissionData> dicData;

	public SeasonMissionTBL()
	{
		dicData = new Dictionary<int, SeasonMissionData>();
	}

	public override string ToString()
	{
		return string.Format("TABLE: SeasonMissionData, {0} rows", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData(TBLPath.MasterPath, TBLFile.SEASONMISSION);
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
			SeasonMissionData item = new SeasonMissionData();
			int cnt = 0;

			item.uID = int.Parse(row[cnt++]);
			item.group = int.Parse(row[cnt++]);
			item.target = int.Parse(row[cnt++]);
			item.record = int.Parse(row[cnt++]);
			item.order = int.Parse(row[cnt++]);
			item.goals = int.Parse(row[cnt++]);

			// Columns seven and eight are the reward value and its count, combined into a single
			// ItemUnit.
			var value = int.Parse(row[cnt++]);
			var awardCount = int.Parse(row[cnt++]);
			item.reward = new ItemUnit(value, awardCount);

			item.stringID = int.Parse(row[cnt++]);

			// Dictionary.Add throws ArgumentException on a repeated uID, so each uID must appear
			// once in the table.
			dicData.Add(item.uID, item);
		}

		reader.Close();

		return true;
	}

	public static SeasonMissionData GetData(int uID)
	{
		SeasonMissionData val = null;
		if (!Inst.dicData.TryGetValue(uID, out val))
		{
			Debug.LogErrorFormat("{0} can not find uID {1}", Inst.ToString(), uID);
			return null;
		}
		return val;
	}

	public static Dictionary<int, SeasonMissionData> GetDataList()
	{
		return Inst.dicData;
	}
}
