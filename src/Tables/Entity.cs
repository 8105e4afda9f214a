/// <summary>
/// Stands in, like Module1, for string decoders that the hiding tool put into the shipped build.
/// Each call returns the key itself as text (T = string); nothing is decoded.
/// </summary>
public static class Entity
{
	public static T Get<T>(uint key)
	{
		return (T)(object)key.ToString();
	}
}

/// <summary>
/// The same stand-in for the decoder of the tables' ToString texts.
/// </summary>
public static class EntityComment
{
	public static T Get<T>(uint key)
	{
		return (T)(object)key.ToString();
	}
}
