/*
 * Loads weekly result-reward rows and groups them by mode and rank kind, each group being a list
 * stored in a dictionary under a packed integer key. LoadData parses each row and hands it to
 * AddData, which tracks the current key and list through ref variables shared with LoadData and
 * stores a list only when the key changes; LoadData stores the final list after the loop.
 * GetDataList looks up one group, and GetData scans it for the first row whose rank range contains
 * a given rank.
 */
using UnityEngine;
using System.Collections.Generic;

public class VersusNewResultRewardData
{
    /// <summary>
    /// Computed from modeType and rankKind on every read, so it reflects whatever those fields hold
    /// at that moment.
    /// </summary>
    public int uniqueKey { get { return MakeKey(this.modeType, this.rankKind); } }

    public Versus.eModeType modeType;
    public Versus.eRankKind rankKind;
    public int rankMin;     
    public int rankMax;

    public string rankIcon;
    //! 配布先ゴールド
    public long rewardMoney;

    //! 配布先アイテム1
    public int rewardItemId1;

    //! 配布先アイテムの値（1）
    public int rewardItemValue1;

    //! 配布先アイテム2
    public int rewardItemId2;

    //! 配布先アイテムの値（2）
    public int rewardItemValue2;

    public static int MakeKey(Versus.eModeType type, Versus.eRankKind kind)
    {
        int key = 0;

        // Mode goes into the upper 16 bits and kind into the lower ones; for example, mode 1 and
        // kind 2 give 65536 | 2 = 65538. Keys stay distinct only while the kind value lies between
        // 0 and 65535.
        key |= (int)type << 16;
        key |= (int)kind;

        return key;
    }
}


public class VersusNewWeeklyResultRewardTBL : Singleton<VersusNewWeeklyResultRewardTBL>, ITable
{
    private Dictionary<int, List<VersusNewResultRewardData>> dicData;

    public VersusNewWeeklyResultRewardTBL()
    {
        dicData = new Dictionary<int, List<VersusNewResultRewardData>>();
    }

    /// <summary>
    /// 文字列化
    /// </summary>
    public new string ToString()
    {
        return "[Count:" + dicData.Count + "]";
    }
    /// <summary>
    /// 初期化
    /// </summary>
    public bool Initialize()
    {
        return LoadData(PathDefine.SM02_DATA_TABLE, VersusDefine.TBLFILE_NAME_V_WEEKLY_RESULT_REWARD);
    }
    public void Destroy()
    {
        dicData.Clear();
    }

    #region Private Functions

    /// <summary>
    /// データのロード
    /// </summary>
    private bool LoadData(string path, string file)
    {
        TableReader                         t = new TableReader();                  //!< テーブルリーダー
        // A key of -1 together with a null list means no group has been started yet.
        int                                 lstKey = -1;                            
        List<VersusNewResultRewardData>     lstData = null;          
        string[]                            filed;                                  
        VersusNewResultRewardData           data = null; 
        int                                 idx = 0;                                
        int                                 type = 0; 

        if (t.Open(path, file, false) == false)
        {
            return false;
        }

        while (t.ReadLine(out filed))
        {
            idx = 0;
            data = new VersusNewResultRewardData();

            type = int.Parse(filed[idx++]);
            // The table numbers rank kinds from 1, so a stored 1 becomes enum value 0; the mode
            // type below is converted the same way.
            data.rankKind = (Versus.eRankKind)(int.Parse(filed[idx++]) - 1);
            data.rankMin  = int.Parse(filed[idx++]);
            data.rankMax  = int.Parse(filed[idx++]);

            data.rankIcon = filed[idx++];
            data.rewardMoney = long.Parse(filed[idx++]);
            data.rewardItemId1 = int.Parse(filed[idx++]);
            data.rewardItemValue1 = int.Parse(filed[idx++]);
            data.rewardItemId2 = int.Parse(filed[idx++]);
            data.rewardItemValue2 = int.Parse(filed[idx++]);

            // モード種別設定.
            data.modeType = (Versus.eModeType)(type - 1);

            AddData(data, ref lstKey, ref lstData);
        }
        // The last key's rows are stored when the file ends.
        if (lstData != null)
        {
            // Reached only when at least one row was read, so an empty table leaves the dictionary
            // empty.
            dicData.Add(lstKey, lstData);
        }

        t.Close();
        return true;
    }

    /// <summary>
    /// データの追加
    /// </summary>
    private void AddData( VersusNewResultRewardData data , ref int lstKey , ref List<VersusNewResultRewardData> lstData )
    {
        // Consecutive rows with the same mode and rank kind go into one list. A list is stored
        // when the key changes, and the last one when the file ends.
        if (lstData == null || lstKey != data.uniqueKey)
        {
            if (lstData != null)
            {
                // Rows of one key must be contiguous in the file. If a key shows up again after
                // another key, its stored list is reused, but storing it a second time makes
                // Dictionary.Add throw.
                dicData.Add(lstKey, lstData);
            }

            lstKey = data.uniqueKey;

            if (dicData.TryGetValue(lstKey, out lstData) == false)
            {
                lstData = new List<VersusNewResultRewardData>();
            }
        }

        lstData.Add(data);
    }

    #endregion
    #region Public Functions

    /// <summary>
    /// リストの取得
    /// </summary>
    public static List<VersusNewResultRewardData> GetDataList(Versus.eModeType mode, Versus.eRankKind kind)
    {
        int uniqueKey = VersusNewResultRewardData.MakeKey(mode, kind);

        List<VersusNewResultRewardData> lstData = null;

        if (Singleton<VersusNewWeeklyResultRewardTBL>.Inst.dicData.TryGetValue(uniqueKey, out lstData) == false)
        {
            Debug.LogErrorFormat("{0} to mode[{1}] kind[{2}] is null !!", Singleton<VersusNewWeeklyResultRewardTBL>.Inst.ToString(), mode, kind);
        }

        return lstData;
    }

    /// <summary>
    /// データの取得
    /// </summary>
    public static VersusNewResultRewardData GetData(Versus.eModeType mode, Versus.eRankKind kind , int rank)
    {
        List<VersusNewResultRewardData> lstData = GetDataList(mode, kind);

        if (lstData != null)
        {
            foreach (VersusNewResultRewardData loopData in lstData)
            {
                // Bounds are inclusive and the first row in file order wins. For ranges 1–10 and
                // 11–50, rank 10 returns the first row and rank 51 returns null with no log, since
                // GetDataList only logs a missing group.
                if (loopData.rankMin <= rank && rank <= loopData.rankMax)
                {
                    return loopData;
                }
            }
        }

        return null;
    }

    #endregion

}
