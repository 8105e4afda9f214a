/*
 * Loads achievement definitions from SystemData into a dictionary keyed by id, held by a
 * singleton. Each row carries an id, a name and three code/count pairs. GetData looks an id up and
 * returns null with a logged error when it is absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MissionGoogleAchData
{
	public int id;
	public string name				= string.Empty;
	/// <summary>
	/// Both arrays have exactly three slots, matching the three pairs LoadData reads per row.
	/// </summary>
	public string[] code			= new string[3];
	public int[] count				= new int[3];
}

public class MissionGoogleAchTBL : Singleton<MissionGoogleAchTBL>, ITable
{
	private Dictionary<int, MissionGoogleAchData>	dicData;

	public MissionGoogleAchTBL()
	{
		dicData			= new Dictionary<int, MissionGoogleAchData>();
	}

	public override string ToString ()
	{
		return string.Format ("[MissionGoogleAchTBL] count = {0}", dicData.Count);
	}

	public bool Initialize ()
	{
		return LoadData ("SystemData", "MissionGoogleAchData");
	}

	public void Destroy ()
	{
		dicData.Clear ();
	}

	private bool LoadData (string path, string file)
	{
		TableReader reader = new TableReader ();

		if (!reader.Open (path, file))
			return false;

		string[] tokens;

		while (reader.ReadLine (out tokens))
		{
			MissionGoogleAchData	newData = new MissionGoogleAchData ();
			int idx	= 0;

			newData.id				= int.Parse (tokens[idx++]);
			newData.name			= tokens[idx++];

			// Pairs are interleaved in the row: code0, count0, code1, count1, code2, count2, so
			// one row holds eight tokens in all.
			for (int i = 0; i < 3; i++)
			{
				newData.code[i]		= tokens[idx++];
				newData.count[i]	= int.Parse (tokens[idx++]);
			}

			// Dictionary.Add throws on a repeated id, so each id may appear only once in the file.
			dicData.Add (newData.id, newData);
		}

		reader.Close ();

		return true;
	}

	public static MissionGoogleAchData GetData (int id)
	{
		MissionGoogleAchData data = null;
		if (!Inst.dicData.TryGetValue (id, out data))
		{
			Debug.LogErrorFormat ("[{0}] GetData Fail - id = {1}", Inst, id);
		}
		return data;
	}
}
