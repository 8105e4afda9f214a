/*
 * Loads the daily mission table from SystemData into a singleton-held list and serves lookups by
 * nUID. Initialize parses each row positionally through TableReader, and Destroy clears the list.
 * GetData delegates to the private TryGetData linear search and logs an error, returning null, on
 * a miss. GetDataList exposes the whole list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MissionDailyTBLData
{
	public int nUID;
    public int szMission_Name;
    public int szMission_Text;
    public int nMission_Type;
    public int nMission_Condition;
    public int nReward_Item;
    public int nReward_Count;
	public string szIcon;
	public int nLink_Type;
	public int nLink_SubType;

	/// <summary>
	/// Compares the raw type column against EMissionType.FinishMission after casting the int to the
	/// enum.
	/// </summary>
	public bool isFinishMission { get { return EMissionType.FinishMission == (EMissionType)nMission_Type; } }
}

public class MissionDailyTBL : Singleton<MissionDailyTBL>, ITable
{
	private List<MissionDailyTBLData>	lstData;

	public MissionDailyTBL()
	{
		lstData			= new List <MissionDailyTBLData>();
	}

	public override string ToString ()
	{
		return string.Format ("[MissionDailyTBL] count = {0}", lstData.Count);
	}

	public bool Initialize ()
	{
		return LoadData ("SystemData", "mission_daily_data");
	}

	public void Destroy ()
	{
		lstData.Clear ();
	}

	private bool LoadData (string path, string file)
	{
		TableReader reader = new TableReader ();

		if (!reader.Open (path, file))
			return false;

		string[] tokens;
		MissionDailyTBLData newData;
		int idx;

		while (reader.ReadLine (out tokens))
		{
			idx = 0;

			newData							= new MissionDailyTBLData ();
			newData.nUID					= int.Parse (tokens[idx++]);
			newData.szMission_Name			= int.Parse (tokens[idx++]);
			newData.szMission_Text			= int.Parse (tokens[idx++]);
			newData.nMission_Type			= int.Parse (tokens[idx++]);
			newData.nMission_Condition		= int.Parse (tokens[idx++]);
			newData.nReward_Item			= int.Parse (tokens[idx++]);
			newData.nReward_Count			= int.Parse (tokens[idx++]);
			// The icon column is the only one kept as its raw string token; every other column
			// goes through int.Parse.
			newData.szIcon					= tokens[idx++];
			newData.nLink_Type				= int.Parse (tokens[idx++]);
			newData.nLink_SubType			= int.Parse (tokens[idx++]);

			lstData.Add (newData);
		}

		reader.Close ();

		return true;
	}

	/// <summary>
	/// Scans in file order and stops at the first matching nUID; on a miss the out value is set to
	/// null so callers can rely on it.
	/// </summary>
	private bool TryGetData(int uID, out MissionDailyTBLData data)
	{
		for (int i = 0; i < lstData.Count; i++)
		{
			if (lstData[i].nUID == uID)
			{
				data = lstData[i];
				return true;
			}
		}

		data = null;
		return false;
	}

	/// <summary>
	/// Hands back the table's own list, so any change a caller makes to it changes what later
	/// lookups see.
	/// </summary>
	public static List<MissionDailyTBLData> GetDataList()
	{
		return Inst.lstData;
	}

	public static MissionDailyTBLData GetData(int uID)
	{
		MissionDailyTBLData data = null;
		if (!Inst.TryGetData(uID, out data))
		{
			// Formatting Inst calls ToString, so the log line carries the table's row count
			// alongside the missing uID.
			Debug.LogErrorFormat("[{0}] GetData Fail - uID : {1}", Inst, uID);
		}

		return data;
	}
}
