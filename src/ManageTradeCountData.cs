/// <summary>
/// One row of the trade count table, filled in column order by ManageTradeCountTBL.LoadData.
/// </summary>
public class ManageTradeCountData
{
    public int tradeRegCount;
    public int offerCount;
    public int tradeCostMoney;
    public int tradeCostCash;
    public int reOfferCount;
    public int reOfferMoney;
    public int reOfferCash;
    public int offerUpCostMoney;
    public int offerUPCostCash;
}
