/// <summary>
/// One row of TeamCreatePlayerNormalTBL: the players offered for a position's slot when a team is
/// created. Only the first playerCount entries of playerUIDs hold players.
/// </summary>
public class TeamCreatePlayerNormalData
{
	// The most players one slot offers (the UID columns of a row).
	public const int MAX_PLAYER = 10;

	public int slotIndex;
	public PlayerPosition position;
	public int[] playerUIDs = new int[MAX_PLAYER];
	public int playerCount;
}
