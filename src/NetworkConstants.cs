/// <summary>
/// Shared read-only network settings: an 8-byte header, a 16384-byte default buffer, limits for
/// packet sequence and system protocol, and a connect identifier.
/// </summary>
public class NetworkConstants
{
	public static readonly short HEADER_SIZE = 8;

	public static readonly int DEFAULT_BUFFER_SIZE = 16384;

	public static readonly int MAX_PACKET_SEQUENCE = 200;

	public static readonly string ConnectUUID = Module1.ke<string>(755601651u);

	public static readonly ushort MAX_SYSTEM_PROTOCOL = 100;
}
