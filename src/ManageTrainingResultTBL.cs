/*
 * Loads training result rows and finds the one that matches a role, a phase and a grade. Each row
 * holds fifteen stat bytes, which GetStat reads by the TrainingStat value. Find walks the shared
 * list in file order, so Initialize must have run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TrainingResultData
{
	public readonly bool isPitcher;
	public readonly byte phase;
	public readonly byte grade;
	private byte[] stats = new byte[15];

	public TrainingResultData(bool isPitcher, byte phase, byte grade, byte[] stats)
	{
		this.isPitcher = isPitcher;
		this.phase = phase;
		this.grade = grade;
		// Copies exactly fifteen values, so the given array needs at least fifteen entries; any
		// extra entries are ignored.
		for (int i = 0; i < this.stats.Length; i++)
		{
			this.stats[i] = stats[i];
		}
	}

	public byte GetStat(TrainingStat stat)
	{
		return stats[(int)stat];
	}
}

public class ManageTrainingResultTBL : Singleton<ManageTrainingResultTBL>, ITable
{
	private List<TrainingResultData> lst = new List<TrainingResultData>();

	public override string ToString()
	{
		return string.Format(Module1.ke<string>(2596820389u), lst.Count);
	}

	public bool Initialize()
	{
		return LoadData(Module1.kh<string>(2999870635u), Module1.kg<string>(2477225224u));
	}

	public void Destroy()
	{
		lst.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader tableReader = new TableReader();
		if (!tableReader.Open(path, file, false))
		{
			return false;
		}
		try
		{
			string[] columns;
			while (tableReader.ReadLine(out columns))
			{
				int index = 0;
				// A 1 in this column means pitcher; any other number counts as not pitcher.
				byte isPitcher = byte.Parse(columns[index++]);
				byte phase = byte.Parse(columns[index++]);
				byte grade = byte.Parse(columns[index++]);
				// The fourth column is skipped, so a row needs at least nineteen columns: three
				// keys, the skipped one and fifteen stats.
				index++;
				byte[] stats = new byte[15];
				for (int i = 0; i < stats.Length; i++)
				{
					stats[i] = byte.Parse(columns[index++]);
				}
				lst.Add(new TrainingResultData(isPitcher == 1, phase, grade, stats));
			}
			tableReader.Close();
			return true;
		}
		catch (Exception ex)
		{
			Debug.LogError(ex);
			throw ex;
		}
	}

	public static TrainingResultData Find(bool isPitcher, byte phase, byte grade)
	{
		foreach (TrainingResultData data in Singleton<ManageTrainingResultTBL>.Inst.lst)
		{
			// Returns the first row with the same role, phase and grade, or null if there is none.
			if (data.isPitcher.Equals(isPitcher) && data.phase.Equals(phase) && data.grade.Equals(grade))
			{
				return data;
			}
		}
		return null;
	}
}
