using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stat raise of an AI player by season difficulty and main position, used when the player has no
/// row of its own in SeasonPlayerUpStatTBL.
/// </summary>
public class SeasonDefaultUpStatData
{
	public int difficult;
	public PlayerPosition position;
	// One value per PlayerAddStat, as in SeasonPlayerUpStatData.
	public byte[] stats = new byte[14];
}

/// <summary>
/// A row: difficulty, position, then the 14 stat values.
/// </summary>
public class SeasonDefaultUpStatTBL : Singleton<SeasonDefaultUpStatTBL>, ITable
{
	const string FILE = "SeasonDefaultUpStat";
	List<SeasonDefaultUpStatData> lstData = new List<SeasonDefaultUpStatData>();

	public override string ToString()
	{
		return string.Format("TABLE: SeasonDefaultUpStatData, {0} rows", lstData.Count);
	}

	public bool Initialize()
	{
		TableReader reader = new TableReader();
		if (reader.Open(TBLPath.MasterPath, FILE) == false)
			return false;

		string[] row;
		while (reader.ReadLine(out row) == true)
		{
			int cnt = 0;
			SeasonDefaultUpStatData data = new SeasonDefaultUpStatData();
			data.difficult = int.Parse(row[cnt++]);
			data.position = (PlayerPosition)int.Parse(row[cnt++]);
			for (int i = 0; i < data.stats.Length; ++i)
			{
				data.stats[i] = byte.Parse(row[cnt++]);
			}
			lstData.Add(data);
		}
		reader.Close();
		return true;
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	public static SeasonDefaultUpStatData GetData(int difficult, PlayerPosition position)
	{
		return Inst.lstData.Find(x => x.difficult == difficult && x.position == position);
	}
}
