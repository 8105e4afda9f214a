using System.Collections.Generic;
using UnityEngine;

public class EventGiftData
{
	public enum AttendType
	{
		None,
		Week,
		Period
	}

	public AttendType attendType;

	public int attendCount;

	public List<EventGiftReward> lstItem;

	public List<EventGiftReward> lstBonusItem;

	public int stringID;

	/// <summary>
	/// rewardMax only sets the starting capacity of both reward lists; it does not cap how many
	/// rewards they can hold.
	/// </summary>
	public EventGiftData(int rewardMax = 5)
	{
		attendType = AttendType.None;
		lstItem = new List<EventGiftReward>(rewardMax);
		lstBonusItem = new List<EventGiftReward>(rewardMax);
	}

	public int key => MakeKey((int)attendType, attendCount);

	/// <summary>
	/// Packs the attend type above the low 8 bits and the count into them. For example, Week (1)
	/// with count 3 gives (1 &lt;&lt; 8) | 3 = 259. Keys stay distinct only while attendCount is in
	/// 0..255.
	/// </summary>
	public static int MakeKey(int attendType, int attendCount)
	{
		return (attendType << 8) | attendCount;
	}
}
public class EventGiftTBL : Singleton<EventGiftTBL>, ITable
{
	private Dictionary<int, EventGiftData> dicData;

	/// <summary>
	/// Number of type/value pairs per row, used for both the normal and the bonus reward blocks
	/// when parsing.
	/// </summary>
	private int REWARD_MAX = 5;

	/// <summary>
	/// Set from the last Week row read, and stays -1 if the table has none.
	/// </summary>
	public int weeklyStringID = -1;

	public int periodStringID = -1;

	/// <summary>
	/// Counts Period rows and is reset to 0 at the start of each successful open.
	/// </summary>
	public int periodCnt;

	public EventGiftTBL()
	{
		dicData = new Dictionary<int, EventGiftData>();
	}

	public override string ToString()
	{
		return string.Format("[EventGiftTBL] Count : {0}", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData(Global.m_attendPath, Global.m_attendFile);
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns are read in a fixed order: attend type, attend count, REWARD_MAX type/value pairs,
	/// string ID, then REWARD_MAX bonus pairs. With the default of 5, that is 23 columns per row.
	/// int.Parse throws on any non-numeric cell.
	/// </summary>
	private bool LoadData(string path, string file)
	{
		TableReader tableReader = new TableReader();
		if (tableReader.Open(path, file, false))
		{
			periodCnt = 0;
			string[] items;
			while (tableReader.ReadLine(out items))
			{
				int index = 0;
				EventGiftData eventGiftData = new EventGiftData();
				int attendType = int.Parse(items[index++]);
				eventGiftData.attendType = (EventGiftData.AttendType)attendType;
				eventGiftData.attendCount = int.Parse(items[index++]);
				int rewardIndex = 0;
				while (rewardIndex < REWARD_MAX)
				{
					int type = int.Parse(items[index++]);
					int value = int.Parse(items[index++]);
					// A pair with zero in either field is an empty slot and is skipped, so the
					// list can hold fewer than REWARD_MAX entries.
					if (type != 0 && value != 0)
					{
						eventGiftData.lstItem.Add(new EventGiftReward(type, value));
					}
					rewardIndex++;
				}
				eventGiftData.stringID = int.Parse(items[index++]);
				if (eventGiftData.attendType == EventGiftData.AttendType.Week)
				{
					weeklyStringID = eventGiftData.stringID;
				}
				else if (eventGiftData.attendType == EventGiftData.AttendType.Period)
				{
					periodStringID = eventGiftData.stringID;
					periodCnt++;
				}
				int bonusIndex = 0;
				while (bonusIndex < REWARD_MAX)
				{
					int bonusType = int.Parse(items[index++]);
					int bonusValue = int.Parse(items[index++]);
					if (bonusType != 0 && bonusValue != 0)
					{
						eventGiftData.lstBonusItem.Add(new EventGiftReward(bonusType, bonusValue));
					}
					bonusIndex++;
				}
				// Dictionary.Add throws if two rows share the same type and count, since they
				// produce the same key.
				dicData.Add(eventGiftData.key, eventGiftData);
			}
		}
		else
		{
			return false;
		}
		tableReader.Close();
		return true;
	}

	public static EventGiftData GetData(int attendType, int attendCount)
	{
		int key = EventGiftData.MakeKey(attendType, attendCount);
		EventGiftData value = null;
		// On a miss, this logs an error and returns null, so callers must check the result.
		if (!Singleton<EventGiftTBL>.Inst.dicData.TryGetValue(key, out value))
		{
			Debug.LogErrorFormat("EventGiftTBL.GetData - Null Key!!", Singleton<EventGiftTBL>.Inst.ToString(), attendType, attendCount);
		}
		return value;
	}

	public static EventGiftData GetData(EventGiftData.AttendType attendType, int attendCount)
	{
		return GetData((int)attendType, attendCount);
	}

	/// <summary>
	/// Scans every entry, and the result comes in dictionary enumeration order, not sorted by
	/// attendCount.
	/// </summary>
	public static List<EventGiftData> GetWeekEventList()
	{
		List<EventGiftData> list = new List<EventGiftData>();
		foreach (KeyValuePair<int, EventGiftData> item in Singleton<EventGiftTBL>.Inst.dicData)
		{
			if (item.Value.attendType == EventGiftData.AttendType.Week)
			{
				list.Add(item.Value);
			}
		}
		return list;
	}

	/// <summary>
	/// Same scan as GetWeekEventList, keeping only Period entries.
	/// </summary>
	public static List<EventGiftData> GetPeriodEventList()
	{
		List<EventGiftData> list = new List<EventGiftData>();
		foreach (KeyValuePair<int, EventGiftData> item in Singleton<EventGiftTBL>.Inst.dicData)
		{
			if (item.Value.attendType == EventGiftData.AttendType.Period)
			{
				list.Add(item.Value);
			}
		}
		return list;
	}
}
