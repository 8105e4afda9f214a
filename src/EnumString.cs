using System;
using System.Linq;

/// <summary>
/// The names of T's members, read once: an enum's value names in order, or a type's public
/// member names.
/// </summary>
public static class EnumString<T>
{
	public static readonly string[] name = typeof(T).IsEnum
		? Enum.GetNames(typeof(T))
		: typeof(T).GetMembers().Select(m => m.Name).ToArray();
}
