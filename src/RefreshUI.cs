using System;

/// <summary>
/// Screens register what they redo when something changes (RefreshType) under a key; Action
/// announces a change and runs, in registration order, every callback registered for each of its
/// types. Remove(key) drops a key's callbacks. A one-shot callback runs once and is dropped.
/// </summary>
public static class RefreshUI
{
	static UIRefresh refresh = new UIRefresh();

	static int Key(string key)
	{
		return (key ?? string.Empty).GetHashCode();
	}

	public static bool Register(string key, RefreshType type, Action action, bool isOnlyOne = false)
	{
		return refresh.Register(Key(key), new UIRefresh.UIAction((int)type, action, isOnlyOne));
	}

	public static bool Register<T>(string key, RefreshType type, Action<T> action, T arg, bool isOnlyOne = false)
	{
		return refresh.Register(Key(key), new UIRefresh.UIAction<T>((int)type, action, arg, isOnlyOne));
	}

	public static void Remove(string key)
	{
		refresh.Remove(Key(key));
	}

	public static void Clear()
	{
		refresh.Clear();
	}

	public static void Action(RefreshType type)
	{
		foreach (RefreshType one in Enum.GetValues(typeof(RefreshType)))
		{
			if (one != RefreshType.None && (type & one) == one)
				refresh.Action((int)one);
		}
		// One-shot callbacks that ran are dropped.
		refresh.Remove();
	}
}
