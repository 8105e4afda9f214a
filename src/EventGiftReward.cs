/// <summary>
/// Pairs a reward item's ID with its amount, both set once by the constructor.
/// </summary>
public class EventGiftReward
{
	public int itemUID;
	public int value;
	
	public EventGiftReward(int UID, int val)
	{
		itemUID	= UID;
		value	= val;
	}
}
