/*
 * Loads a three-column position table (uID, stringID, commonStrID) into a dictionary keyed by uID.
 * GetData casts a PlayerPosition value to int and uses it as the key, so a lookup succeeds only
 * where a row's uID equals that enum value's number. A missing key logs an error and returns null.
 * GetDataList returns the dictionary object itself rather than a copy, so a caller that modifies
 * it changes what every later lookup sees.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using PlayerPositionUID = System.Int32;

public class PlayerDefinePositionIdData
{
    public PlayerPositionUID    uID;
    public int                  stringID;
    public int                  commonStrID;
}

public class PlayerDefinePositionIdTBL : Singleton<PlayerDefinePositionIdTBL>, ITable
{
    private Dictionary<int, PlayerDefinePositionIdData> dicData;

    public PlayerDefinePositionIdTBL()
    {
        dicData = new Dictionary<int, PlayerDefinePositionIdData>();
    }

    public new string ToString()
    {
        return string.Format("<PlayerDefinePositionIdTBL>\ndicData.Count : {0}\n", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData(SystemDefine.szTablePath, "playerdefineposition.tbl");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    /// <summary>
    /// Each row must have at least three columns. A repeated uID throws from Dictionary.Add and
    /// stops the load.
    /// </summary>
    private bool LoadData(string path, string file)
    {
        string[] szWord;
        PlayerDefinePositionIdData instance;
        TableReader reader = new TableReader();

        if (!reader.Open(path, file))
            return false;

        while (reader.ReadLine(out szWord))
        {
            instance = new PlayerDefinePositionIdData();

            int i = 0;
            instance.uID = int.Parse(szWord[i++]);
            instance.stringID = int.Parse(szWord[i++]);
            instance.commonStrID = int.Parse(szWord[i++]);

            dicData.Add(instance.uID, instance);
        }

        reader.Close();

        return true;
    }

    public static PlayerDefinePositionIdData GetData(PlayerPosition pos)
    {
        PlayerDefinePositionIdData instance = null;

        if (!Singleton<PlayerDefinePositionIdTBL>.Inst.dicData.TryGetValue((int)pos, out instance))
        {
            // pos.ToString() logs the enum member's name, not its number.
            Debug.LogErrorFormat("{0} Invalid param uID({1})", Singleton<PlayerDefinePositionIdTBL>.Inst.ToString(), pos.ToString());
            return null;
        }

        return instance;
    }

    /// <summary>
    /// Before Initialize, or after Destroy, this returns an empty dictionary.
    /// </summary>
    public static Dictionary<int, PlayerDefinePositionIdData> GetDataList()
    {
        return Singleton<PlayerDefinePositionIdTBL>.Inst.dicData;
    }
}
