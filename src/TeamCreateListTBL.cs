/*
 * Loads the team-creation rows from a table file, sorts them by their align value and looks them
 * up by team number. GetDataList returns the sorted list itself. GetData reports a missing team
 * through Unity's error log and returns null rather than throwing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class TeamCreateData
{
    public int teamNo;
    public int teamID;
    public int year;
    public int WScount;
    public int homegroundName;
    public int leagueGrade;
    public int historyDesc_01;
    public int historyDesc_02;
    public int align;
    public int ItemUID;
    public int ItemValue;
    public string teamlogo;


    /// <summary>
    /// Gives ascending order on align for List.Sort after loading. List.Sort is not stable, so rows
    /// with equal align can end up in any order.
    /// </summary>
    public static int Compare(TeamCreateData left, TeamCreateData right) {
        return left.align.CompareTo(right.align);
    }
}

//팀 편집 정보 테이블
public class TeamCreateListTBL : Singleton<TeamCreateListTBL>, ITable
{
    /// <summary>
    /// Kept in align order once LoadData finishes. Rows added by a second Initialize are re-sorted
    /// together with the earlier ones.
    /// </summary>
    List<TeamCreateData> lstData;

    public TeamCreateListTBL()
    {
        lstData = new List<TeamCreateData>();
    }

    public override string ToString()
    {
        return string.Format(Define.GetColorString("TeamCreateListTBL", Define.eColorType.TableName) + " : {0}", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData(Define.TABLE_PATH, Define.TeamCreateListTBL);
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    bool LoadData(string path, string file)
    {
        string[] buffer;
        TeamCreateData data;
        int cnt;

        TableReader reader = new TableReader();
        if (reader.Open(path, file) == false)
            return false;

        while (reader.ReadLine(out buffer))
        {
            data = new TeamCreateData();

            cnt = 0;
            data.teamNo = int.Parse(buffer[cnt++]);
            data.teamID = int.Parse(buffer[cnt++]);
            data.year = int.Parse(buffer[cnt++]);
            data.WScount = int.Parse(buffer[cnt++]);


            data.homegroundName = int.Parse(buffer[cnt++]);
            data.leagueGrade = int.Parse(buffer[cnt++]);
            data.historyDesc_01 = int.Parse(buffer[cnt++]);
            data.historyDesc_02 = int.Parse(buffer[cnt++]);
            data.align = int.Parse(buffer[cnt++]);

            data.ItemUID = int.Parse(buffer[cnt++]);
            data.ItemValue = int.Parse(buffer[cnt++]);
            // teamlogo is the only column kept as text; the other eleven are parsed as integers.
            data.teamlogo = buffer[cnt++];

            lstData.Add(data);
        }

        lstData.Sort(TeamCreateData.Compare);

        reader.Close();
        return true;
    }


    /// <summary>
    /// A linear scan that returns the first row with the team number, so with duplicate numbers the
    /// row earliest in align order wins.
    /// </summary>
    bool TryGetData(int teamNo, out TeamCreateData data)
    {
        for (int i = 0; i < lstData.Count; i++)
        {
            if (teamNo == lstData[i].teamNo)
            {
                data = lstData[i];
                return true;
            }
        }

        data = null;
        return false;
    }

    public static List<TeamCreateData> GetDataList() {
        return Inst.lstData;
    }

    public static TeamCreateData GetData(int teamNo)
    {
        TeamCreateData data = null;

        if (Inst.TryGetData(teamNo, out data))
        {
            return data;
        }
        else
        {
            // data is still null at this point, so after logging the caller receives null.
            Debug.LogErrorFormat("{0} 에 해당 TeamNo 데이터 {1} 을 찾을 수 없음.", Inst.ToString(), teamNo);
        }
        return data;
    }
}
