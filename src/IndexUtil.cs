/// <summary>
/// How an index moves past the ends of a list.
/// </summary>
public static class IndexUtil
{
	public enum Type
	{
		/// <summary>
		/// Wraps round: past the last comes the first, before the first the last.
		/// </summary>
		curcle,
	}

	public static int Move(Type type, int index, int add, int count)
	{
		if (count <= 0)
			return 0;
		int moved = (index + add) % count;
		return moved < 0 ? moved + count : moved;
	}
}
