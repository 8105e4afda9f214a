/// <summary>
/// Game interface keys the home-run mode screens listen on.
/// </summary>
public static class InterfaceToken
{
	public const string AttackHit	= "OnSpecialBall";
	public const string PauseClick	= "OnTime";
}
