using System.Collections.Generic;

/// <summary>
/// One dispatched scouter: its kind, the seconds left on it and the players it reported.
/// </summary>
public class Scouter
{
	public byte btScoutKind;
	public int nScoutIndex;
	// 1 once a reported player has been recruited.
	public byte btScoutCount;
	public int nExpireSecond;
	// 1 once the time is up and the release has been sent.
	public byte IsEmpty;
	public List<ScouterPlayer> lstPlayerData = new List<ScouterPlayer>();
}

/// <summary>
/// A player a scouter reported, with the points it costs to recruit him.
/// </summary>
public class ScouterPlayer
{
	public int nScoutIndex;
	public byte btPlayerIndex;
	public int nPlayerID;
	public byte btEnchantValue;
	public byte btRankValue;
	public int nScoutCost;
	// 1 once the player has been recruited.
	public byte IsScoutComplete;
	public byte btPlayStyle;
}
