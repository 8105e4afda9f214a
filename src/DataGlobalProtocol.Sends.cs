using System.Collections.Generic;

/// <summary>
/// Requests that screens outside a scene protocol send through the default handler.
/// </summary>
public partial class DataGlobalProtocol
{
	public void OnSend_R_USER_LINEUP(int userKey, byte division)
	{
		Net.GProtocol.OnSend_R_USER_LINEUP(userKey, division);
	}

	/// <summary> The name is the one the invitation screen shows; the server needs only the key. </summary>
	public void OnSend_R_EXERCISE_INVITE_SEND(int userKey, string userName)
	{
		inviteName = userName;
		Net.GProtocol.OnSend_R_EXERCISE_INVITE_SEND(userKey);
	}

	public void OnSend_R_USER_CASH_INFO()
	{
		Net.GProtocol.OnSend_R_USER_CASH_INFO();
	}

	public void OnSend_R_TEAMCARD_PLAYSTYLE_REGRANT(int playerUID, int itemInvenUID, int itemUID)
	{
		Net.GProtocol.OnSend_R_TEAMCARD_PLAYSTYLE_REGRANT(playerUID, itemInvenUID, itemUID);
	}

	public void OnSend_R_ITEM_EXCHANGE_INFO()
	{
		Net.GProtocol.OnSend_R_ITEM_EXCHANGE_INFO();
	}

	public void OnSend_R_CLUB_BUFF_INFO()
	{
		Net.GProtocol.OnSend_R_CLUB_BUFF_INFO();
	}

	public void OnSend_R_AUCTION_WEEKLY_GRAPH(int playerID, byte enchant, byte rank)
	{
		Net.GProtocol.OnSend_R_AUCTION_WEEKLY_GRAPH(playerID, enchant, rank);
	}

	public void OnSend_R_AUCTION_BASEPRICE_EX(List<PriceKey> lstReq)
	{
		Net.GProtocol.OnSend_R_AUCTION_BASEPRICE_EX(lstReq);
	}

	public void OnSend_R_AGENT_UPDATE(int goodsID, List<PlayerBase> protectCards)
	{
		Net.GProtocol.OnSend_R_AGENT_UPDATE(goodsID, protectCards);
	}
}
