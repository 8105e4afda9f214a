/// <summary>
/// The rank a team's card starts with (None: not ranked up).
/// </summary>
public enum TeamPlayerRank
{
	None = 0,
}

/// <summary>
/// The lock of a team's card (OwnUnLock: owned and not locked).
/// </summary>
public enum TeamPlayerLock
{
	OwnUnLock = 0,
}
