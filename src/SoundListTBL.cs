using System.Collections.Generic;

/// <summary>
/// The sound table: the clip of each sound by group and type (rows as SoundData reads them).
/// </summary>
public class SoundListTBL : Singleton<SoundListTBL>, ITable
{
	private List<SoundData> lstData = new List<SoundData>();

	public override string ToString()
	{
		return string.Format("[SoundListTBL] Data count : {0}", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData(TBL.PATH, "SoundListTBL");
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
		while (reader.ReadLine(out row))
		{
			lstData.Add(SoundData.Parse(row));
		}

		reader.Close();
		return true;
	}

	/// <summary>
	/// null when the table holds no such sound.
	/// </summary>
	public static SoundData GetSound(SoundGroupType groupType, int playType)
	{
		foreach (SoundData data in Singleton<SoundListTBL>.Inst.lstData)
		{
			if (data.groupType == groupType && data.playType == playType)
				return data;
		}

		return null;
	}
}
