/*
 * Loads each team's default member rows from a table file and groups them by team number in a
 * dictionary of lists. AddItem creates a list the first time a team number appears and appends to
 * it afterwards, keeping file order within a team. GetTeamNationData returns a team's list, and
 * GetRandomPlayer draws random members from it to pick one batter and one pitcher.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class TeamCreatePlayerData
{
    public int teamNo;
    public int playeruID;
    public int withDHBattingOrder;
    public int withDHPosition;
    public int withoutDHBattingOrder;
    public int withoutDHPosition;
    public int enchant;
}

//팀 디폴트 구성원 정보 테이블
public class TeamCreatePlayerDefaultTBL : Singleton<TeamCreatePlayerDefaultTBL>, ITable
{
    /// <summary>
    /// Keyed by teamNo, so ToString counts teams rather than player rows.
    /// </summary>
    Dictionary<int, List<TeamCreatePlayerData>> dicData;

    public TeamCreatePlayerDefaultTBL()
    {
        dicData = new Dictionary<int, List<TeamCreatePlayerData>>();
    }

    public override string ToString()
    {
        return string.Format(Define.GetColorString("TeamCreatePlayerDefaultTBL", Define.eColorType.TableName) + " : {0}", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData(Define.TABLE_PATH, Define.TeamCreatePlayerDefaultTBL);
    }

    public void Destroy()
    {
        dicData.Clear();
        
    }

    bool LoadData(string path, string file)
    {
        string[] buffer;
        TeamCreatePlayerData data;
        int cnt;

        TableReader reader = new TableReader();
        if (reader.Open(path, file) == false)
            return false;

        while (reader.ReadLine(out buffer))
        {
            data = new TeamCreatePlayerData();

            cnt = 0;
            data.teamNo = int.Parse(buffer[cnt++]);
            data.playeruID = int.Parse(buffer[cnt++]);
            data.withDHBattingOrder = int.Parse(buffer[cnt++]);
            data.withDHPosition = int.Parse(buffer[cnt++]);
            data.withoutDHBattingOrder = int.Parse(buffer[cnt++]);
            data.withoutDHPosition = int.Parse(buffer[cnt++]);
            data.enchant = int.Parse(buffer[cnt++]);

            // Rows of one team need not be adjacent in the file; each row is appended to its
            // team's list wherever it appears.
            AddItem(data.teamNo, data);
        }

        reader.Close();
        return true;
    }


    void AddItem(int key, TeamCreatePlayerData data)
    {
        List<TeamCreatePlayerData> list = null;
        if (dicData.TryGetValue(key, out list))
        {
            list.Add(data);
        }
        else
        {
            list = new List<TeamCreatePlayerData>();
            list.Add(data);
            dicData.Add(key, list);
        }
    }

	public static List<TeamCreatePlayerData> GetTeamNationData(int groupID)
    {
        List<TeamCreatePlayerData> list = null;
        // On a missing key this logs an error and returns null; otherwise it returns the stored
        // list itself, not a copy.
        if (Inst.dicData.TryGetValue(groupID, out list) == false)
        {
            Debug.LogErrorFormat("{0} 에 해당 groupid {1} 을 찾을 수 없음.", TeamListTBL.Inst.ToString(), groupID);
        }
        return list;
    }

    /// <summary>
    /// Both outputs start at 0, and a role that is not found keeps 0.
    /// </summary>
    public static void GetRandomPlayer(int groupID, out int BatterUID, out int PitcherUID)
    {
        BatterUID = 0;
        PitcherUID = 0;

        List<TeamCreatePlayerData> list = null;
        if (Inst.dicData.TryGetValue(groupID, out list) == false)
        {
            Debug.LogErrorFormat("{0} 에 해당 groupid {1} 을 찾을 수 없음.", TeamListTBL.Inst.ToString(), groupID);
            return;
        }

        // Makes at most 20 random draws, with repeats allowed. A member counts as a batter when
        // withDHPosition is below 10 and as a pitcher otherwise, and only the first of each is
        // kept. For example, in a team made only of pitchers BatterUID stays 0 after all 20 draws.
        for(int i = 0; i < 20; i++)
        {
            int rndIdx = UnityEngine.Random.Range(0, list.Count);
            
            if(list[rndIdx].withDHPosition < 10)
            {
                if (BatterUID == 0)
                    BatterUID = list[rndIdx].playeruID;
            }
            else
            {
                if (PitcherUID == 0)
                    PitcherUID = list[rndIdx].playeruID;
            }

            // Stops early once both roles are filled, which depends on player IDs being positive.
            if (0 < BatterUID && 0 < PitcherUID)
            {
                break;
            }
        }
    }
}
