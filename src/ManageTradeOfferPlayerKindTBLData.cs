/// <summary>
/// One row of the player kind table: an inclusive point band, a kind and a weight.
/// </summary>
public class ManageTradeOfferPlayerKindTBLData
{
    public int playerPointMin;

    public int playerPointMax;

    public int PlayerKind;

    public int Probability;
}
