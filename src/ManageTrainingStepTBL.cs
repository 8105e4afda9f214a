/*
 * Loads training steps for pitchers and for other players. Each row gives a phase with a name
 * string id, a required enchant, a point value and an icon name. Find returns the first step for a
 * role and phase. GetEnableMaxPhaseByEnchant reports how far a given enchant level reaches. Both
 * read the list that Initialize fills on the shared instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TrainingStepData
{
	public readonly bool isPitcher;
	public readonly byte phase;
	public readonly int nameStrId;
	public readonly byte enchant;
	public readonly int point;
	public readonly string iconName;

	public TrainingStepData(bool isPitcher, byte phase, int nameStrId, byte enchant, int point, string iconName)
	{
		this.isPitcher = isPitcher;
		this.phase = phase;
		this.nameStrId = nameStrId;
		this.enchant = enchant;
		this.point = point;
		this.iconName = iconName;
	}
}

public class ManageTrainingStepTBL : Singleton<ManageTrainingStepTBL>, ITable
{
	private List<TrainingStepData> lst = new List<TrainingStepData>();

	public override string ToString()
	{
		return string.Format(Module1.kg<string>(1496230495u), lst.Count);
	}

	public bool Initialize()
	{
		return LoadData(Module1.ke<string>(885964087u), Module1.ki<string>(120163591u));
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
				byte isPitcher = byte.Parse(columns[index++]);
				byte phase = byte.Parse(columns[index++]);
				int nameStrId = int.Parse(columns[index++]);
				byte enchant = byte.Parse(columns[index++]);
				int point = int.Parse(columns[index++]);
				// The icon name is kept as the raw column text, without parsing.
				string iconName = columns[index++];
				// A 1 in the first column means pitcher; any other value means not.
				lst.Add(new TrainingStepData(isPitcher == 1, phase, nameStrId, enchant, point, iconName));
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

	public static TrainingStepData Find(bool isPitcher, byte phase)
	{
		foreach (TrainingStepData data in Singleton<ManageTrainingStepTBL>.Inst.lst)
		{
			// Rows are checked in file order, so if a role and phase appear twice the earlier row
			// wins. Null means no step exists.
			if (data.isPitcher.Equals(isPitcher) && data.phase.Equals(phase))
			{
				return data;
			}
		}
		return null;
	}

	/// <summary>
	/// Maps an enchant level to the highest phase of the rows that enchant reaches, whatever its role.
	/// Below 1, or with no such row, the result is None.
	/// </summary>
	public static TrainingPhase GetEnableMaxPhaseByEnchant(int enchant)
	{
		if (enchant < 1)
		{
			return TrainingPhase.None;
		}
		TrainingPhase max = TrainingPhase.None;
		foreach (TrainingStepData data in Singleton<ManageTrainingStepTBL>.Inst.lst)
		{
			// For example, with rows needing enchant 1, 3 and 5 for phases 1, 2 and 3, an enchant
			// of 4 passes the first two rows and yields phase 2.
			if (data != null && data.enchant <= enchant && max < (TrainingPhase)data.phase)
			{
				max = (TrainingPhase)data.phase;
			}
		}
		return max;
	}
}
