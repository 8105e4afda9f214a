/// <summary>
/// Rows of playerdefineposition that name no fielding position (their uID is compared with
/// PlayerPosition values): None, and User, one past the last position.
/// </summary>
public enum PlayerDefinePositionID
{
	None = PlayerPosition.None,
	User = PlayerPosition.Max,
}
