/// <summary>
/// Stand-in for the hiding tool's keyed string tables (PACKAGE.KEY.L_xxxx[key]), like Module1:
/// each lookup gives its key itself as text; nothing is decoded.
/// </summary>
public static class PACKAGE
{
	public static class KEY
	{
		public static readonly Table L_4843 = new Table();
	}

	public class Table
	{
		public string this[string key] { get { return key; } }
	}
}
