/// <summary>
/// Stands in for a hidden string that the hiding tool put into the shipped build, like Module1:
/// Value() returns the key's own name as text; nothing is decoded.
/// </summary>
public static class _T
{
	public static class Version
	{
		public static string Value() { return "Version"; }
	}
}
