using System.Collections.Generic;

/// <summary>
/// The sounds listed in a file that ships with the app, read when the list is made; AppSound falls
/// back on it for a sound that the sound table does not hold.
/// </summary>
public class SoundList
{
	private List<SoundData> lstData = new List<SoundData>();

	public SoundList(string path)
	{
		TableReader reader = new TableReader();
		if (reader.Open(path) == false)
			return;

		string[] row;
		while (reader.ReadLine(out row))
		{
			lstData.Add(SoundData.Parse(row));
		}

		reader.Close();
	}

	public SoundData GetSound(SoundGroupType groupType, int playType)
	{
		foreach (SoundData data in lstData)
		{
			if (data.groupType == groupType && data.playType == playType)
				return data;
		}

		return null;
	}

	public void Clear()
	{
		lstData.Clear();
	}
}
