/*
 * Loads stadium rows from the ClubVersusStadiumtbl table into a list at Initialize, and the static
 * GetData looks rows up by uID on the singleton instance. Destroy empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClubVersusStadiumTBL : Singleton<ClubVersusStadiumTBL>, ITable
{
	private List<ClubVersusStadiumData> lstData;

	public ClubVersusStadiumTBL()
	{
		lstData = new List<ClubVersusStadiumData>();
	}

	public override string ToString()
	{
		return string.Format("{0} : {1}", StringTable.Get(eTextTable.Table, "Revision_Stadium2"), lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData(PATH.LOCAL_TABLEDATA_PATH, "ClubVersusStadiumtbl");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	/// <summary>
	/// Each row is read as four columns in fixed order: uID, name as an int, resource as raw text,
	/// then point. A malformed number makes int.Parse throw.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (false == reader.Open(path, file))
			return false;

		string[] cols;
		while (reader.ReadLine(out cols))
		{
			ClubVersusStadiumData temp = new ClubVersusStadiumData();

			int seek = 0;

			temp.uID		= int.Parse(cols[seek++]);
			temp.name		= int.Parse(cols[seek++]);
			temp.resource	= cols[seek++];
			temp.point		= int.Parse(cols[seek++]);

			lstData.Add(temp);
		}

		return true;
	}

	/// <summary>
	/// A linear scan returns the first row whose uID matches. On a miss it logs an error and
	/// returns null, so callers must check for null.
	/// </summary>
	public static ClubVersusStadiumData GetData(int uID)
	{
		ClubVersusStadiumData ret = null;

		foreach(var v in Inst.lstData)
		{
			if (v.uID == uID)
			{
				ret = v;
				break;
			}
		}

		if (null == ret)
		{
			Debug.LogErrorFormat("CCClubVersusStadiumTBL::GetData - fail... ID({0})", uID);
			return null;
		}

		return ret;
	}
}
