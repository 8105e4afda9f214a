using UnityEngine;

/// <summary>
/// The developers' log: a line to the console, at the level given.
/// </summary>
public static class DevLog
{
	public static void Write(string message)
	{
		Debug.Log(message);
	}

	public static void Write(string message, LOG_LEVEL level)
	{
		if (level == LOG_LEVEL.WARNING)
			Debug.LogWarning(message);
		else
			Debug.Log(message);
	}
}

public enum LOG_LEVEL
{
	WARNING,
}
