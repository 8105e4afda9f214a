// Stands in for Unity's engine API: Application (paths beside the build, the platform, Quit).
using System;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		static string BaseDir { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

		// The GAME_DATA environment variable, or a GameData folder beside the build; made on demand.
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("GAME_DATA");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(BaseDir, "GameData");
				Directory.CreateDirectory(p);
				return p;
			}
		}

		public static string dataPath { get { return BaseDir; } }
		public static string streamingAssetsPath { get { return Path.Combine(BaseDir, "StreamingAssets"); } }
		public static string temporaryCachePath
		{
			get
			{
				string p = Path.Combine(Path.GetTempPath(), "GameCache");
				Directory.CreateDirectory(p);
				return p;
			}
		}

		public static RuntimePlatform platform
		{
			get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer; }
		}

		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static string version { get { return "1.0"; } }
		public static string productName
		{
			get { Assembly a = Assembly.GetEntryAssembly(); return a == null ? "Game" : a.GetName().Name; }
		}
		public static string identifier { get { return "local." + productName; } }
		/// <summary>
		/// Always reports a local-network connection, even when offline; Unity reports the device's
		/// actual reachability, including NotReachable.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }

		// Sets the flag the player's loop reads (EngineLoop.QuitRequested).
		public static void Quit() { EngineLoop.QuitRequested = true; }
		/// <summary>
		/// exitCode is ignored; Unity's standalone player exits with that code.
		/// </summary>
		public static void Quit(int exitCode) { Quit(); }

		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}
}
