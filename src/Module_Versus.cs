/// <summary>
/// Fixed values of the versus mode.
/// </summary>
public static class Module_Versus
{
	/// <summary> The rank icon text that a reward row has when it has no rank icon. </summary>
	public static readonly string INVALID_ICON = Module1.kh<string>(3541404818u);
}
