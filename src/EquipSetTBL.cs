/*
 * Loads equipment set rows from the "Table/EquipSetTable" file into a dictionary keyed by uID.
 * Each row becomes one EquipSetData with two set-bonus tiers, and every tier carries its own stat
 * plus a running list of the stats granted up to that tier. The static accessors read the
 * singleton's dictionary, so Initialize must have loaded it first. GetSetUnit builds on GetData to
 * pick the bonus tier that matches an equipped-piece count. Destroy empties the dictionary, and
 * every lookup after that misses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipSetTBL : Singleton<EquipSetTBL>, ITable
{
    // Table의 파일 저장
    private Dictionary<int, EquipSetData> dicData;

    public EquipSetTBL ()
    {
        dicData = new Dictionary<int, EquipSetData>();
    }
    //-----------------------------------------------------
    // ITable
    //-----------------------------------------------------
    public override string ToString()
    {
        return string.Format("EquipSetTBL{0}", dicData.Count);
    }
    public bool Initialize()
    {
        return LoadData("Table/", "EquipSetTable");
    }
    public void Destroy()
    {
        dicData.Clear();
    }
    private bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        string[] tableItem;

        if (tr.Open(path, file) == false)
        {
            return false;
        }

        while (tr.ReadLine(out tableItem))// 줄
        {
            int i = 0;
            EquipSetData equipSetData = new EquipSetData();
            // Columns are consumed in a fixed order through the running index i: uID, equipType,
            // nameNO, descNO, equupGrade, then two groups of setCount, stat type, value and flag.
            // A row shorter than 13 columns throws IndexOutOfRangeException, and a non-integer
            // cell throws FormatException.
            equipSetData.uID = int.Parse(tableItem[i++]);
            equipSetData.equipType = int.Parse(tableItem[i++]);
            equipSetData.nameNO = int.Parse(tableItem[i++]);
            equipSetData.descNO = int.Parse(tableItem[i++]);
            equipSetData.equupGrade = int.Parse(tableItem[i++]);
            equipSetData.setDatas = new List<EquipSetUnit>();

            EquipSetUnit equipSetUnit = new EquipSetUnit();
            equipSetUnit.setCount = int.Parse(tableItem[i++]);

            int type = int.Parse(tableItem[i++]);
            int value = int.Parse(tableItem[i++]);
            int isMul = int.Parse(tableItem[i++]);
            // Any nonzero flag turns isEffect on, so both 1 and 2 count as true.
            equipSetUnit.isEffect = isMul != 0;
            equipSetUnit.addStats = new AddStatData((AddStatType)type, value);
            equipSetUnit.accAddStats = new List<AddStatData>();
            equipSetUnit.accAddStats.Add(equipSetUnit.addStats);
            equipSetData.setDatas.Add(equipSetUnit);

            EquipSetUnit lastequipSetUnit = new EquipSetUnit();
            lastequipSetUnit.setCount = int.Parse(tableItem[i++]);
            type = int.Parse(tableItem[i++]);
            value = int.Parse(tableItem[i++]);
            isMul = int.Parse(tableItem[i++]);
            lastequipSetUnit.addStats = new AddStatData((AddStatType)type, value);
            lastequipSetUnit.isEffect = isMul != 0;
            lastequipSetUnit.accAddStats = new List<AddStatData>();
            // The second tier's accumulated list repeats the first tier's stat before its own, so
            // it holds two entries while the first tier's list holds one.
            lastequipSetUnit.accAddStats.Add(equipSetUnit.addStats);
            lastequipSetUnit.accAddStats.Add(lastequipSetUnit.addStats);
            equipSetData.setDatas.Add(lastequipSetUnit);

            // Dictionary.Add throws on a repeated uID, which ends the load at that row.
            dicData.Add(equipSetData.uID, equipSetData);
        }
        tr.Close();
        // Returns true even when the file had no data rows.
        return true;
    }

    public static EquipSetData GetData(int uID)
    {
        EquipSetData data;

        // A missing uID logs an error and yields null, so callers must null-check.
        if (Inst.dicData.TryGetValue(uID, out data) == false)
        {
            Debug.LogErrorFormat("EquipSet GetData 데이터 존재하지 않음: {0}", Inst.ToString(), uID);
            return null;
        }

        return data;
    }

    public static EquipSetUnit GetSetUnit(int _uID, int _count)
    {
        EquipSetData data = GetData(_uID);

        if (data != null)
        {
            // Walks the tiers from last to first and returns the first one whose setCount fits.
            // With tiers of 2 and 4 pieces, a count of 3 returns the 2-piece tier, 5 returns the
            // 4-piece tier, and 1 falls through to null.
            for (int i = data.setDatas.Count - 1; i >= 0; --i)
            {
                if (data.setDatas[i].setCount <= _count)
                {
                    return data.setDatas[i];
                }
            }
        }

        return null;
    }

    public static List<EquipSetData> GetSetDatas()
    {
        // A new list is built on each call, but its elements are the same EquipSetData objects
        // held in the dictionary.
        List<EquipSetData> result = new List<EquipSetData>();

        if (Inst.dicData != null)
        {
            foreach (var iter in Inst.dicData)
            {
                result.Add(iter.Value);
            }
        }

        return result;
    }
}
