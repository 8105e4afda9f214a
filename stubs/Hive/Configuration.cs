// Stand-in for the platform SDK's Configuration: the settings the game hands the SDK before sign-in.
// They are only kept; nothing here reads them or sends them anywhere.
namespace hive
{
	public static class Configuration
	{
		static string gameLanguage;
		static ZoneType zone;
		static bool useLog;
		static string serverId;

		public static void setGameLanguage(string language)
		{
			gameLanguage = language;
		}

		public static void setZone(ZoneType zoneType)
		{
			zone = zoneType;
		}

		public static void setUseLog(bool isUseLog)
		{
			useLog = isUseLog;
		}

		public static void setServerId(string id)
		{
			serverId = id;
		}
	}
}
