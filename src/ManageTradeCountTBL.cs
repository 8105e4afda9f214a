/*
 * Loads the rows of manage_trade_count.tbl into a list and answers lookups by registration count
 * or by offer count through static methods that read the singleton instance. Initialize must run
 * before any static getter is used, and Destroy empties the list and resets the cached minimum. As
 * each row is added, the smallest tradeRegCount seen so far is kept. GetData uses that minimum to
 * return null without logging for counts below the table's range, and logs an error for other
 * counts it cannot find.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManageTradeCountTBL : Singleton<ManageTradeCountTBL>, ITable
{
    private List<ManageTradeCountData> lstData = new List<ManageTradeCountData>();

    /// <summary>
    /// Starts at int.MaxValue so the first loaded row always replaces it; with an empty table,
    /// GetData returns null silently for every count below int.MaxValue.
    /// </summary>
    private int minRegCount = int.MaxValue;

    public string ToString()
    {
        return string.Format("{0} lstData = {1}", GetType().Name, lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData(FilePath.tableDir, "manage_trade_count.tbl");
    }

    public void Destroy()
    {
        lstData.Clear();
        minRegCount = int.MaxValue;
    }

    private bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        string[] columns = default(string[]);
        if (!tableReader.Open(path, file))
        {
            return false;
        }
        ManageTradeCountData manageTradeCountData = new ManageTradeCountData();
        int index = 0;
        while (tableReader.ReadLine(out columns))
        {
            // Columns are read by position in this fixed order, so each row must hold at least
            // nine integer cells.
            manageTradeCountData.tradeRegCount = int.Parse(columns[index++]);
            manageTradeCountData.offerCount = int.Parse(columns[index++]);
            manageTradeCountData.tradeCostMoney = int.Parse(columns[index++]);
            manageTradeCountData.tradeCostCash = int.Parse(columns[index++]);
            manageTradeCountData.reOfferCount = int.Parse(columns[index++]);
            manageTradeCountData.reOfferMoney = int.Parse(columns[index++]);
            manageTradeCountData.reOfferCash = int.Parse(columns[index++]);
            manageTradeCountData.offerUpCostMoney = int.Parse(columns[index++]);
            manageTradeCountData.offerUPCostCash = int.Parse(columns[index++]);
            AddData(manageTradeCountData);
            // A new object is created for each row because the list stores references, and index
            // is reset so the next row starts at column zero.
            manageTradeCountData = new ManageTradeCountData();
            index = 0;
        }
        tableReader.Close();
        return true;
    }

    private void AddData(ManageTradeCountData data)
    {
        lstData.Add(data);
        SetMinRegCount(data.tradeRegCount);
    }

    /// <summary>
    /// A linear scan returns the first row whose tradeRegCount matches, so if there are duplicate
    /// counts the later rows are never returned.
    /// </summary>
    private bool TryGetData(int regCount, out ManageTradeCountData data)
    {
        for (int i = 0; i < lstData.Count; i++)
        {
            if (lstData[i].tradeRegCount == regCount)
            {
                data = lstData[i];
                return true;
            }
        }
        data = null;
        return false;
    }

    private int GetMinRegCount()
    {
        return minRegCount;
    }

    private int SetMinRegCount(int count)
    {
        if (count < minRegCount)
        {
            minRegCount = count;
        }
        return minRegCount;
    }

    /// <summary>
    /// Example with rows whose tradeRegCount is 1, 2 and 3: GetData(0) returns null quietly because
    /// it is below the minimum, while GetData(5) logs an error and also returns null.
    /// </summary>
    public static ManageTradeCountData GetData(int regCount)
    {
        ManageTradeCountData data;
        if (regCount < Singleton<ManageTradeCountTBL>.Inst.GetMinRegCount())
        {
            data = null;
        }
        else if (!Singleton<ManageTradeCountTBL>.Inst.TryGetData(regCount, out data))
        {
            Debug.LogErrorFormat("GetData()でデータが見つかりませんでした。TBL：{0} regCount:[{1}]", Singleton<ManageTradeCountTBL>.Inst.ToString(), regCount);
        }
        return data;
    }

    /// <summary>
    /// Matches on offerCount rather than tradeRegCount and returns offerUpCostMoney from the first
    /// matching row; it returns 0 when no row matches, so a missing row and a zero cost look the
    /// same to the caller.
    /// </summary>
    public static int GetOfferCost(int offerCnt)
    {
        foreach (ManageTradeCountData item in Singleton<ManageTradeCountTBL>.Inst.lstData)
        {
            if (offerCnt == item.offerCount)
            {
                return item.offerUpCostMoney;
            }
        }
        return 0;
    }

    /// <summary>
    /// Uses the same first-match lookup on offerCount as GetOfferCost but returns reOfferMoney, and
    /// also returns 0 when no row matches.
    /// </summary>
    public static int GetReOfferCost(int offerCnt)
    {
        foreach (ManageTradeCountData item in Singleton<ManageTradeCountTBL>.Inst.lstData)
        {
            if (offerCnt == item.offerCount)
            {
                return item.reOfferMoney;
            }
        }
        return 0;
    }
}
