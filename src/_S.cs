/// <summary>
/// Stands in for a string decoder that the hiding tool put into the shipped build, like Module1:
/// each call returns the key itself as text; nothing is decoded.
/// </summary>
public static class _S
{
	public static string _V_(uint key) { return key.ToString(); }
}
