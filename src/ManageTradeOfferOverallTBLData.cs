/*
 * One parsed row of the offer overall table: a player kind, an inclusive average-overall band, and
 * its ordered list of weighted overall sub-ranges.
 */
using System.Collections.Generic;

public class ManageTradeOfferOverallTBLData
{
    public class OverallRange
    {
        public int overallMin;

        public int overallMax;

        public int probability;
    }

    public int playerKind;

    public int averageOverallMin;

    public int averageOverallMax;

    public List<OverallRange> lst;

    public ManageTradeOfferOverallTBLData()
    {
        lst = new List<OverallRange>();
    }
}
