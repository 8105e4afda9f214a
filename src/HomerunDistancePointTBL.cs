/*
 * Reads rows of minimum distance, maximum distance and point from HomerunDistancePointInfo.table
 * into a list, then maps a hit distance to its point value by scanning the rows in file order.
 * Initialize fills the list and Destroy empties it. GetPoint reads the singleton's list, so it
 * returns 0 for every distance until the table is loaded.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

//HomerunDistancePointTBL
//이 파일은 CSTableLoader.exe 도구로 자동 생성됩니다.
/// <summary>
/// 항목별 설정 클래스
/// </summary>
public class HomerunDistancePointData
{
    //최소 거리
    public float distMin;

    //최대 거리
    public float distMax;

    //포인트
    public int point;
}


/// <summary>
/// 데이터 테이블 클래스
/// </summary>
public class HomerunDistancePointTBL : Singleton<HomerunDistancePointTBL>, ITable
{
    private List<HomerunDistancePointData> lstData;

    public HomerunDistancePointTBL()
    {
        lstData = new List<HomerunDistancePointData>();
    }

    public override string ToString()
    {
        return string.Format("HomerunDistancePointTBL 데이터 수 : {0}", lstData.Count);
    }

    /// <summary>
    /// 테이블 초기화
    /// </summary>
    /// <returns></returns>
    public bool Initialize()
    {
        return LoadData(@"Table/", @"HomerunDistancePointInfo.table");
    }

    /// <summary>
    /// 테이블 초기화 해제
    /// </summary>
    public void Destroy()
    {
        lstData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader rd = new TableReader();

        if (!rd.Open(path, file))
            return false;

        string[] values;
        HomerunDistancePointData tmpData = null;
        int column;
        while (rd.ReadLine(out values))
        {
            tmpData = new HomerunDistancePointData();

            column = 0;
            // Floats are parsed with the invariant culture, so a '.' decimal separator is read the
            // same under any locale; each row needs at least three columns or the parse throws.
            tmpData.distMin = float.Parse(values[column++], CultureInfo.InvariantCulture);
            tmpData.distMax = float.Parse(values[column++], CultureInfo.InvariantCulture);
            tmpData.point = int.Parse(values[column++]);

            lstData.Add(tmpData);
        }

        rd.Close();

        return true;
    }


    public static int GetPoint(float distance)
    {
        foreach (HomerunDistancePointData data in Inst.lstData)
        {
            // Both bounds are inclusive and the first matching row wins, so with rows 0–100 and
            // 100–200 a distance of 100 gives the first row's point; a distance in no range gives
            // 0.
            if (data.distMin <= distance && distance <= data.distMax)
                return data.point;
        }

        return 0;
    }

}
