/// <summary>
/// Pairs two integers, GameToken and TokenKey, as one reconnect record.
/// </summary>
public class ReconnectTicket
{
	public int GameToken;

	public int TokenKey;
}
