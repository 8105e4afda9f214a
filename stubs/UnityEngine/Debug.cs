// Stands in for Unity's engine API: Debug. Messages go to standard output with their level,
// e.g. "[Log] text", "[Warning] text", "[Error] text".
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static readonly object s_Lock = new object();

		/// <summary>
		/// Always false here; in Unity it is true in the Editor and in development builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }

		static void Write(string level, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			lock (s_Lock) Console.Out.WriteLine("[" + level + "] " + text);
		}

		public static void Log(object message) { Write("Log", message); }
		/// <summary>
		/// The context object is ignored here; Unity uses it to point at that object from the log
		/// entry.
		/// </summary>
		public static void Log(object message, Object context) { Write("Log", message); }
		public static void LogFormat(string format, params object[] args) { Write("Log", string.Format(format, args)); }
		public static void LogFormat(Object context, string format, params object[] args) { Write("Log", string.Format(format, args)); }

		public static void LogWarning(object message) { Write("Warning", message); }
		public static void LogWarning(object message, Object context) { Write("Warning", message); }
		public static void LogWarningFormat(string format, params object[] args) { Write("Warning", string.Format(format, args)); }
		public static void LogWarningFormat(Object context, string format, params object[] args) { Write("Warning", string.Format(format, args)); }

		public static void LogError(object message) { Write("Error", message); }
		public static void LogError(object message, Object context) { Write("Error", message); }
		public static void LogErrorFormat(string format, params object[] args) { Write("Error", string.Format(format, args)); }
		public static void LogErrorFormat(Object context, string format, params object[] args) { Write("Error", string.Format(format, args)); }

		public static void LogException(Exception exception) { Write("Error", exception); }
		public static void LogException(Exception exception, Object context) { Write("Error", exception); }

		public static void Assert(bool condition) { if (!condition) Write("Error", "Assertion failed"); }
		public static void Assert(bool condition, object message) { if (!condition) Write("Error", "Assertion failed: " + message); }
		public static void Assert(bool condition, string message) { if (!condition) Write("Error", "Assertion failed: " + message); }

		/// <summary>
		/// These draw nothing here; Unity shows such lines in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }

		/// <summary>
		/// Does nothing here; Unity pauses the Editor.
		/// </summary>
		public static void Break() { }
		public static void DebugBreak() { }
	}
}
