/*
 * Loads a training reset cost per phase and computes that cost after a percentage discount.
 * ManageTrainingResetTBL keeps one TrainingResetData per phase in a dictionary. Callers get it
 * through TryGetData and then call GetCost with a rate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TrainingResetData
{
	public readonly byte phase;
	public readonly int cash;

	public TrainingResetData(byte phase, int cash)
	{
		this.phase = phase;
		this.cash = cash;
	}

	public int GetCost(int evtRate)
	{
		return GetCost(cash, evtRate);
	}

	public static int GetCost(int tblCost, int evtRate)
	{
		// The rate is a percent off. 301 at rate 50 gives 150.5, floored to 150. 1 at rate 50
		// gives 0.5, floored to 0 and then raised to 1, so the result never drops below 1, even at
		// rates of 100 or more.
		float cost = tblCost * ((100f - evtRate) / 100f);
		cost = Mathf.Max(Mathf.Floor(cost), 1f);
		return (int)cost;
	}
}

public class ManageTrainingResetTBL : Singleton<ManageTrainingResetTBL>, ITable
{
	private Dictionary<byte, TrainingResetData> dic = new Dictionary<byte, TrainingResetData>();

	public override string ToString()
	{
		return string.Format(Module1.kh<string>(2390465010u), dic.Count);
	}

	public bool Initialize()
	{
		return LoadData(Module1.ki<string>(2864312814u), Module1.kf<string>(2351939166u));
	}

	public void Destroy()
	{
		dic.Clear();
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
				byte phase = byte.Parse(columns[index++]);
				int cash = int.Parse(columns[index++]);
				// A repeated phase makes Add throw.
				dic.Add(phase, new TrainingResetData(phase, cash));
			}
			tableReader.Close();
			return true;
		}
		catch (Exception ex)
		{
			// Parse and duplicate errors are logged and rethrown, so Initialize throws instead of
			// returning false.
			Debug.LogError(ex);
			throw ex;
		}
	}

	public static bool TryGetData(byte phase, out TrainingResetData data)
	{
		data = null;
		return Singleton<ManageTrainingResetTBL>.Inst.dic.TryGetValue(phase, out data);
	}
}
