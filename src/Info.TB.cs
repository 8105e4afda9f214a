/// <summary>
/// Stands in for the string lookup that the hiding tool put into the shipped build
/// (Info.TB.GetStr with keys of _). Like Module1 it returns the key itself as text; nothing is
/// decoded.
/// </summary>
public static class Info
{
	public static class TB
	{
		public static string GetStr(_ key)
		{
			return key.ToString();
		}
	}
}

/// <summary>
/// Keys of Info.TB.GetStr.
/// </summary>
public enum _
{
	S910094_,
	S910123_,
	S910124_,
	S910129_,
	S910130_,
	HRDerbyRoundUIs_HRBallUIs,
}
