namespace player.staff
{
	/// <summary>
	/// Stand-in for the obfuscator's string decoders, like Module1: each returns the key itself as
	/// text.
	/// </summary>
	public static class d
	{
		public static string e(string key) { return key; }
		public static string f(string key) { return key; }
	}

	/// <summary>
	/// Stand-in for the obfuscator's string decoders, like Module1: each returns the key itself as
	/// text.
	/// </summary>
	public static class _
	{
		public static string baa(int key) { return key.ToString(); }
		public static string kad(int key) { return key.ToString(); }
		public static string kce(int key) { return key.ToString(); }
	}
}
