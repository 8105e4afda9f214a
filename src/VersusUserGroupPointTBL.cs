/*
 * Loads rank-class rows for each versus mode, each holding a point range, two thresholds derived
 * from it, icons and top-rank settings, into one VersusUserGroupPointList per mode. LoadData
 * parses rows, and AddData groups consecutive rows of the same mode through ref variables, storing
 * a list when the mode changes. The final list is stored after the loop, and only then is every
 * list sorted by class ID. GetData and GetDataByClassID both go through GetDataList and scan the
 * sorted list, logging an error and returning null when nothing matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class VersusUserGroupPointData
{
   
    public Versus.eModeType modeType;
    public int              classID;
    public int              classNameStringID;

    public int              pointMin;
    public int              pointMax;

    public int              DegradePoint;
    public int              UpgradePoint;
    
    public string           classIcon;
    public string           classMark_S;
    public bool             isTopRank;
    public int              topCutRank;

    /// <summary>
    /// Orders by ascending classID; List.Sort is not stable, so entries with equal IDs may end up
    /// in any order.
    /// </summary>
    public static int Compare(VersusUserGroupPointData left, VersusUserGroupPointData right)
    {
        if (left.classID > right.classID)
        {
            return 1;
        }
        else if (left.classID < right.classID)
        {
            return -1;
        }
            
        return 0;
    }
    
}

public class VersusUserGroupPointList
{
    public Versus.eModeType modeType { get; private set; }
    public List<VersusUserGroupPointData> lstData { get; private set; }
    /// <summary>
    /// Reports 0 instead of throwing if the list is null.
    /// </summary>
    public int              lstCount    { get { return (lstData == null) ? 0 : lstData.Count; } }

    public VersusUserGroupPointList(Versus.eModeType mode)
    {
        this.modeType = mode;
        lstData = new List<VersusUserGroupPointData>();
    }

    public void Add(VersusUserGroupPointData data)
    {
        lstData.Add(data);
    }

    public void SortByClassNo()
    {
        lstData.Sort(VersusUserGroupPointData.Compare);
    }
}


/// <summary>
/// 	対人戦用のParam_CSUサーバランク帯入替テーブル
/// </summary>
public class VersusUserGroupPointTBL : Singleton<VersusUserGroupPointTBL>, ITable
{
    private Dictionary<Versus.eModeType, VersusUserGroupPointList> dicData;

    public VersusUserGroupPointTBL()
    {
        dicData = new Dictionary<Versus.eModeType, VersusUserGroupPointList>();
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
        return LoadData(PathDefine.SM02_DATA_TABLE, VersusDefine.TBLFILE_NAME_V_USERGROUP_POINT);
    }

    //終了処理
    public void Destroy()
    {
        dicData.Clear();
    }

    #region Private Functions

   
    /// <summary>
    /// データのロード
    /// </summary>
    bool LoadData(string path, string file)
    {

        TableReader t = new TableReader();

        VersusUserGroupPointList    lstData  = null;

        // Action is only a placeholder, because AddData ignores lstKey while lstData is still
        // null.
        Versus.eModeType            lstKey   = Versus.eModeType.Action;

        string[]                    filed;                                //!< フィールドデータ
        VersusUserGroupPointData    data     = null;         //!< ランク帯データ
        int                         idx      = 0;       //!< フィールドデータ読み取り位置

        int                         downRank = 0;   // ダウンランク操作
        int                         upRank   = 0;   // アップラン操作
        

        if( t.Open( path, file, false ) == false )
        {
            return false;
        }

        while( t.ReadLine( out filed ) == true )
        {
            idx = 0;
            data = new VersusUserGroupPointData();

            // Modes are numbered from 1 in the table, so a stored 1 becomes enum value 0.
            data.modeType              = (Versus.eModeType)(int.Parse(filed[idx++]) - 1);
            data.classID               = int.Parse(filed[idx++]);
            data.classNameStringID     = int.Parse(filed[idx++]);
            data.pointMin              = int.Parse(filed[idx++]); 
            data.pointMax              = int.Parse(filed[idx++]);
            
            downRank                   = int.Parse(filed[idx++]);
            upRank                     = int.Parse(filed[idx++]);

            // Both thresholds lie inside the class range. With pointMin 100, downRank 20, pointMax
            // 199 and upRank 30, DegradePoint is 120 and UpgradePoint is 169.
            data.DegradePoint          = data.pointMin + downRank;
            data.UpgradePoint          = data.pointMax - upRank;

            data.classIcon             = filed[idx++];
            data.classMark_S           = filed[idx++];

            // Twelve columns here and one more below are skipped unread, so isTopRank is column 22
            // and topCutRank is column 23, and every row needs at least 24 fields.
            idx++;
            idx++;
            idx++;
            idx++;
            idx++;
            idx++;
            idx++;
            idx++;
            idx++;
            idx++;
            idx++;
            idx++;

            idx++;
            // Any positive value sets the flag; 0 or a negative value clears it.
            data.isTopRank             = int.Parse(filed[idx++]) > 0;

            data.topCutRank            = int.Parse(filed[idx++]);

            AddData(data , ref lstKey , ref lstData);
        }
        // The ContainsKey check keeps this final store from throwing when the last mode already
        // has a stored list. Sorting runs only after this, so every list is complete before it is
        // sorted.
        if( lstData != null && dicData.ContainsKey( lstKey ) == false ) dicData.Add( lstKey, lstData );

        //================================================================
        /// ソートをかける
        //================================================================        
        SortByClassNo();

        t.Close();
        return true;
    }

    /// <summary>
    /// データの追加
    /// </summary>
    void AddData(VersusUserGroupPointData data, ref Versus.eModeType lstKey, ref VersusUserGroupPointList lstData)
    {
        if(lstData == null || lstKey != data.modeType)
        {
            if(lstData != null)
            {
                // Rows of one mode must be contiguous. If a mode reappears after another, its
                // stored list is reused, and adding it here again throws because Dictionary.Add
                // rejects an existing key.
                dicData.Add(lstKey, lstData);
            }

            lstKey = data.modeType;

            if (dicData.TryGetValue(lstKey, out lstData) == false)
            {
                lstData = new VersusUserGroupPointList(lstKey);
            }
        }
        
        lstData.Add(data);
    }

    /// <summary>
    /// Sorts each mode's list in place, so the first-match scans in GetData and GetDataByClassID
    /// run in ascending class order.
    /// </summary>
    void SortByClassNo()
    {
        foreach (KeyValuePair<Versus.eModeType, VersusUserGroupPointList> itr in dicData)
        {
            itr.Value.SortByClassNo();
        }
    }


    #endregion
    #region Public Functions
    
    /// <summary>
    /// リストの取得
    /// </summary>
    public static VersusUserGroupPointList GetDataList(Versus.eModeType mode)
    {
        VersusUserGroupPointList lstData = null;

        // A missing mode logs an error and leaves lstData null, which the callers then check.
        if (Singleton<VersusUserGroupPointTBL>.Inst.dicData.TryGetValue(mode, out lstData) == false)
        {
            Debug.LogErrorFormat("{0} to mode[{1}] is null !!", Singleton<VersusUserGroupPointTBL>.Inst.ToString(), mode);
        }

        return  lstData;
    }

    /// <summary>
    /// データの取得
    /// </summary>
    public static VersusUserGroupPointData GetData(Versus.eModeType mode , int point)
    {
        VersusUserGroupPointList    list = VersusUserGroupPointTBL.GetDataList(mode);

        if (list != null)
        {
            foreach (VersusUserGroupPointData loopData in list.lstData)
            {
                // Bounds are inclusive and ranges are tried in class order. With classes 0–99 and
                // 100–199, point 100 returns the second class, and point 200 logs an error and
                // returns null.
                if ((loopData.pointMin <= point) && (point <= loopData.pointMax))
                {
                    return loopData;
                }
            }
        }

        Debug.LogErrorFormat("{0} to mode[{1}] point[{2}] is null !!", Singleton<VersusUserGroupPointTBL>.Inst.ToString(), mode, point);
        return null;
    }

    /// <summary>
    /// データの取得
    /// </summary>
    public static VersusUserGroupPointData GetDataByClassID(Versus.eModeType mode, int classID)
    {
        VersusUserGroupPointList list = VersusUserGroupPointTBL.GetDataList(mode);

        if (list != null)
        {
            foreach (VersusUserGroupPointData loopData in list.lstData)
            {
                // The first entry with this class ID is returned; duplicate IDs sit next to each
                // other after sorting, but in no fixed order.
                if (loopData.classID == classID)
                {
                    return loopData;
                }
            }
        }

        Debug.LogErrorFormat("{0} to mode[{1}] classID[{2}] is null !!", Singleton<VersusUserGroupPointTBL>.Inst.ToString(), mode, classID);
        return null;
    }
    #endregion


}
