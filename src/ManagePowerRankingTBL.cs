/*
 * Loads power ranking bands, each a type, an inclusive power range and a grade, from a table file
 * into a list, and queries them through the singleton instance. GetData matches on type and grade,
 * and GetGrade matches on type and a power inside the range. Both scan in file order and return
 * the first match, so row order decides which band wins where ranges overlap.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Resources;

///***************
///戦力ランキングテーブル
///***************

//戦力ランキングデータ
public class PowerRankingData
{
    public PowerRankingType type { get; private set; }
    //最低戦力値
    public int min { get; private set; }
    //最高戦力値
    public int max { get; private set; }
    //グレード
    public PowerRankingGrade grade { get; private set; }

    public const float MAX_BATTER_POWER = 14700f;
    public const float MAX_PITCHER_POWER = 11550f;

    public PowerRankingData(PowerRankingType type, int min, int max, PowerRankingGrade grade)
    {
        this.type = type;
        this.min = min;
        this.max = max;
        this.grade = grade;
    }

    public bool IsGrade(int power)
    {
        // Both ends are inclusive: with min 100 and max 200, powers 100 and 200 both match, but
        // 201 does not.
        return min <= power && power <= max;
    }
}


public class ManagePowerRankingTBL : Singleton<ManagePowerRankingTBL>, ITable
{
    List<PowerRankingData> lst;

    public ManagePowerRankingTBL()
    {
        lst = new List<PowerRankingData>();
    }

    public new string ToString()
    {
        return string.Format("[PowerRankingTBL] count = {0}", lst.Count);
    }

    public bool Initialize()
    {
        return LoadData(Application.streamingAssetsPath + "/data", "Asset_Database.db");
    }

    public void Destroy()
    {
        lst.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (!tr.Open(path, file, false))
        {
            return false;
        }

        try
        {
            string[] data;
            while (tr.ReadLine(out data))
            {
                int i = 0;
                // Type and grade are parsed as bytes, so a value outside 0 to 255 or non-numeric
                // text throws.
                PowerRankingType type = (PowerRankingType)byte.Parse(data[i++]);
                int min = int.Parse(data[i++]);
                int max = int.Parse(data[i++]);
                PowerRankingGrade grade = (PowerRankingGrade)byte.Parse(data[i++]);

                lst.Add(new PowerRankingData(type, min, max, grade));
            }
        }
        catch (System.Exception e)
        {
            // The error is logged and rethrown, so a bad row propagates instead of making
            // Initialize return false, and rows added before it stay in the list.
            Debug.LogError(e);
            throw;
        }

        return true;
    }



    static public PowerRankingData GetData(PowerRankingType type, PowerRankingGrade grade)
    {
        foreach (PowerRankingData data in Singleton<ManagePowerRankingTBL>.Inst.lst)
        {
            if (data.type.Equals(type))
            {
                if (data.grade.Equals(grade))
                {
                    return data;
                }
            }
        }
        return null;
    }

    static public PowerRankingGrade GetGrade(PowerRankingType type, int power)
    {
        foreach (PowerRankingData data in Singleton<ManagePowerRankingTBL>.Inst.lst)
        {
            if (data.type.Equals(type) && data.IsGrade(power))
            {
                return data.grade;
            }
        }

        // D is the fallback when no band of this type contains the power, including when the list
        // is empty.
        return PowerRankingGrade.D;
    }
}
