/*
 * Loads team-creation player rows from a table file into a list held by a singleton, and answers
 * lookups by position and slot index. Initialize fills the list and Destroy empties it. The static
 * accessors read the shared instance, so a lookup finds data only after Initialize has run.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class TeamCreatePlayerNormalTBL : Singleton<TeamCreatePlayerNormalTBL>, ITable
{
    public TeamCreatePlayerNormalTBL()
    {
        lstData = new List<TeamCreatePlayerNormalData>();
    }

    /// <summary>
    /// Hides object.ToString with new and reports the row count; it serves as the tag in this
    /// class's error log.
    /// </summary>
    public new string ToString()
    {
        return string.Format("TeamCreatePlayerNormalTBL lstData:{0}", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("GameTable/TeamCreate/dbo.TEAM_CREATE_PLAYER_NORMAL", "dbo.TEAM_CREATE_PLAYER_NORMAL");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        // A failed open returns false before any row is read, while a non-numeric column makes
        // int.Parse throw instead.
        if (reader.Open(path, file, false) == false)
        {
            return false;
        }

        string[] cols;
        while (reader.ReadLine(out cols))
        {
            TeamCreatePlayerNormalData data = new TeamCreatePlayerNormalData();

            int index = 0;
            data.slotIndex = int.Parse(cols[index++]);
            data.position = (PlayerPosition)int.Parse(cols[index++]);
            // After slotIndex and position, a row has one column per playerUIDs entry. UIDs above
            // zero are packed to the front in read order and counted in playerCount, so columns 0,
            // 12, 0, 7 give an array starting 12, 7 with playerCount 2.
            for (int i = 0; i < data.playerUIDs.Length; ++i)
            {
                int playerUID = int.Parse(cols[index++]);
                if (playerUID > 0)
                {
                    data.playerUIDs[data.playerCount] = playerUID;
                    data.playerCount++;
                }
            }

            lstData.Add(data);
        }

        reader.Close();

        return true;
    }

    private bool TryGetData(PlayerPosition position, int slotIndex, out TeamCreatePlayerNormalData data)
    {
        // Linear scan, so when rows share a position and slot index the first one loaded wins.
        for (int i = 0; i < lstData.Count; ++i)
        {
            if (lstData[i].position == position && lstData[i].slotIndex == slotIndex)
            {
                data = lstData[i];
                return true;
            }
        }

        data = null;
        return false;
    }

    public static List<TeamCreatePlayerNormalData> GetDataList()
    {
        // Returns the table's own list rather than a copy, so a caller that changes it changes the
        // table.
        return Singleton<TeamCreatePlayerNormalTBL>.Inst.lstData;
    }

    public static TeamCreatePlayerNormalData GetData(PlayerPosition position, int slotIndex)
    {
        TeamCreatePlayerNormalData ret = null;
        if (Singleton<TeamCreatePlayerNormalTBL>.Inst.TryGetData(position, slotIndex, out ret))
        {
            return ret;
        }

        Debug.LogErrorFormat("[{0}] TryGetData failed. position: {1}, slotIndex: {2}", Singleton<TeamCreatePlayerNormalTBL>.Inst.ToString(), position, slotIndex);
        return null;
    }

    private List<TeamCreatePlayerNormalData> lstData;
}
