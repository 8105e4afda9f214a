/// <summary>
/// What a material slot asks for (table row): -1 in a field means any.
/// </summary>
public class PlayerMaterialData
{
	public int playerID;
	public int fixEnchant;
	public int kind;
	public int team;
	public int overall;
	public int enchant;
	public int position;
	public int rank;

	/// <summary> The recipe uses this slot (an unused one holds playerID -1). </summary>
	public bool isValid { get { return playerID != -1; } }
}

/// <summary>
/// One material slot of a legend or team ability recipe and the card registered in it.
/// </summary>
public class PlayerMaterial
{
	public PlayerMaterialData data = new PlayerMaterialData();

	public byte slotIndex;

	/// <summary>
	/// The registered card: its unique ID, its player ID, enchant and rank.
	/// </summary>
	public int playerUID;
	public int registerPlayerID;
	public int enchant;
	public int rank;

	public PlayerMaterial()
	{
	}

	public PlayerMaterial(PlayerMaterial source)
	{
		data = source.data;
		slotIndex = source.slotIndex;
		playerUID = source.playerUID;
		registerPlayerID = source.registerPlayerID;
		enchant = source.enchant;
		rank = source.rank;
	}

	public bool bRegister { get { return registerPlayerID != 0; } }

	/// <summary>
	/// None for an empty slot, FixEnchant when one player at a fixed enchant is asked for, else
	/// a condition on kind, team, overall or enchant.
	/// </summary>
	public CardType cardType
	{
		get
		{
			if (data == null || data.playerID == -1)
				return CardType.None;

			return (0 < data.playerID && 0 < data.fixEnchant) ? CardType.FixEnchant : CardType.Condition;
		}
	}

	public RegisterState registerState
	{
		get
		{
			if (bRegister)
				return RegisterState.Complete;

			if (cardType != CardType.None && 0 < Singleton<LegendManager>.Inst.GetRegisterPossibleList(data.playerID, data.fixEnchant).Count)
				return RegisterState.Possible;

			return RegisterState.Default;
		}
	}

	/// <summary>
	/// Overall of the registered card; 0 when none is held.
	/// </summary>
	public int playerOverAll
	{
		get
		{
			PlayerBase player = (0 < playerUID) ? Singleton<CardManager>.Inst.FindCard(playerUID) : null;
			return (player != null) ? player.overall : 0;
		}
	}

	public void RemovePlayer()
	{
		playerUID = 0;
		registerPlayerID = 0;
		enchant = 0;
		rank = 0;
	}
}
