// Stands in for Unity's engine API: Screen (a 1280x720 display), Handheld, SystemInfo and
// QualitySettings.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		// -2 is the system setting, -1 never sleep.
		public static int sleepTimeout { get; set; } = -2;
	}

	public static class Handheld
	{
		public static void Vibrate() { }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "PC"; } }
	}

	public static class QualitySettings
	{
		public static void SetQualityLevel(int index) { }
	}
}
