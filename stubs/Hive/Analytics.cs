// Stand-in for the platform SDK's Analytics: tracker switches and game events. Nothing leaves the
// machine: a tracker switch is kept, an event is dropped.
using System.Collections.Generic;

namespace hive
{
	public static class Analytics
	{
		static readonly Dictionary<TrackingType, bool> trackers = new Dictionary<TrackingType, bool>();

		public static void setEnableTracker(TrackingType type, bool isEnable)
		{
			trackers[type] = isEnable;
		}

		public static void sendEvent(string eventName)
		{
		}

		public static void sendTutorialComplete()
		{
		}
	}
}
