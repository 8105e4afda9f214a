/*
 * Loads rank-up bonus rows, each a bonus type with an inclusive range and a success rate, into a
 * singleton list filled by Initialize and emptied by Destroy. GetRankUpBonusSuccessRate scans rows
 * in file order and returns the rate of the first row matching both type and range, or zero when
 * none does, so here a miss is not logged.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManageRankUpBonusData
{
    public int rankupBonusType;
    public int rangeMin;
    public int rangeMax;
    public int bonusSuccessRate;

    /// <summary>
    /// Divides by one hundred million: a bonusSuccessRate of 5000000 yields 0.05.
    /// </summary>
    public decimal GetRate()
    {
        return (decimal)bonusSuccessRate / 100000000;
    }
}

public class ManageRankUpBonusTBL : Singleton<ManageRankUpBonusTBL>, ITable
{
    List<ManageRankUpBonusData> lstData;

    public ManageRankUpBonusTBL()
    {
        lstData = new List<ManageRankUpBonusData>();
    }

    public new string ToString()
    {
        return $"ManageRankUpBonusTBL count : {lstData.Count}";
    }

    public bool Initialize()
    {
        return LoadData(TBLInfo.PATH, TBLInfo.MANAGE_RANKUP_BONUS);
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false))
            return false;

        string[] readData;

        while (reader.ReadLine(out readData))
        {
            ManageRankUpBonusData data = new ManageRankUpBonusData();

            int i = 0;

            data.rankupBonusType = int.Parse(readData[i++]);
            data.rangeMin = int.Parse(readData[i++]);
            data.rangeMax = int.Parse(readData[i++]);
            data.bonusSuccessRate = int.Parse(readData[i++]);

            lstData.Add(data);
        }

        reader.Close();

        return true;
    }

    public static List<ManageRankUpBonusData> GetDataList()
    {
        // Returns the table's own list, not a copy, so a caller's edits change later lookups.
        return Singleton<ManageRankUpBonusTBL>.Inst.lstData;
    }

    public static decimal GetRankUpBonusSuccessRate(RankupBonusType type, int range)
    {
        foreach (var data in Singleton<ManageRankUpBonusTBL>.Inst.lstData)
        {
            // The enum is compared by its integer value, matching the numeric column read at load.
            if (data.rankupBonusType != (int)type)
                continue;

            if (data.rangeMin <= range && range <= data.rangeMax)
                return data.GetRate();
        }

        return new decimal(0);
    }
}
