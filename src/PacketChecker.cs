/// <summary>
/// How long a request may wait for its answer before the network is taken as lagging; the tables
/// give it (SystemDefine.NetworkLatencyTime, in seconds) and AppTables hands it on after they load.
/// </summary>
public static class PacketChecker
{
	public static float latencyTime { get; private set; } = SystemDefine.NetworkLatencyTime;

	public static void Refresh(float latency)
	{
		latencyTime = latency;
	}
}
