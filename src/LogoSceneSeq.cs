/// <summary>
/// Ordered logo scene steps numbered 0 to 2, followed by End at 3.
/// </summary>
public enum LogoSceneSeq
{
	Google = 0,
	RalraTia = 1,
	Garlania = 2,
	End = 3,
}
