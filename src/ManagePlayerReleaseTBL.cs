/*
 * Loads rows mapping an inclusive overall range to a release return value into a singleton list,
 * then answers lookups by finding the row whose range holds a given overall. Initialize must run
 * before GetData, because the list starts empty and Destroy empties it again. An overall outside
 * every loaded range makes GetData log an error and return null.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManagePlayerReleaseData
{
    public int overallMin;
    public int overallMax;
    public int releaseReturn;
}

public class ManagePlayerReleaseTBL : Singleton<ManagePlayerReleaseTBL>, ITable
{
    List<ManagePlayerReleaseData> lstData;

    public ManagePlayerReleaseTBL()
    {
        lstData = new List<ManagePlayerReleaseData>();
    }

    /// <summary>
    /// Declared with new, so it hides object.ToString instead of overriding it; only calls through
    /// this type's static type, like the error logs below, see the row count.
    /// </summary>
    public new string ToString()
    {
        return $"ManagePlayerReleaseTBL count : {lstData.Count}";
    }

    public bool Initialize()
    {
        return LoadData(TBLInfo.PATH, TBLInfo.MANAGE_PLAYER_RELEASE);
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
            ManagePlayerReleaseData data = new ManagePlayerReleaseData();

            int i = 0;

            // Columns are read in fixed order: minimum, maximum, return; int.Parse throws on a
            // non-numeric cell.
            data.overallMin = int.Parse(readData[i++]);
            data.overallMax = int.Parse(readData[i++]);
            data.releaseReturn = int.Parse(readData[i++]);

            lstData.Add(data);
        }

        reader.Close();

        return true;
    }

    private bool TryGetData(int overall, out ManagePlayerReleaseData data)
    {
        ManagePlayerReleaseData target;

        for (int i = 0; i < lstData.Count; i++)
        {
            target = lstData[i];

            // Bounds are inclusive and rows are checked in file order, so with overlapping rows
            // 1-50 and 50-100 an overall of 50 matches the first.
            if (target.overallMin <= overall && overall <= target.overallMax)
            {
                data = target;
                return true;
            }
        }

        data = null;
        return false;
    }

    public static ManagePlayerReleaseData GetData(int overall)
    {
        ManagePlayerReleaseData data = null;

        if (!Singleton<ManagePlayerReleaseTBL>.Inst.TryGetData(overall, out data))
        {
            Debug.LogErrorFormat("[{0}] 데이터를 가져오지 못했습니다. [{1}]", Singleton<ManagePlayerReleaseTBL>.Inst.ToString(), overall);
        }

        return data;
    }
}
