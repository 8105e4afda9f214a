/*
 * Loads the home-run tournament table into a list and hands that list out. Initialize parses four
 * integer columns per row, then sorts with SeasonHomerunTournament.Compare. Destroy empties the
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

public class SeasonHomerunTournamentTBL : Singleton<SeasonHomerunTournamentTBL>, ITable
{
	private List<SeasonHomerunTournament> lstData;

	public SeasonHomerunTournamentTBL()
	{
		lstData = new List<SeasonHomerunTournament>();
	}

	public override string ToString()
	{
		return string.Format("TABLE: SeasonHomerunTournament, {0} rows", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData(TBLPath.MasterPath, TBLFile.SEASONHOMERUNTOURNAMENT);
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (reader.Open(path, file) == false)
			return false;

		string[] row;
		while (reader.ReadLine(out row) == true)
		{
			SeasonHomerunTournament item = new SeasonHomerunTournament();
			int cnt = 0;

			// Columns are read strictly in file order. A row with fewer than four columns throws
			// IndexOutOfRangeException, and a non-numeric cell throws FormatException, so the load
			// ends with an exception rather than false.
			item.round = int.Parse(row[cnt++]);
			item.index = int.Parse(row[cnt++]);
			item.player01 = int.Parse(row[cnt++]);
			item.player02 = int.Parse(row[cnt++]);

			lstData.Add(item);
		}

		lstData.Sort(SeasonHomerunTournament.Compare);
		reader.Close();

		return true;
	}

	public static List<SeasonHomerunTournament> GetDataList()
	{
		// The live list is returned, so callers see a later Destroy and can change its contents.
		return Inst.lstData;
	}
}
