/*
 * Loads pitch stat grade rows into a list in file order and maps a stat value to its grade row,
 * with its color number and alpha. Initialize reads the tab-separated file through TableReader,
 * Destroy empties the list, and GetData scans it on the shared Singleton instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class PlayerDefinePitchGradeData
{
    public int uID = 0;
    public int min = 0;
    public int max = 0;
    public string grade = null;
    public int colorNo = 0;
    public float alpha = 0.0f;
}

public class PlayerDefinePitchColorTBL : Singleton<PlayerDefinePitchColorTBL>, ITable
{
    private List<PlayerDefinePitchGradeData> lstData;

    public PlayerDefinePitchColorTBL()
    { lstData = new List<PlayerDefinePitchGradeData>(); }

    override public string ToString()
    { return string.Format("PlayerDefinePitchColorTBL {0}", this.lstData.Count); }
    public bool Initialize() { return LoadData(Const.Path.periodic_tables_folder, "playerDefine_pitchGrade.tsv"); }
    public void Destroy() { this.lstData.Clear(); }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();

        if (reader.Open(path, file) == false)
        { return false; }

        string[] strs;
        PlayerDefinePitchGradeData data;
        int n;
        while (reader.ReadLine(out strs) == true)
        {
            n = 0;
            data = new PlayerDefinePitchGradeData();
            data.uID = int.Parse(strs[n++]);
            data.min = int.Parse(strs[n++]);
            data.max = int.Parse(strs[n++]);
            data.grade = (strs[n++]);
            data.colorNo = int.Parse(strs[n++]);
            // Parsed with the invariant culture so a value such as 0.5 reads the same whatever the
            // device's locale settings are.
            data.alpha = float.Parse(strs[n++], CultureInfo.InvariantCulture);
            lstData.Add(data);
        }

        reader.Close();

        return true;
    }

    /// <summary>
    /// The first row whose inclusive min-max range holds the stat wins; if none matches, the first
    /// loaded row is returned instead, and null only when the list is empty. For example, with rows
    /// 0-49 and 50-99, a stat of 120 returns the 0-49 row.
    /// </summary>
    static public PlayerDefinePitchGradeData GetData(int PitchStat)
    {
        foreach (PlayerDefinePitchGradeData data in Singleton<PlayerDefinePitchColorTBL>.Inst.lstData)
        {
            if (data.min <= PitchStat &&
                 PitchStat <= data.max )
            { return data; }
        }

        if (Singleton<PlayerDefinePitchColorTBL>.Inst.lstData == null)
        { return null; }

        if (0 >= Singleton<PlayerDefinePitchColorTBL>.Inst.lstData.Count)
        { return null; }

        return Singleton<PlayerDefinePitchColorTBL>.Inst.lstData[0];
    }
}
