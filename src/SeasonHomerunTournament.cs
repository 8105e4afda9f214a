// 시즌홈런 토너먼트(단계)
public class SeasonHomerunTournament
{
	public int round;
	public int index;
	public int player01;
	public int player02;

	/// <summary>
	/// Orders by round, then by index within a round, both ascending. Equal round and index compare
	/// as 0.
	/// </summary>
	public static int Compare(SeasonHomerunTournament left, SeasonHomerunTournament right)
	{
		if (left.round > right.round)
			return 1;

		if (left.round < right.round)
			return -1;

		if (left.index < right.index)
			return -1;

		if (left.index > right.index)
			return 1;

		return 0;
	}
}
