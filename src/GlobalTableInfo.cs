/// <summary>
/// Values of the global tables that several screens read.
/// </summary>
public class GlobalTableInfo : Singleton<GlobalTableInfo>
{
	public class BonusInfo
	{
		/// <summary>
		/// The weekly attendance bonus, in percent.
		/// </summary>
		public int weeklyBaseValue;
	}

	public BonusInfo tbl_bonus = new BonusInfo();
}
