/*
 * Loads a CSV table whose rows hold three integers (index, launch number, description string ID)
 * into a singleton list and offers static lookups over it. Initialize reads "CSV/LegendLaunchTBL"
 * through TableReader and appends one row per line; Destroy empties the list. The lookups run
 * through Inst and scan the list in file order, returning the first match or null, so they find
 * nothing until Initialize has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LegendLaunchTBLData
{
    public int       index;
    public int       launchNo;
    public int       stringDescID;
}

public class LegendLaunchTBL : Singleton<LegendLaunchTBL>, ITable
{
    // 데이터 리스트
    private List<LegendLaunchTBLData> lstData =
        new List<LegendLaunchTBLData>();


    public override string ToString()
    {
        return string.Format("LegendLaunch:({0})", lstData.Count);
    }

    //--------------------------------------------------------------------------------------

    public bool Initialize()
    {
        if (!LoadData("CSV/", "LegendLaunchTBL"))
            return false;

        return true;
    }

    // 데이터 해제
    public void Destroy()
    {
        lstData.Clear();
    }

    // 데이터 로드
    bool LoadData(string path, string file)
    {
        string[] arrLine;

        TableReader reader = new TableReader();
        if (false == reader.Open(path, file, false))
            return false;
        LegendLaunchTBLData data;
         
            // 파일에서 라인단위로 데이터 읽기
            while (reader.ReadLine(out arrLine))
            {
                int arrIndex = 0;
                data = new LegendLaunchTBLData();
                // Fields are read by position, so column order in the file must be index,
                // launchNo, stringDescID; a non-numeric field makes int.Parse throw, and a line
                // with fewer than three fields throws on the array index.
                data.index = int.Parse(arrLine[arrIndex++]);
                data.launchNo = int.Parse(arrLine[arrIndex++]);
                data.stringDescID = int.Parse(arrLine[arrIndex++]);
                // Rows keep file order and are appended, so calling Initialize again without
                // Destroy adds a second copy of every row.
                lstData.Add(data);
        }

        // 파일 닫기
        reader.Close();

        return true;
    }

    //--------------------------------------------------------------------------------------

    /// <summary>
    /// 인덱스로 데이터 가져오기
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public static LegendLaunchTBLData GetData(int index)
    {
        if (Inst.lstData == null)
        {
            return null;
        }

        // Linear scan: with duplicate index values, the row nearest the top of the file wins.
        foreach (LegendLaunchTBLData data in Inst.lstData)
        {
            if( data.index == index)
                return data;
        }

        return null;
    }

    public static List<LegendLaunchTBLData> GetDataList()
    {
        if (Inst.lstData == null)
        {
            return null;
        }
        // Hands out the table's own list rather than a copy, so caller changes alter the table.
        return Inst.lstData;
    }

    //발사대 번호를 찾습니다.
    public static LegendLaunchTBLData GetDataListByNo(int launchNo)
    {
        if (Inst.lstData == null)
        {
            return null;
        }

        foreach (LegendLaunchTBLData data in Inst.lstData)
        {
            // For rows (index 1, launchNo 5) and (index 2, launchNo 5), asking for 5 returns the
            // index 1 row.
            if (data.launchNo == launchNo)
                return data;
        }

        return null;
    }
    // 인덱스 번호를 찾습니다.
    public static LegendLaunchTBLData GetDataListByIndex(int index)
    {
        if (Inst.lstData == null)
        {
            return null;
        }

        // Same search as GetData.
        foreach (LegendLaunchTBLData data in Inst.lstData)
        {
            if (data.index == index)
                return data;
        }

        return null;
    }
}
