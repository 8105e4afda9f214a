/*
 * Loads Season_Homerun_Result_Rewards into lists, one per difficulty, that map a result value to
 * one item reward. LoadData parses each row into a RewardInfo, AddData groups rows by difficulty
 * using the previous row's group as a shortcut, and SortData orders each list by result after
 * loading. GetData returns the group for a difficulty from the singleton, and GetRoundReward or
 * GetWinnerReward picks the entry for a result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SeasonHomerunResultRewards
{
	public class RewardInfo
	{
		public int result;
		public int itemID;
		public int itemValue;

		/// <summary>
		/// Ascending by result. Ties compare as 0 and keep no guaranteed order after Sort.
		/// </summary>
		public static int Compare(RewardInfo left, RewardInfo right)
		{
			if (left.result > right.result)
				return 1;

			if (left.result < right.result)
				return -1;

			return 0;
		}
	}

	public int difficult { get; private set; }
	public List<RewardInfo> rewards { get; private set; }

	public SeasonHomerunResultRewards(int difficult) 
	{
		this.difficult = difficult;
		this.rewards = new List<RewardInfo>(3);
	}

	public void Sort() 
	{
		rewards.Sort(RewardInfo.Compare);
	}

	/// <summary>
	/// Scans in order for the first entry whose result equals round exactly. For example, with
	/// results 1, 2 and 3, round 2 returns the second entry's item. The if before the do-while
	/// skips the body for an empty list. An empty list or no match returns default(ItemUnit), so
	/// callers must handle that value.
	/// </summary>
	public ItemUnit GetRoundReward(int round)
	{
		int index = 0;

		if (index < rewards.Count)
		do
		{
			if (round == rewards[index].result)
		   		return new ItemUnit(rewards[index].itemID, rewards[index].itemValue);

			++index;
		}
		while (index < rewards.Count);

		return default(ItemUnit);
	}

	public ItemUnit GetWinnerReward()
	{
		// The same exact-match lookup with the result fixed to 3.
		return GetRoundReward(3);
	}
}

//----------------------------------------------------------------------
// SeasonHomerun 보상(결과보상) 데이터
//----------------------------------------------------------------------
public class SeasonHomerunResultRewardTBL : Singleton<SeasonHomerunResultRewardTBL>, ITable
{
	private Dictionary<int, SeasonHomerunResultRewards> dicData;

//----------------------------------------------------------------------
	public SeasonHomerunResultRewardTBL() 
	{
		dicData = new Dictionary<int, SeasonHomerunResultRewards>();
    }

//----------------------------------------------------------------------
	public override string ToString()
	{
		return string.Format("Name:{0}, Size:{1}", "SeasonHomerun ResultRewards", dicData.Count);
	}

//----------------------------------------------------------------------
	public bool Initialize()
	{
		return LoadData(TBL.PATH, "Season_Homerun_Result_Rewards");
	}

//----------------------------------------------------------------------
	public void Destroy()
	{
		dicData.Clear();
	}

//----------------------------------------------------------------------
	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		string[] textLine;

		// Holds the group of the previous row so that AddData can skip the lookup while the
		// difficulty repeats.
		SeasonHomerunResultRewards data = null;
		SeasonHomerunResultRewards.RewardInfo info;
		int index, difficult;

		if (reader.Open(path, file, false) == false)
			return false;

		while(reader.ReadLine(out textLine) == true)
		{
			index = 0;

			difficult= int.Parse(textLine[index++]);

			info		= new SeasonHomerunResultRewards.RewardInfo();
			// Columns are read by position: difficult, result, itemID, itemValue. A short or
			// non-numeric row throws.
			info.result	= int.Parse(textLine[index++]);
			info.itemID	= int.Parse(textLine[index++]);
			info.itemValue= int.Parse(textLine[index++]);

			// 테이블 정보 추가
			AddData(difficult, info, ref data);
		}

		// 정렬
		SortData();

		reader.Close();
		return true;
	}

//----------------------------------------------------------------------
	private void AddData(int difficult, SeasonHomerunResultRewards.RewardInfo info, ref SeasonHomerunResultRewards data)
	{
		// The dictionary is consulted only when the difficulty changes, so rows for one difficulty
		// that are not adjacent still land in one group.
		if (data == null || data.difficult != difficult)
		{
			if(dicData.TryGetValue(difficult, out data) == false)
			{
				dicData.Add(difficult, data = new SeasonHomerunResultRewards(difficult));
			}
		}

		data.rewards.Add(info);
	}

//----------------------------------------------------------------------
	private void SortData()
	{
		foreach(var value in dicData)
		{
			value.Value.Sort();
		}
	}

//----------------------------------------------------------------------
	public static SeasonHomerunResultRewards GetData(int difficult)
	{
		SeasonHomerunResultRewards data = null;

		// A missing difficulty logs an error and returns null, so callers must check it before
		// requesting a reward.
		if (Inst.dicData.TryGetValue(difficult, out data) == false)
		{
			Debug.LogErrorFormat("Table({0}) nodata : difficult({1})", Inst.ToString(), difficult);
		}

		return data;
    }
}
