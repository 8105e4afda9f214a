/*
 * Loads the TeamUniform table into a dictionary keyed by uniform item ID, holding one
 * TeamUniformData per row. Lookups go through static accessors on the singleton, so Initialize
 * must run before GetData or GetDicData finds anything, and Destroy empties the dictionary again.
 * GetPartsIDs turns one uniform into the list of parts it actually uses.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One team uniform: the parts ID worn in each slot (-1 where the uniform has none).
/// </summary>
public class TeamUniformData
{
	public int nItemID;
	public int nTeamID;
	public string szTeamName;
	public int nUnderShirtLongL;
	public int nUnderShirtLongR;
	public int nUnderShirtHalf;
	public int nCap1;
	public int nCap2;
	public int nHelmetR;
	public int nHelmetL;
	public int nBody;
	public int nBodyFat;
	public int nPants;
	public int nPantsFat;
	public int nPantsShort;
	public int nPantsShortFat;
	public int nShoes;
	public int nCBody;
	public int nCFoot;
	public int nCHelmet;
	public int nCGlove;

	/// <summary>
	/// The parts IDs of the uniform in slot order, -1 left out.
	/// </summary>
	public List<int> GetPartsIDs()
	{
		List<int> list = new List<int>();
		// Example: a uniform whose only set slots are nBody 10 and nPants 20, with all others -1,
		// gives [10, 20]. nItemID, nTeamID and szTeamName are never included.
		int[] ids = { nUnderShirtLongL, nUnderShirtLongR, nUnderShirtHalf, nCap1, nCap2, nHelmetR, nHelmetL,
			nBody, nBodyFat, nPants, nPantsFat, nPantsShort, nPantsShortFat, nShoes, nCBody, nCFoot, nCHelmet, nCGlove };
		for (int i = 0; i < ids.Length; ++i)
		{
			if (ids[i] != -1)
				list.Add(ids[i]);
		}
		return list;
	}
}

/// <summary>
/// Holds one TeamUniformData per uniform item ID, filled from the TeamUniform table.
/// </summary>
public class TeamUniformTBL : Singleton<TeamUniformTBL>, ITable
{
	// Key is the uniform item ID
	private Dictionary<int, TeamUniformData> dicData;

	public TeamUniformTBL()
	{
		dicData = new Dictionary<int, TeamUniformData>();
	}

	public override string ToString()
	{
		return string.Format("TeamUniformTBL Count:{0}", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("Table", "TeamUniform");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		string[] szData;

		if (reader.Open(path, file) == false)
			return false;

		// Each row must hold 21 columns in the order read below, starting with the item ID. A
		// short row makes the index throw, and a non-number column makes int.Parse throw.
		while (reader.ReadLine(out szData))
		{
			TeamUniformData data = new TeamUniformData();
			int n = 0;
			data.nItemID = int.Parse(szData[n++]);
			data.nTeamID = int.Parse(szData[n++]);
			data.szTeamName = szData[n++];
			data.nUnderShirtLongL = int.Parse(szData[n++]);
			data.nUnderShirtLongR = int.Parse(szData[n++]);
			data.nUnderShirtHalf = int.Parse(szData[n++]);
			data.nCap1 = int.Parse(szData[n++]);
			data.nCap2 = int.Parse(szData[n++]);
			data.nHelmetR = int.Parse(szData[n++]);
			data.nHelmetL = int.Parse(szData[n++]);
			data.nBody = int.Parse(szData[n++]);
			data.nBodyFat = int.Parse(szData[n++]);
			data.nPants = int.Parse(szData[n++]);
			data.nPantsFat = int.Parse(szData[n++]);
			data.nPantsShort = int.Parse(szData[n++]);
			data.nPantsShortFat = int.Parse(szData[n++]);
			data.nShoes = int.Parse(szData[n++]);
			data.nCBody = int.Parse(szData[n++]);
			data.nCFoot = int.Parse(szData[n++]);
			data.nCHelmet = int.Parse(szData[n++]);
			data.nCGlove = int.Parse(szData[n++]);

			// A later row with the same item ID replaces the earlier one instead of throwing.
			dicData[data.nItemID] = data;
		}

		reader.Close();
		return true;
	}

	public static Dictionary<int, TeamUniformData> GetDicData()
	{
		return Singleton<TeamUniformTBL>.Inst.dicData;
	}

	public static TeamUniformData GetData(int nItemID)
	{
		TeamUniformData data = null;
		if (Singleton<TeamUniformTBL>.Inst.dicData.TryGetValue(nItemID, out data))
			return data;

		// An unknown ID logs an error with the table's row count and returns null, so every caller
		// must check for null.
		Debug.LogErrorFormat("{0} Error ItemID {1}", Singleton<TeamUniformTBL>.Inst.ToString(), nItemID);
		return null;
	}
}
