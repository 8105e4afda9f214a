/*
 * Holds one season spec row: year, difficulty, the schedule file name that SeasonScheduleTBL
 * loads, and team IDs. Compare orders rows by difficult, highest first.
 */
using System.Collections.Generic;

public class SeasonSpecData
{
	public enum Value
	{
		MaxTeam = 30
	}

	public int year;

	public int difficult;

	public string schedule;

	public List<int> teams;

	public SeasonSpecData()
	{
		year = 0;
		difficult = 0;
		schedule = null;
		teams = new List<int>(30);
	}

	public static int Compare(SeasonSpecData left, SeasonSpecData right)
	{
		if (left.difficult < right.difficult)
		{
			return 1;
		}
		if (left.difficult > right.difficult)
		{
			return -1;
		}
		return 0;
	}
}
