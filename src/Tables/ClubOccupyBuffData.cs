/// <summary>
/// One row of the club occupation buff table: its type, name text id, effect and prices.
/// </summary>
public class ClubOccupyBuffData
{
	public ClubOccupyBuffType type;
	public int nameID;
	public int buffEffValue;
	public int cashValue;
	public int goldValue;
}
