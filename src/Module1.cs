/// <summary>
/// Stands in for the string decoders that the hiding tool put into the shipped build. Each call
/// returns the key itself as text (T = string); nothing is decoded, and no hidden text is known
/// here.
/// </summary>
public static class Module1
{
	public static T ke<T>(uint key) { return Key<T>(key); }
	public static T kf<T>(uint key) { return Key<T>(key); }
	public static T kg<T>(uint key) { return Key<T>(key); }
	public static T kh<T>(uint key) { return Key<T>(key); }
	public static T ki<T>(uint key) { return Key<T>(key); }

	// Some callers pass a text key; it comes back as it is.
	public static string ke(string key) { return key; }
	public static string kf(string key) { return key; }
	public static string kg(string key) { return key; }
	public static string kh(string key) { return key; }
	public static string ki(string key) { return key; }

	private static T Key<T>(uint key)
	{
		return (T)(object)key.ToString();
	}
}

/// <summary>
/// More of the hiding tool's lookups, as Module1: the key comes back as text, nothing is decoded.
/// </summary>
public static class KW2
{
	public static string kw(string key) { return key; }
}

public static class LocalizeTotal
{
	public static string GetSecond(int key) { return key.ToString(); }
}
