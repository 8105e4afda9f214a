// Stand-in for the platform SDK's Push: the player's remote push consent. It is only kept here; no push
// is registered or received.
namespace hive
{
	public static class Push
	{
		public delegate void onRemotePush(ResultAPI result, RemotePush remotePush);

		static RemotePush remotePush = new RemotePush();

		public static void getRemotePush(onRemotePush listener)
		{
			if (listener != null)
				listener(ResultAPI.Success(), remotePush);
		}

		public static void updateRemotePush(RemotePush value, onRemotePush listener)
		{
			remotePush = value;
			if (listener != null)
				listener(ResultAPI.Success(), remotePush);
		}
	}
}
