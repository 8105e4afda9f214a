/// <summary>
/// One row of the player table (PlayerTBL): who the player is and his base ability before any
/// enchant, rank, training or equipment.
/// </summary>
public class PlayerData
{
	public int playerID;
	/// <summary>
	/// The real person; cards of other years of the same person share it.
	/// </summary>
	public int playerNO;
	public int teamID;
	public int teamNo;
	public int kind;
	public int year;
	public int mainPosition;
	public int partsID;
	public int hitParamID;
	public int hideOff;
	public string playerPhoto = string.Empty;

	/// <summary>
	/// Throwing and batting hand.
	/// </summary>
	public PlayerHand hand;

	public PlayerName nameData;
	public PlayerName fullNameData;
	public PlayerName firstNameData;
	public PlayerName lastNameData;

	/// <summary>
	/// Base ability, one value per PlayerAddStat slot.
	/// </summary>
	public int[] stat = new int[(int)PlayerAddStat.Max];

	/// <summary>
	/// Fitness for each lineup position, indexed by PlayerPosition; 0 means he cannot play there.
	/// </summary>
	public int[] positionStat = new int[(int)PlayerPosition.Max];

	/// <summary>
	/// Real-life record, indexed by PlayerBaseRecord.
	/// </summary>
	public float[] baseRecord = new float[(int)PlayerBaseRecord.Max];

	public string name { get { return (nameData != null) ? nameData.GetString() : string.Empty; } }
	public string fullName { get { return (fullNameData != null) ? fullNameData.GetString() : name; } }
	public string firstName { get { return (firstNameData != null) ? firstNameData.GetString() : string.Empty; } }
	public string lastName { get { return (lastNameData != null) ? lastNameData.GetString() : string.Empty; } }
}
