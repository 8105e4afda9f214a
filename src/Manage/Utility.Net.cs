namespace Manage
{
	public static partial class Utility
	{
		/// <summary>
		/// Whether the team's league plays with a designated hitter. An unknown team plays without.
		/// </summary>
		public static bool IsWithDHFromTeamID(int teamID)
		{
			TeamGroupData group = TeamGroupTBL.GetData(GetTeamNoFromTeamID(teamID));
			return group != null && group.teamIsWithDH;
		}

		/// <summary>
		/// Called when new trophies have come in: the trophy mark shows.
		/// </summary>
		static public void CheckNoticeMark_Trophy()
		{
			CheckNoticeMark_Trophy(true);
		}
	}
}
