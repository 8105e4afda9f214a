/*
 * Loads camera presets from the CameraData table into a list and filters them by camera type and
 * level. Initialize opens the table through TableReader, rejects a file whose version is newer
 * than this class supports, and turns each row into a CameraData by fixed column order.
 * GatherFromTBL reads the list of the shared instance, so it finds nothing until Initialize has
 * run.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using DG.Tweening;
using System.Globalization;

//カメラ情報
public class CameraDataTBL : Singleton<CameraDataTBL>, ITable
{
    //カメラデータのリスト
    private List<CameraData> lstData;

    //データバージョン
    private int             dataVersion = 1;

    // インスタンスクラスで外部からのNew禁止
    public CameraDataTBL()
    {
        lstData = new List<CameraData>();
    }

    public new string ToString()
    {
        return string.Format("CameraDataTBL {0}個", lstData.Count );
    }

    public bool Initialize()
    {
        return LoadData("TableData", "CameraData");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    //データ読み込み
    private bool LoadData( string path, string file )
    {
        TableReader reader = new TableReader();
        if ( reader.Open( path, file ) == false )
            return false;

        int version = 1;
        // A file without a version line skips the check and is read as supported.
        if (reader.ReadVersion(out version))
        {
            if (dataVersion < version)
            {
                Debug.LogErrorFormat("{0} データバージョンが対応していません {1}", ToString(), version);
                return false;
            }
        }
        string[] buf;
        // Each row must hold 21 columns in the order below; a missing column or text that does not
        // parse throws instead of returning false.
        while ( reader.ReadLine( out buf ) )
        {
            int index = 0;

            CameraData dat = new CameraData();
            dat.no = int.Parse( buf[index++] );
            dat.name = buf[index++];
            // Enum.Parse accepts either the member name or its numeric value as text.
            dat.type = ( CameraType )Enum.Parse( typeof( CameraType ), buf[index++] );
            dat.level = (CameraLevel)Enum.Parse(typeof(CameraLevel), buf[index++]);
            // The invariant culture keeps "1.5" meaning one and a half even on systems that use a
            // comma as the decimal separator.
            dat.position.x = float.Parse( buf[index++], CultureInfo.InvariantCulture );
            dat.position.y = float.Parse( buf[index++], CultureInfo.InvariantCulture );
            dat.position.z = float.Parse( buf[index++], CultureInfo.InvariantCulture );
            dat.rotation.x = float.Parse( buf[index++], CultureInfo.InvariantCulture );
            dat.rotation.y = float.Parse( buf[index++], CultureInfo.InvariantCulture );
            dat.rotation.z = float.Parse( buf[index++], CultureInfo.InvariantCulture );
            dat.fov = float.Parse( buf[index++], CultureInfo.InvariantCulture );
            dat.near = float.Parse( buf[index++], CultureInfo.InvariantCulture );
            dat.far = float.Parse( buf[index++], CultureInfo.InvariantCulture );
            dat.action = (CameraActionType)Enum.Parse(typeof(CameraActionType), buf[index++]);
            dat.offset.x = float.Parse( buf[index++], CultureInfo.InvariantCulture );
            dat.offset.y = float.Parse( buf[index++], CultureInfo.InvariantCulture );
            dat.offset.z = float.Parse( buf[index++], CultureInfo.InvariantCulture );
            dat.damping = float.Parse( buf[index++], CultureInfo.InvariantCulture );
            dat.activeName      = bool.Parse( buf[index++] );
            dat.activeCatcherArm = bool.Parse( buf[index++] );
            dat.animationClip = buf[index++];
            // The literal text NULL marks a camera without an animation clip.
            if( dat.animationClip == "NULL" )
                dat.animationClip = null;

            lstData.Add( dat );
        }

        reader.Close();
        return true;
    }

    //指定種別に該当するカメラパラメータ取得
    public static bool GatherFromTBL( CameraType camType,CameraLevel camLevel, List<CameraData> datList )
    {
        // The caller's list is cleared first, so afterwards it holds only the results of this
        // call.
        datList.Clear();
        List<CameraData> lstAll = Singleton<CameraDataTBL>.Inst.lstData;
        foreach( var data in lstAll )
        {
            // Levels act as a ceiling: with camLevel cast to 2, entries of the same type with
            // level 0, 1 or 2 are gathered and level 3 is not.
            if( data.type == camType && (int)data.level <= (int)camLevel )
                datList.Add( data );
        }
        return( 0 < datList.Count );
    }

}
