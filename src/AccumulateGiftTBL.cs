/*
 * Loads attendance reward rows from a text table into a dictionary keyed by attendance type plus
 * count, then serves single lookups and per-type lists through static methods on the singleton
 * instance. Initialize has to run before any getter, and Destroy empties the table.
 */
using System.Collections.Generic;
using UnityEngine;

public class AccumulateGiftData
{
    public enum AttendType
    {
        None,
        Accumulate,     // 누적 출석
        Continuous,     // 연속 출석
    }

    public AttendType   attendType;
    public int          attendCount;

    public int          rewardItem;
    public int          rewardItemCount;

    public int key
    {
        get { return MakeKey((int)attendType, attendCount); }
    }

    /// <summary>
    /// The type goes in the upper 16 bits and the count in the lower 16, so type 2 with count 5
    /// gives 131077. Keys stay distinct only while counts are non-negative and below 65536.
    /// </summary>
    public static int MakeKey(int attendType, int attendCount)
    {
        return (attendType << 16) | attendCount;
    }
}//!class

public class AccumulateGiftTBL : Singleton<AccumulateGiftTBL>, ITable
{
    private Dictionary<int, AccumulateGiftData> dicData;

    public AccumulateGiftTBL()
    {
        dicData = new Dictionary<int, AccumulateGiftData>();
    }

    public override string ToString()
    {
        return string.Format("[AccumulateGiftTBL] count:{0}", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("Table", "Table_attendGift_txt");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();

        // If the file fails to open, this returns false and leaves dicData untouched.
        if (reader.Open(path, file, false) == false)
        {
            return false;
        }

        string[] tokens;
        AccumulateGiftData data;

        // Each row is read as four integer columns in order: type, count, reward item, reward
        // amount. int.Parse throws on a non-numeric token, and Add throws on a repeated type/count
        // pair.
        while (reader.ReadLine(out tokens))
        {
            int count = 0;
            int flag = int.Parse(tokens[count++]);

            data = new AccumulateGiftData();

            data.attendType = (AccumulateGiftData.AttendType)flag;
            data.attendCount = int.Parse(tokens[count++]);

            data.rewardItem = int.Parse(tokens[count++]);
            data.rewardItemCount = int.Parse(tokens[count++]);

            dicData.Add(data.key, data);
        }

        reader.Close();

        return true;
    }

    public static AccumulateGiftData GetData(int attendType, int attendCount)
    {
        AccumulateGiftData data = null;

        int key = AccumulateGiftData.MakeKey(attendType, attendCount);

        // On a miss this logs an error and returns null, so callers must check the result.
        if(!Inst.dicData.TryGetValue(key, out data))
        {
            Debug.LogErrorFormat("[{0}] Has not Data attendType:{1} attendCount:{2}", Inst.ToString(), attendType, attendCount);
        }

        return data;
    }

    public static List<AccumulateGiftData> GetCumulativeList()
    {
        List<AccumulateGiftData> list = new List<AccumulateGiftData>();

        // The list follows dictionary enumeration order and is not sorted by attendCount.
        foreach(var data in Inst.dicData)
        {
            if(data.Value.attendType == AccumulateGiftData.AttendType.Accumulate)
            {
                list.Add(data.Value);
            }
        }

        return list;
    }

    public static List<AccumulateGiftData> GetContinuousList()
    {
        List<AccumulateGiftData> list = new List<AccumulateGiftData>();

        foreach (var data in Inst.dicData)
        {
            if(data.Value.attendType == AccumulateGiftData.AttendType.Continuous)
            {
                list.Add(data.Value);
            }
        }

        return list;
    }

}//!class
