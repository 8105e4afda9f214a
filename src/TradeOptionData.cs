/// <summary>
/// One trade option row, stored by ManageTradeOptionTBL under its optionGroup and optionValue key.
/// </summary>
public class TradeOptionData
{
    public int uid;
    public byte optionGroup;
    public int optionName;
    public byte optionValue;
    public byte optionUseCheck;
    public byte optionCostMoney;
    public int optionCostCash;
}
