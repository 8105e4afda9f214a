/*
 * Loads one season match schedule on demand and caches it. GetSchedule calls LoadSchedule, which
 * finds the schedule file name through SeasonSpecTBL and rereads the table only when that name
 * changes, so difficulties that share a file reuse the loaded rows. LoadData parses each row and
 * sorts the list by round, then by match.
 */
using System.Collections.Generic;
using UnityEngine;

public class SeasonScheduleData
{
	public byte round;

	public byte match;

	public int homeTeamID;

	public int awayTeamID;

	public byte hrDerby;

	public byte allStar;

	public int stadiumID;

	/// <summary>
	/// Orders by round first, then by match within a round; for example, round 2 match 5 sorts
	/// before round 3 match 1.
	/// </summary>
	public static int Compare(SeasonScheduleData left, SeasonScheduleData right)
	{
		if (left.round > right.round)
		{
			return 1;
		}
		if (left.round < right.round)
		{
			return -1;
		}
		if (left.match < right.match)
		{
			return -1;
		}
		if (left.match > right.match)
		{
			return 1;
		}
		return 0;
	}
}

public class SeasonScheduleTBL : Singleton<SeasonScheduleTBL>, ITable
{
	private class SeasonSchedule
	{
		public int diff;

		public string file;

		public List<SeasonScheduleData> lstData;

		public SeasonSchedule()
		{
			diff = 0;
			file = string.Empty;
			lstData = new List<SeasonScheduleData>(2520);
		}

		public void Clear()
		{
			diff = 0;
			file = string.Empty;
			lstData.Clear();
		}

		public override string ToString()
		{
			return $"diff : {diff}, file : {file}, lstData : {lstData.Count}";
		}
	}

	private SeasonSchedule schedule = new SeasonSchedule();

	public override string ToString()
	{
		return $"{"ScheduleTBL"} - {schedule.diff}, {schedule.file}, {schedule.lstData.Count}";
	}

	public bool Initialize()
	{
		return true;
	}

	public void Destroy()
	{
		schedule.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader tableReader = new TableReader();
		if (tableReader.Open(path, file, false))
		{
			while (true)
			{
				string[] columns;
				if (!tableReader.ReadLine(out columns))
				{
					schedule.lstData.Sort(SeasonScheduleData.Compare);
					tableReader.Close();
					return true;
				}
				else
				{
					SeasonScheduleData seasonScheduleData = new SeasonScheduleData();
					int index = 0;
					// The first column is parsed but not kept, so it must still be a valid
					// integer.
					int key = int.Parse(columns[index++]);
					seasonScheduleData.round = byte.Parse(columns[index++]);
					seasonScheduleData.match = byte.Parse(columns[index++]);
					seasonScheduleData.homeTeamID = int.Parse(columns[index++]);
					seasonScheduleData.awayTeamID = int.Parse(columns[index++]);
					seasonScheduleData.hrDerby = byte.Parse(columns[index++]);
					seasonScheduleData.allStar = byte.Parse(columns[index++]);
					// The stadium column is optional; a row with only seven columns gets stadiumID
					// 0.
					seasonScheduleData.stadiumID = ((index >= columns.Length) ? 0 : int.Parse(columns[index++]));
					schedule.lstData.Add(seasonScheduleData);
				}
			}
		}
		return false;
	}

	private bool LoadSchedule(int diff)
	{
		// Asking again for the cached difficulty skips both the spec lookup and the file read.
		if (schedule.diff == diff)
		{
			return true;
		}
		SeasonSpecData data = SeasonSpecTBL.GetData(diff);
		if (data == null)
		{
			return false;
		}
		if (schedule.file != data.schedule)
		{
			// Clearing before the read means a failed load leaves an empty list with diff and file
			// reset, so the next call tries the read again.
			schedule.Clear();
			if (!LoadData("TBL", data.schedule))
			{
				return false;
			}
			schedule.file = data.schedule;
		}
		schedule.diff = diff;
		return true;
	}

	public static List<SeasonScheduleData> GetSchedule(int difficult)
	{
		if (!Singleton<SeasonScheduleTBL>.Inst.LoadSchedule(difficult))
		{
			Debug.LogErrorFormat("{0} - can't find difficult : {1}", Singleton<SeasonScheduleTBL>.Inst.ToString(), difficult);
			return null;
		}
		// Callers receive the cached list itself, which a later load of another schedule file
		// clears and refills.
		return Singleton<SeasonScheduleTBL>.Inst.schedule.lstData;
	}
}
