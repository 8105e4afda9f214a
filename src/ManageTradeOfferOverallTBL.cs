/*
 * Loads manage_trade_offer_overall.tbl, where each row holds a player kind, an average-overall
 * band and ten overall sub-ranges, each with a probability weight. GetOverallRange picks an
 * overall range for a given player kind and average. It scans every row whose kind matches and
 * whose inclusive band contains the average. For each sub-range with a nonzero probability it
 * overwrites the caller's ref values, so the last such sub-range visited decides the result.
 * Initialize must run before the static query.
 */
using System.Collections.Generic;

public class ManageTradeOfferOverallTBL : Singleton<ManageTradeOfferOverallTBL>, ITable
{
    private List<ManageTradeOfferOverallTBLData> lst;

    public ManageTradeOfferOverallTBL()
    {
        lst = new List<ManageTradeOfferOverallTBLData>();
    }

    public string ToString()
    {
        return string.Format("{0} lstData = {1}", GetType().Name, lst.Count);
    }

    public bool Initialize()
    {
        return LoadData(FilePath.tableDir, "manage_trade_offer_overall.tbl");
    }

    public void Destroy()
    {
        lst.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        if (!tableReader.Open(path, file))
        {
            return false;
        }
        string[] columns = default(string[]);
        while (tableReader.ReadLine(out columns))
        {
            ManageTradeOfferOverallTBLData manageTradeOfferOverallTBLData = new ManageTradeOfferOverallTBLData();
            // index is reset for each row because all columns of a row are read positionally from
            // zero.
            int index = 0;
            manageTradeOfferOverallTBLData.playerKind = int.Parse(columns[index++]);
            manageTradeOfferOverallTBLData.averageOverallMin = int.Parse(columns[index++]);
            manageTradeOfferOverallTBLData.averageOverallMax = int.Parse(columns[index++]);
            // After the three leading columns, each row must carry exactly ten sub-ranges of three
            // columns each, so 33 columns in all.
            for (int i = 0; i < 10; i++)
            {
                ManageTradeOfferOverallTBLData.OverallRange overallRange = new ManageTradeOfferOverallTBLData.OverallRange();
                overallRange.overallMin = int.Parse(columns[index++]);
                overallRange.overallMax = int.Parse(columns[index++]);
                overallRange.probability = int.Parse(columns[index++]);
                manageTradeOfferOverallTBLData.lst.Add(overallRange);
            }
            lst.Add(manageTradeOfferOverallTBLData);
        }
        tableReader.Close();
        return true;
    }

    public static void GetOverallRange(int playerKind, int averageOverall, ref int averageMin, ref int averageMax)
    {
        foreach (ManageTradeOfferOverallTBLData item in Singleton<ManageTradeOfferOverallTBL>.Inst.lst)
        {
            // Both band bounds are inclusive; if no row passes this test, averageMin and
            // averageMax keep whatever values the caller passed in.
            if (playerKind != item.playerKind || item.averageOverallMin > averageOverall || averageOverall > item.averageOverallMax)
            {
                continue;
            }
            foreach (ManageTradeOfferOverallTBLData.OverallRange range in item.lst)
            {
                // The probability is used only as a zero or nonzero filter here; its size does not
                // affect which sub-range wins.
                if (range.probability != 0)
                {
                    averageMin = range.overallMin;
                    averageMax = range.overallMax;
                    if (averageMax == 0)
                    {
                        averageMax = range.overallMin;
                    }
                    // Worked trace for a sub-range of (0, 60): here both values become 60, then
                    // the next two lines set averageMin back to 0 and averageMax to 60, giving (0,
                    // 60).
                    if (averageMin == 0)
                    {
                        averageMin = range.overallMax;
                        averageMax = averageMin;
                    }
                    averageMin = ((range.overallMin < averageMin) ? range.overallMin : averageMin);
                    averageMax = ((averageMin <= range.overallMin) ? range.overallMax : averageMax);
                }
            }
        }
    }
}
