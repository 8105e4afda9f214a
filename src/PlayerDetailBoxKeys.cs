/// <summary>
/// Keys under which the screens register with RefreshUI.
/// </summary>
public enum eRefresh
{
	PlayerDetailBoxUI,
}

/// <summary>
/// RefreshUI keys of the player detail box when it opens and closes; both are its one key.
/// </summary>
public static class Lang
{
	public const string PlayerDetailOpen = "PlayerDetailBoxUI";
	public const string PlayerDetailClose = "PlayerDetailBoxUI";
}
