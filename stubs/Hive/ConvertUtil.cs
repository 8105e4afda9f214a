// Stand-in for the platform SDK's ConvertUtil: the JSON keys that src/hive's AuthMaintenanceInfo reads.
namespace hive
{
	public static class ConvertUtil
	{
		public const string DBKEY_TITLE = "title";
		public const string DBKEY_MESSAGE = "message";
		public const string DBKEY_BUTTON = "button";
		public const string DBKEY_ACTION = "action";
		public const string DBKEY_URL = "url";
		public const string DBKEY_REMAININGTIME = "remainingTime";
	}
}
