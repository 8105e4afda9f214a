/// <summary>
/// Stands in for the hiding tool's table of constant values (Value.Get&lt;T&gt;(index)), like
/// Module1 for its strings: each call returns the index itself as text (T = string); nothing is
/// decoded, and no hidden value is known here.
/// </summary>
public static partial class Value
{
	public static T Get<T>(int index)
	{
		return (T)(object)index.ToString();
	}
}
