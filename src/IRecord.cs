/// <summary>
/// Read-only record identity made of three int IDs, byte enchant, rank and playStyle values, and a
/// RecordType.
/// </summary>
public interface IRecord
{
	int uID
	{
		get;
	}

	int subID
	{
		get;
	}

	int teamID
	{
		get;
	}

	byte enchant
	{
		get;
	}

	byte rank
	{
		get;
	}

	byte playStyle
	{
		get;
	}

	RecordType recordType
	{
		get;
	}
}
