/// <summary>
/// Holds one mini-map slot for a role fixed at construction, caching a player's base and speed;
/// Init fills it from a match player, SetData copies another slot but keeps this role, and no
/// player means inactive.
/// </summary>
public class MatchRelayMiniMapData
{
	public PlayerBase playerBase { get; private set; }
	public E_PLAYER_POSITION role { get; private set; }
	public float speed { get; private set; }

	public int playerID { get { return playerBase == null ? 0 : playerBase.playerID; } }
	public bool isActive { get { return playerBase != null; } }

	public MatchRelayMiniMapData(E_PLAYER_POSITION role)
	{
		this.role = role;
	}

	public void Init(Match.Player player)
	{
		playerBase = player == null ? null : player.playerBase;
		speed = player == null ? 0 : player.playerStatus.GetStatus(Match.PlayerStatusType.C_Speed);
	}

	public void SetData(MatchRelayMiniMapData data)
	{
		// A null or inactive source clears this slot, resetting speed to 0, so no stale player
		// remains.
		playerBase = data == null || data.isActive == false ? null : data.playerBase;
		speed = data == null || data.isActive == false ? 0 : data.speed;
	}
}
