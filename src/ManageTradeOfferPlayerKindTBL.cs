/*
 * Loads manage_trade_offer_player_kind.tbl into a public list of point bands, each naming a player
 * kind with a probability weight. GetDataList then filters those bands by a total point score.
 * Initialize must run first, because the static filter reads the singleton's list.
 */
using System.Collections.Generic;

public class ManageTradeOfferPlayerKindTBL : Singleton<ManageTradeOfferPlayerKindTBL>, ITable
{
    public List<ManageTradeOfferPlayerKindTBLData> lst;

    public ManageTradeOfferPlayerKindTBL()
    {
        lst = new List<ManageTradeOfferPlayerKindTBLData>();
    }

    public string ToString()
    {
        return string.Format("{0} lstData = {1}", GetType().Name, lst.Count);
    }

    public bool Initialize()
    {
        return LoadData(FilePath.tableDir, "manage_trade_offer_player_kind.tbl");
    }

    public void Destroy()
    {
        lst.Clear();
    }

    public bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        string[] columns = default(string[]);
        if (!tableReader.Open(path, file))
        {
            return false;
        }
        ManageTradeOfferPlayerKindTBLData manageTradeOfferPlayerKindTBLData = new ManageTradeOfferPlayerKindTBLData();
        int index = 0;
        while (tableReader.ReadLine(out columns))
        {
            // Each row is read positionally as four integer columns: point minimum, point maximum,
            // kind and probability.
            manageTradeOfferPlayerKindTBLData.playerPointMin = int.Parse(columns[index++]);
            manageTradeOfferPlayerKindTBLData.playerPointMax = int.Parse(columns[index++]);
            manageTradeOfferPlayerKindTBLData.PlayerKind = int.Parse(columns[index++]);
            manageTradeOfferPlayerKindTBLData.Probability = int.Parse(columns[index++]);
            lst.Add(manageTradeOfferPlayerKindTBLData);
            // A new object is created for each row because the list holds references to the added
            // instances.
            manageTradeOfferPlayerKindTBLData = new ManageTradeOfferPlayerKindTBLData();
            index = 0;
        }
        tableReader.Close();
        return true;
    }

    /// <summary>
    /// Appends, in table order, every row whose inclusive point band contains totalPoint and whose
    /// Probability is positive. The caller's list is not cleared first, and true is returned even
    /// when nothing matches. Example: with rows (0–99, kind 1, weight 10) and (50–150, kind 2,
    /// weight 0), a totalPoint of 60 adds only the first row.
    /// </summary>
    public static bool GetDataList(int totalPoint, ref List<ManageTradeOfferPlayerKindTBLData> lst)
    {
        foreach (ManageTradeOfferPlayerKindTBLData item in Singleton<ManageTradeOfferPlayerKindTBL>.Inst.lst)
        {
            if (item.playerPointMin <= totalPoint && totalPoint <= item.playerPointMax && 0 < item.Probability)
            {
                lst.Add(item);
            }
        }
        return true;
    }
}
