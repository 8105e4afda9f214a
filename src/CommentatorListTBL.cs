/*
 * Groups commentator entries by a group ID read from the CommentatorListData table. Each row is
 * parsed into a CommentatorListData and appended through AddData, which keeps the list of the
 * current group between rows. GetCommentatorListData returns a group's list from the shared
 * instance, or logs and returns null.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CommentatorListData
{
    public string FileName;
    public int Func;
    public int Param;
}

public class CommentatorListTBL : Singleton<CommentatorListTBL> , ITable
{
    private Dictionary<int, List<CommentatorListData>> dicData;

    /// <summary>
    /// 初期化
    /// </summary>
    public CommentatorListTBL()
    {
        dicData = new Dictionary<int, List<CommentatorListData>>();
    }

    /// <summary>
    /// Debug表示用
    /// </summary>
    public new string ToString()
    {
        return string.Format("CommentatorListTBL {0}個", dicData.Count);
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public bool Initialize()
    {
        return LoadData("TableData", "CommentatorListData");
    }

    /// <summary>
    /// 終了処理
    /// </summary>
    public void Destroy()
    {
        dicData.Clear();
    }

    //データ読み込み
    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();

        // The body returns on its first pass, so this works as a single open check.
        while (reader.Open(path, file))
        {
            string[] buf;

            int index = 0;
            List<CommentatorListData> dataList = null;
            // Together with dataList this caches the last group touched; dataList starting null
            // forces the first row to look up its group.
            int prevGroupID = 0;

            while (reader.ReadLine(out buf))
            {
                index = 0;

                CommentatorListData data = new CommentatorListData();

                int groupID = int.Parse(buf[index++]);

                data.FileName = buf[index++];
                // The third column is skipped.
                index++;
                data.Func = int.Parse(buf[index++]);
                data.Param = int.Parse(buf[index++]);

                AddData(groupID, data, ref prevGroupID, ref dataList);
            }
            reader.Close();

            return true;
        }
        return false;
    }

    void AddData(int groupID, CommentatorListData data, ref int lstID, ref List<CommentatorListData> lstData)
    {
        // Consecutive rows of one group reuse the cached list; a group seen again later finds its
        // existing list, so rows of groups 5, 5, 7, 5 put all three group 5 rows into one list.
        if (lstData == null || lstID != groupID)
        {
            if (!dicData.TryGetValue(groupID, out lstData))
            {
                lstData = new List<CommentatorListData>();
                dicData.Add(groupID, lstData);
            }

            lstID = groupID;
        }

        lstData.Add(data);
    }

    /// <summary>
    /// CommentatorListデータを取得する
    /// </summary>
    /// <param name="groupID">グループID</param>
    /// <returns>CommentatorListデータ(なかったらnull)</returns>
    public static List<CommentatorListData> GetCommentatorListData(int groupID)
    {
        List<CommentatorListData> listData = null;

        // A missing group is logged and null is returned, so callers must check the result.
        if (!Singleton<CommentatorListTBL>.Inst.dicData.TryGetValue(groupID, out listData))
        {
            Debug.LogErrorFormat("{0} が取得出来ませんでした! {1}", Singleton<CommentatorListTBL>.Inst.ToString(), groupID);
        }

        return listData;
    }
}
