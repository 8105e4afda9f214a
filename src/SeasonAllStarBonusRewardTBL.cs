/*
 * Maps a ticket collect count, taken from the first column, to a reward ItemUnit built from an
 * item ID and a count. LoadData fills the dictionary once per Initialize. GetData looks up by that
 * count, even though its parameter is named level.
 */
using UnityEngine;
using System.Collections.Generic;

public class SeasonAllStarBonusRewardTBL : Singleton<SeasonAllStarBonusRewardTBL>, ITable
{
    #region Member Field

    private const string TABLE_PATH = "Table";
    private const string TABLE_NAME = "SeasonAllStarBonusReward";

    private Dictionary<int, ItemUnit> dicData = null;

    #endregion

    #region Constructor

    public SeasonAllStarBonusRewardTBL()
    {
        dicData = new Dictionary<int, ItemUnit>();
    }

    #endregion

    #region Access Method

    public string ToString()
    {
        return string.Format("SeasonAllStarBonusRewardTBL Size : {0}", dicData.Count);
    }

    #endregion

    #region Table I/O

    public bool Initialize()
    {
        return LoadData(TABLE_PATH, TABLE_NAME);
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (!tr.Open(path, file, false))
            return false;

        while (true)
        {
            string[] temp;
            if (!tr.ReadLine(out temp))
                break;

            // 이 아래부터 사용할 코드 작성하면됨.
            int idx = 0;

            // The first column is the dictionary key that GetData's level argument is compared
            // against.
            int ticketCollectCnt = int.Parse(temp[idx++]);
            int itemId = int.Parse(temp[idx++]);
            int itemCnt = int.Parse(temp[idx++]);

            // A repeated ticket count makes Dictionary.Add throw ArgumentException and stops
            // loading.
            dicData.Add(ticketCollectCnt, new ItemUnit(itemId, itemCnt));
        }

        tr.Close();
        return true;
    }

    #endregion

    #region Get Data

    public static ItemUnit GetData(int level)
    {
        ItemUnit data;
        // If the count is missing, an error is logged and the default value of ItemUnit is
        // returned.
        if (!Singleton<SeasonAllStarBonusRewardTBL>.Inst.dicData.TryGetValue(level, out data))
        {
            Debug.LogErrorFormat("{0} Find Level {1}", Singleton<SeasonAllStarBonusRewardTBL>.Inst.ToString(), level);
        }

        return data;
    }

    #endregion
}
