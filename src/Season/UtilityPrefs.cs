namespace Season
{
	/// <summary>
	/// PlayerPrefs keys of the season play settings that Season.Utility stores.
	/// </summary>
	public static partial class Utility
	{
		const string playTypeKey	= "Season.PlayType";
		const string quickKey		= "Season.PlayQuick";
		const string playCountKey	= "Season.PlayCount";
		const string playRosterKey	= "Season.PlayRoster";
		const string playStyleKey	= "Season.PlayStyle";
		const string passInningKey	= "Season.PassInning";
		const string quickCountKey	= "Season.QuickCount";
		const string simulCountKey	= "Season.SimulCount";
	}
}
