/*
 * Loads per-rank stat bonus rows into a singleton dictionary keyed by rank, and GetData fetches
 * one row by that key. Each row is a flat run of 46 numeric cells: rank, bonus type, bonus value,
 * rankBonusStringNo, 7 batter stats, 8 pitch entries of 4 values each, then 3 pitcher stats, all
 * consumed by one running index. Initialize must run before GetData; a missing rank logs an error
 * and returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManageRankUpStatUpData
{
    public enum BonusType
    {
        Upgrade_Condition = 0,
        Open_S_Grade_Skill = 1, // 해당 등급에 맞는 스킬 오픈
        Open_SS_Grade_Skill = 2, // 해당 등급에 맞는 스킬 오픈

        Max,
    }

    public byte rank;
    public byte rankBonusType;
    public byte rankBonusValue;
    public int rankBonusStringNo;

    /// <summary>
    /// These array lengths fix how many cells LoadData reads per row, so resizing one shifts every
    /// later column.
    /// </summary>
    public int[] statRankupBatter = new int[7];

    public PlayerPitchStat[] statRankupPitch = new PlayerPitchStat[8];
    public int[] statRankupPitcher = new int[3];
}

public class ManageRankUpStatUpTBL : Singleton<ManageRankUpStatUpTBL>, ITable
{
    Dictionary<byte, ManageRankUpStatUpData> dicData;

    public ManageRankUpStatUpTBL()
    {
        dicData = new Dictionary<byte, ManageRankUpStatUpData>();
    }

    public new string ToString()
    {
        return $"ManageRankUpStatUpTBL count : {dicData.Count}";
    }

    public bool Initialize()
    {
        return LoadData(TBLInfo.PATH, TBLInfo.MANAGE_RANKUP_STATUP);
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false))
            return false;

        string[] readData;

        while (reader.ReadLine(out readData))
        {
            ManageRankUpStatUpData data = new ManageRankUpStatUpData();

            int i = 0;
            int j;

            // The running index i walks the columns in order; a short row throws
            // IndexOutOfRangeException and a non-numeric cell throws FormatException.
            data.rank = byte.Parse(readData[i++]);
            data.rankBonusType = byte.Parse(readData[i++]);
            data.rankBonusValue = byte.Parse(readData[i++]);
            data.rankBonusStringNo = int.Parse(readData[i++]);

            for (j = 0; j < data.statRankupBatter.Length; j++)
            {
                data.statRankupBatter[j] = int.Parse(readData[i++]);
            }
            
            for (j = 0; j < data.statRankupPitch.Length; j++)
            {
                data.statRankupPitch[j] = new PlayerPitchStat();

                int k;
                // Four cells are read per pitch entry, so the 8 entries take 32 consecutive
                // columns.
                for (k = 0; k < 4; k++)
                {
                    data.statRankupPitch[j].pitchStat[k] = -1;
                    data.statRankupPitch[j].pitchStat[k] = int.Parse(readData[i++]);
                }
            }

            for (j = 0; j < data.statRankupPitcher.Length; j++)
            {
                data.statRankupPitcher[j] = int.Parse(readData[i++]);
            }

            // A rank already in the dictionary makes Add throw ArgumentException, so ranks must be
            // unique in the file.
            dicData.Add(data.rank, data);
        }

        reader.Close();

        return true;
    }

    public static ManageRankUpStatUpData GetData(byte rankupValue)
    {
        ManageRankUpStatUpData data = null;

        if(!Singleton<ManageRankUpStatUpTBL>.Inst.dicData.TryGetValue(rankupValue, out data))
        {
            Debug.LogErrorFormat("[{0}] 데이터를 가져오지 못했습니다. [{1}]", Singleton<ManageRankUpStatUpTBL>.Inst.ToString(), rankupValue);
        }

        return data;
    }
}
