/// <summary>
/// Plain holder for a roster rule row with room for ten player ids; isValid is true only when
/// playerCount is positive.
/// </summary>
public class RuleRosterData
{
    public int uID = 0;
    public int step = 0;
    public int lineupIndex = 0;
    public int lineupPosition = 0;
    public int desc = 0;
    public int playerCount = 0;     // 인원
    public int[] playerID = new int[10];

    public RuleRosterData()
    {
    }

    public bool isValid()
    {
        return (0 < playerCount) ? true : false;
    }
}
