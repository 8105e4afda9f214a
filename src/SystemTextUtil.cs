/// <summary>
/// String IDs of the common system texts.
/// </summary>
public static class SystemTextUtil
{
	public static class CommonText_UhID
	{
		/// <summary>
		/// The rank-up screen's label of the added success rate.
		/// </summary>
		public const int RANKUP_UP_RATE = 925570;
	}
}
