using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One season match mission: its text and, per level, the goal and the reward.
/// </summary>
public class SeasonGameMissionData
{
	public class Level
	{
		public int level;
		public int goals;
		public int itemID;
		public int itemValue;
	}

	public int uID;
	public int stringID;
	public Level[] levels = new Level[0];

	/// <summary>
	/// Null when the mission has no such level.
	/// </summary>
	public Level GetLevel(int level)
	{
		foreach (Level item in levels) {
			if (item.level == level) return item;
		}
		return null;
	}
}

/// <summary>
/// Season match missions. A row: uID, stringID, then level, goals, item ID, item value for each
/// level.
/// </summary>
public class SeasonGameMissionTBL : Singleton<SeasonGameMissionTBL>, ITable
{
	const string FILE = "SeasonGameMission";
	Dictionary<int, SeasonGameMissionData> dicData = new Dictionary<int, SeasonGameMissionData>();

	public override string ToString()
	{
		return string.Format("TABLE: SeasonGameMissionData, {0} rows", dicData.Count);
	}

	public bool Initialize()
	{
		TableReader reader = new TableReader();
		if (reader.Open(TBLPath.MasterPath, FILE) == false)
			return false;

		string[] row;
		while (reader.ReadLine(out row) == true)
		{
			int cnt = 0;
			SeasonGameMissionData data = new SeasonGameMissionData();
			data.uID = int.Parse(row[cnt++]);
			data.stringID = int.Parse(row[cnt++]);

			List<SeasonGameMissionData.Level> levels = new List<SeasonGameMissionData.Level>();
			while (cnt + 4 <= row.Length)
			{
				SeasonGameMissionData.Level level = new SeasonGameMissionData.Level();
				level.level = int.Parse(row[cnt++]);
				level.goals = int.Parse(row[cnt++]);
				level.itemID = int.Parse(row[cnt++]);
				level.itemValue = int.Parse(row[cnt++]);
				levels.Add(level);
			}
			data.levels = levels.ToArray();
			dicData[data.uID] = data;
		}
		reader.Close();
		return true;
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	public static SeasonGameMissionData GetData(int uID)
	{
		SeasonGameMissionData val;
		return Inst.dicData.TryGetValue(uID, out val) ? val : null;
	}
}
