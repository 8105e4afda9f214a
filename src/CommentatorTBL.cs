/*
 * Loads commentator sound entries, each a type, a priority and up to ten integers, from the
 * Commentator table and finds one by type. LoadData parses each row into CommentatorData in file
 * order. GetCommentatorData searches the shared instance through TryGetValue and logs when nothing
 * matches.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CommentatorData
{
	public enum Define
	{
		/// <summary>
		/// Capacity of CommentatorList; values beyond ten in a row are ignored.
		/// </summary>
		CommentatorListMax = 10,
	}
		
    public CommentatorSoundType TypeID;
    public int Priority;
    public int[] CommentatorList = new int[(int)Define.CommentatorListMax];
}

public class CommentatorTBL : Singleton<CommentatorTBL> , ITable
{
    private List<CommentatorData> lstData;

    /// <summary>
    /// 初期化
    /// </summary>
    public CommentatorTBL()
    {
        lstData = new List<CommentatorData>();
    }

    /// <summary>
    /// Debug表示用
    /// </summary>
    public new string ToString()
    {
        return string.Format("CommentatorTBL {0}個", lstData.Count);
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public bool Initialize()
    {
        return LoadData("TableData", "Commentator");
    }

    /// <summary>
    /// 終了処理
    /// </summary>
    public void Destroy()
    {
        lstData.Clear();
    }

    //データ読み込み
    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (reader.Open(path, file) == false)
            return false;

        string[] buf;
        while (reader.ReadLine(out buf))
        {
            CommentatorData data = new CommentatorData();
            int index = 0;

            data.TypeID = (CommentatorSoundType)int.Parse(buf[index++]);
            // The second column is skipped.
            index++;
            data.Priority = int.Parse(buf[index++]);

            // Clears the slots so unused ones read as 0.
            for (int i = 0; i < data.CommentatorList.Length; i++)
            {
                data.CommentatorList[i] = 0;
            }

            int n = 0;
            // Values run from the fourth column until the first empty cell or until ten are
            // stored; with cells 12, 40 and then an empty one, only slots 0 and 1 are set.
            while (!string.IsNullOrEmpty(buf[index]))
            {
                if (n >= data.CommentatorList.Length) break;

                data.CommentatorList[n] = int.Parse(buf[index]);

                index++;
                n++;
            }
            lstData.Add(data);
        }

        reader.Close();
        return true;
    }

    /// <summary>
    /// CommentatorDataデータを取得する
    /// </summary>
    /// <param name="Situtation">シチュエーション</param>
    /// <returns>CommentatorDataデータ(なかったらnull)</returns>
    private bool TryGetValue(CommentatorSoundType type, out CommentatorData data)
    {
        data = null;

        for (int i = 0; i < this.lstData.Count; ++i)
        {
            // The first row in file order with the given type is returned; later rows of the same
            // type are never reached.
            if (type != this.lstData[i].TypeID) continue;

            data = this.lstData[i];

            return true;
        }

        return false;
    }

    /// <summary>
    /// CommentatorDataデータを取得する
    /// </summary>
    /// <param name="Situtation">シチュエーション</param>
    /// <returns>CommentatorDataデータ(なかったらnull)</returns>
    public static CommentatorData GetCommentatorData(CommentatorSoundType Situtation)
    {
        CommentatorData data = null;

        if (!Singleton<CommentatorTBL>.Inst.TryGetValue(Situtation, out data))
        {
            Debug.LogErrorFormat("{0} が取得出来ませんでした! {1}", Singleton<CommentatorTBL>.Inst.ToString(), Situtation);
        }

        // Null when no row matches, after the error is logged.
        return data;
    }

}
