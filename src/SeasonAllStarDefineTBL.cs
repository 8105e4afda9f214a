/*
 * Reads only the first row of the SeasonAllStarDefine table and stores its first two cells in the
 * static SeasonAllStarDefine.aTeamID and bTeamID. Nothing is kept on the instance, and Destroy
 * does nothing, so the values persist after Destroy.
 */
using UnityEngine;

public class SeasonAllStarDefineTBL : Singleton<SeasonAllStarDefineTBL>, ITable
{
    private const string TABLE_PATH = "Table";
    private const string TABLE_NAME = "SeasonAllStarDefine";

    #region Constructor

	public SeasonAllStarDefineTBL()
	{
	}

    #endregion

    #region Access Method

	public string ToString()
	{
		return "SeasonAllStarDefineTBL";
	}

    #endregion

    #region Table I/O

	public bool Initialize()
	{
		return LoadData(TABLE_PATH, TABLE_NAME);
	}

	public void Destroy()
	{
	}

	private bool LoadData(string path, string file)
	{
		TableReader tr = new TableReader();
		if (!tr.Open(path, file, false))
			return false;

		while (true)
		{
			string[] temp;
			if (!tr.ReadLine(out temp))
				break;

			// 이 아래부터 사용할 코드 작성하면됨.
			int idx = 0;

			// A short row stops reading early. Any field not reached keeps its previous value, and
			// loading still returns true.
			if (idx >= temp.Length) break;
			SeasonAllStarDefine.aTeamID = int.Parse(temp[idx++]); // 네트워크 팀 A

			if (idx >= temp.Length) break;
			SeasonAllStarDefine.bTeamID = int.Parse(temp[idx++]);// 네트워크 팀 B

			// Only the first row is used and later rows are ignored. An empty table leaves both
			// fields unchanged.
			break;
		}

		tr.Close();
		return true;
	}

	#endregion
}
