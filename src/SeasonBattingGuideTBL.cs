/*
 * Loads a per-level table of two batting-guide flags and answers lookups by season level through
 * the singleton. Initialize reads the file into lstData, GetData scans it, and Destroy empties it.
 */
using System.Collections.Generic;

public class SeasonBattingGuideData
{
    public int seasonLevel;
    public bool autoBattingGuide;
    public bool manualBattingGuide;
}

/// <summary>
/// Per season level: whether the batting guide shows with auto tracking and in manual batting.
/// </summary>
public class SeasonBattingGuideTBL : Singleton<SeasonBattingGuideTBL>, ITable
{
    #region Member

    List<SeasonBattingGuideData> lstData;

    #endregion

    public SeasonBattingGuideTBL()
    {
        lstData = new List<SeasonBattingGuideData>();
    }

    #region Operation

    public override string ToString()
    {
        return string.Format("{0} count={1}", typeof(SeasonBattingGuideTBL), lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData(TableReader.FOLDER, "SeasonBattingGuide");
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
                SeasonBattingGuideData data = new SeasonBattingGuideData();
                int index = 0;
                // The columns are level, auto flag and manual flag. A flag is on only for a
                // positive integer, so 0 or a negative value means off.
                data.seasonLevel = int.Parse(strArray[index++]);
                data.autoBattingGuide = 0 < int.Parse(strArray[index++]);
                data.manualBattingGuide = 0 < int.Parse(strArray[index++]);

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
    public static SeasonBattingGuideData GetData(int seasonLevel)
    {
        // A linear scan that returns the first row with the level, so a later duplicate of that
        // level is never returned. It also returns null when the table is not loaded.
        foreach (var temp in Inst.lstData)
        {
            if (temp.seasonLevel == seasonLevel)
                return temp;
        }

        return null;
    }
}
