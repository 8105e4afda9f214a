/// <summary>
/// Kind of figure whose animation updates its shadow.
/// </summary>
public enum AnimationShadowType
{
	none,
	attacker,
	defenser,
	judge,
	coach
}
