/*
 * Loads rows of two top-level type codes, a player id and a rank, and returns every row that
 * matches a given pair of type codes. LoadData reads four int columns per row in that order.
 * TryGetData filters the whole list and keeps file order, and the static GetData passes its result
 * on through the singleton.
 */
using System.Collections.Generic;

public class RulePlayerMarketListData
{
    public int topType1 = 0;
    public int topType2 = 0;
    public int playerUID = 0;
    public int topRank = 0;
}

public class RulePlayerMarketListTBL : Singleton<RulePlayerMarketListTBL>, ITable
{
    private const string fileName = "RulePlayerMarketList";
    private List<RulePlayerMarketListData> lstData = null;
    public RulePlayerMarketListTBL()
    {
        lstData = new List<RulePlayerMarketListData>();
    }

    public override string ToString()
    {
        return string.Format("[Table] RulePlayerMarketList : {0}개",  lstData.Count);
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
        RulePlayerMarketListData data = null;
        int iColumn = 0;

        while (hReader.ReadLine(out strArray))
        {
            data = new RulePlayerMarketListData();
            iColumn = 0;

            // Columns are positional: a missing column throws when indexed, and a non-numeric one
            // makes int.Parse throw, which ends the load.
            data.topType1 = int.Parse(strArray[iColumn++]);
            data.topType2 = int.Parse(strArray[iColumn++]);
            data.playerUID = int.Parse(strArray[iColumn++]);
            data.topRank = int.Parse(strArray[iColumn++]);

            lstData.Add(data);
        }

        hReader.Close();
        return true;
    }

    private bool TryGetData(int topType1, int topType2, out List<RulePlayerMarketListData> lst)
    {
        // Collecting into a fresh list gives each caller its own list object, though its elements
        // are the same row instances the table holds.
        var list = new List<RulePlayerMarketListData>();

        for (int i = 0; i < lstData.Count; i++)
        {
            if (lstData[i].topType1 != topType1)
                continue;

            if (lstData[i].topType2 != topType2)
                continue;

            list.Add(lstData[i]);
        }

        // No match yields null rather than an empty list, and GetData passes that null on, so
        // callers must check for it.
        if (list.Count == 0)
        {
            lst = null;
            return false;
        }

        lst = list;

        return true;
    }

    public static List<RulePlayerMarketListData> GetData(int topType1, int topType2)
    {
        List<RulePlayerMarketListData> lst = new List<RulePlayerMarketListData>();
        var result = Singleton<RulePlayerMarketListTBL>.Inst.TryGetData(topType1, topType2, out lst);

        return lst;
    }
}
