/*
 * Groups player option filter rows by a byte type code into a dictionary, with one
 * RulePlayerOptionListData per code. LoadData parses eight columns per row: the type code, then
 * the filter fields and two costs. AddData appends each parsed filter to the entry for its code
 * and creates that entry the first time the code appears. GetData looks a code up through the
 * singleton and returns null for an unknown code.
 */
using System.Collections.Generic;

public class RulePlayerOptionListData
{
    public class OptionFilterInfo
    {
        public int filterType = 0;
        public byte optionIndex = 0;

        public int optionValue1 = 0;
        public int optionValue2 = 0;
        public int optionStringID = 0;

        public long optionCost = 0;
        public long optionRealCost = 0;
    }

    public byte optionType = 0;
    public List<OptionFilterInfo> filterInfoList = null;

    public RulePlayerOptionListData()
    {
        optionType = 0;
        filterInfoList = new List<OptionFilterInfo>();
    }
}

public class RulePlayerOptionListTBL : Singleton<RulePlayerOptionListTBL>, ITable
{
    private const string fileName = "RulePlayerOptionList";
    private Dictionary<byte, RulePlayerOptionListData> dicData = null;
    public RulePlayerOptionListTBL()
    {
        dicData = new Dictionary<byte, RulePlayerOptionListData>();
    }

    public override string ToString()
    {
        return string.Format("[Table] RulePlayerOptionList : {0}개", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData(Path.RULE_PATH, string.Concat(Path.TFILE, fileName));
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader hReader = new TableReader();
        if (false == hReader.Open(path, file))
        {
            return false;
        }

        string[] strArray = null;
        RulePlayerOptionListData.OptionFilterInfo info = null;
        int iColumn = 0;

        byte type = 0;

        while (hReader.ReadLine(out strArray))
        {
            info = new RulePlayerOptionListData.OptionFilterInfo();
            iColumn = 0;

            // The type code is kept outside the filter object and is used only as the dictionary
            // key.
            type = byte.Parse(strArray[iColumn++]);
            info.filterType = int.Parse(strArray[iColumn++]);
            info.optionIndex = byte.Parse(strArray[iColumn++]);

            info.optionValue1 = int.Parse(strArray[iColumn++]);
            info.optionValue2 = int.Parse(strArray[iColumn++]);
            info.optionStringID = int.Parse(strArray[iColumn++]);

            info.optionCost = long.Parse(strArray[iColumn++]);
            info.optionRealCost = long.Parse(strArray[iColumn++]);

            AddData(type, info);
        }

        hReader.Close();
        return true;
    }

    private void AddData(byte type, RulePlayerOptionListData.OptionFilterInfo data)
    {
        RulePlayerOptionListData listData = null;
        if (null == data) { return; }

        // Filters that share a code keep file order. Example: rows with codes 2, 5, 2 give two
        // entries, with code 2 holding the first and third filters and code 5 holding the second.
        if (dicData.TryGetValue(type, out listData))
        {
            listData.filterInfoList.Add(data);
        }
        else
        {
            listData = new RulePlayerOptionListData();
            listData.filterInfoList.Add(data);
            dicData.Add(type, listData);
        }
    }

    public static RulePlayerOptionListData GetData(byte type)
    {
        RulePlayerOptionListData data = null;
        // TryGetValue leaves data at null when the code was never loaded.
        Singleton<RulePlayerOptionListTBL>.Inst.dicData.TryGetValue(type, out data);

        return data;
    }
}
