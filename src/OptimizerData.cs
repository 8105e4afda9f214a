/// <summary>
/// Holds one player's lineup placement: the player, its position, a lineup index and the isDH flag.
/// The two-argument constructor leaves lineupIndex at 0.
/// </summary>
public class OptimizerData
{
    public PlayerBase playerBase { get; private set; }
    public PlayerPosition position { get; private set; }
    
    public int lineupIndex { get; set; }
    
    public bool isDH { get; set; }
    /// <summary>
    /// Byte form of isDH: 1 when set, 0 otherwise.
    /// </summary>
    public byte btDH { get { return isDH ? (byte)1 : (byte)0; } }

    /// <summary>
    /// Yields 0 when no player is attached.
    /// </summary>
    public int uniqueId { get { return playerBase == null ? 0 : playerBase.uniqueID; } }

    public OptimizerData(PlayerBase playerBase, PlayerPosition position)
    {
        this.playerBase = playerBase;
        this.position = position;
        this.lineupIndex = 0;
    }
    
    public OptimizerData(PlayerBase playerBase, PlayerPosition position, int lineupIndex)
    {
        this.playerBase = playerBase;
        this.position = position;
        this.lineupIndex = lineupIndex;
    }
}
