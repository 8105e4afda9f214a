/*
 * Loads the inventory-increase table into a list in file order and lets callers fetch the row that
 * matches a given Num and type. GetCost returns the first row that matches both values. At least
 * one row must be loaded before GetCost is called.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

// 인벤토리 증가 건물
public class ManageInventoryTBLData
{
    public int type;
	public int Num;
	public int IncreaseNum;
	public int Cost;

}
public class ManageInventoryTBL : Singleton<ManageInventoryTBL>, ITable
{
    //===============================================================
    private List<ManageInventoryTBLData> lstData =	new List<ManageInventoryTBLData>();		// 인벤토리 증가
    //===============================================================
    public ManageInventoryTBL()
    {
    }

    //===============================================================
    public override string ToString()
    {
        return string.Format("[InventoryIncrease table] Count {0}", lstData.Count);
    }

    //===============================================================
    public bool Initialize()
    {
        return LoadData(ClientDefine.STR_TABLE_PATH, ClientDefine.STR_INVENTORY_INCREASE_TABLE);
    }

    //===============================================================
    public void Destroy()
    {
        lstData.Clear();
    }

    //===============================================================
    private bool LoadData(string path, string file)
    {
        TableReader table = new TableReader();
        if (table.Open(path, file) == false)
            return false;

        string[]        	lineString;
        ManageInventoryTBLData	data;
        int				idx;

        while (table.ReadLine(out lineString))
        {
            data	    = new ManageInventoryTBLData();
            idx         = 0;

            // Columns are taken in the fixed order type, Num, IncreaseNum, Cost. A missing field
            // or a non-numeric value throws out of Initialize.
            data.type = int.Parse(lineString[idx++]);
            data.Num = int.Parse(lineString[idx++]);
            data.IncreaseNum = int.Parse(lineString[idx++]);
            data.Cost = int.Parse(lineString[idx++]);
            lstData.Add(data);
        }

        table.Close();

        return true;
    }

    /// <summary>
    /// Does a linear scan over all rows. Duplicate rows are allowed, and the earliest row matching
    /// both num and type wins.
    /// </summary>
    private ManageInventoryTBLData TryGetData(int num, int type)
    {
        int i = 0;
        // Row 0 is read before the count is checked, so this requires a non-empty list; on an
        // empty one the indexer throws ArgumentOutOfRangeException.
        while (true)
        {
            if (num == lstData[i].Num)
            {
                if (type == lstData[i].type)
                {
                    return lstData[i];
                }
            }
            i++;
            if (i >= lstData.Count)
            {
                return null;
            }
        }
    }


    /// <summary>
    /// Returns the whole row, not only Cost, or null when nothing matches. The arguments are num
    /// first, then type.
    /// </summary>
    public static ManageInventoryTBLData GetCost(int num, int type)
    {
        return Inst.TryGetData(num, type);
    }
}
