/// <summary>
/// Holds a playerID, enchant and rank triple; the constructor and Set assign the same three fields,
/// with Set overwriting an existing value in place.
/// </summary>
public struct PriceKey
{
    public int playerID;
    public int enchant;
    public int rank;

    public PriceKey(int playerID, int enchant, int rank)
    {
        this.playerID = playerID;
        this.enchant = enchant;
        this.rank = rank;
    }

    public void Set(int playerID, int enchant, int rank)
    {
        this.playerID = playerID;
        this.enchant = enchant;
        this.rank = rank;
    }
}
