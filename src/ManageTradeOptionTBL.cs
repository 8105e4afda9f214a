/*
 * Loads trade option rows into a dictionary keyed by option group and option value packed into one
 * int, then looks options up by that pair. The file name comes from FilePath.manageTradeOption,
 * and Initialize must run before GetData.
 */
using System.Collections.Generic;

public class ManageTradeOptionTBL : Singleton<ManageTradeOptionTBL>, ITable
{
    public Dictionary<int, TradeOptionData> dicData = new Dictionary<int, TradeOptionData>();

    public string ToString()
    {
        return string.Format("{0} dicData = {1}", GetType().Name, dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData(FilePath.tableDir, FilePath.manageTradeOption);
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        string[] columns = default(string[]);
        if (tableReader.Open(path, file))
        {
            TradeOptionData tradeOptionData = new TradeOptionData();
            int index = 0;
            while (tableReader.ReadLine(out columns))
            {
                tradeOptionData.uid = int.Parse(columns[index++]);
                // The byte columns are parsed with byte.Parse, which throws OverflowException for
                // cells outside 0–255.
                tradeOptionData.optionGroup = byte.Parse(columns[index++]);
                tradeOptionData.optionName = int.Parse(columns[index++]);
                tradeOptionData.optionValue = byte.Parse(columns[index++]);
                tradeOptionData.optionUseCheck = byte.Parse(columns[index++]);
                tradeOptionData.optionCostMoney = byte.Parse(columns[index++]);
                tradeOptionData.optionCostCash = int.Parse(columns[index++]);
                // Dictionary.Add throws ArgumentException if a second row has the same group and
                // value, which ends the load.
                dicData.Add(MakeKey(tradeOptionData.optionGroup, tradeOptionData.optionValue), tradeOptionData);
                tradeOptionData = new TradeOptionData();
                index = 0;
            }
            tableReader.Close();
            return true;
        }
        return false;
    }

    public static TradeOptionData GetData(int optionGroup, int optionValue)
    {
        TradeOptionData value = null;
        // Returns null when no option has this group and value pair.
        Singleton<ManageTradeOptionTBL>.Inst.dicData.TryGetValue(MakeKey(optionGroup, optionValue), out value);
        return value;
    }

    /// <summary>
    /// Shifts the group into bits 8 and above and puts the value in the low byte, so group 3 with
    /// value 5 gives 0x305, or 773. Keys stay distinct only while optionValue is within 0–255,
    /// which the byte fields filled by LoadData always are.
    /// </summary>
    public static int MakeKey(int optionGroup, int optionValue)
    {
        return (optionGroup << 8) | optionValue;
    }
}
