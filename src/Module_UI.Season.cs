/// <summary>
/// The drawn-game text of the post-season result board; like the rest of this stand-in it gives
/// its own name as text, nothing decoded.
/// </summary>
public static partial class Module_UI
{
	public static string DrawGameOverText() { return "DrawGameOverText"; }
}
