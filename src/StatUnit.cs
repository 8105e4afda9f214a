/// <summary>
/// One value per PlayerAddStat slot (14). A player keeps one unit per source of bonus (training,
/// staff, skill, equipment) and adds them onto its base stats.
/// </summary>
public class StatUnit
{
	private int[] values = new int[(int)PlayerAddStat.Max];

	public void Reset()
	{
		for (int i = 0; i < values.Length; ++i)
			values[i] = 0;
	}

	/// <summary>
	/// A type outside the 14 slots is ignored.
	/// </summary>
	public void Set(PlayerAddStat type, int value)
	{
		if (0 <= (int)type && (int)type < values.Length)
			values[(int)type] = value;
	}

	public void Add(PlayerAddStat type, int value)
	{
		if (0 <= (int)type && (int)type < values.Length)
			values[(int)type] += value;
	}

	public int Get(PlayerAddStat type)
	{
		return (0 <= (int)type && (int)type < values.Length) ? values[(int)type] : 0;
	}

	public StatUnit Clone()
	{
		StatUnit result = new StatUnit();
		result.values = (int[])values.Clone();
		return result;
	}
}
