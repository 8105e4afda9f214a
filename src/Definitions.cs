/// <summary>
/// String table ids, named after their rows.
/// </summary>
public static class Definitions
{
	public static class String_ID
	{
		public const int STRING_MGR_911312 = 911312;
		public const int STRING_MGR_911313 = 911313;
		public const int STRING_MGR_911636 = 911636;
	}
}
