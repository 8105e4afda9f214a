/*
 * Loads the AutoDefenseFormation table into a list in file order and serves it through the
 * singleton. Each row has 32 columns read by position: counts and ranges as ints, a 0/1 icon flag,
 * seven runner values, ten speed and power bounds as floats, and a hit type. Lookups scan the list
 * and return the first match or null. GetDataList returns the live list itself, so a caller's
 * change is seen by every other caller.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The auto defence formation rows, in table order, filled from the AutoDefenseFormation table.
/// </summary>
public class AutoDefenseFormationTBL : Singleton<AutoDefenseFormationTBL>, ITable
{
	private List<AutoFormationData> listData;

	public AutoDefenseFormationTBL()
	{
		listData = new List<AutoFormationData>();
	}

	public override string ToString()
	{
		return string.Format("AutoDefenseFormationTBL Count:{0}", listData.Count);
	}

	public bool Initialize()
	{
		return LoadData("Preset/", "AutoDefenseFormation");
	}

	public void Destroy()
	{
		listData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		string[] s;

		if (reader.Open(path, file) == false)
			return false;

		// Rows are appended to whatever the list holds. Only Destroy empties it.
		while (reader.ReadLine(out s))
		{
			AutoFormationData data = new AutoFormationData();
			int n = 0;
			data.uID = int.Parse(s[n++]);
			data.formationGroupID = int.Parse(s[n++]);
			// Only the text "1" gives true; 0, 2 or any other number gives false.
			data.isAutoIcon = int.Parse(s[n++]) == 1;
			data.scoreMin = int.Parse(s[n++]);
			data.scoreMax = int.Parse(s[n++]);
			data.inningMin = int.Parse(s[n++]);
			data.inningMax = int.Parse(s[n++]);
			data.outCountMin = int.Parse(s[n++]);
			data.outCountMax = int.Parse(s[n++]);
			data.strikeCountMin = int.Parse(s[n++]);
			data.strikeCountMax = int.Parse(s[n++]);
			data.ballCountMin = int.Parse(s[n++]);
			data.ballCountMax = int.Parse(s[n++]);
			data.runnerEmpty = int.Parse(s[n++]);
			data.runner1B = int.Parse(s[n++]);
			data.runner2B = int.Parse(s[n++]);
			data.runner3B = int.Parse(s[n++]);
			data.runner1B2B = int.Parse(s[n++]);
			data.runner1B3B = int.Parse(s[n++]);
			data.runner2B3B = int.Parse(s[n++]);
			data.runnerFull = int.Parse(s[n++]);
			// With the invariant culture, "1.5" parses as one and a half even on a device whose
			// locale writes decimals with a comma.
			data.runner1BSpeedMin = float.Parse(s[n++], CultureInfo.InvariantCulture);
			data.runner1BSpeedMax = float.Parse(s[n++], CultureInfo.InvariantCulture);
			data.runner2BSpeedMin = float.Parse(s[n++], CultureInfo.InvariantCulture);
			data.runner2BSpeedMax = float.Parse(s[n++], CultureInfo.InvariantCulture);
			data.runner3BSpeedMin = float.Parse(s[n++], CultureInfo.InvariantCulture);
			data.runner3BSpeedMax = float.Parse(s[n++], CultureInfo.InvariantCulture);
			data.hitterSpeedMin = float.Parse(s[n++], CultureInfo.InvariantCulture);
			data.hitterSpeedMax = float.Parse(s[n++], CultureInfo.InvariantCulture);
			data.hitterPowerMin = float.Parse(s[n++], CultureInfo.InvariantCulture);
			data.hitterPowerMax = float.Parse(s[n++], CultureInfo.InvariantCulture);
			data.HitType = int.Parse(s[n++]);
			// Add keeps file order and keeps every row with a repeated uID or group. The Find
			// lookups return only the first such row.
			listData.Add(data);
		}

		reader.Close();
		return true;
	}

	public static List<AutoFormationData> GetDataList()
	{
		return Singleton<AutoDefenseFormationTBL>.Inst.listData;
	}

	/// <summary>
	/// The row of a uID, or null.
	/// </summary>
	public static AutoFormationData GetFormationData(int uID)
	{
		return Singleton<AutoDefenseFormationTBL>.Inst.listData.Find(d => d.uID == uID);
	}

	/// <summary>
	/// The first row that takes a formation group, or null when no row does.
	/// </summary>
	public static AutoFormationData GetDataFromGroupID(int groupID)
	{
		return Singleton<AutoDefenseFormationTBL>.Inst.listData.Find(d => d.formationGroupID == groupID);
	}
}
