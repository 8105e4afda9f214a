/// <summary>
/// The enchant a card is drawn with when only its player ID is known (a plain card).
/// </summary>
public enum AppCardType
{
	DEFAULT = 1,
}

/// <summary>
/// The rank a card is drawn with when only its player ID is known (no rank).
/// </summary>
public enum AppCardStateType
{
	NONE = 0,
}
