/*
 * Loads SeasonHomerun_Count_Rewards into lists of reward steps, one list per difficulty, sorted by
 * each step's number threshold, and reports which item rewards a given count has reached. LoadData
 * parses each row into a RewardStep, AddData files it under its difficulty while reusing the
 * previous row's group, and SortData orders each group after the whole file is read. GetData
 * fetches a group from the singleton, and GetRewards on that group collects the items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SeasonHomerunNumberRewards
{
	/// <summary>
	/// One row: the count threshold in number and the item id and amount granted once a count
	/// reaches it.
	/// </summary>
	public class RewardStep
	{
		public int number;
		public int itemID;
		public int itemValue;

		/// <summary>
		/// Ascending by number. Equal numbers compare as 0 and keep no guaranteed order after Sort.
		/// </summary>
		public static int Compare(RewardStep left, RewardStep right)
		{
			if (left.number > right.number)
				return 1;

			if (left.number < right.number)
				return -1;

			return 0;
		}
	}

	public int difficult { get; private set; }
	public List<RewardStep> rewards { get; private set; }

	public SeasonHomerunNumberRewards(int difficult) 
	{
		this.difficult = difficult;
		this.rewards = new List<RewardStep>(8);
	}

	public void Sort() 
	{
		rewards.Sort(RewardStep.Compare);
	}

	/// <summary>
	/// Adds an ItemUnit for every step whose number is at most count, in ascending number order.
	/// For example, steps 5, 10 and 20 with count 12 add the first two. A null list is created;
	/// otherwise items are appended to the caller's list. The result reports whether that list is
	/// non-empty afterwards, and this includes any items already in it.
	/// </summary>
	public bool GetRewards(int count, ref List<ItemUnit> items)
	{
		if (items == null)
			items = new List<ItemUnit>(this.rewards.Count);

		foreach (var reward in this.rewards)
		{
			if (count < reward.number)
				continue;

			items.Add(new ItemUnit(reward.itemID, reward.itemValue));
		}

		return (0 < items.Count) ? true : false;
	}
}

//----------------------------------------------------------------------
// SeasonHomerun 보상(횟수보상) 데이터
//----------------------------------------------------------------------
public class SeasonHomerunNumberRewardTBL : Singleton<SeasonHomerunNumberRewardTBL>, ITable
{
	private Dictionary<int, SeasonHomerunNumberRewards> dicData;

//----------------------------------------------------------------------
	public SeasonHomerunNumberRewardTBL() 
	{
		dicData = new Dictionary<int, SeasonHomerunNumberRewards>();
    }

//----------------------------------------------------------------------
	public override string ToString()
	{
		return string.Format("Name:{0}, Size:{1}", "SeasonHomerun NumRewards", dicData.Count);
	}

//----------------------------------------------------------------------
	public bool Initialize()
	{
		return LoadData(TBL.PATH, "SeasonHomerun_Count_Rewards");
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

		// Carries the last row's group into AddData, so consecutive rows with the same difficult
		// skip the dictionary lookup.
		SeasonHomerunNumberRewards data = null;
		SeasonHomerunNumberRewards.RewardStep step;
		int index, difficult;

		if (reader.Open(path, file, false) == false)
			return false;

		while (reader.ReadLine(out textLine) == true)
		{
			index = 0;

			difficult= int.Parse(textLine[index++]);

			step		= new SeasonHomerunNumberRewards.RewardStep();
			// Columns are read by position: difficult, number, itemID, itemValue. A short or
			// non-numeric row throws.
			step.number	= int.Parse(textLine[index++]);
			step.itemID	= int.Parse(textLine[index++]);
			step.itemValue= int.Parse(textLine[index++]);

			// 테이블 정보 추가
			AddData(difficult, step, ref data);
		}

		// 정렬
		SortData();
		
		reader.Close();
		return true;
	}

//----------------------------------------------------------------------
	private void AddData(int difficult, SeasonHomerunNumberRewards.RewardStep step, ref SeasonHomerunNumberRewards data)
	{
		// The dictionary is consulted only when the difficulty changes from the previous row, so
		// rows for one difficulty that are not adjacent still merge into the same group.
		if (data == null || data.difficult != difficult)
		{
			if(dicData.TryGetValue(difficult, out data) == false)
			{
				dicData.Add(difficult, data = new SeasonHomerunNumberRewards(difficult));
			}
		}

		data.rewards.Add(step);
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
	public static SeasonHomerunNumberRewards GetData(int difficult)
	{
		SeasonHomerunNumberRewards data = null;

		// A missing difficulty logs an error and returns null, so callers must check before
		// calling GetRewards.
		if (Inst.dicData.TryGetValue(difficult, out data) == false)
		{
			Debug.LogErrorFormat("Table({0}) nodata : difficult({1})", Inst.ToString(), difficult);
		}

		return data;
    }
}
