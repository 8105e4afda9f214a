using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The reward for reaching a number of match missions in a row (a combo) at one season level.
/// </summary>
public class SeasonGameMissionComboRewardData
{
	public int level;
	public int missionCombo;
	public List<ItemUnit> rewards = new List<ItemUnit>();

	/// <summary>
	/// Gives 0 and 0 when there is no reward at index.
	/// </summary>
	public void GetRewardItem(int index, out int itemID, out int itemValue)
	{
		itemID = 0;
		itemValue = 0;
		if (0 <= index && index < rewards.Count) {
			itemID = rewards[index].itemID;
			itemValue = (int)rewards[index].itemCount;
		}
	}
}

/// <summary>
/// Combo rewards of the season match missions. A row: level, combo count, then item ID and count
/// pairs. Each level's list is sorted by combo count.
/// </summary>
public class SeasonGameMissionComboRewardTBL : Singleton<SeasonGameMissionComboRewardTBL>, ITable
{
	const string FILE = "SeasonGameMissionComboReward";
	Dictionary<int, List<SeasonGameMissionComboRewardData>> dicData = new Dictionary<int, List<SeasonGameMissionComboRewardData>>();

	public override string ToString()
	{
		return string.Format("TABLE: SeasonGameMissionComboRewardData, {0} levels", dicData.Count);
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
			SeasonGameMissionComboRewardData data = new SeasonGameMissionComboRewardData();
			data.level = int.Parse(row[cnt++]);
			data.missionCombo = int.Parse(row[cnt++]);
			while (cnt + 2 <= row.Length)
			{
				int itemID = int.Parse(row[cnt++]);
				int itemCount = int.Parse(row[cnt++]);
				data.rewards.Add(new ItemUnit(itemID, itemCount));
			}

			List<SeasonGameMissionComboRewardData> list;
			if (!dicData.TryGetValue(data.level, out list)) {
				list = new List<SeasonGameMissionComboRewardData>();
				dicData.Add(data.level, list);
			}
			list.Add(data);
		}
		reader.Close();

		foreach (List<SeasonGameMissionComboRewardData> list in dicData.Values) {
			list.Sort((l, r) => l.missionCombo.CompareTo(r.missionCombo));
		}
		return true;
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Null when the level has no combo rewards.
	/// </summary>
	public static List<SeasonGameMissionComboRewardData> GetMissionRewards(int level)
	{
		List<SeasonGameMissionComboRewardData> list;
		return Inst.dicData.TryGetValue(level, out list) ? list : null;
	}
}
