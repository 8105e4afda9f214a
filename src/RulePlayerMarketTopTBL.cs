/*
 * Loads market top entries keyed by uid, each with two type codes and an on/off byte, and returns
 * one entry by uid. LoadData parses five columns per row and discards the second. GetData goes
 * through the singleton to TryGetData, which scans the list and returns the first entry whose uid
 * matches, or null.
 */
using System.Collections.Generic;

public class RulePlayerMarketTopData
{
    public int uid = 0;
    public int topType1 = 0;
    public int topType2 = 0;
    public byte onOff = 0;

    public RulePlayerMarketTopData()
    {
    }

    /// <summary>
    /// 이 데이터가 유효한 데이터인지 체크함(type1, type2는 양수)
    /// </summary>
    public bool isValid
    {
        get { return (0 < topType1 && 0 < topType2) ? true : false; }
    }
}

public class RulePlayerMarketTopTBL : Singleton<RulePlayerMarketTopTBL>, ITable
{
    private const string fileName = "RulePlayerMarketTop";
    private List<RulePlayerMarketTopData> lstData = null;
    public RulePlayerMarketTopTBL()
    {
        lstData = new List<RulePlayerMarketTopData>();
    }

    public override string ToString()
    {
        return string.Format("[Table] RulePlayerMarketTop : {0}개",  lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData(Path.TPath, string.Concat(Path.TFILE, fileName));
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader hReader = new TableReader();
        if (false == hReader.Open(path, file))
        {
            return false;
        }

        string[] strArray = null;
        RulePlayerMarketTopData data = null;
        int iColumn = 0;

        while (hReader.ReadLine(out strArray))
        {
            data = new RulePlayerMarketTopData();
            iColumn = 0;

            data.uid = int.Parse(strArray[iColumn++]);
            // Column 1 is skipped, so topType1 and topType2 come from columns 2 and 3 and onOff
            // from column 4.
            iColumn++;
            data.topType1 = int.Parse(strArray[iColumn++]);
            data.topType2 = int.Parse(strArray[iColumn++]);
            // byte.Parse throws for values outside 0 to 255, so onOff must lie within that range
            // in the file.
            data.onOff = byte.Parse(strArray[iColumn++]);

            lstData.Add(data);
        }

        hReader.Close();
        return true;
    }

    private bool TryGetData(int uid, out RulePlayerMarketTopData data)
    {
        // This is a linear search, so when uids repeat only the earliest row is ever returned.
        for (int i = 0; i < lstData.Count; i++)
        {
            if (lstData[i].uid != uid)
                continue;

            data = lstData[i];
            return true;
        }

        data = null;

        return false;
    }

    public static RulePlayerMarketTopData GetData(int uid)
    {
        RulePlayerMarketTopData data = null;
        Singleton<RulePlayerMarketTopTBL>.Inst.TryGetData(uid, out data);

        return data;
    }
}
