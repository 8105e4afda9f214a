/*
 * Loads a three-column table of roster rows into a dictionary keyed by rosterId, and serves
 * lookups by id through a static accessor on the singleton instance. Initialize must run before
 * GetData. Destroy empties the dictionary so that a later Initialize can reload it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ManageRosterAddTBL : Singleton<ManageRosterAddTBL> , ITable
{
    private Dictionary<int, ManageRosterAddData> dicData;

    public ManageRosterAddTBL()
    {
        dicData = new Dictionary<int, ManageRosterAddData>();
    }

    public override string ToString()
    {
        return string.Format(EntityComment.Get<string>(2575744464u), dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData(Entity.Get<string>(3346191279u), Entity.Get<string>(1747347846u));
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader kTableReader = new TableReader();

        if (!kTableReader.Open(path, file, false))
        {
            return false;
        }


        string[] outDatas;
        // Each row is read as rosterId, rosterAddMoney and rosterAddCash, in that order. int.Parse
        // throws on a non-numeric cell, and Dictionary.Add throws on a repeated rosterId; either
        // way the rows already read stay loaded.
        while (kTableReader.ReadLine(out outDatas))
        {
            ManageRosterAddData kData = new ManageRosterAddData();
            int colIndex = 0;

            kData.rosterId = int.Parse(outDatas[colIndex++]);
            kData.rosterAddMoney = int.Parse(outDatas[colIndex++]);
            kData.rosterAddCash = int.Parse(outDatas[colIndex++]);

            dicData.Add(kData.rosterId, kData);
        }

        kTableReader.Close();

        return true;
    }

    static public ManageRosterAddData GetData(int rosterAddID)
    {
        ManageRosterAddData rosterAddData = default(ManageRosterAddData);
        // On a missing id, the error log gets this table's ToString text and the id, and null is
        // returned, so callers must check the result.
        if (!Singleton<ManageRosterAddTBL>.Inst.dicData.TryGetValue(rosterAddID, out rosterAddData))
        {
            Debug.LogErrorFormat(Entity.Get<string>(3529366609u), Singleton<ManageRosterAddTBL>.Inst.ToString(), rosterAddID);
        }
        return rosterAddData;
    }
}

public class ManageRosterAddData
{
    public int rosterId;
    public int rosterAddMoney;
    public int rosterAddCash;
}
