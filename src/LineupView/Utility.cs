namespace LineupView
{
	/// <summary>
	/// Helpers of the lineup view window: the contents type for a versus mode, and the string
	/// table for the window's own labels.
	/// </summary>
	public static class Utility
	{
		/// <summary>
		/// The action and simulation versus modes show their own records; a friendly match shows
		/// the friend's lineup. Any other mode gives None.
		/// </summary>
		public static ContentsType GetConvertByVersusMode(Versus.eModeType mode)
		{
			switch (mode)
			{
				case Versus.eModeType.Action:
					return ContentsType.VersusAction;
				case Versus.eModeType.Simulation:
					return ContentsType.VersusSimul;
				case Versus.eModeType.Friendly:
					return ContentsType.Friend;
			}
			return ContentsType.None;
		}

		public static string GetString(int id)
		{
			return Manage.Utility.GetString(id);
		}
	}
}
