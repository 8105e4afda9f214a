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

	private static T Key<T>(uint key)
	{
		return (T)(object)key.ToString();
	}
}
