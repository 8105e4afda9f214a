/*
 * Loads team lineups into two dictionaries keyed by team ID, one for games with a designated
 * hitter and one without. Each lineup holds staff IDs, a nine-man batting order with positions,
 * bench batters, starting pitchers and sub pitchers. Initialize picks which files to load from
 * Config.isWithoutDH, and GetData and GetDataList choose a dictionary by their isWithDH flag,
 * which defaults to the DH set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SeasonTeamLineupData
{
	public int				teamID;

	public int				teamNo;
	public string			teamName;

	public int				teamPlayStyle;
    public int              manager;
    public int              coach_Pitcher;
    public int              coach_Batter;
	public int[]			startingBatterLineUp			= new int[9];
	public int[]			startingBatterPosition			= new int[9];
	public int[]			subBatter						= new int[6];
    public int[]			startingPitcher					= new int[5];
	public int[]			subPitcher						= new int[6];
} //SeasonTeamLineupData

public class SeasonTeamLineupTBL : Singleton<SeasonTeamLineupTBL>, ITable
{
	private Dictionary<int, SeasonTeamLineupData> dicDataDHo = null;
	private Dictionary<int, SeasonTeamLineupData> dicDataDHx = null;

	public SeasonTeamLineupTBL()
	{
		dicDataDHo = new Dictionary<int, SeasonTeamLineupData>();
		dicDataDHx = new Dictionary<int, SeasonTeamLineupData>();
	}

	public string ToString()
	{
		return string.Format("[SeasonTeamLineupTBL][WithDH:{0} / WithoutDH:{1}]", dicDataDHo.Count, dicDataDHx.Count);
	} //ToString

	public bool Initialize()
	{
		bool bRet = true;

		// When isWithoutDH is set, both sets load; otherwise only the DH set loads, and GetData
		// with isWithDH false logs an error and returns null. The &= still runs the second load
		// when the first fails, and the result is false if either load fails.
		if (Config.isWithoutDH)
		{
			bRet &= LoadData("Tables", "Table_Team_WithDH", true);
			bRet &= LoadData("Table_Team", "Table_Team_WithoutDH", false);
		}
		else
		{
			bRet &= LoadData("Table_Team", "Table_Team_WithDH", true);
		}
		return bRet;
	} //Initialize

	public void Destroy()
	{
		dicDataDHo.Clear();
		dicDataDHx.Clear();
	} //Destroy

	private Dictionary<int, SeasonTeamLineupData> GetDicData(bool isWithDH)
	{
		return (isWithDH == true) ? dicDataDHo : dicDataDHx;
	} //GetDicData

	private bool LoadData(string path, string file, bool isWithDH)
	{
		TableReader TR = new TableReader();
		if (!TR.Open(path, file))
			return false;

		Dictionary<int, SeasonTeamLineupData> dicData = GetDicData(isWithDH);

		string[] asValue = null;
		SeasonTeamLineupData data = null;

		while (TR.ReadLine(out asValue))
		{
			data = new SeasonTeamLineupData();

			int index = 0;
			data.teamID = int.Parse(asValue[index++]);

			data.teamNo = int.Parse(asValue[index++]);
			data.teamName = asValue[index++];

			data.teamPlayStyle = int.Parse(asValue[index++]);
            data.manager = int.Parse(asValue[index++]);
            data.coach_Pitcher = int.Parse(asValue[index++]);
            data.coach_Batter = int.Parse(asValue[index++]);

			// Batter IDs and positions alternate in nine pairs, so a row has 42 columns: seven
			// header fields, 18 for the order, then 6, 5 and 6 IDs.
			for (int i = 0; i < 9; ++i)
			{
				data.startingBatterLineUp[i] = int.Parse(asValue[index++]);
				data.startingBatterPosition[i] = int.Parse(asValue[index++]);
			}

			for (int i = 0; i < 6; ++i)
				data.subBatter[i] = int.Parse(asValue[index++]);

			for (int i = 0; i < 5; ++i)
				data.startingPitcher[i] = int.Parse(asValue[index++]);

			for (int i = 0; i < 6; ++i)
				data.subPitcher[i] = int.Parse(asValue[index++]);

			// Dictionary.Add throws on a repeated key, so each team ID must appear once per file.
			dicData.Add(data.teamID, data);
		}

		TR.Close();
		return true;
	} //LoadData

	public static SeasonTeamLineupData GetData(int nTeamUID, bool isWithDH = true)
	{
		SeasonTeamLineupData data = null;
		if (Inst.GetDicData(isWithDH).TryGetValue(nTeamUID, out data) == false)
		{
			Debug.LogErrorFormat("[{0} GetData] invalid teamUID - uid : {1}", Inst.ToString(), nTeamUID);
			return null;
		}

		return data;
	} //GetData

	/// <summary>
	/// Builds a new list on each call, so callers can reorder it without touching the table, but
	/// the data objects in it are shared.
	/// </summary>
	public static List<SeasonTeamLineupData> GetDataList(bool isWithDH = true)
	{
		List<SeasonTeamLineupData> lstData = new List<SeasonTeamLineupData>();
		foreach (var kv in Inst.GetDicData(isWithDH))
			lstData.Add(kv.Value);

		return lstData;
	} //GetDataList	
} //SeasonTeamLineupTBL
