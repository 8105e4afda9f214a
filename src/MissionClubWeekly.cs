/*
 * Loads weekly club mission rows from the SystemData table file into a list owned by a singleton
 * and finds rows by uID. Initialize reads the file through TableReader and parses each row in a
 * fixed column order, and Destroy empties the list. GetData searches the list in file order and
 * returns null after logging an error when no row matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MissionClubWeeklyTBL : Singleton<MissionClubWeeklyTBL>, ITable
{
	private List<MissionClubWeeklyData> lstData;

	public MissionClubWeeklyTBL()
	{
		lstData = new List<MissionClubWeeklyData>();
	}

	public override string ToString ()
	{
		return string.Format ("[MissionClubWeeklyTBL] count = {0}", lstData.Count);
	}

	public bool Initialize ()
	{
		return LoadData ("SystemData", "MissionClubWeeklyData");
	}

	public void Destroy ()
	{
		lstData.Clear ();
	}

	/// <summary>
	/// Returns false when the file cannot be opened, leaving the list as it was; otherwise every
	/// row read is appended and true is returned.
	/// </summary>
	private bool LoadData (string path, string file)
	{
		TableReader reader = new TableReader ();

		if (!reader.Open (path, file))
			return false;

		string[] tokens;
		MissionClubWeeklyData newData;
		int idx;

		while (reader.ReadLine (out tokens))
		{
			idx = 0;
			newData = new MissionClubWeeklyData ();

			// Columns are read strictly by position: level first, then twelve defaultData fields;
			// a non-numeric token makes int.Parse throw, and a short row runs past the token
			// array.
			newData.level = int.Parse (tokens[idx++]);
			newData.defaultData.group = int.Parse (tokens[idx++]);
			newData.defaultData.uID = int.Parse (tokens[idx++]);
			newData.defaultData.name = int.Parse (tokens[idx++]);
			newData.defaultData.text = int.Parse (tokens[idx++]);
			newData.defaultData.type = int.Parse (tokens[idx++]);
			newData.defaultData.condition = int.Parse (tokens[idx++]);
			newData.defaultData.expUID = int.Parse (tokens[idx++]);
			newData.defaultData.expCount = int.Parse (tokens[idx++]);
			newData.defaultData.rewardUID = int.Parse (tokens[idx++]);
			newData.defaultData.rewardCount = int.Parse (tokens[idx++]);
			newData.defaultData.scene = int.Parse (tokens[idx++]);
			newData.defaultData.subScene = int.Parse (tokens[idx++]);

			lstData.Add (newData);
		}

		reader.Close ();

		return true;
	}

	/// <summary>
	/// Static entry point that reads through the singleton instance, so the table must be
	/// initialized first or every lookup fails.
	/// </summary>
	public static MissionClubWeeklyData GetData (int uID)
	{
		MissionClubWeeklyData data = null;
		MissionClubWeeklyData selectData = null;

		// The first row whose uID matches wins, so with duplicate uIDs the later rows are never
		// returned.
		foreach (MissionClubWeeklyData item in Inst.lstData)
		{
			data = item;

			if (uID == data.defaultData.uID)
			{
				selectData = data;
				break;
			}
		}

		if (null == selectData)
		{
			Debug.LogErrorFormat ("[MissionClubWeeklyTBL] GetData Fail - uID : {0}", uID);
			return null;
		}

		return selectData;
	}
}
