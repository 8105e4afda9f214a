/*
 * Holds capsule types and names read from the CapsuleInfo master table and looks one up by its
 * type byte. Initialize reads two columns per row into CapsuleInfo objects in file order.
 * GetInfoByType scans that list on the shared instance, so it returns null until the table is
 * loaded.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Capsule
{
    /// <summary>
    /// カプセルの情報
    /// </summary>
    public class CapsuleInfo
    {
        /// <summary>
        /// タイプ
        /// </summary>
        public byte type { get; set; }

        /// <summary>
        /// 名前
        /// </summary>
        public string name { get; set; }
    }
}

/// <summary>
/// カプセルの開放情報
/// </summary>
public class CapsuleInfoTBL : Singleton<CapsuleInfoTBL> , ITable
{
    /// <summary>
    /// カプセルの情報リスト
    /// </summary>
    private List<Capsule.CapsuleInfo> lstData;

    /// <summary>
    /// 初期化
    /// </summary>
    public CapsuleInfoTBL()
    {
        // Starts empty; only LoadData adds entries.
        lstData = new List<Capsule.CapsuleInfo>();
    }

    /// <summary>
    /// 情報の文字列化
    /// </summary>
    /// <returns></returns>
    public new string ToString()
    {
        return string.Format("カプセルデータ {0}個", lstData.Count);
    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <returns></returns>
    public bool Initialize()
    {
        return LoadData("Table/MasterData", "CapsuleInfo");
    }

    /// <summary>
    /// 破棄
    /// </summary>
    public void Destroy()
    {
        // After clearing, GetInfoByType returns null for every type until Initialize runs again.
        lstData.Clear();
    }
    
    /// <summary>
    /// ファイルからデータを読み込み
    /// </summary>
    /// <param name="path"></param>
    /// <param name="file"></param>
    /// <returns></returns>
    private bool LoadData( string path, string file )
    {
        TableReader reader = new TableReader();
        // A table that cannot be opened leaves the list unchanged and reports failure.
        if ( reader.Open( path, file ) == false )
            return false;

        string[] buf;
        while ( reader.ReadLine( out buf ) )
        {
            Capsule.CapsuleInfo tmpInfo = new Capsule.CapsuleInfo();
            int tmpIndex = 0;

            // byte.Parse throws on text outside 0 to 255, so each type must fit in one byte.
            tmpInfo.type = byte.Parse( buf[tmpIndex++] );
            tmpInfo.name = buf[tmpIndex++];

            lstData.Add( tmpInfo );
        }

        reader.Close();
        return true;
    }

    /// <summary>
    /// 指定したカプセルタイプのものを取得
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static Capsule.CapsuleInfo GetInfoByType(byte type)
    {
        int tmpSerchIndex = 0;
        // Linear scan in file order; when two rows share a type, the earlier row is returned.
        while (tmpSerchIndex < Singleton<CapsuleInfoTBL>.Inst.lstData.Count)
        {
            byte retType = Singleton<CapsuleInfoTBL>.Inst.lstData[tmpSerchIndex].type;
            if(retType.Equals(type) == true)
            {
                return Singleton<CapsuleInfoTBL>.Inst.lstData[tmpSerchIndex];
            }

            tmpSerchIndex++;
        }

        //失敗
        return null;
    }
}
