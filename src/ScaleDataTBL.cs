/*
 * Loads body types from the ScaleData preset table into a dictionary keyed by ID. The rows are
 * first grouped by ID, and then each group becomes one ScaleData. That ScaleData holds parallel
 * arrays of bone names, scales and positions, with one element per row. GetData reads the
 * singleton's dictionary.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

/// <summary>
/// The body types by ID, filled from the ScaleData table: a row a bone (ID, bone name, scale x y z,
/// position x y z); the rows of one ID make one body type.
/// </summary>
public class ScaleDataTBL : Singleton<ScaleDataTBL>, ITable
{
	private Dictionary<int, ScaleData> dicData;

	public ScaleDataTBL()
	{
		dicData = new Dictionary<int, ScaleData>();
	}

	public override string ToString()
	{
		return string.Format("ScaleDataTBL Count:{0}", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("Preset/", "ScaleData");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// A table that can't be opened returns false and leaves the dictionary as it was. A first
	/// column that isn't an int makes int.Parse throw.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		string[] s;

		if (reader.Open(path, file) == false)
			return false;

		// Rows of one ID may be scattered through the table; grouping them first keeps their
		// order. For example, two rows with ID 3 give one ScaleData with arrays of length 2.
		Dictionary<int, List<string[]>> rows = new Dictionary<int, List<string[]>>();
		while (reader.ReadLine(out s))
		{
			int id = int.Parse(s[0]);
			if (rows.ContainsKey(id) == false)
				rows[id] = new List<string[]>();
			rows[id].Add(s);
		}
		reader.Close();

		foreach (var pair in rows)
		{
			ScaleData data = new ScaleData();
			data.id = pair.Key;
			data.szName = new string[pair.Value.Count];
			data.localScale = new Vector3[pair.Value.Count];
			data.localPos = new Vector3[pair.Value.Count];
			for (int i = 0; i < pair.Value.Count; i++)
			{
				string[] row = pair.Value[i];
				data.szName[i] = row[1];
				// The invariant culture makes "1.5" read the same on every device locale. Element
				// i of each of the three arrays belongs to the same row, and so to the same bone.
				data.localScale[i] = new Vector3(float.Parse(row[2], CultureInfo.InvariantCulture), float.Parse(row[3], CultureInfo.InvariantCulture), float.Parse(row[4], CultureInfo.InvariantCulture));
				data.localPos[i] = new Vector3(float.Parse(row[5], CultureInfo.InvariantCulture), float.Parse(row[6], CultureInfo.InvariantCulture), float.Parse(row[7], CultureInfo.InvariantCulture));
			}
			dicData[data.id] = data;
		}
		return true;
	}

	/// <summary>
	/// An unknown ID returns null.
	/// </summary>
	public static ScaleData GetData(int id)
	{
		ScaleData data = null;
		Singleton<ScaleDataTBL>.Inst.dicData.TryGetValue(id, out data);
		return data;
	}
}
