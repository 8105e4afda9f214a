using System.Collections.Generic;

/// <summary>
/// The level of each sound group (1.0 is full), which the user's volume setting scales.
/// A row reads: group, level.
/// </summary>
public class SoundGroupTBL : Singleton<SoundGroupTBL>, ITable
{
	private Dictionary<SoundGroupType, float> dicData = new Dictionary<SoundGroupType, float>();

	public override string ToString()
	{
		return string.Format("[SoundGroupTBL] Data count : {0}", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData(TBL.PATH, "SoundGroupTBL");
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
		while (reader.ReadLine(out row))
		{
			int col = 0;
			SoundGroupType groupType = (SoundGroupType)int.Parse(row[col++]);
			dicData[groupType] = float.Parse(row[col++], System.Globalization.CultureInfo.InvariantCulture);
		}

		reader.Close();
		return true;
	}

	/// <summary>
	/// 0 (silent) for a group the table does not hold.
	/// </summary>
	public static float GetData(SoundGroupType groupType)
	{
		float level = 0f;
		Singleton<SoundGroupTBL>.Inst.dicData.TryGetValue(groupType, out level);
		return level;
	}
}
