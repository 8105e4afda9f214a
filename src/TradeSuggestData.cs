/// <summary>
/// A trade offer for one of the user's players: the player offered in return and the money.
/// </summary>
public class TradeSuggestData
{
	public byte btOfferType;
	public byte btOfferIndex;
	public int nplayerUID;
	public int nObtainMoney;
	public long playerPrice;
	public byte playStyle;

	public int nPlayerUID { get { return nplayerUID; } }
}
