/*
 * Holds postseason rewards per result and difficulty: money plus up to three ItemUnit rewards.
 * LoadData reads three integers and three value/count pairs per row and stores each under
 * MakeCode. GetData logs a warning and returns null when no row matches. The data class counts the
 * reward slots and gives bounds-checked access to them, treating an out-of-range index as an empty
 * ItemUnit.
 */
using UnityEngine;
using System;
using LitJson;
using System.Collections.Generic;

[Serializable]
public class SeasonPostSeasonRewardData
{
	public enum Value
	{
		Max = 3,
	}

	public int result;
	public int difficult;
	public int rewardMoney;
	public ItemUnit[] rewardItems = new ItemUnit[(int)Value.Max];

    public int GetRewardCount()
    {
        // Counts only slots whose isValid is true, so a row with fewer real rewards reports fewer
        // than three.
        int count = 0;
        for (int i = 0; i < rewardItems.Length; ++i)
        {
            if (rewardItems[i].isValid)
                count++;
        }

        return count;
    }

    public ItemUnit GetRewardItem(int index)
    {
        // An index below 0, or at or beyond Length, yields a new default ItemUnit instead of
        // throwing.
        if (0 > index || index >= rewardItems.Length)
            return new ItemUnit();

        return rewardItems[index];
    }

    public bool GetRewardItem(int index, out ItemUnit reward)
    {
        reward = new ItemUnit();
        // The bound is Value.Max, which equals the array length. Out of range returns the default
        // unit's isValid.
        if (0 > index || index >= (int)Value.Max)
            return reward.isValid;

        reward = rewardItems[index];

        return reward.isValid;
    }
}



public class SeasonPostSeasonRewardTBL : Singleton<SeasonPostSeasonRewardTBL>, ITable
{
	private Dictionary<int, SeasonPostSeasonRewardData> dicData;

	public SeasonPostSeasonRewardTBL()
	{
		dicData = new Dictionary<int, SeasonPostSeasonRewardData>();
	}

	public override string ToString()
	{
		return string.Format("TABLE: SeasonPostSeasonRewardData, {0} rows", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData(TBLPath.MasterPath, TBLFile.SEASONPOSTSEASON_REWARD);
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
			SeasonPostSeasonRewardData item = new SeasonPostSeasonRewardData();
			int cnt = 0;

			item.result = int.Parse(row[cnt++]);
			item.difficult = int.Parse(row[cnt++]);
			item.rewardMoney = int.Parse(row[cnt++]);
			for (int i = 0; i < (int)SeasonPostSeasonRewardData.Value.Max; ++i)
			{
				int itemValue = int.Parse(row[cnt++]);
				int itemDelta = int.Parse(row[cnt++]);
				item.rewardItems[i] = new ItemUnit(itemValue, itemDelta);
			}
			
			dicData.Add(MakeCode(item.result, item.difficult), item);
		}

		reader.Close();

		return true;
	}

	static int MakeCode(int result, int difficult)
	{
		// Result 1 with difficulty 2 gives 10002. Codes stay distinct only while difficult is 0 to
		// 9999.
		return (result * 10000 + difficult);
	}

	public static SeasonPostSeasonRewardData GetData(int result, int difficult)
	{
		SeasonPostSeasonRewardData val = null;
		if (!Inst.dicData.TryGetValue(MakeCode(result, difficult), out val))
		{
			Debug.LogWarningFormat("{0} can not find result: {1}, difficult: {2}", Inst.ToString(), result, difficult);
		}
		return val;
	}
}
