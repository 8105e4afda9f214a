/*
 * Loads point-range reward rows from a table file and finds the row whose range contains a given
 * point total. Each row holds an inclusive minimum and maximum plus three reward item ids, each
 * with its amount.
 */
using System.Collections.Generic;

/// <summary>
/// CSV 테이블 데이터 1줄.
/// </summary>
public class ClubBattlePointRewardData
{
    public int pointMin;
    public int pointMax;
    public int[] RewardItem = new int[3];
    public int[] RewardItemValue = new int[3];
}

/// <summary>
/// CSV 테이블 관리 클래스.
/// </summary>
public class ClubBattlePointRewardTBL : Singleton<ClubBattlePointRewardTBL>, ITable
{
    public List<ClubBattlePointRewardData> lstData
    {
        get;
        private set;
    }

    public ClubBattlePointRewardTBL()
    {
        lstData = new List<ClubBattlePointRewardData>();
    }

    public string ToString()
    {
        return string.Format(AppText.GetCommonText(2), lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData(AppStrings.TableFilePath.TABLE_PATH, "ClubBattleRewardTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (reader.Open(path, file) == false)
            return false;

        string[] token;
        while (reader.ReadLine(out token))
        {
            ClubBattlePointRewardData data = new ClubBattlePointRewardData();
            int tokenIndex = 0;

            data.pointMin = int.Parse(token[tokenIndex++]);
            data.pointMax = int.Parse(token[tokenIndex++]);

            // Item ids and amounts alternate within the row, so each row needs eight columns: min,
            // max, then an item and its amount for each of the three slots.
            for (int i = 0; i < 3; ++i )
            {
                data.RewardItem[i] = int.Parse(token[tokenIndex++]);
                data.RewardItemValue[i] = int.Parse(token[tokenIndex++]);
            }
            
            lstData.Add(data);
        }

        reader.Close();

        return true;
    }

    public static ClubBattlePointRewardData GetData(long point)
    {
        foreach (ClubBattlePointRewardData pData in Singleton<ClubBattlePointRewardTBL>.Inst.lstData)
        {
            // Both bounds are inclusive and the first containing row wins, so with rows 0–99 and
            // 100–199, a total of 100 returns the second row. A total outside every range returns
            // null, and callers must handle that.
            if (pData.pointMin <= point && point <= pData.pointMax)
            {
                return pData;
            }
        }

        return null;
    }

}
