/*
 * Loads emoticon rows from a table file into a list owned by the VersusEmoticonTBL singleton, one
 * EmoticonData per row in file order. GetData finds an entry by a linear search on ID through the
 * private TryGetData, logging an error with the list count and returning null when none matches,
 * while GetDataList hands out the list itself. LoadData appends to the list without clearing it;
 * Destroy is what empties it.
 */
using UnityEngine;
using System.Collections.Generic;
using EmoticonTBL = VersusEmoticonTBL;


/// <summary>
/// Emoticonデータ
/// </summary>
public class EmoticonData
{
    public int      ID;
    public string   name = string.Empty;
    public string   spriteName = string.Empty;
    public bool     isUse;

}

/// <summary>
/// Emoticonテーブル
/// </summary>
public class VersusEmoticonTBL : Singleton<VersusEmoticonTBL>, ITable
{
    //データテーブル
    private List<EmoticonData> lstData;

    //コンストラクタ
    public VersusEmoticonTBL()
    {
        lstData = new List<EmoticonData>();
    }

    //文字列化
    public new string ToString()
    {
        return "[Count:" + lstData.Count + "]";
    }

    /// 初期化
    public bool Initialize()
    {
        return LoadData(PathDefine.SM02_DATA_TABLE , VersusDefine.TBLFILE_NAME_VERSUS_EMOTICON);
    }

    //終了処理
    public void Destroy()
    {
        lstData.Clear();
    }


#region Private Functions

    //テーブルファイルロード
    private bool LoadData(string path, string file)
    {
        TableReader tblReader = new TableReader();

        if( tblReader.Open( path, file, false ) == false )
        {
            return false;
        }

        string[]    filed;  //!< フィールドデータ
        EmoticonData   data;
        int         idx;    //!< フィールドデータ読み取り位置

        while (tblReader.ReadLine(out filed))
        {
            idx = 0;
            data = new EmoticonData();

            data.ID = int.Parse(filed[idx++]);
            // A literal {0} in the table text becomes the platform newline, so a name can span
            // several lines.
            data.name = filed[idx++].Replace("{0}", System.Environment.NewLine);  /* テーブルの改行コードを修正する */
            data.spriteName = filed[idx++].Replace("{0}", System.Environment.NewLine);
            // Any non-zero number counts as true, so 1 and 2 both mark the emoticon as usable.
            data.isUse = (int.Parse(filed[idx++]) == 0) ? false : true ;

            // 配列に追加.
            lstData.Add(data);

        }
        tblReader.Close();
        return true;
    }


    /// <summary>
    /// Emoticonデータを取得します
    /// </summary>
    private bool TryGetData(int Id, out EmoticonData data)
    {
        int loopCnt = 0;

        // 指定されたリストのみIDを確認.
        for (loopCnt = 0; loopCnt < lstData.Count; loopCnt++)
        {
            // The first entry with a matching ID wins, so a later row that repeats an ID is never
            // returned.
            if (lstData[loopCnt].ID == Id)
            {
                data = lstData[loopCnt];
                return true;
            }
        }
        data = null;
        return false;
    }

#endregion

#region Public Functions
    /// <summary>
    /// Emoticonデータリストを取得します
    /// </summary>
    public static List<EmoticonData> GetDataList()
    {
        // The returned list is the table's own, so changes made by a caller change the table.
        return EmoticonTBL.Inst.lstData;
    }


    /// <summary>
    /// Emoticonデータを取得します
    /// その間パラメータが取得できない場合はnullを返します
    /// </summary>
    public static EmoticonData GetData(int Id)
    {
        EmoticonData data = null;

        // IDが見つかった場合.
        if (EmoticonTBL.Inst.TryGetData(Id, out data) == true)
        {
            return data;
        }

        Debug.LogErrorFormat("{0} to Id[{1}] is null !!", EmoticonTBL.Inst.ToString(), Id);

        // データがNullの場合.
        return data;
    }

#endregion


}
