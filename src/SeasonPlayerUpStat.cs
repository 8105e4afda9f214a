/*
 * Stores fourteen byte-sized stat values for each difficulty and player pair. LoadData reads the
 * two key integers and then fourteen bytes per row into a SeasonPlayerUpStatData, indexed by its
 * Key struct. GetData builds a fresh Key for the lookup, which works because struct keys compare
 * by field values. It returns null without logging when the pair is absent.
 */
using UnityEngine;
using System;
using LitJson;
using System.Collections.Generic;


[Serializable]
public class SeasonPlayerUpStatData
{
	public struct Key
	{
		public int difficult;
		public int playerID;

		public Key(int diff, int playerID)
		{
			this.difficult = diff;
			this.playerID = playerID;
		}
	}

	public Key key;
	public byte[] stats;

	public SeasonPlayerUpStatData(int diff, int playerID)
	{
		key = new Key(diff, playerID);
		// Length 14 matches the fourteen columns LoadData parses, so the two numbers must change
		// together.
		stats = new byte[14];
	}
}


public class SeasonPlayerUpStatTBL : Singleton<SeasonPlayerUpStatTBL>, ITable
{
	private Dictionary<SeasonPlayerUpStatData.Key, SeasonPlayerUpStatData> dicData;

	public SeasonPlayerUpStatTBL()
	{
		dicData = new Dictionary<SeasonPlayerUpStatData.Key, SeasonPlayerUpStatData>();
	}

	public override string ToString()
	{
		return string.Format("TABLE: SeasonPlayerUpStatData, {0} rows", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData(TBLPath.MasterPath, TBLFile.SEASONPLAYER_UPSTAT);
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (reader.Open(path, file) == false)
			return false;

		string[] row;
		while (reader.ReadLine(out row) == true)
		{
			int cnt = 0;

			int difficult = int.Parse(row[cnt++]);
			int playerID = int.Parse(row[cnt++]);

			SeasonPlayerUpStatData stat = new SeasonPlayerUpStatData(difficult, playerID);
			for (int i = 0; i < 14; ++i)
			{
				// byte.Parse throws OverflowException for any value outside 0 to 255.
				stat.stats[i] = byte.Parse(row[cnt++]);
			}

			dicData.Add(stat.key, stat);
		}

		reader.Close();
		return true;
	}

	public static SeasonPlayerUpStatData GetData(int diff, int playerID)
	{
		SeasonPlayerUpStatData val = null;
		if (!Inst.dicData.TryGetValue(new SeasonPlayerUpStatData.Key(diff, playerID), out val))
		{
			return null;
		}
		return val;
	}
}
