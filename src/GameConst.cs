/// <summary>
/// Game interface keys of the home-run mode's bull's-eye: set when the target shows, off when
/// the shield takes it away.
/// </summary>
public static class GameConst
{
	public const string CMD_BULLS_EYE_SET	= "OnBullsEye";
	public const string CMD_BULLS_EYE_OFF	= "OnShield";
}
