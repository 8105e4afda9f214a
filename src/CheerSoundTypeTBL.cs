/*
 * Reads pairs of a cheer situation and a play index from the CheerSoundType master table and lets
 * callers find an entry by play index or take the whole list. Initialize appends one
 * CheerSoundTypeData per row in file order. The static getters read the shared instance, so they
 * return null or an empty list until it has loaded.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// One table row: a situation and the index it is paired with.
/// </summary>
public class CheerSoundTypeData
{
    public CheerSituationType situationType;
    public int playIndex;
}

//===============================================================================================
// CheerSoundTypeTBL
//===============================================================================================
public class CheerSoundTypeTBL : Singleton<CheerSoundTypeTBL> , ITable
{
    //==========================================================
    // 変数
    //==========================================================
    private List<CheerSoundTypeData> lstData;

    //==========================================================
    // 公開メソッド
    //==========================================================

    #region コンストラクタ/デストラクタ

    //----------------------------------------------------------
    // コンストラクタ
    //----------------------------------------------------------
    public CheerSoundTypeTBL()
    {
        lstData = new List<CheerSoundTypeData>();
    }

    #endregion

    #region インターフェイス実装

    //----------------------------------------------------------
    // 文字列化
    //----------------------------------------------------------
    public override string ToString()
    {
        // Declared override, so formatting this object through an object reference also produces
        // this text.
        return string.Format("Comment Sound Play Condition {0}個", lstData.Count);
    }

    //----------------------------------------------------------
    // テーブル初期化
    //----------------------------------------------------------
    public bool Initialize()
    {
        return LoadData("Table/MasterData", "CheerSoundType");
    }

    //----------------------------------------------------------
    // テーブル開放
    //----------------------------------------------------------
    public void Destroy()
    {
        lstData.Clear();
    }

    //----------------------------------------------------------
    // データ読み込み
    //----------------------------------------------------------
    public bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        // A file that cannot be opened reports failure and leaves earlier rows in place.
        if (reader.Open(path, file) == false)
            return false;

        string[] buf;
        while (reader.ReadLine(out buf))
        {
            CheerSoundTypeData tmpData = new CheerSoundTypeData();
            int tmpIndex = 0;

            // The situation column is numeric text cast to the enum, so "3" becomes whichever
            // member has value 3, or an unnamed value if none does.
            tmpData.situationType = (CheerSituationType)int.Parse(buf[tmpIndex++]);
            tmpData.playIndex = int.Parse(buf[tmpIndex++]);

            lstData.Add(tmpData);
        }

        reader.Close();
        return true;
    }

    #endregion

    //==========================================================
    // スタティックメソッド
    //==========================================================

    #region Get

    //----------------------------------------------------------
    // ロードデータ取得
    //----------------------------------------------------------
    public static CheerSoundTypeData GetData(int soundID)
    {
        CheerSoundTypeData data;

        if (Singleton<CheerSoundTypeTBL>.Inst.lstData == null)
            return null;
        // A missing or empty list returns null before any scan.
        if (0 >= Singleton<CheerSoundTypeTBL>.Inst.lstData.Count)
            return null;

        //マスターループ
        foreach (var e in Singleton<CheerSoundTypeTBL>.Inst.lstData)
        {
            data = e;

            //一致確認
            if (data.playIndex == soundID)
                return data;
        }

        return null;
    }

    //----------------------------------------------------------
    // 全てのリストを返す
    //----------------------------------------------------------
    public static List<CheerSoundTypeData> GetList()
    {
        // Returns the table's own list, so changes a caller makes are seen by every later lookup
        // and are wiped by Destroy.
        return Singleton<CheerSoundTypeTBL>.Inst.lstData;
    }
    #endregion
}
