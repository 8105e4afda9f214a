using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The trophy table: one TrophyTBLData a row, in file order.
/// </summary>
public class TrophyTBL : Singleton<TrophyTBL>, ITable
{
	private Dictionary<int, TrophyTBLData> dicData;
	private List<TrophyTBLData> lstData;

	public TrophyTBL()
	{
		dicData = new Dictionary<int, TrophyTBLData>();
		lstData = new List<TrophyTBLData>();
	}

	public override string ToString()
	{
		return string.Format("[TrophyTBL] count = {0}", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData(PATH.LOCAL_TABLEDATA_PATH, "TrophyTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
		lstData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();

		if (false == reader.Open(path, file))
			return false;

		string[] cols;

		while (reader.ReadLine(out cols))
		{
			TrophyTBLData temp = new TrophyTBLData();

			int seek = 0;

			// Columns in file order: ID, group, kind, difficulty, name, description, type,
			// condition, icon, link scene, link sub-scene.
			temp.UID				= int.Parse(cols[seek++]);
			temp.group				= int.Parse(cols[seek++]);
			temp.kind				= int.Parse(cols[seek++]);
			temp.difficulty			= int.Parse(cols[seek++]);
			temp.name				= int.Parse(cols[seek++]);
			temp.desc				= int.Parse(cols[seek++]);
			temp.type				= int.Parse(cols[seek++]);
			temp.condition			= int.Parse(cols[seek++]);
			temp.iconName			= cols[seek++];
			temp.linkType_Scene		= int.Parse(cols[seek++]);
			temp.linkType_SubScene	= int.Parse(cols[seek++]);

			dicData.Add(temp.UID, temp);
			lstData.Add(temp);
		}

		reader.Close();

		return true;
	}

	static public TrophyTBLData GetData(int UID)
	{
		TrophyTBLData data = null;
		Inst.dicData.TryGetValue(UID, out data);
		return data;
	}

	/// <summary>
	/// The first row of this trophy type, or null.
	/// </summary>
	static public TrophyTBLData GetDataByType(TrophyDefineType type)
	{
		return Inst.lstData.Find(x => x.type == (int)type);
	}

	static public List<TrophyTBLData> GetDataList()
	{
		return Inst.lstData;
	}
}
