/// <summary>
/// Holds an IP address string and a port for one connection endpoint.
/// </summary>
public class ConnectAddress
{
	public string IPAddress;

	public ushort Port;
}
