/*
 * Loads the connection rows between team abilities from a table file into a list and returns
 * filtered copies of them. Initialize reads the rows through TableReader, Destroy empties the
 * list, and GetDataByPlayerType scans the loaded rows through the singleton instance.
 */
using System;
using System.Collections.Generic;

//팀특성 간 연결정보 테이블
public class TeamAbilityLineTBL : Singleton<TeamAbilityLineTBL>, ITable
{
    /// <summary>
    /// Only LoadData fills this, and it appends, so calling Initialize again without Destroy keeps
    /// the earlier rows as well.
    /// </summary>
    List<TeamAbilityLineData> lstData = new List<TeamAbilityLineData>();
    
    public override string ToString()
    {
        return string.Format(Define.GetColorString("TeamAbilityLineTBL", Define.eColorType.TableName) + " : {0}", lstData.Count);
    }
	
	public bool Initialize()
    {
        return LoadData(Define.TABLE_PATH, Define.TeamAbilityLineTBL);
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    bool LoadData(string path, string file)
    {
        string[] buffer;
        TeamAbilityLineData data;
        int cnt;

        TableReader reader = new TableReader();
        if (reader.Open(path, file) == false)
            return false;

        while (reader.ReadLine(out buffer))
        {
            data = new TeamAbilityLineData();
            
            // Columns are read in fixed order: start ability ID, end ability ID, direction, index,
            // column, row. A non-numeric cell makes int.Parse throw, which ends the load.
            cnt = 0;
            data.teamAbilityID = int.Parse(buffer[cnt++]);
            data.endTeamAbilityID = int.Parse(buffer[cnt++]);
            data.type = (DirectionType)int.Parse(buffer[cnt++]);
            data.index = int.Parse(buffer[cnt++]);
            data.column = int.Parse(buffer[cnt++]);
            data.row = int.Parse(buffer[cnt++]);

            lstData.Add(data);
        }

        reader.Close();
        return true;
    }


    public static List<TeamAbilityLineData> GetDataByPlayerType(TeamAbilityType type)
    {
        // A new list is built on each call, so callers can change it without touching the table.
        List<TeamAbilityLineData> lstReturn = new List<TeamAbilityLineData>();

        foreach (var data in Inst.lstData)
        {
            if (data.playerType == type)
            {
                lstReturn.Add(data);
            }
        }

        return lstReturn;
    }
}
