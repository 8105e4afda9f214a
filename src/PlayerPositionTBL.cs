/*
 * Loads a value for each PlayerPosition slot of each player from a table into a dictionary keyed
 * by uID. LoadData skips the descriptive columns and fills the position array starting at slot 2.
 * GetData reads the Singleton<PlayerPositionTBL>.Inst instance, and logs and returns null for an
 * unknown ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using PlayerPositionUID = System.Int32;

public class PlayerPositionData
{
    public PlayerPositionUID                        uID;
    public int[]                                    position = new int[(int)PlayerPosition.Max];
}

public class PlayerPositionTBL : Singleton<PlayerPositionTBL>, ITable
{
    private Dictionary<int, PlayerPositionData> dicData;

    public PlayerPositionTBL()
    {
        dicData = new Dictionary<int, PlayerPositionData>();
    }

    public new string ToString()
    {
        return string.Format("<PlayerPositionTBL>\ndicData.Count : {0}\n", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData(SystemDefine.szTablePath, "playerposition.tbl");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {       
        string[] szWord;
        PlayerPositionData instance;
        int pos = 0;
        int index = 0;
        TableReader reader = new TableReader();

        if (!reader.Open(path, file))
            return false;

        while (reader.ReadLine(out szWord))
        {
            instance = new PlayerPositionData();
            pos = 0;

            instance.uID = int.Parse(szWord[pos++]);
            // The three columns after the uID are skipped, so position values start at column 4.
            ++pos; // name
            ++pos;
            ++pos;

            // Filling starts at slot 2, so slots 0 and 1 stay 0. Column 4 goes to slot 2, column 5
            // to slot 3, and so on. For example, with Max = 10, columns 4–11 fill slots 2–9.
            index = 2;
            while (index < (int)PlayerPosition.Max)
            {
                instance.position[index++] = int.Parse(szWord[pos++]);
            }

            // A repeated uID throws from Dictionary.Add and ends the load.
            dicData.Add(instance.uID, instance);
        }

        reader.Close();

        return true;
    }

    public static PlayerPositionData GetData(int playerID)
    {
        PlayerPositionData instance = null;

        if (!Singleton<PlayerPositionTBL>.Inst.dicData.TryGetValue(playerID, out instance))
        {
            Debug.LogErrorFormat("{0} Invalid param playerID({1})", Singleton<PlayerPositionTBL>.Inst.ToString(), playerID);
            return null;
        }

        return instance;
    }
}
