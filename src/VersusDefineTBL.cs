/*
 * Reads versus-mode settings from a table file into one VersusDefineData owned by the singleton
 * and exposes it through the static GetData. The constructor creates that object before any load,
 * so GetData returns a non-null object even before Initialize runs, holding default field values
 * until then.
 */
using UnityEngine;
using System.Globalization;

public class VersusDefineTBL : Singleton<VersusDefineTBL>, ITable
{
    VersusDefineData vsData;

    /// <summary>
    /// コンストラクタ.
    /// </summary>
    public VersusDefineTBL()
    {
        vsData = new VersusDefineData();
    }

    /// <summary>
    /// 初期化します.
    /// </summary>
    public bool Initialize()
    {
        return LoadData(PathDefine.SM02_DATA_TABLE, VersusDefine.TBLFILE_NAME_VERSUS_DEFINE);
    }

    /// <summary>
    /// 終了処理です.
    /// </summary>
    public void Destroy()
    {
    }


   #region Private Functions

    /// <summary>
    /// データをロードします.
    /// </summary>
    /// <param name="path"></param>
    /// <param name="file"></param>
    /// <returns>成否</returns>
    private bool LoadData(string path, string file)
    {
        TableReader tblReader = new TableReader();
        if(!tblReader.Open(path, file, false))
        {
            return false;
        }

        string[]    filed;  //!< フィールドデータ
        int         idx;    //!< フィールドデータ読み取り位置

        // Every row overwrites all fields of the same object, so with several rows only the last
        // one's values remain, and an empty table leaves the defaults.
        while(tblReader.ReadLine(out filed))
        {
            idx = 0;

            // Columns are read by position in this fixed order; a row with fewer than eleven
            // fields makes the indexing throw, and a non-numeric field makes Parse throw.
            vsData.extentionCountInning1      = int.Parse(filed[idx++]);
            vsData.extentionCountInning3      = int.Parse(filed[idx++]);
            vsData.extentionCountInning9      = int.Parse(filed[idx++]);
            vsData.maxVersusTicketCount       = int.Parse(filed[idx++]);
            vsData.maxRefillTicketCount       = int.Parse(filed[idx++]);
            vsData.ticketRefillTime           = int.Parse(filed[idx++]);
            vsData.playCountForDefaultReward  = int.Parse(filed[idx++]);
            vsData.goldPercentSuccessive      = int.Parse(filed[idx++]);
            vsData.fullcountPitchingMin       = int.Parse(filed[idx++]);
            vsData.fullcountPitchingMax       = int.Parse(filed[idx++]);
            // The invariant culture makes a decimal point parse the same way whatever the device
            // locale is.
            vsData.matchingSceneCount         = float.Parse(filed[idx++], CultureInfo.InvariantCulture);
        }

        tblReader.Close();
        return true;
    }
    #endregion
    #region Public Functions

    /// <summary>
    /// 対人戦データを取得します
    /// </summary>
    public static VersusDefineData GetData()
    {
        return VersusDefineTBL.Inst.vsData;
    }


    #endregion
}
