/*
 * Loads a per-level pitching guide table and answers lookups by season level through the
 * singleton. Initialize reads the file, GetData scans it, and Destroy empties it.
 */
using System.Collections.Generic;

public class SeasonPitchingGuideData
{
    public int seasonLevel;
    public bool isDisplay;
    public int displayCount;
}

/// <summary>
/// Per season level: whether the pitching guide of a failed release shows, and for how many throws.
/// </summary>
public class SeasonPitchingGuideTBL : Singleton<SeasonPitchingGuideTBL>, ITable
{
    #region Member

    List<SeasonPitchingGuideData> lstData;

    #endregion

    public SeasonPitchingGuideTBL()
    {
        lstData = new List<SeasonPitchingGuideData>();
    }

    #region Operation

    public override string ToString()
    {
        return string.Format("{0} count={1}", typeof(SeasonPitchingGuideTBL), lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData(TableReader.FOLDER, "SeasonPitchingGuide");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    #endregion
    #region Process

    bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        // Returns false without reading any row when the file will not open.
        if (tr.Open(path, file))
        {
            string[] strArray;
            while (tr.ReadLine(out strArray))
            {
                SeasonPitchingGuideData data = new SeasonPitchingGuideData();
                int index = 0;
                data.seasonLevel = int.Parse(strArray[index++]);
                // The columns are level, display flag and count. The flag is on only for a
                // positive integer. The count is kept as read, even when display is off.
                data.isDisplay = 0 < int.Parse(strArray[index++]);
                data.displayCount = int.Parse(strArray[index++]);

                lstData.Add(data);
            }

            tr.Close();
        }
        else
        {
            return false;
        }

        return true;
    }

    #endregion

    /// <summary>
    /// The row of the season level, or null.
    /// </summary>
    public static SeasonPitchingGuideData GetData(int seasonLevel)
    {
        // Returns the first row with the level, or null when no row matches or the table is empty.
        foreach (var temp in Inst.lstData)
        {
            if (temp.seasonLevel == seasonLevel)
                return temp;
        }

        return null;
    }
}
