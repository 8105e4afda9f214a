/*
 * Reads pairs of member count and bonus ratio from a table file into a list, then looks up the
 * ratio for a given member count. The list starts empty, and Destroy clears it, so GetData returns
 * 0 until Initialize has loaded rows.
 */
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// CSV 테이블 데이터 1줄.
/// </summary>
public class ClubBattlePointBonusRatioData
{
    public byte memberCount;                      
    public float bonusRatio;
}

/// <summary>
/// CSV 테이블 관리 클래스.
/// </summary>
public class ClubBattlePointBonusRatioTBL : Singleton<ClubBattlePointBonusRatioTBL>, ITable
{
    public List<ClubBattlePointBonusRatioData> lstData
    {
        get;
        private set;
    }

    public ClubBattlePointBonusRatioTBL()
    {
        lstData = new List<ClubBattlePointBonusRatioData>();
    }

    public string ToString()
    {
        return string.Format(AppText.GetCommonText(33), lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData(AppStrings.TableFilePath.TABLE_PATH, "ClubBattlePointBonusRatioTBL");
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
            ClubBattlePointBonusRatioData data = new ClubBattlePointBonusRatioData();
            int tokenIndex = 0;

            // Columns are positional: the member count comes first and is parsed as a byte, so
            // values above 255 throw. The ratio follows and is parsed culture-independently, so a
            // dot decimal separator works on any locale.
            data.memberCount = byte.Parse(token[tokenIndex++]);
            data.bonusRatio = float.Parse(token[tokenIndex++], CultureInfo.InvariantCulture);

            lstData.Add(data);
        }

        reader.Close();

        return true;
    }

    public static float GetData(int count)
    {
        // Only exact counts match, and the first matching row wins. With rows (3, 0.1) and (5,
        // 0.2), a count of 5 yields 0.2, while a count of 4 falls through to 0.
        foreach (ClubBattlePointBonusRatioData pData in Singleton<ClubBattlePointBonusRatioTBL>.Inst.lstData)
        {
            if( pData.memberCount == count)
            {
                return pData.bonusRatio;
            }
        }
        return 0.0f;
    }

}
