/*
 * Loads the change table from the ToolTable folder into a list of rows, each holding a uID with a
 * gold count and a dia count. GetChangeData finds a row by a linear scan of that list. The list
 * belongs to the singleton instance, so Initialize must run first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using LitJson;

public class ClubChangeData
{
	public int			uID;
	public float		GoldCount = 0;
	public float		DiaCount = 0;
}

public class ClubChangeTBL : Singleton<ClubChangeTBL>, ITable
{
	/// <summary>
	/// A list rather than a dictionary, so duplicate uIDs are kept without error and lookups are
	/// linear.
	/// </summary>
	private List<ClubChangeData>		lstData;

	public ClubChangeTBL()
	{
		lstData = new List<ClubChangeData>();
	}

	public override string ToString () 
	{
		return string.Format("ClubChangeTBL count : {0}", lstData.Count);
	}
	
	public bool Initialize()
	{
		return LoadData("Data/ToolTable", "Change");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader iReader = new TableReader();
		if (iReader.Open(path, file, false) == false)
			return false;

		string[] arData;
		while (iReader.ReadLine(out arData))
		{
			ClubChangeData changeData = new ClubChangeData();

			int index = 0;
			changeData.uID = int.Parse(arData[index++]);
			// float.Parse uses the invariant culture's decimal separator.
			changeData.GoldCount = float.Parse(arData[index++], CultureInfo.InvariantCulture);
			changeData.DiaCount = float.Parse(arData[index++], CultureInfo.InvariantCulture);

			lstData.Add(changeData);
		}

		iReader.Close();
		return true;
	}

	/// <summary>
	/// Returns the first row in file order whose uID matches. Unlike the other tables, it returns
	/// null here without logging an error.
	/// </summary>
	static public ClubChangeData GetChangeData(int uID)
	{
		foreach (ClubChangeData data in Singleton<ClubChangeTBL>.Inst.lstData)
		{
			if(data.uID != uID)
				continue;

			return data;
		}

		return null;
	}
}
