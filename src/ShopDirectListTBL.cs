/*
 * Loads the rows of a mission table into an in-memory list when Initialize is called, then answers
 * lookups by package UID and by step. Each row is parsed from a split line in a fixed column
 * order. A running sum of clear conditions is kept for each consecutive run of the same package
 * UID. Destroy empties the list, so lookups made after it find nothing.
 */
using System.Collections.Generic;
using System.IO;
using System;

public class ShopDirectListTBL : Singleton<ShopDirectListTBL>, ITable
{
    private List<ShopDirectListData> lstData;

    public ShopDirectListTBL()
    {
        this.lstData = new List<ShopDirectListData>();
    }
    public override string ToString()
    {
        return string.Format("{0}", lstData.Count);
    }
    public bool Initialize()
    {
        return LoadData(Path.DirectoryResources, "ShopPackageMissionListTable");
    }
    public void Destroy()
    {
        this.lstData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (reader.Open(path, file))
        {
            // uid and total carry over from row to row, and total resets whenever packageUID
            // differs from the previous row's. For example, consecutive rows of package 5 with
            // conditions 3, 4 and 2 get missionAddClearCondition values of 3, 7 and 9.
            int uid = 0;
            int total = 0;
            string[] split;
            while (reader.ReadLine(out split))
            {
                ShopDirectListData data = new ShopDirectListData();
                int index = 0;
                {
                    // A row with too few fields or a non-numeric field makes indexing or Parse
                    // throw, and the exception leaves LoadData.
                    data.packageUID = int.Parse(split[index++]);
                    data.missionStep = byte.Parse(split[index++]);
                    data.missionType = int.Parse(split[index++]);
                    data.missionTypeValue = byte.Parse(split[index++]);

                    data.missionNameStringID = int.Parse(split[index++]);
                    data.missionClearCondition = int.Parse(split[index++]);
                    data.missionRewardItemID = int.Parse(split[index++]);
                    data.missionRewardItemCount = int.Parse(split[index++]);
                    if (uid != data.packageUID)
                    {
                        uid = data.packageUID;
                        total = 0;
                    }
                    total += data.missionClearCondition;
                    data.missionAddClearCondition = total;
                }

                lstData.Add(data);
            }

            reader.Close();

            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns a new list, which is empty when no row matches. List.Sort is not stable, so rows
    /// with equal steps may come back in any order.
    /// </summary>
    public List<ShopDirectListData> GetMissionListByUID(int uid)
    {
        ShopDirectListData data;
        List<ShopDirectListData> targetList = new List<ShopDirectListData>();
        foreach (var item in lstData)
        {
            data = item;
            if (data.packageUID == uid)
            {
                targetList.Add(data);
            }
        }
        targetList.Sort(CompareStep);

        return targetList;
    }

    /// <summary>
    /// Returns the first match in load order, or null if no row has both this uid and this step.
    /// </summary>
    public ShopDirectListData GetMissionListData(int uid, byte step)
    {
        ShopDirectListData data;
        foreach (var item in lstData)
        {
            data = item;
            if (data.packageUID == uid && data.missionStep == step)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Sorts by missionStep in ascending order.
    /// </summary>
    private int CompareStep(ShopDirectListData left, ShopDirectListData right)
    {
        if (left.missionStep < right.missionStep)
        {
            return -1;
        }
        else if (left.missionStep > right.missionStep)
        {
            return 1;
        }

        return 0;
    }

}
