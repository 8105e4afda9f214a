/*
 * Loads pitcher report weights for each player: one integer per PitchCourse value and one per
 * eClassGrade value, keyed by player ID. LoadData skips three descriptive columns after the ID,
 * then reads the two weight arrays back to back. GetData reads the
 * Singleton<PlayerReportPitcherTBL>.Inst instance, and logs and returns null for an unknown ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PlayerID = System.Int32;

public class PlayerReportPitcherData
{
    public PlayerID playerID;

    public int[] courseWeight;
    public int[] pitchWeight;

    /// <summary>
    /// The arrays are sized from the enums' Max values here. Those sizes set how many columns
    /// LoadData reads from each row.
    /// </summary>
    public PlayerReportPitcherData()
    {
        courseWeight = new int[(int)PitchCourse.Max];
        pitchWeight = new int[(int)eClassGrade.MAX];
    }
}

public class PlayerReportPitcherTBL : Singleton<PlayerReportPitcherTBL>, ITable
{
    private Dictionary<int, PlayerReportPitcherData> dicData;

    public PlayerReportPitcherTBL()
    {
        dicData = new Dictionary<int, PlayerReportPitcherData>();
    }

    public new string ToString()
    {
        return string.Format("<PlayerReportPitcherTBL>\ndicData.Count : {0}\n", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData(SystemDefine.szTablePath, "playerreportpitcher.tbl");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        string[] szWord;
        PlayerReportPitcherData instance;
        TableReader reader = new TableReader();

        if (!reader.Open(path, file))
            return false;

        while (reader.ReadLine(out szWord))
        {
            instance = new PlayerReportPitcherData();
            int i = 0;
            instance.playerID = int.Parse(szWord[i++]);
            // The team, type and pos columns are skipped, so course weights start at column 4.
            i++; // team

            i++; // type

            i++; // pos            

            for (int c = 0; c < instance.courseWeight.Length; ++c)
                instance.courseWeight[c] = int.Parse(szWord[i++]);

            // Grade weights follow the course weights directly. For example, with nine courses
            // they start at column 13. Adding a course value shifts every grade column.
            for (int c = 0; c < instance.pitchWeight.Length; ++c)
                instance.pitchWeight[c] = int.Parse(szWord[i++]);


            // A repeated player ID throws from Dictionary.Add and ends the load.
            dicData.Add(instance.playerID, instance);
        }

        reader.Close();

        return true;
    }

    public static PlayerReportPitcherData GetData(int playerID)
    {
        PlayerReportPitcherData instance = null;

        // An unknown ID logs and returns null, so callers must check the result.
        if (!Singleton<PlayerReportPitcherTBL>.Inst.dicData.TryGetValue(playerID, out instance))
        {
            Debug.LogErrorFormat("{0} Invalid param playerID({1})", Singleton<PlayerReportPitcherTBL>.Inst.ToString(), playerID);
            return null;
        }

        return instance;
    }
}
