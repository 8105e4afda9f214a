namespace Unit
{
	/// <summary>
	/// Slots of the run control panel's fixed labels (its StringUIs).
	/// </summary>
	public static class ID
	{
		public const int START			= 0;
		public const int ONE			= 1;
		public const int TWO			= 2;
		public const int THREE			= 3;
		public const int HOMERUN_HOME	= 4;
		public const int ALL			= 5;
	}
}
