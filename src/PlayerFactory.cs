/// <summary>
/// Builds player cards from the player table.
/// </summary>
public static class PlayerFactory
{
	/// <summary>
	/// A card with no unique ID yet. Returns null when the table has no such player.
	/// </summary>
	public static PlayerBase BuildNewCard(int playerID, int enchant = 1, int rank = 0)
	{
		PlayerData data = PlayerTBL.GetData(playerID);
		if (data == null)
			return null;

		PlayerBase card = new PlayerBase(0, data);
		card.SetEnchant((byte)enchant);
		card.SetPlayerRank((byte)rank);
		return card;
	}

	public static PlayerBase BuildNewCard(int playerID, PlayStyle playStyle)
	{
		PlayerBase card = BuildNewCard(playerID);
		if (card != null)
			card.playStyle = playStyle;

		return card;
	}
}
