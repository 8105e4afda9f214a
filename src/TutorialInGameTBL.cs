/*
 * Loads the in-game tutorial table into a dictionary keyed by the first team ID, and serves rows
 * by that key. Initialize reads each row the table reader returns and parses sixteen integer
 * columns into a TutorialInGameData. Destroy empties the dictionary. GetData goes through the
 * shared Inst object, so it finds nothing until Initialize has run on that object, and nothing
 * after Destroy.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 在游戏教学 资料数据
/// </summary>
public class TutorialInGameData
{
    /// <summary>
    /// Each two-element array is filled in pairs: index 0 from one column and index 1 from the
    /// column right after it.
    /// </summary>
    public int[] TeamID = new int[2];       //顯示隊伍ID
    public int[] Pitcher = new int[2];      //投手
    public int Runner;                      //有無跑者
    public int[] Batter = new int[2];       //打者
    public int[] Score = new int[2];        //比分板分數
    public int StartInning;                 //起始局數
    public int Starthalf;                   //起始半局
    public int OutCount;                    //出局數
    public int BallCount;                   //好壞球數
    public int StrikeCount;                 //三振數
    public int[] Condition = new int[2];    //好壞球數的顯示問題
}

public class TutorialInGameTBL : Singleton<TutorialInGameTBL>, ITable
{
    #region Member

    Dictionary<int, TutorialInGameData> dicData = new Dictionary<int, TutorialInGameData>();

    #endregion

    #region Operation

    public override string ToString()
    {
        //DEBUG_NEVER_USE_ME(デバッグ用)
        return string.Format("{0} count={1}", typeof(TutorialInGameTBL), dicData.Count);
    }

    public bool Initialize()       //讀取資料
    {
        return LoadData(DefineTable.path, DefineTable.fileTutorialInGame);
    }

    public void Destroy()       //銷毀資料
    {
        dicData.Clear();
    }

    #endregion
    #region Process

    bool LoadData(string path, string file)     //讀取資料
    {
        TableReader tr = new TableReader();
        if (tr.Open(path, file))
        {
            string[] strArray;
            while (tr.ReadLine(out strArray))
            {
                TutorialInGameData data = new TutorialInGameData();
                int i = 0;

                // Columns are read in file order, which differs from field order: team IDs,
                // scores, inning, half, strikes, balls, outs, runner, pitchers, batters,
                // conditions. A row with fewer than sixteen columns throws on the index, and a
                // non-integer cell makes int.Parse throw.
                data.TeamID[0] = int.Parse(strArray[i++]);
                data.TeamID[1] = int.Parse(strArray[i++]);
                data.Score[0] = int.Parse(strArray[i++]);
                data.Score[1] = int.Parse(strArray[i++]);
                data.StartInning = int.Parse(strArray[i++]);
                data.Starthalf = int.Parse(strArray[i++]);
                data.StrikeCount = int.Parse(strArray[i++]);
                data.BallCount = int.Parse(strArray[i++]);
                data.OutCount = int.Parse(strArray[i++]);
                data.Runner = int.Parse(strArray[i++]);
                data.Pitcher[0] = int.Parse(strArray[i++]);
                data.Pitcher[1] = int.Parse(strArray[i++]);
                data.Batter[0] = int.Parse(strArray[i++]);
                data.Batter[1] = int.Parse(strArray[i++]);
                data.Condition[0] = int.Parse(strArray[i++]);
                data.Condition[1] = int.Parse(strArray[i++]);
                // The key is TeamID[0] alone, so two rows that share a first team ID make Add
                // throw and stop the load.
                dicData.Add(data.TeamID[0], data);
            }

            tr.Close();
        }
        else
        {
            return false;
        }

        return true;
    }

    #endregion

    public static TutorialInGameData GetData(int groupID)
    {
        TutorialInGameData val = null;
        // A missing ID logs an error and returns null, so callers must check the result.
        if (!Inst.dicData.TryGetValue(groupID, out val))
        {
            Debug.LogErrorFormat("[{0}] ID[{1}] is not found.", Inst.ToString(), groupID);
        }

        return val;
    }
}
