/// <summary>
/// Plain data holder that pairs a player kind with a PlayerPoint value.
/// </summary>
public class ManageTradePlayerPointTBLData
{
    public int playerKind;

    public int PlayerPoint;
}
