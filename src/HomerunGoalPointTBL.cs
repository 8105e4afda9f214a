/*
 * Maps a ranking point total to a target point total, using min, max and goal rows read from
 * HomerunGoalPointInfo.table. Rows are kept in file order in a list that Initialize fills and
 * Destroy clears, and GetGoalPoint scans that list.
 */
using UnityEngine;
using System.Collections.Generic;

//HomerunGoalPointTBL
//이 파일은 CSTableLoader.exe 도구로 자동 생성됩니다.
/// <summary>
/// 항목별 설정 클래스
/// </summary>
public class HomerunGoalPointData
{
    //랭킹 최소 포인트
    public int minPoint;

    //랭킹 최대 포인트
    public int maxPoint;

    //목표 포인트
    public int goalPoint;
}


/// <summary>
/// 데이터 테이블 클래스
/// </summary>
public class HomerunGoalPointTBL : Singleton<HomerunGoalPointTBL>, ITable
{
    private List<HomerunGoalPointData> lstData;

    public HomerunGoalPointTBL()
    {
        lstData = new List<HomerunGoalPointData>();
    }

    public override string ToString()
    {
        return string.Format("HomerunGoalPointTBL 데이터 수 : {0}", lstData.Count);
    }

    /// <summary>
    /// 테이블 초기화
    /// </summary>
    /// <returns></returns>
    public bool Initialize()
    {
        return LoadData(@"Table/", @"HomerunGoalPointInfo.table");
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
        HomerunGoalPointData tmpData = null;
        int column;
        while (rd.ReadLine(out values))
        {
            tmpData = new HomerunGoalPointData();
            
            column = 0;
            // Rows are parsed by position; a line with fewer than three columns or non-integer
            // text throws rather than making LoadData return false.
            tmpData.minPoint = int.Parse(values[column++]);
            tmpData.maxPoint = int.Parse(values[column++]);
            tmpData.goalPoint = int.Parse(values[column++]);

            lstData.Add(tmpData);
        }

        rd.Close();

        return true;
    }

    public static int GetGoalPoint(int point)
    {
        List<HomerunGoalPointData> lstData = Inst.lstData;

        // The null check covers only the list reference; an empty list simply falls through to 0.
        for (int i = 0; lstData != null && i < lstData.Count; ++i)
        {
            // Bounds are inclusive and the first match wins: with rows 0–500→600 and
            // 501–1000→1200, a point of 500 returns 600. A point that matches no row returns 0.
            if (lstData[i].minPoint <= point && point <= lstData[i].maxPoint)
                return lstData[i].goalPoint;
        }

        return 0;
    }

}
