using System;

/// <summary>
/// Tells a tapping macro from a player: a second request sooner than a person can tap is a macro.
/// Started by AppData.
/// </summary>
public static class MacroBlocker
{
	/// <summary>
	/// Shortest gap between two taps of a person.
	/// </summary>
	static readonly TimeSpan MinInterval = TimeSpan.FromMilliseconds(100);

	static DateTime lastCall;

	public static void Initialize()
	{
		lastCall = DateTime.MinValue;
	}

	/// <summary>
	/// True when this call follows the last one within MinInterval. Every call counts as the last.
	/// </summary>
	public static bool IsMacro()
	{
		DateTime now = DateTime.UtcNow;
		bool isMacro = (now - lastCall) < MinInterval;
		lastCall = now;
		return isMacro;
	}
}
