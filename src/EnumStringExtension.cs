using System;

/// <summary>
/// An enum value's member name, taken from the names EnumString reads once.
/// </summary>
public static class EnumStringExtension
{
	public static string String<T>(this T value) where T : struct, Enum
	{
		int index = Array.IndexOf(Values<T>.all, value);
		return index < 0 ? value.ToString() : EnumString<T>.name[index];
	}

	private static class Values<T>
	{
		public static readonly T[] all = (T[])Enum.GetValues(typeof(T));
	}
}
