/*
 * Reads versus-mode buff rows from a table file into a dictionary keyed by BuffID, held on a
 * singleton, and hands rows out by that ID. Each row is parsed column by column into a
 * VersusGameBuffData. Initialize fills the dictionary, Destroy clears it, and the static GetData
 * reads the shared instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One row of the buff table, with fields filled in the same order as the file's columns.
/// </summary>
public class VersusGameBuffData
{
    public int BuffID;
    /// <summary>
    /// Starts empty and is replaced by the raw column text, which is not parsed.
    /// </summary>
    public string BuffName = string.Empty;
    public int BuffGroup;
    public int Covered;
    public int BuffMoney;
    public int BuffCash;
    public int Stamina;
    public int Recovery;
    public int Spirits;
    public int Control;
    public int P_Speed;
    public int Movement;
    public int P_Power;
    public int Lcontact;
    public int Rcontact;
    public int Power;
    public int Throw;
    public int Speed;
    public int Defense;
    public int Eye;
}

public class VersusGameBuffTBL : Singleton<VersusGameBuffTBL>, ITable
{
    private Dictionary<int, VersusGameBuffData> dicData;

    public VersusGameBuffTBL()
    {
        dicData = new Dictionary<int, VersusGameBuffData>();
    }

    public new string ToString()
    {
        return string.Format("VersusGameBuffTBL dicData:{0}", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("GameTable/Versus/dbo.VERSUS_GAME_BUFF", "dbo.VERSUS_GAME_BUFF");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (reader.Open(path, file, false) == false)
        {
            return false;
        }

        string[] cols;
        while (reader.ReadLine(out cols))
        {
            // Columns are read strictly by position: BuffID, BuffName, then eighteen integer
            // columns ending with Eye, twenty in all. A row with fewer columns throws once the
            // index runs past the array, and a non-numeric integer column makes int.Parse throw.
            VersusGameBuffData data = new VersusGameBuffData();

            int index = 0;
            data.BuffID =  int.Parse(cols[index++]);
            data.BuffName = cols[index++];
            data.BuffGroup = int.Parse(cols[index++]);
            data.Covered = int.Parse(cols[index++]);
            data.BuffMoney = int.Parse(cols[index++]);
            data.BuffCash = int.Parse(cols[index++]);
            data.Stamina = int.Parse(cols[index++]);
            data.Recovery = int.Parse(cols[index++]);
            data.Spirits = int.Parse(cols[index++]);
            data.Control = int.Parse(cols[index++]);
            data.P_Speed = int.Parse(cols[index++]);
            data.Movement = int.Parse(cols[index++]);
            data.P_Power = int.Parse(cols[index++]);
            data.Lcontact = int.Parse(cols[index++]);
            data.Rcontact = int.Parse(cols[index++]);
            data.Power = int.Parse(cols[index++]);
            data.Throw = int.Parse(cols[index++]);
            data.Speed = int.Parse(cols[index++]);
            data.Defense = int.Parse(cols[index++]);
            data.Eye = int.Parse(cols[index++]);

            // Dictionary.Add throws on a repeated BuffID, so IDs must be unique in the file.
            // Calling Initialize again without Destroy in between would throw on the first row.
            dicData.Add(data.BuffID, data);
        }

        reader.Close();

        return true;
    }

    public static VersusGameBuffData GetData(int uID)
    {
        VersusGameBuffData ret = null;
        if (Singleton<VersusGameBuffTBL>.Inst.dicData.TryGetValue(uID, out ret) == true)
        {
            return ret;
        }

        // On an unknown ID this logs the requested ID with the table's entry count and returns
        // null.
        Debug.LogErrorFormat("[{0}] TryGetValue failed. uID: {1}", Singleton<VersusGameBuffTBL>.Inst.ToString(), uID);
        return null;
    }
}
