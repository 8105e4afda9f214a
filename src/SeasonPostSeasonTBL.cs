/*
 * Loads postseason series match rules and the game schedule into two lists and filters them on
 * request. Initialize loads the match table and then the schedule, and reports true only if both
 * loads succeed. GetMatchDataList and GetScheduleDataList copy out the rows matching a series case
 * or series type, in load order, logging an error and returning null when nothing matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class SeasonPostSeasonTBL : Singleton<SeasonPostSeasonTBL>, ITable
{
	private List<PostSeasonMatchData> lstMatchData;
	private List<PostSeasonScheduleData> lstScheduleData;

	public SeasonPostSeasonTBL()
	{
		lstMatchData = new List<PostSeasonMatchData>();
		lstScheduleData = new List<PostSeasonScheduleData>();
	}

	public override string ToString()
	{
		return string.Format("{0} - matchData : {1}, scheduleData : {2}", "PostSeasonTBL", lstMatchData.Count, lstScheduleData.Count);
	}

	public bool Initialize()
	{
		bool result = true;
		// The non-short-circuit &= and & make the schedule load run even when the match load
		// fails.
		result &= LoadMatchData("TBL", "SeasonMatch");
		return result & LoadScheduleData("xml", "SeasonSchedule");
	}

	public void Destroy()
	{
		lstMatchData.Clear();
		lstScheduleData.Clear();
	}

	private bool LoadMatchData(string path, string file)
	{
		TableReader tableReader = new TableReader();
		if (tableReader.Open(path, file, false))
		{
			// The loop ends only when ReadLine returns false, which closes the reader and reports
			// success. A failed Open skips straight to false.
			while (true)
			{
				string[] columns;
				if (!tableReader.ReadLine(out columns))
				{
					tableReader.Close();
					return true;
				}
				PostSeasonMatchData postSeasonMatchData = new PostSeasonMatchData();
				int index = 0;
				// The first column is skipped, so seriesCase comes from the second column.
				index++;
				postSeasonMatchData.seriesCase = int.Parse(columns[index++]);
				postSeasonMatchData.seriesType = int.Parse(columns[index++]);
				postSeasonMatchData.seriesStringID = int.Parse(columns[index++]);
				postSeasonMatchData.seriesMatchNo = int.Parse(columns[index++]);
				postSeasonMatchData.firstSeedNo = int.Parse(columns[index++]);
				postSeasonMatchData.secondSeedNo = int.Parse(columns[index++]);
				// Column order differs from the field order in PostSeasonMatchData: next seed
				// comes before next match number, and the emblem name is read as raw text before
				// the two point values.
				postSeasonMatchData.nextSeriesSeedNo = int.Parse(columns[index++]);
				postSeasonMatchData.nextSeriesMatchNo = int.Parse(columns[index++]);
				postSeasonMatchData.emblemName = columns[index++];
				postSeasonMatchData.victoryPoint = int.Parse(columns[index++]);
				postSeasonMatchData.bonusPoint = int.Parse(columns[index++]);
				lstMatchData.Add(postSeasonMatchData);
			}
		}
		return false;
	}

	private bool TryGetMatchData(int seriesCase, out List<PostSeasonMatchData> outData)
	{
		// Capacity is the full list size, and matching rows keep their load order. Each call
		// returns a new list.
		outData = new List<PostSeasonMatchData>(lstMatchData.Count);
        foreach (PostSeasonMatchData matchData in lstMatchData)
        {
            if (matchData.seriesCase == seriesCase)
            {
                outData.Add(matchData);
            }
        }
        return 0 < outData.Count;
	}

	private bool LoadScheduleData(string path, string file)
	{
		TableReader tableReader = new TableReader();
		// The outer loop runs at most once: it returns false if Open fails and otherwise breaks
		// after reading every row.
		while (true)
		{
			if (!tableReader.Open(path, file, false))
			{
				return false;
			}
			string[] columns;
			while (tableReader.ReadLine(out columns))
			{
				PostSeasonScheduleData postSeasonScheduleData = new PostSeasonScheduleData();
				int index = 0;
				// Schedule rows skip no column, and four integers are read from the start.
				postSeasonScheduleData.seriesType = int.Parse(columns[index++]);
				postSeasonScheduleData.round = int.Parse(columns[index++]);
				postSeasonScheduleData.homeTeam = int.Parse(columns[index++]);
				postSeasonScheduleData.awayTeam = int.Parse(columns[index++]);
				lstScheduleData.Add(postSeasonScheduleData);
			}
			break;
		}
		tableReader.Close();
		return true;
	}

	private bool TryGetScheduleData(int seriesType, out List<PostSeasonScheduleData> outData)
	{
		outData = new List<PostSeasonScheduleData>(lstScheduleData.Count);
        foreach (PostSeasonScheduleData scheduleData in lstScheduleData)
        {
            if (scheduleData.seriesType == seriesType)
            {
                outData.Add(scheduleData);
            }
        }
        return 0 < outData.Count;
	}

	public static List<PostSeasonMatchData> GetMatchDataList(int seriesCase)
	{
		List<PostSeasonMatchData> outData = null;
		if (!Singleton<SeasonPostSeasonTBL>.Inst.TryGetMatchData(seriesCase, out outData))
		{
			Debug.LogErrorFormat("{0} - can't find seriesCase : {1}", Singleton<SeasonPostSeasonTBL>.Inst.ToString(), seriesCase);
			// Callers get null, not an empty list, when no row has that seriesCase.
			return null;
		}
		return outData;
	}

	public static List<PostSeasonScheduleData> GetScheduleDataList(int seriesType)
	{
		List<PostSeasonScheduleData> outData = null;
		if (!Singleton<SeasonPostSeasonTBL>.Inst.TryGetScheduleData(seriesType, out outData))
		{
			Debug.LogErrorFormat("{0} - can't find seriesType : {1}", Singleton<SeasonPostSeasonTBL>.Inst.ToString(), seriesType);
			return null;
		}
		return outData;
	}
}
