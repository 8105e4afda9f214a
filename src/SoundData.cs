/// <summary>
/// One sound: its group, its type within the group (the value of the group's enum), the clip's
/// path, its volume as a percent of the group's, and whether it loops.
/// A row of the sound tables reads: group, type, path, volume, loop (0 or 1).
/// </summary>
public class SoundData
{
	public SoundGroupType groupType;
	public int playType;
	public string filepath;
	public int adjustVolume;
	public bool loop;

	public static SoundData Parse(string[] row)
	{
		SoundData data = new SoundData();
		int col = 0;

		data.groupType = (SoundGroupType)int.Parse(row[col++]);
		data.playType = int.Parse(row[col++]);
		data.filepath = row[col++];
		data.adjustVolume = int.Parse(row[col++]);
		data.loop = int.Parse(row[col++]) != 0;

		return data;
	}
}
