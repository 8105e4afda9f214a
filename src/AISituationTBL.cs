/*
 * Loads the AISituation table into a dictionary keyed by id and serves lookups through the
 * singleton instance. Initialize reads the table once. Each row's nine columns are parsed in a
 * fixed order. GetData returns null for an unknown id, and Destroy empties the dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The AI situations (mode, runners, counts and score) by ID, filled from the AISituation table.
/// A count or runner state of -1 stands for any.
/// </summary>
public class AISituationTBL : Singleton<AISituationTBL>, ITable
{
	public enum ScoreType
	{
		Any = -1,
		Lose,
		Draw,
		Win,
	}

	private Dictionary<int, AISituationData> dicData;

	public AISituationTBL()
	{
		dicData = new Dictionary<int, AISituationData>();
	}

	public override string ToString()
	{
		return string.Format("AISituationTBL Count:{0}", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("Preset/", "AISituation");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		string[] s;

		if (reader.Open(path, file) == false)
			return false;

		while (reader.ReadLine(out s))
		{
			AISituationData data = new AISituationData();
			int n = 0;
			// The columns are read by position, so their order must match the table. A non-numeric
			// cell makes int.Parse throw, which ends the load.
			data.id = int.Parse(s[n++]);
			data.mode = int.Parse(s[n++]);
			data.runnerState = (BaseRunnerState)int.Parse(s[n++]);
			data.outCount = int.Parse(s[n++]);
			data.strikeCount = int.Parse(s[n++]);
			data.ballCount = int.Parse(s[n++]);
			data.scoreType = (ScoreType)int.Parse(s[n++]);
			data.scoreUnitMin = int.Parse(s[n++]);
			data.scoreUnitMax = int.Parse(s[n++]);
			// The indexer lets a later row with the same id replace the earlier one, where Add
			// would throw.
			dicData[data.id] = data;
		}

		reader.Close();
		return true;
	}

	public static AISituationData GetData(int id)
	{
		AISituationData data = null;
		Singleton<AISituationTBL>.Inst.dicData.TryGetValue(id, out data);
		return data;
	}
}
