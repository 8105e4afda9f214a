/// <summary>
/// Player piece (exchange) data; the piece screen sets the selected slot.
/// </summary>
public class PlayerPieceManager : Singleton<PlayerPieceManager>
{
	public int selectedPlayerPieceSlotNo;

	public PlayerPiece.PlayerPieceData playerPieceData { get; private set; }
	public PlayerPiece.PieceLobbyInfo pieceLobbyInfo { get; private set; }

	public void Initialize()
	{
		selectedPlayerPieceSlotNo = 0;
		playerPieceData = new PlayerPiece.PlayerPieceData(0, string.Empty, 0, 0, 0);
		pieceLobbyInfo = new PlayerPiece.PieceLobbyInfo(0, 0, 0);
	}

	public void SetPlayerPieceData(PlayerPiece.PlayerPieceData data)
	{
		playerPieceData = data;
	}

	public void SetPieceLobbyInfo(PlayerPiece.PieceLobbyInfo info)
	{
		pieceLobbyInfo = info;
	}

	public PlayerPiece.PiecePlayerInfo GetSelectedPlayerPieceData()
	{
		if (playerPieceData == null)
			return null;
		return playerPieceData.FindPiecePlayerBySlot((byte)selectedPlayerPieceSlotNo);
	}

	/// <summary>
	/// Today's limit can be raised as often as the table's add count allows.
	/// </summary>
	public bool IsEnableMaxPieceExpand()
	{
		if (playerPieceData == null)
			return false;
		return playerPieceData.todayExtendCount < ManagePieceAddTBL.GetPieceAddCount();
	}

	public void Destroy()
	{
		Initialize();
	}
}
