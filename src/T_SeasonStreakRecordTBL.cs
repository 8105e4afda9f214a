/*
 * Loads streak-record thresholds from the SeasonStreakRecord table and finds them either by streak
 * type or by pitcher flag plus display priority. Both lookups scan the list in file order and
 * return the first match, or null when the table is empty or nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SeasonStreakRecordData
{
	public bool isPitcher;
	public StreakRecord.Type type;
	public int streakRecordCount;
	public int priority; // UI표시 우선순위
} //SeasonStreakRecordData

public class SeasonStreakRecordTBL : Singleton<SeasonStreakRecordTBL>, ITable
{
	private List<SeasonStreakRecordData> lstData = null;

	public SeasonStreakRecordTBL()
	{
		lstData = new List<SeasonStreakRecordData>();
	} //SeasonStreakRecordTBL

	public string ToString()
	{
		return string.Format("[SeasonStreakRecordTBL ({0})]", lstData.Count);
	} //ToString

	public bool Initialize()
	{
		return LoadData("Tables", "SeasonStreakRecord");
	} //Initialize

	public void Destroy()
	{
		lstData.Clear();
	} //Destroy

	private bool LoadData(string path, string file)
	{
		TableReader TR = new TableReader();
		if (!TR.Open(path, file))
			return false;

		string[] words = null;
		SeasonStreakRecordData data = null;

		int index = 0;
		int iTemp = 0;

		while (TR.ReadLine(out words))
		{
			data = new SeasonStreakRecordData();
			
			index = 0;
			// The type column is 1-based while the enum starts at 0, so a cell of 1 becomes
			// StreakRecord.Type value 0.
			data.type = (StreakRecord.Type)(int.Parse(words[index++]) - 1);
			iTemp = int.Parse(words[index++]);
			// Only a role cell of 2 marks a pitcher; every other value counts as a batter.
			data.isPitcher = (iTemp == 2) ? true : false;
			data.streakRecordCount = int.Parse(words[index++]);
			data.priority = int.Parse(words[index++]);

			lstData.Add(data);
		}

		TR.Close();
		return true;
	} //LoadData

	/// <summary>
	/// Pitcher and batter rows share one list, so a type listed for both returns whichever row
	/// comes first.
	/// </summary>
	public static SeasonStreakRecordData GetData(StreakRecord.Type type)
	{
		if (Singleton<SeasonStreakRecordTBL>.Inst.lstData == null ||
			Singleton<SeasonStreakRecordTBL>.Inst.lstData.Count <= 0)
		{
			return null;
		}

		SeasonStreakRecordData data = null;
		SeasonStreakRecordData rVal = null;
		List<SeasonStreakRecordData>.Enumerator mEnum = Singleton<SeasonStreakRecordTBL>.Inst.lstData.GetEnumerator();
		while (mEnum.MoveNext())
		{
			data = mEnum.Current;
			if (data.type == type)
			{
				rVal = data;
				break;
			}
		}

		return rVal;
	}

	/// <summary>
	/// The priority argument is 0-based while the stored priorities are 1-based. For example,
	/// passing 0 with isPiticher true returns the pitcher row whose priority cell is 1.
	/// </summary>
	public static SeasonStreakRecordData GetData(int priority, bool isPiticher)
	{
		if (Singleton<SeasonStreakRecordTBL>.Inst.lstData == null ||
			Singleton<SeasonStreakRecordTBL>.Inst.lstData.Count <= 0)
		{
			return null;
		}

		SeasonStreakRecordData data = null;
		SeasonStreakRecordData rVal = null;
		List<SeasonStreakRecordData>.Enumerator mEnum = Singleton<SeasonStreakRecordTBL>.Inst.lstData.GetEnumerator();
		while (mEnum.MoveNext())
		{
			data = mEnum.Current;
			if (data.isPitcher == isPiticher && data.priority == priority + 1)
			{
				rVal = data;
				break;
			}
		}

		return rVal;
	}
}//SeasonStreakRecordTBL
