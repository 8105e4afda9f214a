/*
 * Holds a table of daily club gifts keyed by member count, loaded from a table file. Initialize
 * parses each line into three integers, personCount, rewardItem and rewardItemCount, and appends
 * it, and the static getters read that list through Inst.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClubAddDailyGiftData
{
    public int personCount;                             // 인원수
    public int rewardItem;                              // 보상 아이템
    public int rewardItemCount;                         // 보상 아이템 갯수

}

public class ClubAddDailyGiftTBL : Singleton<ClubAddDailyGiftTBL>, ITable
{
    private List<ClubAddDailyGiftData> lstData;

    public ClubAddDailyGiftTBL()
    {
        lstData = new List<ClubAddDailyGiftData>();
    }

    override public string ToString() => $"ClubAddDailyGiftTBL num:{lstData.Count}";

    public bool Initialize()
    {
        return LoadData(
           PathInfo.TABLE,
           FileName.CLUB_ADD_DAILY_GIFT);
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        string[] words;
        ClubAddDailyGiftData data;
        int count;

        // open
        if (false == tr.Open(path, file))
        {
            return false;
        }

        // read data
        while (true)
        {
            if (!tr.ReadLine(out words))
            {
                break;
            }

            data = new ClubAddDailyGiftData();
            count = 0;

            // A row with fewer than three fields or a non-integer field throws, and earlier rows
            // stay loaded.
            data.personCount = int.Parse(words[count++]);
            data.rewardItem = int.Parse(words[count++]);
            data.rewardItemCount = int.Parse(words[count++]);
            lstData.Add(data);
        }

        // close
        tr.Close();
        return true;
    }

    public static ClubAddDailyGiftData GetGiftData(int personCount)
    {
        foreach (var item in Inst.lstData)
        {
            if (item.personCount == personCount)
            {
                // Only an exact personCount match is returned, the first in file order, so a count
                // that falls between two rows gives null.
                return item;
            }
        }

        return null;
    }

    public static List<ClubAddDailyGiftData> GetGiftDataList()
    {
        // This is the stored list itself, so a caller that changes it changes what later lookups
        // see.
        return Inst.lstData;
    }
}
