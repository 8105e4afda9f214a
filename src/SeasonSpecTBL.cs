/*
 * Loads season specs, each holding a year, a schedule string, a difficulty and up to 30 team UIDs,
 * then sorts them and serves lookups by difficulty. Initialize runs SeasonScheduleTBL's Initialize
 * only after this table loads, and Destroy tears both tables down, so the two share one lifetime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SeasonSpecTBL : Singleton<SeasonSpecTBL>, ITable
{
	private List<SeasonSpecData> lstData;

	public SeasonSpecTBL()
	{
		lstData = new List<SeasonSpecData>();
	} //SeasonSpecTBL

	public string ToString()
	{
		return string.Format("[SeasonSpecTBL ({0})]", lstData.Count);
	} //ToString

	public bool Initialize()
	{
		if (LoadData("Tables", "SeasonSpec") == false)
			return false;

		return Singleton<SeasonScheduleTBL>.Inst.Initialize();
	} //Initialize

	public void Destroy()
	{
		lstData.Clear();
		Singleton<SeasonScheduleTBL>.Inst.Destroy();
	} //Destroy

	private bool LoadData(string path, string file)
	{
		TableReader TR = new TableReader();
		if (!TR.Open(path, file))
			return false;

		string[] words = null;
		SeasonSpecData data = null;

		while (TR.ReadLine(out words))
		{
			data = new SeasonSpecData();

			int index = 0;
			data.year = int.Parse(words[index++]);
			data.schedule = words[index++];
			data.difficult = int.Parse(words[index++]);
			// Thirty team columns follow. The catch skips a non-numeric cell, and a value of zero
			// or less is left out, so teams can end up with fewer than 30 entries.
			for (int i = 0; i < 30; ++i)
			{
				try
				{
					int nTeamUID = int.Parse(words[index++]);
					if (nTeamUID > 0)
						data.teams.Add(nTeamUID);
				}
				catch (FormatException DontUseMe) { }
			}

			lstData.Add(data);
		}

		// Sorting after all rows are in means TryGetData returns the first match in
		// SeasonSpecData.Compare order.
		SortData();

		TR.Close();
		return true;
	} //LoadData

	private void SortData()
	{
		lstData.Sort(SeasonSpecData.Compare);
	} //SortData

	private bool TryGetData(int difficult, out SeasonSpecData data)
	{
		for (int i = 0; i < lstData.Count; ++i)
		{
			if (lstData[i].difficult != difficult)
				continue;

			data = lstData[i];
			return true;
		}

		data = null;
		return false;
	} //TryGetData

	public static List<SeasonSpecData> GetDataList()
	{
		return Inst.lstData;
	} //GetDataList

	/// <summary>
	/// Logs an error and returns null when no spec has that difficulty.
	/// </summary>
	public static SeasonSpecData GetData(int difficult)
	{
		SeasonSpecData data = null;
		if (Inst.TryGetData(difficult, out data) == false)
		{
			Debug.LogErrorFormat("[{0} GetData] invalid difficult - difficult : {1}", Inst.ToString(), difficult);
			return null;
		}

		return data;
	} //GetData
}
